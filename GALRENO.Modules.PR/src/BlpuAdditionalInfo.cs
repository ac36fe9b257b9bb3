/*
 * Extra details for one property, loaded by GetBlpuAdditionalInfo from PR_ADD_BLPU_INFO where
 * PKEYVAL equals the property key. That method returns null without querying when the key is null
 * or empty.
 */
using System;
using GALRENO.Persistence;
using GALRENO.Persistence.Auditing;
using GALRENO.UniformAppServices;
using NullableTypes;

namespace GALRENO.Modules.PR
{
	/// <summary>
	/// Additional information held for a BLPU.
	/// </summary>
	public class BlpuAdditionalInfo : IHasRowLevelAuditing
	{
		public String PropertyKeyVal;
		public String U_VERSION;
		public String PropertyStatusCode;
		public String PropertyStatusText;
		public String PropertyTypeCode;
		public String PropertyTypeText;
		public NullableDecimal SiteArea;
		public NullableDateTime DateCreated;
		public NullableDateTime DateUpdated;
		public String ParishCode;
		public String ParishName;
		public String WardCode;
		public String WardName;

		public BlpuAdditionalInfo()
		{
		}

		/// <summary>
		/// Write-only audit hooks: through IHasRowLevelAuditing the auditing layer can set the
		/// update and create stamps, which go into DateUpdated and DateCreated.
		/// </summary>
		NullableDateTime IHasRowLevelAuditing.UpdateDate
		{
			set { DateUpdated = value; }
		}

		NullableDateTime IHasRowLevelAuditing.CreateDate
		{
			set { DateCreated = value; }
		}
	}
}
