/*
 * Checks each incoming SOAP request body against XML schemas before it is deserialized. One of the
 * GetInitializer overloads builds a settings object through getInitializerHelper, and the SOAP
 * framework hands it to Initialize on each extension instance. The schema set holds two embedded
 * SOAP schemas, the ./xsd and ./wsdl folders, and any directories or files named by attributes on
 * the service class. ProcessMessage runs the request stream through a validating reader whose
 * handler throws on errors, then rewinds the stream for deserialization.
 */
using System;
using System.Reflection;
using System.Web;
using System.Xml.Schema;
using System.Xml;
using System.Web.Services.Protocols;
using GALRENO.UniformAppServices;
using GALRENO.UniformAppServices.LogService;
using GALRENO.UniformAppServices.Xml;

namespace GALRENO.Web.Services.SchemaValidation
{
    public class SchemaValidationExtension : SoapExtension
    {
        /// <summary>
        /// Built once per initializer and shared by every extension instance that receives it
        /// through Initialize.
        /// </summary>
        internal class ValidationExtensionSettings 
        {
            internal SchemaValidationExtensionAttribute ValidationAttribute = null;
            internal XmlSchemaCollection SchemaCollection = null;
        }

        /// <summary>
        /// Stays null until Initialize runs, and ProcessMessage skips validation while it is null.
        /// </summary>
        private ValidationExtensionSettings m_valExtensionSettings;

        /// <summary>
        /// Type-level path, with no method or attribute, so ValidationAttribute ends up null.
        /// </summary>
        public override object GetInitializer(System.Type serviceType)
        {
            return(getInitializerHelper(serviceType,null,null));
        }

        /// <summary>
        /// The declaring type of the method supplies the class-level schema attributes read in
        /// getInitializerHelper.
        /// </summary>
        public override object GetInitializer(LogicalMethodInfo methodInfo, SoapExtensionAttribute attribute)
        {
            return(getInitializerHelper(methodInfo.DeclaringType,methodInfo,attribute));
        }
        public override void Initialize(object initializer)
        {
            m_valExtensionSettings = (ValidationExtensionSettings)initializer;
        }
        /// <summary>
        /// Every path is resolved with Server.MapPath against the current request, so a missing
        /// HttpContext throws UniformException. Schemas load in this order: the SOAP envelope and
        /// encoding resources, then ./xsd, then ./wsdl, then each directory attribute, then each
        /// file attribute.
        /// </summary>
        private ValidationExtensionSettings getInitializerHelper(System.Type serviceType,LogicalMethodInfo methodInfo,SoapExtensionAttribute attribute)
        {       
            ValidationExtensionSettings valExtensionSettings  = new ValidationExtensionSettings();
            HttpContext context = HttpContext.Current;
            if (context == null) { throw (new UniformException("Cannot access HTTP context from within SOAP extension.")); }

            // A null attribute casts to null.
            valExtensionSettings.ValidationAttribute  = (SchemaValidationExtensionAttribute)attribute;

            // Build schema collection
            XmlSchemaCollection schemaCollection = new XmlSchemaCollection();

            // Load shared XSD's for SOAP messages
            SchemaLoader.LoadSchemaFromResourceFile(schemaCollection,"GALRENO.Web.Services.SchemaValidation.SchemaValidationResources","GALRENO.Web.Services.SchemaValidation","SOAPENVELOPE");
            SchemaLoader.LoadSchemaFromResourceFile(schemaCollection,"GALRENO.Web.Services.SchemaValidation.SchemaValidationResources","GALRENO.Web.Services.SchemaValidation","SOAPENCODING");            

            // Load all schemas from default directory
            SchemaLoader.LoadSchemasFromDirectory(schemaCollection,context.Server.MapPath("./xsd"));
            SchemaLoader.LoadSchemasFromDirectory(schemaCollection,context.Server.MapPath("./wsdl"));

            // Look for additional schema directives
            object[] directoryDirectives = serviceType.GetCustomAttributes(typeof(SchemaDirectoryLocationAttribute),true);
            foreach(SchemaDirectoryLocationAttribute directive in directoryDirectives)
            {
                // Load any additional schemas from specified directory location
                SchemaLoader.LoadSchemasFromDirectory(schemaCollection,context.Server.MapPath(directive.RelativeDirectory));
            }

            // Look for additional file directives
            object[] fileLocationDirectives = serviceType.GetCustomAttributes(typeof(SchemaFileLocationAttribute),true);
            foreach(SchemaFileLocationAttribute directive in fileLocationDirectives)
            {
                // Load any additional schemas from specified file
                SchemaLoader.LoadSchemaFromFile(schemaCollection,context.Server.MapPath(directive.RelativeFileLocation));
            }

            valExtensionSettings.SchemaCollection = schemaCollection;

            return(valExtensionSettings);
        }
        /// <summary>
        /// Warnings pass silently. An Error is rethrown with the original exception inside it,
        /// which ends the read loop at the first failure.
        /// </summary>
        private static void throwOnSchemaError(object sender, ValidationEventArgs e)
        {
            if (e.Severity == XmlSeverityType.Error)
                throw new XmlSchemaException(e.Message, e.Exception);
        }

        public override void ProcessMessage(SoapMessage message) 
        {
            // The raw request is still unread only at BeforeDeserialize, and every other stage
            // passes through untouched.
            if (message.Stage == SoapMessageStage.BeforeDeserialize && m_valExtensionSettings != null) 
            {
                try
                {
                    XmlTextReader requestReader = new XmlTextReader(message.Stream);
                    // With DTDs prohibited, a DOCTYPE in the request makes the reader throw. The
                    // null resolver keeps the text reader from fetching external resources.
                    requestReader.DtdProcessing = DtdProcessing.Prohibit;
                    requestReader.XmlResolver = null;
                    XmlValidatingReader validatingReader = new XmlValidatingReader(requestReader);
                    // A resolver that resolves nothing: under Mono a null one also turns off the
                    // schema collection.
                    validatingReader.XmlResolver = new System.Xml.Resolvers.XmlPreloadedResolver(System.Xml.Resolvers.XmlKnownDtds.None);

                    // Copies every schema from the shared collection into this reader's own schema
                    // set.
                    validatingReader.Schemas.Add(m_valExtensionSettings.SchemaCollection);
                    // Mono's reader only reports schema errors to a handler, so the handler throws.
                    validatingReader.ValidationEventHandler += new ValidationEventHandler(throwOnSchemaError);

                    // Validate request XML
                    while (validatingReader.Read()) {}
                    // The first schema error throws out of the read loop. Reaching here means the
                    // whole document passed.
                    ProcessScopedLog.Debug("Web Service request validated by SchemaValidation SOAP extension.");
                }
                catch(Exception exc)
                {
                    // Logs the failure, then rethrows it with its stack trace intact so the SOAP
                    // call fails.
                    ProcessScopedLog.Error(exc);
                    throw;
                }
                finally
                {
                    // Runs after success and after failure alike. Validation reads the stream to
                    // its end, so without this rewind the deserializer would find no data. The
                    // stream must be seekable.
                    message.Stream.Position = 0;
                }
            }
        }
    }

    /// <summary>
    /// Placing this on a web method attaches SchemaValidationExtension to that method.
    /// AllowMultiple is not set, so a method can carry it only once.
    /// </summary>
    [AttributeUsage(AttributeTargets.Method)]
    public class SchemaValidationExtensionAttribute : SoapExtensionAttribute 
    {
        /// <summary>
        /// Defaults to 0 unless set. The SOAP framework uses it to order this extension among the
        /// others on the method.
        /// </summary>
        private int m_iPriority;

        public override Type ExtensionType
        {
            get { return(typeof (SchemaValidationExtension)); }
        }

        public override int Priority
        {
            get { return(m_iPriority); }
            set { m_iPriority = value; }
        }
    }
}
