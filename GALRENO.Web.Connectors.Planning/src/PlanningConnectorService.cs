/*
 * Exposes SOAP web methods that look up planning applications by reference value, alternative
 * reference or technical key, report an application's status, and create a new application. Each
 * method follows the same order: log the request, call requireLoginForWebMethod, open a DcManager
 * with the session's credentials, set its ScreenName, make one call, and dispose the manager. Only
 * then are domain objects converted into XML wrapper types. Errors are logged and rethrown with
 * throw;, which keeps the original stack trace, and the web service layer reports them to the
 * client as SOAP faults. CreateDcApplication also applies configuration, sends a new-application
 * e-mail on success, and sends an error e-mail for failures other than UniformSecurityException.
 */
using System;
using System.Web.Services;
using System.Web.Services.Protocols;
using System.Xml.Serialization;
using GALRENO.Modules.DC;
using GALRENO.Modules.XP;
using GALRENO.UniformAppServices;
using GALRENO.UniformAppServices.LogService;
using GALRENO.CentralServices.CN;
using GALRENO.CentralServices.SC;
using GALRENO.CentralServices.SC.Authentication;
using GALRENO.Web.Connectors.Common;
using GALRENO.Web.Connectors.Common.UniformXsdTypes;

namespace GALRENO.Web.Connectors.Planning
{
	#region Service Implementation

	/// <summary>
	/// The PlanningConnectorService class provides methods to submit and retrieve Planning Applications 
	/// to and from the UNI-form system.
	/// </summary>
	[WebService(Namespace=PlanningConnectorNamespaceConstants.XMLNS_SERVICE,
	 Name="PlanningConnectorService",
	 Description="The UNI-form Planning Connector Service provides methods to submit and retrieve Planning Applications to and from the UNI-form system.<br/>All content &#169; <a href=\"http://www.galreno.example\">GALRENO Ltd</a> and its licensor(s). All rights reserved. ")]
	[WebServiceBinding(Name="PlanningConnectorSoapBinding", Namespace=PlanningConnectorNamespaceConstants.XMLNS_INTERFACE, Location="/wsdl/PlanningConnector-Interface-1.0.wsdl")]
	public class PlanningConnectorService : UniformConnectorBase
	{
		/// <summary>
		/// Passed as ScreenName to each DcManager this service opens.
		/// </summary>
		private const string m_scCONNECTOR_SCREENNAME = "PLANCONN";
        /// <summary>
        /// Static, so one helper, and one reading of its configuration, serves every request. It is
        /// created when the class is first used, and an exception from its constructor surfaces as
        /// a TypeInitializationException.
        /// </summary>
        private static PlanningConnectorEmailHelper m_emailHelper = new PlanningConnectorEmailHelper();

		[WebMethod(EnableSession=true, Description="Retrieves a single DC Application record by its Reference Value (REFVAL).")]
		[SoapDocumentMethod(RequestNamespace=Planning.PlanningConnectorNamespaceConstants.XMLNS_ITF_MESSAGETYPES, Use=System.Web.Services.Description.SoapBindingUse.Literal, Action=PlanningConnectorNamespaceConstants.ACTION_URI_PREFIX + "GetDcApplicationByReferenceValue", ResponseNamespace=Planning.PlanningConnectorNamespaceConstants.XMLNS_ITF_MESSAGETYPES, ParameterStyle=SoapParameterStyle.Wrapped, Binding="PlanningConnectorSoapBinding")]
		[return: XmlElement("DcApplication",Namespace=PlanningConnectorNamespaceConstants.XMLNS_DCTYPES)]
		public Planning.DcApplicationType GetDcApplicationByReferenceValue([XmlElement("ReferenceValue")] string strRefVal)
		{
			// The argument is logged inside quotes, so a null prints as empty quotes and leading
			// or trailing spaces stay visible.
			UniformAppServices.LogService.ProcessScopedLog.Info("Request made to WebMethod GetDcApplicationByReferenceValue(string strRefVal), strRefVal=\"" + strRefVal+ "\"");

			try
			{
				// Called before any manager is opened, so the login check always precedes data
				// access. Anything it throws goes through the catch below and is rethrown.
				requireLoginForWebMethod();

				DcApplication theDcApp;

                // The using block disposes the manager before the result is wrapped.
                using (DcManager theDCManager = new DcManager(m_sessionAuthManager.CurrentCredentials))
                {
                    theDCManager.ScreenName = m_scCONNECTOR_SCREENNAME;
                    theDcApp = theDCManager.GetDcApplicationByReferenceValue(strRefVal);
                }
				
				// makeXmlWrapperFromDcApp maps a null domain object to null, so when the manager
				// returns null the response carries no DcApplication element.
				return makeXmlWrapperFromDcApp(theDcApp);
				
			}//try 
			catch (Exception ex)
			{
                UniformAppServices.LogService.ProcessScopedLog.Error("An error occured during execution of the WebMethod GetDcApplicationByReferenceValue.", ex);
				
				//pass the exception onto the client
				throw;
			}    
		}

		[WebMethod(EnableSession=true, Description="Retrieves an array of DC Application records matching an Alternative Reference Value (ALTREF).")]
		[SoapDocumentMethod(RequestNamespace=Planning.PlanningConnectorNamespaceConstants.XMLNS_ITF_MESSAGETYPES, Use=System.Web.Services.Description.SoapBindingUse.Literal, Action=PlanningConnectorNamespaceConstants.ACTION_URI_PREFIX + "GetDcApplicationsByAlternativeReference", ResponseNamespace=Planning.PlanningConnectorNamespaceConstants.XMLNS_ITF_MESSAGETYPES, ParameterStyle=SoapParameterStyle.Wrapped, Binding="PlanningConnectorSoapBinding")]
		[return: XmlArray("ArrayOfDcApplication", Namespace=Planning.PlanningConnectorNamespaceConstants.XMLNS_DCTYPES)]
		[return: XmlArrayItem("DcApplication", Namespace=Planning.PlanningConnectorNamespaceConstants.XMLNS_DCTYPES)]
		public Planning.DcApplicationType[] GetDcApplicationsByAlternativeReference([XmlElement("AlternativeReference")] string strAltRef)
		{
			UniformAppServices.LogService.ProcessScopedLog.Info("Request made to WebMethod GetDcApplicationsByAlternativeReference(string strAltRef), strAltRef=\"" + strAltRef+ "\"");
			try
			{
				requireLoginForWebMethod();

				DcApplication[] arrDcApps;

                using (DcManager theDCManager = new DcManager(m_sessionAuthManager.CurrentCredentials))
                {
                    theDCManager.ScreenName = m_scCONNECTOR_SCREENNAME;
                    arrDcApps = theDCManager.GetDcApplicationsByAlternativeReference(strAltRef);
                }
				
				// Builds one wrapper per domain object, in the same order. Three matches give a
				// three-element array, and an empty result gives an empty array.
				DcApplicationType [] arrXmlWrappers = new DcApplicationType[arrDcApps.Length];

				for (int i = 0; i < arrDcApps.Length; ++i)
				{
					arrXmlWrappers[i] = makeXmlWrapperFromDcApp(arrDcApps[i]);
				}

				return arrXmlWrappers;
			}//try
			catch (Exception ex)
			{
				UniformAppServices.LogService.ProcessScopedLog.Error("An error occured during execution of the WebMethod GetDcApplicationsByAlternativeReference.", ex);
				
				//pass the exception onto the client
				throw;
			}//catch
		}
		
		[SoapDocumentMethod(RequestNamespace=Planning.PlanningConnectorNamespaceConstants.XMLNS_ITF_MESSAGETYPES, Use=System.Web.Services.Description.SoapBindingUse.Literal, Action=PlanningConnectorNamespaceConstants.ACTION_URI_PREFIX + "GetDcApplicationByTechnicalKey", ResponseNamespace=Planning.PlanningConnectorNamespaceConstants.XMLNS_ITF_MESSAGETYPES, ParameterStyle=SoapParameterStyle.Wrapped, Binding="PlanningConnectorSoapBinding")]
		[WebMethod(EnableSession=true, Description="Retrieves a single DC Application record by its Technical Key Value (CASENO).")]
		[return: XmlElement("DcApplication",Namespace=PlanningConnectorNamespaceConstants.XMLNS_DCTYPES)]
		public Planning.DcApplicationType GetDcApplicationByTechnicalKey([XmlElement("TechnicalKeyValue")] string strKeyVal)
		{
			UniformAppServices.LogService.ProcessScopedLog.Info("Request made to WebMethod GetDcApplicationByTechnicalKey(string strKeyVal), strKeyVal=\"" + strKeyVal + "\"");

			try
			{
				requireLoginForWebMethod();

				DcApplication theDcApp;

                using (DcManager theDCManager = new DcManager(m_sessionAuthManager.CurrentCredentials))
                {
                    theDCManager.ScreenName = m_scCONNECTOR_SCREENNAME;
                    theDcApp = theDCManager.GetDcApplicationByTechnicalKey(strKeyVal);
                }
				
				return makeXmlWrapperFromDcApp(theDcApp);
			}//try 
			catch (Exception ex)
			{
                UniformAppServices.LogService.ProcessScopedLog.Error("An error occured during execution of the WebMethod GetDcApplicationByTechnicalKey.", ex);
				
				//pass the exception onto the client
				throw;
			}    
		}

		[SoapDocumentMethod(RequestNamespace=Planning.PlanningConnectorNamespaceConstants.XMLNS_ITF_MESSAGETYPES, Use=System.Web.Services.Description.SoapBindingUse.Literal, Action=PlanningConnectorNamespaceConstants.ACTION_URI_PREFIX + "GetDcApplicationStatus", ResponseNamespace=Planning.PlanningConnectorNamespaceConstants.XMLNS_ITF_MESSAGETYPES, ParameterStyle=SoapParameterStyle.Wrapped, Binding="PlanningConnectorSoapBinding")]
        [WebMethod(EnableSession = true, Description = "Retrieves the status of a single DC Application record by its Technical Key Value (CASENO).")]
		[return: XmlElement("CnCodeNameValuePair", Namespace="http://www.galreno.example/schema/uniform/72b/common/uniformtypes")]
		public CnCodeNameValuePair GetDcApplicationStatus([XmlElement("TechnicalKeyValue")] string strKeyVal)
		{
			UniformAppServices.LogService.ProcessScopedLog.Info("Request made to WebMethod GetDcApplicationStatus(string strKeyVal), strKeyVal=\"" + strKeyVal + "\"");

			try
			{
				requireLoginForWebMethod();

				CnCodeNameValuePair result;

                using (DcManager theDCManager = new DcManager(m_sessionAuthManager.CurrentCredentials))
                {
                    theDCManager.ScreenName = m_scCONNECTOR_SCREENNAME;
                    result = theDCManager.GetDcApplicationStatusByTechnicalKey(strKeyVal);
                }

				// Returned without conversion. Unlike the other lookups there is no wrapper type,
				// and the response element's namespace is written inline rather than taken from
				// PlanningConnectorNamespaceConstants.
				return result;
			}//try 
			catch (Exception ex)
			{
                UniformAppServices.LogService.ProcessScopedLog.Error("An error occured during execution of the WebMethod GetDcApplicationStatus.", ex);
				
				//pass the exception onto the client
				throw;
			}    
		}

        /// <param name="dcSubmittedApp">A ConnectorSubmittedDcApplication</param>
        /// <returns>A ApplicationIdentification with a Reference Value, Alternative Reference, and Technical Key Value (CASENO)</returns>
		[WebMethod(EnableSession=true, Description="Submits a new DC Application and returns key details for the new record .")]
		[SoapDocumentMethod(RequestNamespace=Planning.PlanningConnectorNamespaceConstants.XMLNS_ITF_MESSAGETYPES, Use=System.Web.Services.Description.SoapBindingUse.Literal, Action=PlanningConnectorNamespaceConstants.ACTION_URI_PREFIX + "CreateDcApplication", ResponseNamespace=Planning.PlanningConnectorNamespaceConstants.XMLNS_ITF_MESSAGETYPES, ParameterStyle=SoapParameterStyle.Wrapped, Binding="PlanningConnectorSoapBinding")]
		[return: XmlElement("ApplicationIdentification",Namespace=PlanningConnectorNamespaceConstants.XMLNS_DCTYPES)]
		public Planning.ApplicationIdentificationType CreateDcApplication([XmlElement("SubmittedDcApplication", Namespace=PlanningConnectorNamespaceConstants.XMLNS_DCTYPES)] Planning.SubmittedDcApplicationType dcSubmittedApp)
		{
			UniformAppServices.LogService.ProcessScopedLog.Info("Request made to WebMethod CreateDcApplication(ConnectorSubmittedDcApplication dcSubmittedApp)");

			try
			{
				requireLoginForWebMethod();

				// The submitted XML becomes a domain object before any manager is opened, so a
				// conversion failure stops the call before the create step runs.
				DcApplication theNewDcApp = dcSubmittedApp.MakeDcApplicationDomainObject();
		
				// If an allocated officer code is specified in the configuration file, use it
                if (!UniformAppServices.StringUtils.StringIsNullOrEmpty(getPlanningConnectorConfig.AllocatedOfficerCode))
				    theNewDcApp.CaseOfficer = getPlanningConnectorConfig.AllocatedOfficerCode;
					
				// Dereferences ApplicationFee and then its PaymentDetails. PaymentDetails has an
				// initializer in SubmittedApplicationFeeType, so it is present even when the
				// request omits it.
				AmountsReceived thePayment = dcSubmittedApp.ApplicationFee.PaymentDetails.MakePaymentDomainObject();

                using (DcManager theDCManager = new DcManager(m_sessionAuthManager.CurrentCredentials))
                {
                    theDCManager.ScreenName = m_scCONNECTOR_SCREENNAME;
                    theDCManager.CreateDcApplication(theNewDcApp, thePayment);
                }
				
				// Return a little information on the new Application
				ApplicationIdentificationType theResult = new ApplicationIdentificationType();
				
				// Identifiers are read from theNewDcApp after the manager call, so they reflect
				// whatever CreateDcApplication set on that object.
				theResult.AlternativeReference = theNewDcApp.AlternativeReference;
				theResult.ApplicantOrAgentReference = theNewDcApp.ApplicantOrAgentReference;
				theResult.ApplicationKeyValue = theNewDcApp.ApplicationKeyValue;
				theResult.ReferenceValue = theNewDcApp.ReferenceValue;
				
				// Sent only after the create step has succeeded. The helper catches its own
				// errors, so a mail failure cannot turn a successful create into a fault.
				m_emailHelper.SendNewApplicationNotification(theNewDcApp);
				
				return theResult;
			}//try
			catch (Exception ex)
			{
				// log the error
				UniformAppServices.LogService.ProcessScopedLog.Error("An error occured during execution of the WebMethod CreateDcApplication.", ex);
				
				// generate an email error notification
                if (!(ex is UniformSecurityException))
					m_emailHelper.SendErrorNotification(ex);
				
				//pass the exception onto the client
				throw;
			}//catch
		}
		
		// PRIVATE METHODS

        private PlanningConnectorConfiguration getPlanningConnectorConfig
        {
            get
            {
                // Casts the stored configuration on every access; CreateDcApplication reads it
                // twice. A store holding another configuration type throws InvalidCastException.
                return (PlanningConnectorConfiguration)HttpApplicationConfigurationStore.GetConnectorConfiguration();
            }
        }

		/// <summary>
		/// Returns null for a null domain object so that single lookups can pass a not-found result
		/// straight through. Otherwise a new wrapper is filled from dcApp by
		/// ConstructFromDcApplicationDomainObject.
		/// </summary>
		private DcApplicationType makeXmlWrapperFromDcApp(DcApplication dcApp)
		{	
			if (dcApp == null)
				return null;

            DcApplicationType xmlWrapper = new DcApplicationType();
           xmlWrapper.ConstructFromDcApplicationDomainObject(dcApp);

			return xmlWrapper;
		}

	}//class PlanningConnectorService
	
	#endregion
}
