/*
 * Carries a submitted street reference as a single street description key.
 */
using System.Xml.Serialization;

namespace GALRENO.Web.Connectors.Common.UniformXsdTypes
{
	/// <summary>
	/// Description of SubmittedStreetReferenceType.
	/// </summary>
	[XmlTypeAttribute(Namespace=CommonConnectorNamespaceConstants.XMLNS_PROPDBTYPES)]
	public class SubmittedStreetReferenceType
	{
		public string StreetDescriptionKeyValue;
	}
}
