/*
 * Describes an associated document for XML: a reference, a description and file details, plus one
 * content element chosen from an inline blob, an external link or an attached-document reference.
 */
using System;
using System.Xml.Serialization;

namespace GALRENO.Web.Connectors.Common.UniformXsdTypes
{
	/// <summary>
	/// Description of AssociatedDocumentType.
	/// </summary>
	/// 
	[XmlTypeAttribute(Namespace=CommonConnectorNamespaceConstants.XMLNS_UNIFORMTYPES)]
	public class AssociatedDocumentType
	{
		public string DocumentRef;
		public System.String Description;
		public System.String MimeType;
		public System.String OriginalFilename;

		/// <summary>
		/// XmlSerializer picks the element name from Item's runtime type: a byte[] becomes
		/// InlineDocumentBlob in base64, and the two wrapper classes become ExternalDocument or
		/// AttachedDocument. Any other type makes serialization throw.
		/// </summary>
		[System.Xml.Serialization.XmlElementAttribute("InlineDocumentBlob", typeof(byte[]), DataType="base64Binary")]
		[System.Xml.Serialization.XmlElementAttribute("ExternalDocument", typeof(AssociatedDocumentTypeExternalDocument))]
		[System.Xml.Serialization.XmlElementAttribute("AttachedDocument", typeof(AssociatedDocumentTypeAttachedDocument))]
		public System.Object Item;
	}

	/// <summary>
	/// Wraps the reference written when Item is an attached document.
	/// </summary>
	[XmlTypeAttribute(Namespace=CommonConnectorNamespaceConstants.XMLNS_UNIFORMTYPES)]
	public class AssociatedDocumentTypeAttachedDocument 
	{
		public System.String InternalDocumentRef;
	}

	/// <summary>
	/// Wraps the link written when Item is an external document.
	/// </summary>
	[XmlTypeAttribute(Namespace=CommonConnectorNamespaceConstants.XMLNS_UNIFORMTYPES)]
	public class AssociatedDocumentTypeExternalDocument 
	{
		public System.String ExternalDocumentLink;
	}


}
