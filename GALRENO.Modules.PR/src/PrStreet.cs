/*
 * Street record that GetStreetByKeyVal loads from PR_STREET by KEYVAL, with explicit audit setters
 * that feed its created and updated dates.
 */
using System;
using GALRENO.Persistence;
using GALRENO.Persistence.Auditing;
using GALRENO.UniformAppServices;
using NullableTypes;

namespace GALRENO.Modules.PR
{
	/// <summary>
	/// Corresponds to the PrStreet database object.
	/// </summary>
	public class PrStreet : IHasRowLevelAuditing
	{
		/// <summary>
		/// The key that GetStreetByKeyVal looks up.
		/// </summary>
		public String KeyValue;
		public String U_VERSION;
		/// <summary>
		/// Numbers use NullableDecimal and dates use NullableDateTime, so a missing column value
		/// can be held without inventing a default number or date.
		/// </summary>
		public NullableDecimal Usrn;
		public NullableDecimal VersionNumber;
		public NullableDecimal CurrencyFlag;
		public String StreetType;
		public String AuthorityCode;
		public NullableDateTime StartDate;
		public NullableDateTime ClosureDate;
		/// <summary>
		/// Start and end coordinates are held as strings, unlike the numeric fields above.
		/// </summary>
		public String StartEastings;
		public String StartNorthings;
		public String EndEastings;
		public String EndNorthings;
		public NullableDecimal Tolerance;
		public String StreetSubTypeCode;
		public String StreetUseCode;
		public NullableDecimal NsgReleaseNumber;
		public NullableDecimal NlpgReleaseNumber;		
		public String ReasonForExclusionCode;		
		public NullableDateTime CreatedDate;
		public NullableDateTime UpdatedDate;

		/// <summary>
		/// Audit stamps arrive only through these interface setters and land in UpdatedDate and
		/// CreatedDate.
		/// </summary>
		NullableDateTime IHasRowLevelAuditing.UpdateDate
		{
			set { UpdatedDate = value; }
		}

		NullableDateTime IHasRowLevelAuditing.CreateDate
		{
			set { CreatedDate = value; }
		}		
	}
}
