/*
 * ASP.NET application class whose only working handler is Session_End. When a session ends, any
 * AuthenticationCredentials stored under AspSessionAuthenticationManager.SESSION_KEY are passed to
 * a new manager to log the user out. Every other event handler, and InitializeComponent, is empty.
 */
namespace GALRENO.Web.Connectors.Planning
{
	using System;
	using System.ComponentModel;
	
	using GALRENO.CentralServices.SC.Authentication;
	
	public class Global : System.Web.HttpApplication
	{

		public Global()
		{
			InitializeComponent();
		}	
		
		protected void Application_Start(Object sender, EventArgs e)
		{

		}
		
		protected void Session_Start(Object sender, EventArgs e)
		{

		}

		protected void Application_BeginRequest(Object sender, EventArgs e)
		{

		}

		protected void Application_EndRequest(Object sender, EventArgs e)
		{

		}

		protected void Application_PostRequestHandlerExecute(Object sender, EventArgs e)
		{

		}

		protected void Application_Error(Object sender, EventArgs e)
		{

		}

		protected void Session_End(Object sender, EventArgs e)
		{
			// The as cast yields null when the key is missing or holds another type, so sessions
			// without a signed-in user skip the logout. ASP.NET raises Session_End only for
			// in-process session state.
			AuthenticationCredentials credentials = Session[AspSessionAuthenticationManager.SESSION_KEY] as AuthenticationCredentials;
			if (credentials != null)
			{
				// Log the authenticated user out
				AspSessionAuthenticationManager authenticationManager = new AspSessionAuthenticationManager();
				authenticationManager.LogoutUserOnAspSessionEnd(credentials);
			}
		}

		protected void Application_End(Object sender, EventArgs e)
		{

		}

		#region Web Form Designer generated code
		private void InitializeComponent()
		{    
		
		}
		#endregion
	}
}
