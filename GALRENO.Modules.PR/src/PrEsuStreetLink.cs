/*
 * Row linking a street to an ESU. GetEsuStreetLinksByStreet returns the links whose ST_KEYVAL
 * equals a given street key, as an array.
 */
using System;
using GALRENO.Persistence;
using GALRENO.Persistence.Auditing;
using GALRENO.UniformAppServices;
using NullableTypes;

namespace GALRENO.Modules.PR
{
	/// <summary>
	/// Links an ESU to a street.
	/// </summary>
	public class PrEsuStreetLink : IHasRowLevelAuditing
	{
		public String KeyValue;
		public String StreetKeyValue;
		public String EsuKeyValue;
		public String U_VERSION;
		public NullableDecimal CurrencyFlag;
		public NullableDateTime StartDate;
		public NullableDateTime EndDate;
		public NullableDecimal NsgReleaseNumber;
		public NullableDecimal NlpgReleaseNumber;
		public NullableDateTime CreatedDate;
		public NullableDateTime UpdatedDate;

		/// <summary>
		/// These explicit interface setters let the auditing layer stamp UpdatedDate and
		/// CreatedDate, while the public fields stay readable and writable as well.
		/// </summary>
		NullableDateTime IHasRowLevelAuditing.UpdateDate
		{
			set { UpdatedDate = value; }
		}

		NullableDateTime IHasRowLevelAuditing.CreateDate
		{
			set { CreatedDate = value; }
		}

		public PrEsuStreetLink()
		{
		}
	}
}
