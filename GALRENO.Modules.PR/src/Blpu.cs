/*
 * Property record that PropertyDatabaseHelper.GetBlpuByUprn loads from PR_BLPU by UPRN, and that
 * ValidateUprn returns when a match exists.
 */
using GALRENO.Persistence;
using GALRENO.Persistence.Auditing;
using GALRENO.Persistence.QueryObjects;
using GALRENO.UniformAppServices;

namespace GALRENO.Modules.PR
{
	public class Blpu
	{
		public string 	KeyVal;
		public string	UPRN;
		public string   MapEast;
		public string   MapNorth;
		#region Constructor
		public Blpu()
		{
		}
		#endregion
	}
}
