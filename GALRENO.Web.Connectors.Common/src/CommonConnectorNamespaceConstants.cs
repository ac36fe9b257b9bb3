/*
 * Holds the XML namespace strings that the UniformXsdTypes classes pass to XmlTypeAttribute, which
 * decides the namespace each serialized type is written in, plus a prefix for action URIs.
 */
namespace GALRENO.Web.Connectors.Common
{
	/// <summary>
	/// Namespace definitions
	/// </summary>
	public class CommonConnectorNamespaceConstants
	{
		public const string XMLNS_ITF_MESSAGETYPES = "http://www.vendor.example/webservices/connectors/common/messagetypes";
		public const string XMLNS_INTERFACE = "http://www.vendor.example/webservices/connectors/common/interface";
		public const string XMLNS_CONNECTORTYPES = "http://www.vendor.example/schema/uniform/72b/common/connectortypes";
		public const string XMLNS_UNIFORMTYPES = "http://www.vendor.example/schema/uniform/72b/common/uniformtypes";
		public const string XMLNS_PROPDBTYPES = "http://www.vendor.example/schema/uniform/72b/propertydatabase/pr/prtypes";

		/// <summary>
		/// Kept with its trailing slash, so text appended to it starts a new path segment.
		/// </summary>
		public const string ACTION_URI_PREFIX= "http://www.vendor.example/webservices/connectors/common/actions/";
	}
}
