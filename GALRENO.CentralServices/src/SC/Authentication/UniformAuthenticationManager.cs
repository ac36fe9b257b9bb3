using System;
using System.Data.OracleClient;
using GALRENO.Persistence;
using GALRENO.UniformAppServices;
using GALRENO.UniformAppServices.DbConnection;
using GALRENO.UniformAppServices.LogService;

namespace GALRENO.CentralServices.SC.Authentication
{
	/// <summary>
	/// The outcome of a login attempt.
	/// </summary>
	public struct LoginResponse
	{
		public bool LogonSuccessful;
		public string Message;
	}

	public enum LogoutLogType
	{
		/// <summary>The user logged off.</summary>
		AbandonSession,
		/// <summary>The user's session ended or timed out.</summary>
		SessionEnd
	}

	[Serializable]
	public class UniformUser
	{
		public string Name;
		public string Password;
	}

	/// <summary>
	/// Who is logged in, to which database alias, and the ID of the login record that the login
	/// wrote (SCUSERLOGIN); another login of the same user replaces that record.
	/// </summary>
	[Serializable]
	public class AuthenticationCredentials
	{
		public string DatabaseID;
		public UniformUser CurrentUniformUser;
		public string LoginID;
	}

	/// <summary>
	/// Logs users in to and out of a Uni-form database: the user and password are checked against
	/// SCUSER, and each user has at most one login record in SCUSERLOGIN.
	/// </summary>
	public class UniformAuthenticationManager
	{
		protected AuthenticationCredentials m_credentials;

		public AuthenticationCredentials CurrentCredentials
		{
			get { return m_credentials; }
		}

		public bool CredentialsExist()
		{
			return m_credentials != null;
		}

		/// <summary>
		/// Checks the user and password and writes the user's login record. A login record of
		/// another session is replaced when bOverrideExistingLogin is true; otherwise the login fails.
		/// </summary>
		public LoginResponse LoginToUniform(string strDatabaseID, string strUserName, string strPassword, bool bOverrideExistingLogin)
		{
			LoginResponse response;
			response.LogonSuccessful = false;

			if (DatabaseAliasHelper.GetAlias(strDatabaseID) == null)
			{
				response.Message = "Unknown database alias \"" + strDatabaseID + "\".";
				return response;
			}

			using (PersistenceSession session = new PersistenceSession(strDatabaseID))
			{
				OracleCommand userQuery = session.CreateCommand("SELECT PASSWORD FROM SCUSER WHERE USERID = :userid");
				userQuery.Parameters.AddWithValue("userid", strUserName);
				object password = userQuery.ExecuteScalar();
				if (password == null || password == DBNull.Value || (string)password != strPassword)
				{
					response.Message = "Invalid user name or password.";
					return response;
				}

				if (!bOverrideExistingLogin && findLoginID(session, strUserName) != null)
				{
					response.Message = "User \"" + strUserName + "\" is already logged in.";
					return response;
				}

				AuthenticationCredentials credentials = new AuthenticationCredentials();
				credentials.DatabaseID = strDatabaseID;
				credentials.CurrentUniformUser = new UniformUser();
				credentials.CurrentUniformUser.Name = strUserName;
				credentials.CurrentUniformUser.Password = strPassword;
				credentials.LoginID = Guid.NewGuid().ToString();

				deleteLogin(session, strUserName, null);
				OracleCommand insert = session.CreateCommand(
					"INSERT INTO SCUSERLOGIN (USERID, LOGINID, LOGINDATE) VALUES (:userid, :loginid, :logindate)");
				insert.Parameters.AddWithValue("userid", strUserName);
				insert.Parameters.AddWithValue("loginid", credentials.LoginID);
				insert.Parameters.AddWithValue("logindate", DateTime.Now);
				insert.ExecuteNonQuery();

				storeCredentials(credentials);
			}

			ProcessScopedLog.Info("User \"" + strUserName + "\" logged in to \"" + strDatabaseID + "\".");
			response.LogonSuccessful = true;
			response.Message = "Logged in.";
			return response;
		}

		/// <summary>
		/// False once the user's login record is gone or belongs to another login.
		/// </summary>
		public bool UniformDatabaseLoginIsValid()
		{
			if (m_credentials == null)
				return false;
			using (PersistenceSession session = new PersistenceSession(m_credentials.DatabaseID))
				return findLoginID(session, m_credentials.CurrentUniformUser.Name) == m_credentials.LoginID;
		}

		public void LogoutFromUniform(LogoutLogType logType)
		{
			if (m_credentials == null)
				return;
			logout(m_credentials, logType);
			storeCredentials(null);
		}

		/// <summary>
		/// Keeps the credentials where the next request of the same client finds them.
		/// </summary>
		protected virtual void storeCredentials(AuthenticationCredentials credentials)
		{
			m_credentials = credentials;
		}

		/// <summary>
		/// Deletes the login record of these credentials, if it is still theirs.
		/// </summary>
		protected static void logout(AuthenticationCredentials credentials, LogoutLogType logType)
		{
			using (PersistenceSession session = new PersistenceSession(credentials.DatabaseID))
				deleteLogin(session, credentials.CurrentUniformUser.Name, credentials.LoginID);
			ProcessScopedLog.Info("User \"" + credentials.CurrentUniformUser.Name + "\" logged out (" + logType + ").");
		}

		private static string findLoginID(PersistenceSession session, string strUserName)
		{
			OracleCommand query = session.CreateCommand("SELECT LOGINID FROM SCUSERLOGIN WHERE USERID = :userid");
			query.Parameters.AddWithValue("userid", strUserName);
			object loginID = query.ExecuteScalar();
			return loginID == null || loginID == DBNull.Value ? null : (string)loginID;
		}

		private static void deleteLogin(PersistenceSession session, string strUserName, string strLoginID)
		{
			OracleCommand delete = session.CreateCommand(strLoginID == null
				? "DELETE FROM SCUSERLOGIN WHERE USERID = :userid"
				: "DELETE FROM SCUSERLOGIN WHERE USERID = :userid AND LOGINID = :loginid");
			delete.Parameters.AddWithValue("userid", strUserName);
			if (strLoginID != null)
				delete.Parameters.AddWithValue("loginid", strLoginID);
			delete.ExecuteNonQuery();
		}
	}
}
