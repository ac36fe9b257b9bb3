/*
 * One substreet row: part of a parent street, bounded by start and stop streets, each with its own
 * description key. GetSubstreetByID loads it from SUBSTREET.
 */
using GALRENO.Persistence;
using GALRENO.Persistence.Auditing;
using GALRENO.UniformAppServices;
using NullableTypes;
using System;

namespace GALRENO.Modules.PR
{
	/// <summary>
	/// Represents a single PR_SUBSTREET record.
	/// </summary>
	public class PrSubstreet
	{
		/// <summary>
		/// Although nullable, GetSubstreetByID and GetSubstreetBlpus place an actual number from
		/// this ID into their WHERE clauses.
		/// </summary>
		public NullableDecimal SubstreetID;
		public NullableDecimal CleansingZoneID;
		public String StartDescription;
		public String StopDescription;
		public String Description;
		public String ParentStreetKeyValue;
		public String ParentStreetDecriptionKeyValue;
		public String StartStreetKeyValue;
		public String StartStreetDescriptionKeyValue;
		public String StopStreetKeyValue;
		public String StopStreetDescriptionKeyValue;
		public String U_VERSION;

		public PrSubstreet()
		{
		}
	}
}
