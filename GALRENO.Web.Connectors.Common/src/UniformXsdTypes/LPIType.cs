/*
 * Holds an LPI address record from the property database for XmlSerializer. It links to a BLPU and
 * a street description by key, carries dates and address parts, and nests primary and secondary
 * addressable objects. Optional values are written only when their ignored Specified flag is true.
 */
using System;
using System.Xml.Serialization;


namespace GALRENO.Web.Connectors.Common.UniformXsdTypes
{
	/// <summary>
	/// Description of LpiType.
	/// </summary>
	[XmlTypeAttribute(Namespace=CommonConnectorNamespaceConstants.XMLNS_PROPDBTYPES)]
	public class LpiType
	{
		public string LpiKeyValue;
		public string BlpuKeyValue;
		/// <summary>
		/// The element name is taken from the field name exactly as spelled, so renaming the field
		/// changes the XML.
		/// </summary>
		public string StreetDesciptionKeyValue;
		/// <summary>
		/// These two decimals have no Specified flags, so they are always written and read 0 when
		/// unset.
		/// </summary>
		public decimal CurrencyFlag;		
		public decimal LogicalStatus; 

		/// <summary>
		/// Always written; an unset value appears as 0001-01-01.
		/// </summary>
		[System.Xml.Serialization.XmlElementAttribute(DataType="date")]
		public System.DateTime StartDate;

		[System.Xml.Serialization.XmlElementAttribute(DataType="date")]
		public System.DateTime EndDate;
		[System.Xml.Serialization.XmlIgnoreAttribute()]
		public bool EndDateSpecified;

		[System.Xml.Serialization.XmlElementAttribute(DataType="date")]
		public System.DateTime CreatedDate;
		[System.Xml.Serialization.XmlIgnoreAttribute()]
		public bool CreatedDateSpecified;

		[System.Xml.Serialization.XmlElementAttribute(DataType="date")]
		public System.DateTime UpdatedDate;
		[System.Xml.Serialization.XmlIgnoreAttribute()]
		public bool UpdatedDateSpecified;

		public string Address;
	    public AddressableObject PrimaryAddressableObject;
	    public AddressableObject SecondaryAddressableObject;
	    public string PostBox;
        public string PostTown;
        public string PostCode;
		/// <summary>
		/// Written by enum member name ("Null", "False" or "True") only when
		/// OfficialAddressFlagSpecified is true.
		/// </summary>
		public TrueFalseField OfficialAddressFlag;
		[XmlIgnore]
		public bool OfficialAddressFlagSpecified;

		public string Level;
	}	
}
