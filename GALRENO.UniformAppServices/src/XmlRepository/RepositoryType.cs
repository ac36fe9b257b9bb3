/*
 * Lets XmlSerializer choose the concrete XmlRepository subclass of Item from its element name.
 */
namespace GALRENO.UniformAppServices.XmlRepository
{
	public class RepositoryType 
	{	
		[System.Xml.Serialization.XmlElementAttribute("DefaultDirectoryRepository", typeof(DefaultDirectoryRepository))]
		[System.Xml.Serialization.XmlElementAttribute("EmbeddedResourcesRepository", typeof(EmbeddedResourcesRepository))]
		[System.Xml.Serialization.XmlElementAttribute("SpecifiedDirectoryRepository", typeof(SpecifiedDirectoryRepository))]
		[System.Xml.Serialization.XmlChoiceIdentifier("ItemElementName")]
		public XmlRepository Item;

		/// <summary>
		/// Holds the element name that Item was read from; XmlIgnore keeps it from being written as
		/// an element of its own.
		/// </summary>
		[System.Xml.Serialization.XmlIgnoreAttribute()]
		public RepositoryChoiceType ItemElementName;
	}

}
