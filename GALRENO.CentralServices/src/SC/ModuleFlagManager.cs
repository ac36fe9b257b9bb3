using System;
using GALRENO.Persistence;
using GALRENO.UniformAppServices;

namespace GALRENO.CentralServices.SC
{
	/// <summary>
	/// Per-module switches, kept in SCMODFLAG (SUBSYS, FLAGNAME, FLAGVALUE 'Y' or 'N').
	/// </summary>
	public class ModuleFlagManager
	{
		private const string PROPERTY_DATABASE_LINK_FLAG = "PRLINK";

		private ModuleFlagManager() { }

		public static bool IsPropertyDatabaseLinkEnabled(PersistenceSession session, string strSubSys)
		{
			return getFlag(session, strSubSys, PROPERTY_DATABASE_LINK_FLAG);
		}

		private static bool getFlag(PersistenceSession session, string strSubSys, string strFlagName)
		{
			System.Data.OracleClient.OracleCommand cmd = session.CreateCommand(
				"SELECT FLAGVALUE FROM SCMODFLAG WHERE SUBSYS = :subsys AND FLAGNAME = :flagname");
			cmd.Parameters.AddWithValue("subsys", strSubSys);
			cmd.Parameters.AddWithValue("flagname", strFlagName);
			object value = cmd.ExecuteScalar();
			return value != null && value != DBNull.Value && new YesNoCharField(value.ToString()).Value == YesNoFieldValue.Yes;
		}
	}

	/// <summary>
	/// Raised when a caller is not allowed to do what it asked, for example before it has logged in.
	/// </summary>
	[Serializable]
	public class UniformSecurityException : UniformException
	{
		public UniformSecurityException(string message) : base(message) { }
	}
}
