using System;
using System.Web;
using System.Configuration;
using System.Web.SessionState;

using GALRENO.UniformAppServices;
using LogService = GALRENO.UniformAppServices.LogService;
using GALRENO.CentralServices.SC.Authentication;
using GALRENO.Web.Connectors.Common;

namespace GALRENO.Web.Connectors.Common
{
	/// <summary>
	/// Description of CommonConnectorHttpModule.
	/// </summary>
	public class CommonConnectorHttpModule : IHttpModule
	{
        #region fields

        /// <summary>
        /// Static, so it is shared by every module instance ASP.NET creates. It becomes true only
        /// after a successful load, so a failed load is tried again on the next Init.
        /// </summary>
        private static bool m_bConfigLoaded = false;
     
        #endregion


        #region constructors
        public CommonConnectorHttpModule()
		{

		}
        #endregion



        #region IHttpModule implementation

        /// <summary>
        /// ASP.NET calls Init once per pooled HttpApplication instance, so this runs many times per
        /// application, and the static flag limits it to one successful load.
        /// </summary>
        public void Init(HttpApplication httpApp)
        {
            //Load the configuration once for the lifetime of the application
            LoadConnectorConfiguration(httpApp);

            //hook up the events we are interested in to our event handlers defined below
            httpApp.PostRequestHandlerExecute += new EventHandler(OnPostRequestHandlerExecute);

            //hook up a Session event handler if there is a SessionStateModule loaded
            HttpModuleCollection modColl = httpApp.Modules;
            // Only a module registered under the name "Session" is checked. If it is absent or of
            // another type, no End handler is wired and users are not logged out when sessions
            // end.
            IHttpModule aModule = modColl["Session"];
            if (aModule is SessionStateModule)
            {
                //cast to expected specific type
                SessionStateModule ourSessionModule = (SessionStateModule)aModule;
                //wire up our handler for the End event
                ourSessionModule.End += new EventHandler(this.OnSessionEnd);
            }
        }

        public void Dispose()
        {
        }

        #endregion IHttpModule implementation

        #region public methods

        /// <summary>
        /// Loads the connector configuration once and stores it in Application scope.
        /// </summary>
        /// <param name="httpApp"></param>
        public void LoadConnectorConfiguration (HttpApplication httpApp)
        {
            // A loader that cannot be created throws, but a null configuration only logs an error
            // and leaves the flag false.
            if (! m_bConfigLoaded)
            {
                //instantiate the configuration loader
                IConnectorConfigLoader configService = ConfigurationLoaderFactory.Create();
                if (configService==null)
                    throw new ConnectorException ("Could not create Configuration Loader for this connector.  Check web.config settings.");

                //Load the configuration
                UniformConnectorConfiguration config = configService.GetConnectorConfiguration();
                if (config != null)
                {
                    LogService.ProcessScopedLog.Debug ("Connector configuration loaded successfully." );

                    //store the configuration in Application scope
                    HttpApplicationConfigurationStore.SaveConnectorConfiguration(config);

                    //Set our configuration loaded flag
                    m_bConfigLoaded = true;
                }
                else
                    LogService.ProcessScopedLog.Error ("Connector configuration failed to load successfully." );

             }
        }


        /// <summary>
        /// Defines an event handler for the Session which is hooked up when the Http module itself is
        /// Initialise()'d to let the Uniform Common Connector clear down resources when the Session is closed.
        /// A session that ends outside a request, with no application context, is left to the application's Session_End.
        /// </summary>
        public void OnSessionEnd(Object o, EventArgs ea)
        {
            HttpApplication app = o as HttpApplication;
            if (app != null && app.Context != null && app.Context.Session != null)
            {
                //if an authentication credentials object exists pass it off to the session state correlation object to handle.
                AuthenticationCredentials credentials = app.Context.Session[AspSessionAuthenticationManager.SESSION_KEY] as AuthenticationCredentials;
                // Only an AuthenticationCredentials object stored under the manager's key triggers
                // logout; a missing value or one of another type is ignored.
                if (credentials != null)
                {
                    AspSessionAuthenticationManager authMan = new AspSessionAuthenticationManager();
                    authMan.LogoutUserOnAspSessionEnd(credentials);
                }
            }
        }

        #endregion public methods



              
        #region event handlers

        /// <summary>
        /// Clears the ASP.NET session NDC at the end of each request.
        /// </summary>
        /// <param name="o"></param>
        /// <param name="ea"></param>
        public void OnPostRequestHandlerExecute (Object o, EventArgs ea)
        {
            //By the end of the service call deplete the Ndc Stack ready for the next service call
            AspLogUtils.ClearAspSessionNdc();
        }

        #endregion event handlers

           
	}
}
