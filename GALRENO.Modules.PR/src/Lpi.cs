/*
 * Address record from PR_LPI. PropertyKeyVal ties it to a BLPU, and Address is the text that
 * address matching compares.
 */
using GALRENO.Persistence;
using GALRENO.Persistence.Auditing;
using GALRENO.Persistence.QueryObjects;
using GALRENO.UniformAppServices;

namespace GALRENO.Modules.PR
{
	public class Lpi
	{
		public string PropertyKeyVal;
		public string Address;
		public string LPIKeyval;

		#region Constructor
		public Lpi()
		{
		}
		#endregion
	}
}
