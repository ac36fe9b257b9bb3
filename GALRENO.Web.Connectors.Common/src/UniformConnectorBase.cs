/*
 * Provides the shared SOAP operations that every connector web service inherits: listing database
 * aliases, logging on and off, checking login status and reading a CNCODE lookup list. Each
 * request builds an AspSessionAuthenticationManager from the current HTTP context in the
 * constructor. That manager is the only state the web methods share, and the login stored through
 * it is what later calls see. Subclass web methods call requireLoginForWebMethod before doing any
 * work; it demands a stored login and logs in again when the database login record no longer
 * matches. Every web method logs the request, and errors are logged (except security exceptions in
 * GetCnCodeList) and then rethrown unchanged.
 */
using System;
using System.Xml.Serialization;
using System.Web.Services;
using System.Web.Services.Protocols;
using GALRENO.UniformAppServices;
using GALRENO.UniformAppServices.LogService;
using GALRENO.CentralServices.SC.Authentication;
using GALRENO.UniformAppServices.DbConnection;
using GALRENO.Persistence;
using GALRENO.Persistence.QueryObjects;
using GALRENO.Persistence.ORMetadata;
using GALRENO.Web.Connectors.Common.UniformXsdTypes;
using GALRENO.CentralServices.CN;
using GALRENO.CentralServices.SC;

namespace GALRENO.Web.Connectors.Common
{
	/// <summary>
	/// This abstract class is designed to be inherited by concrete connector web service classes.
	/// </summary>
	[WebServiceBinding(Name="CommonConnectorSoapBinding", Namespace="http://www.connector-vendor.example/webservices/connectors/common/interface", Location=@"/wsdl/CommonConnector-Interface-1.0.wsdl")]
	public abstract class UniformConnectorBase : System.Web.Services.WebService
	{
		#region member fields

		/// <summary>
		/// Holds the caller's login state for the current request; it is set in the constructor and
		/// read by every web method.
		/// </summary>
		protected AspSessionAuthenticationManager m_sessionAuthManager;

		#endregion


		#region constructor

		/// <summary>
		/// The constructor creates the session authentication manager and loads the credentials of the current http context.
		/// </summary>
		public UniformConnectorBase()
		{
			// ASP.NET creates a new web service instance for each call, so the manager is rebuilt
			// from the current HTTP context on every request rather than kept between calls.
			m_sessionAuthManager = new AspSessionAuthenticationManager();
			
			// load the current http context into the session authentication manager
			m_sessionAuthManager.LoadCredentialsFromHttpContext();
			AspLogUtils.SetAspSessionNdc( m_sessionAuthManager.UniqueContextID );
		}

		#endregion
		#region simple call members


		/// <summary>
		/// Needs no login, so a client can pick a valid alias before calling LogonToConnector; the
		/// returned aliases leave out their connection details.
		/// </summary>
		[WebMethod(EnableSession=true, Description="Retrieves a list of the UNI-form Web database aliases available from this host.  Calls to the LogonToConnector method must pass a valid database alias from this list."), SoapDocumentMethod("http://www.connector-vendor.example/webservices/connectors/common/actions/GetUniformDatabaseAliases",
			 RequestNamespace="http://www.connector-vendor.example/webservices/connectors/common/messagetypes", ResponseNamespace="http://www.connector-vendor.example/webservices/connectors/common/messagetypes", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped, Binding="CommonConnectorSoapBinding")]
		[return: XmlArray("ArrayOfUniformDatabaseAlias", Namespace="http://www.connector-vendor.example/schema/uniform/72b/common/connectortypes")]
		[return: XmlArrayItem("UniformDatabaseAlias", Namespace="http://www.connector-vendor.example/schema/uniform/72b/common/connectortypes")]
		public UniformDatabaseAliasWithoutConnectionInfo[] GetUniformDatabaseAliases()
		{
			ProcessScopedLog.Info( "Request made to WebMethod GetUniformDatabaseAliases()" );
			try
			{
				return DatabaseAliasHelper.GetAvailableAliasesWithoutConnInfo();
			}
			catch( Exception x )
			{
				ProcessScopedLog.Error( "An error occured during execution of the WebMethod GetUniformDatabaseAliases.", x );
				// A bare throw keeps the original exception and its stack trace, so after logging,
				// the SOAP fault sent to the client reports the real error.
				throw; 
			}


		}


		[WebMethod(EnableSession=true, Description="Attempts to log a user on to the Connector with a given set of credentials. Requires a valid database alias together with a UNI-form username and password.  Returns a struct describing the results of the login attempt."), SoapDocumentMethod("http://www.connector-vendor.example/webservices/connectors/common/actions/LogonToConnector", RequestNamespace="http://www.connector-vendor.example/webservices/connectors/common/messagetypes", ResponseNamespace="http://www.connector-vendor.example/webservices/connectors/common/messagetypes", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped, Binding="CommonConnectorSoapBinding")]
		[return: XmlElement(ElementName="UniformLoginResponse", Namespace="http://www.connector-vendor.example/schema/uniform/72b/common/connectortypes")]
		public LoginResponse LogonToConnector( [XmlElement(Namespace="http://www.connector-vendor.example/schema/uniform/72b/common/connectortypes")] LoginCredentials UniformLoginCredentials )
		{
			// Only the alias and the user name are written to the log; the password is left out.
			ProcessScopedLog.Info( "Request made to WebMethod LogonToConnector(), DatabaseID=\"" + UniformLoginCredentials.DatabaseID + "\", UniformUserName=\"" + UniformLoginCredentials.UniformUserName + "\"" );

			try
			{
				// Only the alias is checked here; an empty user name or password is passed on to
				// LoginToUniform to judge.
				if ( StringUtils.StringIsNullOrEmpty( UniformLoginCredentials.DatabaseID ) )
					throw new ArgumentNullException( "DatabaseID", "A database alias ID must be provided to log in to UNI-form." );

				// LoginResponse is a struct, which is why the already-logged-in branch can fill it
				// field by field without new.
				LoginResponse loginResponse;

				// An existing session login short-circuits the call: it reports success without
				// looking at the supplied alias, user or password, so switching identity needs
				// LogoffFromConnector first.
				if ( m_sessionAuthManager.CredentialsExist() )
				{
					loginResponse.LogonSuccessful = true;
					loginResponse.Message = "Already logged in.";
				}
				else
					loginResponse = m_sessionAuthManager.LoginToUniform( UniformLoginCredentials.DatabaseID, UniformLoginCredentials.UniformUserName, UniformLoginCredentials.UniformPassword, true );
				return loginResponse;
			}
			catch( Exception x )
			{
				ProcessScopedLog.Error( "An error occured during execution of the WebMethod LogonToConnector.", x );
				throw; 
			}
		}


		[WebMethod(EnableSession=true, Description="Returns a list of CNCODE lookup values corresponding to the specified list name."), SoapDocumentMethod("http://www.connector-vendor.example/webservices/connectors/common/actions/GetCnCodeList", RequestNamespace="http://www.connector-vendor.example/webservices/connectors/common/messagetypes", ResponseNamespace="http://www.connector-vendor.example/webservices/connectors/common/messagetypes", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped, Binding="CommonConnectorSoapBinding")]
		[return: XmlElement(ElementName="CnCodeList", Namespace="http://www.connector-vendor.example/schema/uniform/72b/common/uniformtypes")]
		public CnCodeListType GetCnCodeList(string ListName)
		{
			ProcessScopedLog.Info( "Request made to WebMethod GetCnCodeList(ListName), ListName=\"" + ListName + "\"." );
			// Called outside the try, so a missing or unrecoverable login goes straight to the
			// caller without being logged as an error.
			requireLoginForWebMethod();

			try
			{
				CnCodeList cnCodeList = null;

				// The persistence session uses the database alias stored at login and is disposed
				// before the result is converted to the response type.
				using( PersistenceSession ps = new PersistenceSession( m_sessionAuthManager.CurrentCredentials.DatabaseID ) )
				{
					OrderBys orderBys = new OrderBys();
					// Codes come back sorted by CODEVALUE ascending, so stored values B, A, C are
					// returned as A, B, C.
					orderBys.AppendOrderBy("CODEVALUE", OrderByDirection.Ascending);

					cnCodeList = CnCodeManager.GetCnCodeListFromDb( ps, ListName, orderBys );
				}

				// A null lookup result is reported as RecordDoesNotExistException rather than
				// returned as an empty list.
				if ( cnCodeList == null )
					throw new RecordDoesNotExistException( "There is no CnCodeList matching the ListName \"" + ListName + "\"." );

				return CnCodeListType.InstantiateFromDomainObject( cnCodeList );
			}
			catch( Exception x )
			{
				if( !( x is UniformSecurityException ) ) // Security exceptions are always user caused, no need to report unless debugging
					ProcessScopedLog.Error( "An error occured during execution of the WebMethod GetCnCodeList.", x );
				throw; 
			}

		}

		[WebMethod(EnableSession=true, Description="Logs off the current session from the connector."), SoapDocumentMethod("http://www.connector-vendor.example/webservices/connectors/common/actions/LogoffFromConnector", RequestNamespace="http://www.connector-vendor.example/webservices/connectors/common/messagetypes", ResponseNamespace="http://www.connector-vendor.example/webservices/connectors/common/messagetypes", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped, Binding="CommonConnectorSoapBinding")]
		[return: XmlElement(ElementName="UniformLogoffResponse", Namespace="http://www.connector-vendor.example/schema/uniform/72b/common/connectortypes")]
		public UniformLogoffResponseType LogoffFromConnector()
		{
			ProcessScopedLog.Info("Request made to WebMethod LogoffFromConnector().");

			try
			{
				UniformLogoffResponseType response = new UniformLogoffResponseType();

				// Logging off without a login is not an error: the method returns LogoffSuccessful
				// false with a message instead of throwing.
				if ( !m_sessionAuthManager.CredentialsExist() )
				{
					response.LogoffSuccessful = false;
					response.Message = "Not logged in.";
				}
				else
				{
					m_sessionAuthManager.LogoutFromUniform( LogoutLogType.AbandonSession );
					response.LogoffSuccessful = true;
					// DateTime.Now gives the server's local time, formatted by the current
					// culture.
					response.Message = "Logged off at " + System.DateTime.Now + ".";
				}

				return response;
			}
			catch( Exception x )
			{
				ProcessScopedLog.Error( "An error occured during execution of the WebMethod LogoffFromConnector.", x );
				throw; 
			}


		}

		[WebMethod(EnableSession=true, Description="Returns a boolean flag indicating whether the current session is logged on to this connector."), SoapDocumentMethod("http://www.connector-vendor.example/webservices/connectors/common/actions/GetConnectorLoginStatus", RequestNamespace="http://www.connector-vendor.example/webservices/connectors/common/messagetypes", ResponseNamespace="http://www.connector-vendor.example/webservices/connectors/common/messagetypes", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped, Binding="CommonConnectorSoapBinding")]
		[return: XmlElement(ElementName="LoggedIn")]
		public bool GetConnectorLoginStatus()
		{
			ProcessScopedLog.Info( "Request made to WebMethod GetConnectorLoginStatus().");

			try
			{
				// Only checks that credentials are stored. Unlike requireLoginForWebMethod, it
				// does not confirm that the database login record is still valid, so a true result
				// can still be followed by a forced re-login.
				return m_sessionAuthManager.CredentialsExist();
			}
			catch( Exception x )
			{
				ProcessScopedLog.Error( "An error occured during execution of the WebMethod GetConnectorLoginStatus.", x );
				throw; 
			}

		}

		/// <summary>
		/// Should be called by all subclass web services in order to mandate that the web method requires the caller to log in.
		/// </summary>
		protected void requireLoginForWebMethod()
		{
			// First gate: with no stored credentials there is no login at all, and the call fails
			// with UniformSecurityException.
			if( !m_sessionAuthManager.CredentialsExist() )
				throw new UniformSecurityException( "The current session has not logged in to the Connector.  Login is required before calling this web service method." );
			
			ProcessScopedLog.Debug( "Checking User Login record for match with current session..." );

			// Second gate: credentials exist, but the database login record may have been deleted
			// or replaced by another session with the same identity. In that case the stored user
			// name and password are used to log in again without the caller doing anything.
			if ( !m_sessionAuthManager.UniformDatabaseLoginIsValid() )
			{
				ProcessScopedLog.Info("The User Login record for this session has been deleted or updated by another UNI-form session.  Attempting to force re-login before continuing." );

				AuthenticationCredentials credentials = m_sessionAuthManager.CurrentCredentials;
				LoginResponse response =	m_sessionAuthManager.LoginToUniform( 
													credentials.DatabaseID, 
													credentials.CurrentUniformUser.Name, 
													credentials.CurrentUniformUser.Password, 
													true );
				// Only a failed re-login stops the call; on success the method returns and the
				// caller's web method carries on with the refreshed login.
				if ( !response.LogonSuccessful )
				{
					string strMessage =
						"The User Login record for this session had been overriden by another UNI-form session using the same identity. " +
						"The Connector attempted to re-login but failed.  " +
						"The message returned by the LoginEngine was " + response.Message;

					ProcessScopedLog.Error( strMessage );

					throw new UniformSecurityException(strMessage + "\nYou must login again before continuing.");
				}
			}
		}
		#endregion
	}
}
