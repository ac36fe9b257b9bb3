/*
 * Holds XmlSerializer data types in the property database namespace for an addressable object: an
 * optional number range with suffixes, plus a description.
 */
using System.Xml.Serialization;

namespace GALRENO.Web.Connectors.Common.UniformXsdTypes
{
	/// <summary>
	/// Description of AddressableObjectNumber.
	/// </summary>
	[XmlTypeAttribute(Namespace=CommonConnectorNamespaceConstants.XMLNS_PROPDBTYPES)]
	public class AddressableObjectNumber
	{
		public decimal StartNumber;
		/// <summary>
		/// XmlSerializer writes StartNumber only while this flag is true and sets it true when
		/// reading the element, so an unset number is omitted rather than written as 0.
		/// </summary>
		[XmlIgnore]
		public bool StartNumberSpecified;
		public string StartSuffix;
		public decimal EndNumber;
		/// <summary>
		/// Same pattern for EndNumber: leave it false and the element is left out.
		/// </summary>
		[XmlIgnore]
		public bool EndNumberSpecified;
		public string EndSuffix;
	}

	/// <summary>
	/// Description of AddressableObject.
	/// </summary>
	[XmlTypeAttribute(Namespace=CommonConnectorNamespaceConstants.XMLNS_PROPDBTYPES)]
	public class AddressableObject
	{
		public AddressableObjectNumber Number;
		public string Description;
	}

}
