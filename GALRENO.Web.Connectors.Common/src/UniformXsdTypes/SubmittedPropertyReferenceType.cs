/*
 * Carries a submitted property reference as one string, written either as a UprnReference or as an
 * LpiKeyValue element.
 */
using System.Xml.Serialization;

namespace GALRENO.Web.Connectors.Common.UniformXsdTypes
{
	/// <summary>
	/// Description of SubmittedPropertyReferenceType.
	/// </summary>
	[XmlTypeAttribute(Namespace=CommonConnectorNamespaceConstants.XMLNS_PROPDBTYPES)]
	public class SubmittedPropertyReferenceType
	{
		/// <summary>
		/// XmlChoiceIdentifier makes the serializer take the element name from ItemElementName by
		/// matching enum member names to the element names listed here.
		/// </summary>
		[System.Xml.Serialization.XmlElementAttribute("UprnReference", typeof(string))]
		[System.Xml.Serialization.XmlElementAttribute("LpiKeyValue", typeof(string))]
		[System.Xml.Serialization.XmlChoiceIdentifierAttribute("ItemElementName")]
		public string Item;
		/// <summary>
		/// Must be set to match the intended element before serializing; reading sets it from the
		/// element found.
		/// </summary>
		[XmlIgnore]
		public PropertyReferenceChoiceType ItemElementName;
	}
}
