/*
 * Defines the XML-serializable data types that carry planning application details in the
 * connector's messages, and the configuration, e-mail and namespace support the service relies on.
 * The data types are plain field bags whose wire shape is set by XmlSerializer attributes, all in
 * the XMLNS_DCTYPES namespace. Value-type fields are paired with Specified flags so that an absent
 * element can be told apart from zero. Configuration flows from a config section through
 * PlanningConnectorConfigurationSectionHandler, which deserializes it, into
 * PlanningConnectorConfigLoader's static cache. PlanningConnectorEmailHelper reads the connector
 * configuration when it is constructed and turns its message templates into new-application and
 * error notifications.
 */
using System;
using System.Xml;
using System.Xml.Serialization;
using System.Xml.Schema;
using System.Configuration;
using System.Text;
using GALRENO.Web.Connectors.Common.UniformXsdTypes;

namespace GALRENO.Web.Connectors.Planning
{
    #region XSD Extension Types

	//GALRENO.Web.Connectors.Planning.FloorspaceDetailsType
	[System.Xml.Serialization.XmlTypeAttribute(Namespace=PlanningConnectorNamespaceConstants.XMLNS_DCTYPES)]
	public class FloorspaceDetailsType {
		
		/// <summary>
		/// XmlSerializer writes this element only when NewFloorspaceSpecified is true, and sets
		/// that flag when it reads the element. A decimal defaults to 0, so 0 with the flag false
		/// means the element was absent, while 0 with the flag true is an explicit zero.
		/// </summary>
		public decimal NewFloorspace;
		
        [XmlIgnore()]
		public bool NewFloorspaceSpecified;
		
		public decimal NetGainFloorspace;
		
		[System.Xml.Serialization.XmlIgnoreAttribute()]
		public bool NetGainFloorspaceSpecified;
	}
	
	
	//GALRENO.Web.Connectors.Planning.ResidentialDetailsType
	[System.Xml.Serialization.XmlTypeAttribute(Namespace=PlanningConnectorNamespaceConstants.XMLNS_DCTYPES)]
	public class ResidentialDetailsType {
		
		/// <summary>
		/// Each decimal below is paired with a same-named Specified flag. Code building a response
		/// must set the flag to true, or the value is left out of the XML even when it is non-zero:
		/// NumberOfNewBungalows = 4 with the flag false produces no element.
		/// </summary>
		public decimal NumberOfNewBungalows;
		
		[System.Xml.Serialization.XmlIgnoreAttribute()]
		public bool NumberOfNewBungalowsSpecified;
		
		public decimal NumberOfNewFlats;
		
		[System.Xml.Serialization.XmlIgnoreAttribute()]
		public bool NumberOfNewFlatsSpecified;
		
		public decimal NumberOfNewHouses;
		
		[System.Xml.Serialization.XmlIgnoreAttribute()]
		public bool NumberOfNewHousesSpecified;
		
		public decimal NumberOfNewSheltered;
		
		[System.Xml.Serialization.XmlIgnoreAttribute()]
		public bool NumberOfNewShelteredSpecified;
		
		public decimal NetHousingGain;
		
		[System.Xml.Serialization.XmlIgnoreAttribute()]
		public bool NetHousingGainSpecified;
		
		public decimal SiteAreaMetresSquared;
		
		[System.Xml.Serialization.XmlIgnoreAttribute()]
		public bool SiteAreaMetresSquaredSpecified;
		
		public decimal HousingDensity;
		
		[System.Xml.Serialization.XmlIgnoreAttribute()]
		public bool HousingDensitySpecified;
		
		public decimal TotalNumberNewResidentialUnits;
		
		[System.Xml.Serialization.XmlIgnoreAttribute()]
		public bool TotalNumberNewResidentialUnitsSpecified;
		
		public decimal NumberOfHabitableRooms;
		
		[System.Xml.Serialization.XmlIgnoreAttribute()]
		public bool NumberOfHabitableRoomsSpecified;
		
		public decimal UnitsOfAffordableHousing;
		
		[System.Xml.Serialization.XmlIgnoreAttribute()]
		public bool UnitsOfAffordableHousingSpecified;
		
		public decimal NumberOfHousesDemolished;
		
		[System.Xml.Serialization.XmlIgnoreAttribute()]
		public bool NumberOfHousesDemolishedSpecified;
	}
	
	
	//GALRENO.Web.Connectors.Planning.SubmittedAppResidentialDetailsType
	[System.Xml.Serialization.XmlTypeAttribute(Namespace=PlanningConnectorNamespaceConstants.XMLNS_DCTYPES)]
	public class SubmittedAppResidentialDetailsType {
		
		/// <summary>
		/// Holds the same Specified-paired counts as ResidentialDetailsType except NetHousingGain,
		/// HousingDensity and TotalNumberNewResidentialUnits, which this submission shape does not
		/// accept.
		/// </summary>
		public decimal NumberOfNewBungalows;
		
		[System.Xml.Serialization.XmlIgnoreAttribute()]
		public bool NumberOfNewBungalowsSpecified;
		
		public decimal NumberOfNewFlats;
		
		[System.Xml.Serialization.XmlIgnoreAttribute()]
		public bool NumberOfNewFlatsSpecified;
		
		public decimal NumberOfNewHouses;
		
		[System.Xml.Serialization.XmlIgnoreAttribute()]
		public bool NumberOfNewHousesSpecified;
		
		public decimal NumberOfNewSheltered;
		
		[System.Xml.Serialization.XmlIgnoreAttribute()]
		public bool NumberOfNewShelteredSpecified;
		
		public decimal SiteAreaMetresSquared;
		
		[System.Xml.Serialization.XmlIgnoreAttribute()]
		public bool SiteAreaMetresSquaredSpecified;
		
		public decimal NumberOfHabitableRooms;
		
		[System.Xml.Serialization.XmlIgnoreAttribute()]
		public bool NumberOfHabitableRoomsSpecified;
		
		public decimal UnitsOfAffordableHousing;
		
		[System.Xml.Serialization.XmlIgnoreAttribute()]
		public bool UnitsOfAffordableHousingSpecified;
		
		public decimal NumberOfHousesDemolished;
		
		[System.Xml.Serialization.XmlIgnoreAttribute()]
		public bool NumberOfHousesDemolishedSpecified;
	}
	
	
	//GALRENO.Web.Connectors.Planning.ClassifiedRoadsType
	[System.Xml.Serialization.XmlTypeAttribute(Namespace=PlanningConnectorNamespaceConstants.XMLNS_DCTYPES)]
	public class ClassifiedRoadsType {
		
		/// <summary>
		/// The two road-number strings have no Specified flags, because XmlSerializer already omits
		/// an element whose string is null.
		/// </summary>
		public GALRENO.Web.Connectors.Common.UniformXsdTypes.YesNoField IsOnClassifiedRoad;
		
		public string ClassifiedRoadNumber;
		
		public string AdditionalClassifiedRoadNumber;
	}
	
	
	//GALRENO.Web.Connectors.Planning.ParkingProvisionType
	[System.Xml.Serialization.XmlTypeAttribute(Namespace=PlanningConnectorNamespaceConstants.XMLNS_DCTYPES)]
	public class ParkingProvisionType {
		
		/// <summary>
		/// Existing and proposed counts are separate elements, each with its own flag, so either
		/// can be sent without the other.
		/// </summary>
		public decimal ProposedCarParkingSpaces;
		
		[System.Xml.Serialization.XmlIgnoreAttribute()]
		public bool ProposedCarParkingSpacesSpecified;
		
		public decimal ExistingCarParkingSpaces;
		
		[System.Xml.Serialization.XmlIgnoreAttribute()]
		public bool ExistingCarParkingSpacesSpecified;
		
		public decimal ProposedHgvParkingSpaces;
		
		[System.Xml.Serialization.XmlIgnoreAttribute()]
		public bool ProposedHgvParkingSpacesSpecified;
		
		public decimal ExistingHgvParkingSpaces;
		
		[System.Xml.Serialization.XmlIgnoreAttribute()]
		public bool ExistingHgvParkingSpacesSpecified;
	}
	
	
	//GALRENO.Web.Connectors.Planning.AdministrationDetailsType
	[System.Xml.Serialization.XmlTypeAttribute(Namespace=PlanningConnectorNamespaceConstants.XMLNS_DCTYPES)]
	public class AdministrationDetailsType {
		
		/// <summary>
		/// Coded values travel as pairs: the plain field holds the code and the _Text or _Name
		/// field holds its display text. The two are independent strings, and nothing here keeps
		/// them in step.
		/// </summary>
		public string ApplicationStatus;
		
		public string ApplicationStatus_Text;
		
		public string CaseOfficer;
		
		public string CaseOfficer_Name;
		
		/// <summary>
		/// DataType="date" makes XmlSerializer write only the calendar date in xs:date form, so any
		/// time of day is dropped. A value of 14:30 on a given day round-trips as midnight of that
		/// day.
		/// </summary>
		[System.Xml.Serialization.XmlElementAttribute(DataType="date")]
		public System.DateTime TargetReportDate;
		
		[System.Xml.Serialization.XmlIgnoreAttribute()]
		public bool TargetReportDateSpecified;
		
		public string DcAreaTeam;
		
		public string DcAreaTeam_Text;
		
		public string DistrictOffice;
		
		public string DistrictOffice_Text;
		
		[System.Xml.Serialization.XmlElementAttribute(DataType="date")]
		public System.DateTime DateApplicationReceived;
		
		[System.Xml.Serialization.XmlIgnoreAttribute()]
		public bool DateApplicationReceivedSpecified;
		
		[System.Xml.Serialization.XmlElementAttribute(DataType="date")]
		public System.DateTime DateApplicationValidated;
		
		[System.Xml.Serialization.XmlIgnoreAttribute()]
		public bool DateApplicationValidatedSpecified;
		
		[System.Xml.Serialization.XmlElementAttribute(DataType="date")]
		public System.DateTime DateNotifiedInvalid;
		
		[System.Xml.Serialization.XmlIgnoreAttribute()]
		public bool DateNotifiedInvalidSpecified;
		
		public string InvalidityLetterCode;
		
		public string InvalidityLetterCode_Text;
		
		[System.Xml.Serialization.XmlElementAttribute(DataType="date")]
		public System.DateTime DateApplicationAcknowledged;
		
		[System.Xml.Serialization.XmlIgnoreAttribute()]
		public bool DateApplicationAcknowledgedSpecified;

		[System.Xml.Serialization.XmlElementAttribute(DataType="date")]
		public System.DateTime DateApplicationReturned;
		
		[System.Xml.Serialization.XmlIgnoreAttribute()]
		public bool DateApplicationReturnedSpecified;
		
		[System.Xml.Serialization.XmlElementAttribute(DataType="date")]
		public System.DateTime DateofMostRecentAmendment;
		
		[System.Xml.Serialization.XmlIgnoreAttribute()]
		public bool DateofMostRecentAmendmentSpecified;
		
		public string ReceivingOfficer;
		
		public string ReceivingOfficer_Name;
		
		[System.Xml.Serialization.XmlElementAttribute(DataType="date")]
		public System.DateTime EightWeekDate;
		
		[System.Xml.Serialization.XmlIgnoreAttribute()]
		public bool EightWeekDateSpecified;
		
		[System.Xml.Serialization.XmlElementAttribute(DataType="date")]
		public System.DateTime DateClockStarted;
		
		[System.Xml.Serialization.XmlIgnoreAttribute()]
		public bool DateClockStartedSpecified;
		
		[System.Xml.Serialization.XmlElementAttribute(DataType="date")]
		public System.DateTime DateClockStopped;
		
		[System.Xml.Serialization.XmlIgnoreAttribute()]
		public bool DateClockStoppedSpecified;
		
		public string ReasonClockStopped;
		
		public string ReasonClockStopped_Text;
		
		/// <summary>
		/// XmlIgnore keeps this property out of the XML. The getter always returns "DC" and the
		/// setter discards its value, so assigning to CASSYS has no effect.
		/// </summary>
		[System.Xml.Serialization.XmlIgnoreAttribute()]
		public string CASSYS {
			get {
				return "DC";
			}
			set {
			}
		}
		
		/// <summary>
		/// Excluded from serialization, so U_VERSION is never read from or written to the XML and
		/// lives only on the in-memory object.
		/// </summary>
		[System.Xml.Serialization.XmlIgnoreAttribute()]
		public string U_VERSION;
		
		public string LocalLibrary;
		
		public string LocalLibrary_Text;
	}
	
	
	//GALRENO.Web.Connectors.Planning.ApplicationFeeType
	[System.Xml.Serialization.XmlTypeAttribute(Namespace=PlanningConnectorNamespaceConstants.XMLNS_DCTYPES)]
	public class ApplicationFeeType {
		
		/// <summary>
		/// FeeAmount follows the Specified pattern, while PaymentReference is a plain string that
		/// is omitted when null.
		/// </summary>
		public decimal FeeAmount;
		
		[System.Xml.Serialization.XmlIgnoreAttribute()]
		public bool FeeAmountSpecified;
		
		public string PaymentReference;
	}
	
	
	//GALRENO.Web.Connectors.Planning.SubmittedApplicationFeeType
	[System.Xml.Serialization.XmlTypeAttribute(Namespace=PlanningConnectorNamespaceConstants.XMLNS_DCTYPES)]
	public class SubmittedApplicationFeeType {
		
		public decimal FeeAmount;
		
		[System.Xml.Serialization.XmlIgnoreAttribute()]
		public bool FeeAmountSpecified;
		
		/// <summary>
		/// Because of this initializer, a newly constructed fee already holds a PaymentDetails
		/// object. That includes one deserialized from XML without a PaymentDetails element.
		/// CreateDcApplication dereferences this field when it builds the payment.
		/// </summary>
		public GALRENO.Web.Connectors.Common.UniformXsdTypes.PaymentDetailsType PaymentDetails = new GALRENO.Web.Connectors.Common.UniformXsdTypes.PaymentDetailsType();
	}
	
	
	//GALRENO.Web.Connectors.Planning.AgentType
	[System.Xml.Serialization.XmlTypeAttribute(Namespace=PlanningConnectorNamespaceConstants.XMLNS_DCTYPES)]
	public class AgentType {
		
		public string AgentName;
		
		public string AgentPhoneNumber;
		
		public string AgentAddress;
	}
	
	
	//GALRENO.Web.Connectors.Planning.ApplicantType
	[System.Xml.Serialization.XmlTypeAttribute(Namespace=PlanningConnectorNamespaceConstants.XMLNS_DCTYPES)]
	public class ApplicantType {
		
		public string ApplicantName;
		
		public string ApplicantPhoneNumber;
		
		public string ApplicantAddress;
	}
	
	
	//GALRENO.Web.Connectors.Planning.TypeOfApplicationType
	[System.Xml.Serialization.XmlTypeAttribute(Namespace=PlanningConnectorNamespaceConstants.XMLNS_DCTYPES)]
	public class TypeOfApplicationType {
		
		public string ApplicationType;
		
		public string ApplicationType_Text;
		
		public string RevisedApplicationType;
		
		public string RevisedApplicationType_Text;
		
		public string DevelopmentTypeCode;
		
		public string DevelopmentTypeCode_Text;
		
		public string DevelopmentTypeCodeNumber;
		
		public string DevelopmentTypeCodeNumber_Text;
	}
	
	
	//GALRENO.Web.Connectors.Planning.SubmittedTypeOfApplicationType
	[System.Xml.Serialization.XmlTypeAttribute(Namespace=PlanningConnectorNamespaceConstants.XMLNS_DCTYPES)]
	public class SubmittedTypeOfApplicationType {
		
		public string ApplicationType;
		
		public string ApplicationType_Text;
		
		public string DevelopmentTypeCode;
		
		public string DevelopmentTypeCode_Text;
		
		public string DevelopmentTypeCodeNumber;
		
		public string DevelopmentTypeCodeNumber_Text;
	}
	
	
	//GALRENO.Web.Connectors.Planning.SiteLocationType
	[System.Xml.Serialization.XmlTypeAttribute(Namespace=PlanningConnectorNamespaceConstants.XMLNS_DCTYPES)]
	public class SiteLocationType {
		
		/// <summary>
		/// XmlIgnore keeps PropertyKeyVal off the wire, so incoming XML never fills it and
		/// responses never carry it.
		/// </summary>
		[System.Xml.Serialization.XmlIgnoreAttribute()]
		public string PropertyKeyVal;
		
		public string UPRN;
		
		public string Address;
		
		public string Parish;
		
		public string Parish_Text;
		
		public string Ward;
		
		public string Ward_Text;
		
		public string PropertyType;
		
		public string PropertyType_Text;
		
		public string PropertyStatus;
		
		public string PropertyStatus_Text;
		
		/// <summary>
		/// Eastings and northings are carried as strings, so no numeric format or range is enforced
		/// here.
		/// </summary>
		public string MapEastings;
		
		public string MapNorthings;
		
		public string MapBaseReference;
	}
	
	
	//GALRENO.Web.Connectors.Planning.SubmittedAppSiteLocationType
	[System.Xml.Serialization.XmlTypeAttribute(Namespace=PlanningConnectorNamespaceConstants.XMLNS_DCTYPES)]
	public class SubmittedAppSiteLocationType {
		
		/// <summary>
		/// A submitted site is identified only by UPRN and free-text address. The parish, ward,
		/// property and map fields of SiteLocationType are not part of the submission shape.
		/// </summary>
		public string UPRN;
		
		public string Address;
	}
	
	#endregion
	#region Config Handling

    //-------- PlanningConnectorConfigLoader ---------//

    public class PlanningConnectorConfigLoader : GALRENO.Web.Connectors.Common.IConnectorConfigLoader
    {
        /// <summary>
        /// The part after the slash is the section's element name. It must match
        /// PlanningConnectorConfiguration, the root element XmlSerializer expects in the section
        /// handler, because that type has no XmlRoot attribute.
        /// </summary>
        private const string CONFIG_SECTION = @"GALRENO.Uniform/PlanningConnectorConfiguration";
        /// <summary>
        /// Static, so the cached configuration is shared by every loader instance. Nothing here
        /// resets the flag, so the section is read at most once per successful load.
        /// </summary>
        private static bool m_bLoaded = false;
        private static PlanningConnectorConfiguration m_config;

        /// <summary> 
        /// Reads the appropriate configuration section directly from System.Configuration.ConfigurationSettings
        /// If the configuration section is missing the ConnectorConfiguration object is created with default settings.
        /// </summary>
        /// <returns>A ConnectorConfiguration</returns>
        GALRENO.Web.Connectors.Common.UniformConnectorConfiguration GALRENO.Web.Connectors.Common.IConnectorConfigLoader.GetConnectorConfiguration()
        {
            // Only the first call reads the section. A missing section returns null and falls back
            // to a default-constructed configuration, so a successful call never returns null.
            if (m_bLoaded == false)
            {
                Object tconfig = ConfigurationSettings.GetConfig(CONFIG_SECTION);
                if (tconfig != null)
                    m_config = (PlanningConnectorConfiguration)tconfig;
                else
                    m_config = new PlanningConnectorConfiguration();

                // Set only after m_config is assigned. If the cast above throws, the flag stays
                // false and the next call tries the load again.
                m_bLoaded = true;
            }
            return m_config;
        }

    }

    /// <summary>
    /// Create turns the section's XmlNode into a PlanningConnectorConfiguration, which is the exact
    /// type the loader's cast expects back from GetConfig.
    /// </summary>
    public class PlanningConnectorConfigurationSectionHandler : IConfigurationSectionHandler
    {
        /// <summary>
        /// The create method is responsible for creating the dynamic configuration or classes that use it
        /// </summary>
        /// <param name="parent">not used (default behaviour)</param>
        /// <param name="configContext">not used(default behaviour)</param>
        /// <param name="section">An XmlNode with the Section's configuration definition</param>
        /// <returns>The configured synthetic configuration object</returns>
        public object Create(object parent, object configContext, System.Xml.XmlNode section)
        {
            // The serializer is built for the derived type, so the section may carry public fields
            // inherited from UniformConnectorConfiguration as well as those declared here. If the
            // XML does not match, Deserialize throws InvalidOperationException.
            XmlSerializer serializer = new XmlSerializer(typeof(PlanningConnectorConfiguration));
            return serializer.Deserialize(new XmlNodeReader(section));
        }
    }

    /// <summary>
    /// Extends the shared connector configuration. When AllocatedOfficerCode is non-empty,
    /// CreateDcApplication uses it to replace the case officer on each new application.
    /// EmailNotificationConfiguration supplies the SMTP server and message templates used by
    /// PlanningConnectorEmailHelper.
    /// </summary>
    public class PlanningConnectorConfiguration : GALRENO.Web.Connectors.Common.UniformConnectorConfiguration
	{
		public string AllocatedOfficerCode;
		/// <summary>
		/// Without it the email helper keeps the default SMTP server and sends no notifications.
		/// </summary>
		public EmailNotificationConfiguration EmailNotificationConfiguration;
    }

	//GALRENO.Web.Connectors.Planning.EmailNotificationConfiguration
	public class EmailNotificationConfiguration {
		
		/// <summary>
		/// A null or empty value leaves the helper's inherited SmtpServer unchanged.
		/// </summary>
		public string SmtpServer;
		
		/// <summary>
		/// Templates for outgoing messages. When a template is null, the matching Send method sends
		/// nothing, and when one is used, the generated text replaces its body.
		/// </summary>
		public GALRENO.UniformAppServices.Email.SerializableMailMessage NewApplicationEmailNotification;
		
		public GALRENO.UniformAppServices.Email.SerializableMailMessage ErrorEmailNotification;
	}
	
	#endregion
	#region E-mail
	
	//GALRENO.Web.Connectors.Planning.PlanningConnectorEmailHelper
	internal class PlanningConnectorEmailHelper : GALRENO.UniformAppServices.Email.EmailNotificationHelperBase
	{
		/// <summary>
		/// Never null after construction, because a missing section is replaced by an empty
		/// EmailNotificationConfiguration. Later code therefore only has to check the individual
		/// templates.
		/// </summary>
		private EmailNotificationConfiguration m_notificationSettings;

        public PlanningConnectorEmailHelper()
        {
            // If the store holds a different configuration type, this cast throws
            // InvalidCastException; it does not produce null.
            PlanningConnectorConfiguration config = (PlanningConnectorConfiguration)GALRENO.Web.Connectors.Common.HttpApplicationConfigurationStore.GetConnectorConfiguration();

            if (config == null)
                throw new UniformAppServices.UniformException("EmailNotificationHelper could not retrieve configuration settings for this connector.");

            m_notificationSettings = config.EmailNotificationConfiguration != null ? config.EmailNotificationConfiguration : new EmailNotificationConfiguration();

            ApplicationName = "UNI-form Planning Connector";

            if (!UniformAppServices.StringUtils.StringIsNullOrEmpty(m_notificationSettings.SmtpServer))
                SmtpServer = m_notificationSettings.SmtpServer;
        }

		public void SendNewApplicationNotification(GALRENO.Modules.DC.DcApplication newDcApp)
		{
			// Any exception inside, including an SMTP failure or a null newDcApp once a template
			// exists, is caught and logged. A notification problem therefore never fails the
			// caller's request.
			try
			{
                if (m_notificationSettings.NewApplicationEmailNotification != null)
                {
                    System.Web.Mail.MailMessage msg = m_notificationSettings.NewApplicationEmailNotification.MakeCDOMailMessage();

                    StringBuilder sb = new StringBuilder();

                    //do not localize this message!
                    sb.Append("A new UNI-form Planning Application has been created by the UNI-form Planning Connector web service.\n\n");

                    // Plain concatenation turns a null ReferenceValue or Proposal into an empty
                    // value; it does not throw.
                    sb.Append("Application Reference Value: " + newDcApp.ReferenceValue + "\n");
                    sb.Append("Application Proposal: " + newDcApp.Proposal + "\n");
                    sb.Append("Address: " + UniformAppServices.StringUtils.NormalizeString(newDcApp.Address) + "\n");
                    sb.Append("When Created: " + newDcApp.DateApplicationReceived.ToString() + "\n\n");

                    sb.Append(makeFooter());

                    // Assigning Body replaces any body text the template carried.
                    msg.Body = sb.ToString();

                    sendMail(msg);
                }
			}
			catch (Exception ex)
			{
                UniformAppServices.LogService.ProcessScopedLog.Error("An error occured during an attempt to send an email notification.", ex);
			}
		}
		
		/// <summary>
		/// Called from the service's catch block, so it must not throw. A send failure is logged
		/// with the original exception's text and is not raised.
		/// </summary>
		public void SendErrorNotification(Exception ex)
		{
			try
			{
                if (m_notificationSettings.ErrorEmailNotification != null)
                {
                    System.Web.Mail.MailMessage msg = m_notificationSettings.ErrorEmailNotification.MakeCDOMailMessage();

                    StringBuilder sb = new StringBuilder();

                    //error message details - not to be localized
                    sb.Append("An error has been generated by the UNI-form Planning Connector web service.\n\n");
                    sb.Append("Machine Name: " + System.Environment.MachineName + "\n");
                    sb.Append("User Name: " + System.Environment.UserName + "\n");
                    sb.Append("When: " + DateTime.Now.ToString() + "\n");
                    sb.Append("Message: " + ex.Message + "\n\n");
                    // ex.ToString() adds the exception type, inner exceptions and stack trace
                    // after the one-line message above.
                    sb.Append(ex.ToString() + "\n\n");

                    sb.Append(makeFooter());

                    msg.Body = sb.ToString();

                    sendMail(msg);
                }
			}
			catch (Exception exSendingEmail)
			{
                string msgStr = "An additional error occured during an attempt to send an email error notification.  The original error was: " + ex;
                
                UniformAppServices.LogService.ProcessScopedLog.Error(msgStr, exSendingEmail);
			}
		}
	}
	
	#endregion	
	#region Constants

	/// <summary>
	/// Namespaces used in the Connector web services.
	/// </summary>
	//GALRENO.Web.Connectors.Planning.PlanningConnectorNamespaceConstants
	public class PlanningConnectorNamespaceConstants
	{	
		/// <summary>
		/// These URIs are part of the wire contract. XMLNS_DCTYPES qualifies every data type above
		/// and the returned application elements. ACTION_URI_PREFIX is joined with a method name to
		/// form each SOAPAction, for example the prefix followed by "CreateDcApplication". Changing
		/// any value changes what clients must send and expect.
		/// </summary>
		public const string XMLNS_SERVICE = @"http://www.galreno.example/webservices/connectors/planning/service";
		public const string XMLNS_INTERFACE = @"http://www.galreno.example/webservices/connectors/planning/interface";
		public const string XMLNS_ITF_MESSAGETYPES = @"http://www.galreno.example/webservices/connectors/planning/messagetypes";
		public const string XMLNS_DCTYPES = @"http://www.galreno.example/schema/uniform/72b/planning/dc/dctypes";
		public const string ACTION_URI_PREFIX = @"http://www.galreno.example/webservices/connectors/planning/actions/";
	}
	
	#endregion
}
