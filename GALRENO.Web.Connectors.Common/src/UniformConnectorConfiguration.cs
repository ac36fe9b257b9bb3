namespace GALRENO.Web.Connectors.Common
{
	/// <summary>
	/// This abstract class should be overridden to expose information regarding a web service within a UNI-form Connector.
	/// The subclass UniformConnectorConfiguration class should be stored in Application scope and an instance of the class
	/// should be created by the web service, then asked to populate itself with the relevant data.  See existing Connector 
	/// applications for examples of how this is done in practice.
	/// </summary>
	public abstract class UniformConnectorConfiguration
	{
		/// <summary>
		/// The public object containing web service information
		/// </summary>
		public WebServiceSpecification Specification;

		/// <summary>
		/// Specification is left null here. If a subclass never sets it, the help page treats the
		/// service as having no specification and hides nothing but binds no lists. The Href of
		/// each WSDL and schema reference is used as a Hashtable key on the help page, so it must
		/// be non-null and unique within its array.
		/// </summary>
		public UniformConnectorConfiguration()
		{			
		}
	}

	/// <summary>
	/// A class for storing information about a web service.
	/// </summary>
	public class WebServiceSpecification
	{
		/// <summary>
		/// The name of the web service
		/// </summary>
		public string ServiceName;
		/// <summary>
		/// A short description of the service
		/// </summary>
		public string ServiceDescription;
		/// <summary>
		/// An array of WSDL document references
		/// </summary>
		public WsdlReference[] WsdlReferences;
		/// <summary>
		/// An array of schema document references
		/// </summary>
		public SchemaReference[] SchemaReferences;
	}

	/// <summary>
	/// A class containing information about a reference to a schema document
	/// </summary>
	public class SchemaReference
	{
		/// <summary>
		/// A brief description of the schema
		/// </summary>
		public string Description;
		/// <summary>
		/// A HyperText reference for the schema document
		/// </summary>
		public string Href;
	}

	/// <summary>
	/// A class containing information about a reference to a WSDL document
	/// </summary>
	public class WsdlReference
	{
		/// <summary>
		/// A brief description of the WSDL
		/// </summary>
		public string Description;
		/// <summary>
		/// A HyperText reference for the WSDL document
		/// </summary>
		public string Href;
	}
}
