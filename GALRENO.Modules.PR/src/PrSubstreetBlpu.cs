/*
 * Link between a substreet and a property, returned by GetSubstreetBlpus, which selects distinct
 * rows whose SUBSTID equals the given ID.
 */
using GALRENO.Persistence;
using GALRENO.Persistence.Auditing;
using GALRENO.UniformAppServices;
using NullableTypes;
using System;

namespace GALRENO.Modules.PR
{
	/// <summary>
	/// Represents a single PR_SUBSTREET_BLPU record.
	/// </summary>
	public class PrSubstreetBlpu
	{
		public String BlpuKeyVal;
		public String LpiLeyVal;
		public NullableDecimal SubstreetID;

		public String U_VERSION;
		public YesNoCharField Verified;

		public PrSubstreetBlpu()
		{
		}
	}
}
