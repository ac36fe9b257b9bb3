using System;
using System.Data.OracleClient;
using System.Reflection;
using System.Text;
using GALRENO.CentralServices.CN;
using GALRENO.CentralServices.SC.Authentication;
using GALRENO.Modules.PR;
using GALRENO.Modules.XP;
using GALRENO.Persistence;
using GALRENO.Persistence.ORMetadata;
using GALRENO.Persistence.QueryObjects;
using GALRENO.UniformAppServices;
using NullableTypes;

namespace GALRENO.Modules.DC
{
	/// <summary>
	/// Reads and creates DC applications in the database of the given credentials. Applications
	/// are read through the view DCAPPL_VIEW and written to the table DCAPPL.
	/// </summary>
	public class DcManager : IDisposable
	{
		private const string SUBSYS = "DC";
		private const string APPLICATION_TABLE = "DCAPPL";

		private PersistenceSession m_session;

		/// <summary>The screen that makes the requests.</summary>
		public string ScreenName;

		public DcManager(AuthenticationCredentials credentials)
		{
			m_session = new PersistenceSession(credentials.DatabaseID);
		}

		public DcApplication GetDcApplicationByReferenceValue(string strRefVal)
		{
			return (DcApplication)m_session.RetrieveObject(selectWhere("REFVAL", strRefVal), typeof(DcApplication));
		}

		public DcApplication GetDcApplicationByTechnicalKey(string strKeyVal)
		{
			return (DcApplication)m_session.RetrieveObject(selectWhere("CASENO", strKeyVal), typeof(DcApplication));
		}

		/// <summary>
		/// Every application with this alternative reference; none gives an empty array.
		/// </summary>
		public DcApplication[] GetDcApplicationsByAlternativeReference(string strAltRef)
		{
			SelectStatement select = selectWhere("ALTREF", strAltRef);
			select.OrderBys.AppendOrderBy("CASENO", OrderByDirection.Ascending);
			return (DcApplication[])m_session.RetrieveObjectList(select, typeof(DcApplication)).ToArray(typeof(DcApplication));
		}

		public CnCodeNameValuePair GetDcApplicationStatusByTechnicalKey(string strKeyVal)
		{
			DcApplication app = GetDcApplicationByTechnicalKey(strKeyVal);
			if (app == null)
				throw new RecordDoesNotExistException("There is no DC Application with the technical key \"" + strKeyVal + "\".");
			CnCodeNameValuePair status = new CnCodeNameValuePair();
			status.CodeValue = app.ApplicationStatus;
			status.CodeText = app.ApplicationStatus_Text;
			return status;
		}

		/// <summary>
		/// Checks the site's UPRN and address against the property database, gives the application
		/// its new CASENO and REFVAL and the received date, inserts it and records the payment,
		/// if any, against it.
		/// </summary>
		public void CreateDcApplication(DcApplication app, AmountsReceived payment)
		{
			validateSite(app);

			long lNextNumber = nextKey(APPLICATION_TABLE);
			app.ApplicationKeyValue = "DCAPP" + lNextNumber.ToString("0000000");
			app.ReferenceValue = DateTime.Today.ToString("yy") + "/" + lNextNumber.ToString("00000") +
				(StringUtils.StringIsNullOrEmpty(app.ApplicationType) ? "" : "/" + app.ApplicationType);
			app.DateApplicationReceived = new NullableDateTime(DateTime.Today);

			insertApplication(app);

			if (payment != null)
			{
				OracleCommand insert = m_session.CreateCommand(
					"INSERT INTO XPAMTREC (SUBSYS, CASENO, DATERECEIVED, AMOUNTRECEIVED, PAYMENTMETHOD, PAYERNAME, PAYERADDRESS, NAMEONCHEQUE)" +
					" VALUES (:subsys, :caseno, :datereceived, :amountreceived, :paymentmethod, :payername, :payeraddress, :nameoncheque)");
				insert.Parameters.AddWithValue("subsys", SUBSYS);
				insert.Parameters.AddWithValue("caseno", app.ApplicationKeyValue);
				insert.Parameters.AddWithValue("datereceived", payment.DateReceived);
				insert.Parameters.AddWithValue("amountreceived", payment.AmountReceived);
				insert.Parameters.AddWithValue("paymentmethod", payment.PaymentMethod);
				insert.Parameters.AddWithValue("payername", payment.PayerName);
				insert.Parameters.AddWithValue("payeraddress", payment.PayerAddress);
				insert.Parameters.AddWithValue("nameoncheque", payment.NameOnCheque);
				insert.ExecuteNonQuery();
			}
		}

		public void Dispose()
		{
			if (m_session != null)
				m_session.Dispose();
			m_session = null;
		}

		private static SelectStatement selectWhere(string strColumn, string strValue)
		{
			SelectStatement select = SelectStatementBuilder.BuildStatementWithWhereSql(typeof(DcApplication), strColumn + " = :value");
			select.Parameters["value"] = strValue;
			return select;
		}

		/// <summary>
		/// A found BLPU gives the site its property key, map references, parish, ward and property
		/// status and type; an address that doesn't match the UPRN is handled as the link rules say.
		/// </summary>
		private void validateSite(DcApplication app)
		{
			PropertyDatabaseLinkValidator validator = new PropertyDatabaseLinkValidator(m_session);
			Blpu blpu = validator.ValidateUprn(app.UPRN, SUBSYS);
			if (blpu == null)
				return;

			AddressUprnPairValidationResult result = validator.ValidateAddressUprnPair(app.UPRN, app.Address);
			if (result.DiscardUprn)
			{
				app.UPRN = null;
				return;
			}
			if (result.ReplaceAddress)
				app.Address = result.ReplacementAddress;

			app.PropertyKeyVal = blpu.KeyVal;
			app.MapEastings = blpu.MapEast;
			app.MapNorthings = blpu.MapNorth;
			BlpuAdditionalInfo info = new PropertyDatabaseHelper(m_session).GetBlpuAdditionalInfo(blpu.KeyVal);
			if (info != null)
			{
				app.Parish = info.ParishCode;
				app.Ward = info.WardCode;
				app.PropertyStatus = info.PropertyStatusCode;
				app.PropertyType = info.PropertyTypeCode;
			}
		}

		/// <summary>
		/// The next number of a key (SCKEYGEN).
		/// </summary>
		private long nextKey(string strKeyName)
		{
			OracleCommand update = m_session.CreateCommand("UPDATE SCKEYGEN SET NEXTVAL = NEXTVAL + 1 WHERE KEYNAME = :keyname");
			update.Parameters.AddWithValue("keyname", strKeyName);
			if (update.ExecuteNonQuery() != 1)
				throw new UniformException("There is no key \"" + strKeyName + "\" in SCKEYGEN.");
			OracleCommand query = m_session.CreateCommand("SELECT NEXTVAL FROM SCKEYGEN WHERE KEYNAME = :keyname");
			query.Parameters.AddWithValue("keyname", strKeyName);
			return Convert.ToInt64(query.ExecuteScalar());
		}

		/// <summary>
		/// Inserts every mapped field of the application but the read-only _Text and _Name ones.
		/// </summary>
		private void insertApplication(DcApplication app)
		{
			StringBuilder columns = new StringBuilder();
			StringBuilder values = new StringBuilder();
			OracleCommand insert = m_session.CreateCommand(null);
			foreach (FieldMap field in ClassMapRepository.GetClassMap(typeof(DcApplication)).Fields)
			{
				if (field.Name.EndsWith("_Text") || field.Name.EndsWith("_Name"))
					continue;
				if (columns.Length > 0)
				{
					columns.Append(", ");
					values.Append(", ");
				}
				columns.Append(field.Column);
				values.Append(":" + field.Column);
				insert.Parameters.AddWithValue(field.Column, toDbValue(typeof(DcApplication).GetField(field.Name).GetValue(app)));
			}
			insert.CommandText = "INSERT INTO " + APPLICATION_TABLE + " (" + columns + ") VALUES (" + values + ")";
			insert.ExecuteNonQuery();
		}

		private static object toDbValue(object value)
		{
			if (value is INullable)
				return ((INullable)value).IsNull ? DBNull.Value : value.GetType().GetProperty("Value").GetValue(value, null);
			if (value is YesNoCharField)
				return (object)value.ToString() ?? DBNull.Value;
			return value ?? DBNull.Value;
		}
	}
}
