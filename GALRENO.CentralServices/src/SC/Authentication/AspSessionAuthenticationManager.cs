using System;
using System.Web;
using System.Web.SessionState;

namespace GALRENO.CentralServices.SC.Authentication
{
	/// <summary>
	/// Keeps the credentials of a login in the ASP.NET session, under SESSION_KEY.
	/// </summary>
	public class AspSessionAuthenticationManager : UniformAuthenticationManager
	{
		public const string SESSION_KEY = "UFWEB_UserCredentials";

		/// <summary>
		/// The session of the current request, or null outside one.
		/// </summary>
		private static HttpSessionState currentSession
		{
			get { return HttpContext.Current == null ? null : HttpContext.Current.Session; }
		}

		public void LoadCredentialsFromHttpContext()
		{
			m_credentials = currentSession == null ? null : currentSession[SESSION_KEY] as AuthenticationCredentials;
		}

		/// <summary>
		/// The ASP.NET session ID of the current request, or "" outside one.
		/// </summary>
		public string UniqueContextID
		{
			get { return currentSession == null ? "" : currentSession.SessionID; }
		}

		/// <summary>
		/// Logs out the user of a session that has ended.
		/// </summary>
		public void LogoutUserOnAspSessionEnd(AuthenticationCredentials credentials)
		{
			logout(credentials, LogoutLogType.SessionEnd);
		}

		protected override void storeCredentials(AuthenticationCredentials credentials)
		{
			base.storeCredentials(credentials);
			if (currentSession != null)
				currentSession[SESSION_KEY] = credentials;
		}
	}
}
