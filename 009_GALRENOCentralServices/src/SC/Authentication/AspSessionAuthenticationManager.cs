using System;
using System.Web;

namespace GALRENO.CentralServices.SC.Authentication
{
	/// <summary>
	/// Keeps the credentials of a login in the ASP.NET session, under SESSION_KEY.
	/// </summary>
	public class AspSessionAuthenticationManager : UniformAuthenticationManager
	{
		public const string SESSION_KEY = "UFWEB_UserCredentials";

		public void LoadCredentialsFromHttpContext()
		{
			HttpContext context = HttpContext.Current;
			m_credentials = context == null || context.Session == null ? null
				: context.Session[SESSION_KEY] as AuthenticationCredentials;
		}

		/// <summary>
		/// The ASP.NET session ID of the current request, or "" outside one.
		/// </summary>
		public string UniqueContextID
		{
			get
			{
				HttpContext context = HttpContext.Current;
				return context == null || context.Session == null ? "" : context.Session.SessionID;
			}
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
			HttpContext context = HttpContext.Current;
			if (context != null && context.Session != null)
				context.Session[SESSION_KEY] = credentials;
		}
	}
}
