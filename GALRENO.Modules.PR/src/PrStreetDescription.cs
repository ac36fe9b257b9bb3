/*
 * Name details for a street, which GetStreetDescriptionByKeyVal loads from PR_ST_DESC by KEYVAL.
 */
using System;
using GALRENO.Persistence;
using GALRENO.Persistence.Auditing;
using GALRENO.UniformAppServices;
using NullableTypes;

namespace GALRENO.Modules.PR
{
	/// <summary>
	/// Corresponds to the PrStreetDescription database object.
	/// </summary>
	public class PrStreetDescription : IHasRowLevelAuditing
	{
		public String KeyValue;
		public String ParentStreetKeyValue;
		public String U_VERSION;
		public String StreetName;
		public String LocalityName;
		public String TownName;
		public String CountyName;
		public String StreetNameUseCode;
		public String DependantStreet;
		public String TradingEstate;
		public String DistrictName;
		public String PostalTown;
		public String PostalCounty;
		public NullableDateTime CreatedDate;
		public NullableDateTime UpdatedDate;

		/// <summary>
		/// Several of the name fields above have a flag named after them. All flags are plain
		/// strings, and this class places no limit on their values.
		/// </summary>
		public String StreetNameExclusionFlag;
		public String LocalityNameExclusionFlag;
		public String TownNameExclusionFlag;
		public String CountyNameExclusionFlag;
		public String DependantStreetExclusionFlag;
		public String TradingEstateExclusionFlag;
		public String DistrictNameExclusionFlag;

		/// <summary>
		/// The auditing layer writes its update and create stamps into UpdatedDate and CreatedDate
		/// through these interface setters.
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
