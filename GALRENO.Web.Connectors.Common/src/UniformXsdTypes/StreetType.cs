/*
 * Holds a street record from the property database for XmlSerializer. Numbers and dates that may
 * be absent pair with ignored Specified flags, which decide whether each element is written and
 * are set when an element is read. Coordinates are carried as strings.
 */
using System;
using System.Xml.Serialization;

namespace GALRENO.Web.Connectors.Common.UniformXsdTypes
{
	/// <summary>
	/// Description of StreetType.
	/// </summary>
	[XmlTypeAttribute(Namespace=CommonConnectorNamespaceConstants.XMLNS_PROPDBTYPES)]
	public class StreetType
	{
		public string StreetKeyValue;
		public decimal Usrn;
		/// <summary>
		/// While false, Usrn is left out of the XML, so an unset 0 is not sent.
		/// </summary>
		[XmlIgnore]
		public bool UsrnSpecified;
		public decimal CurrencyFlag;
		[XmlIgnore]
		public bool CurrencyFlagSpecified;
		/// <summary>
		/// C# does not allow a member to share its enclosing type's name, so the field is
		/// StreetType1, and the attribute keeps the XML element named StreetType.
		/// </summary>
		[System.Xml.Serialization.XmlElementAttribute("StreetType")]
		public decimal StreetType1;
		[XmlIgnore]
		public bool StreetType1Specified;
		public string StreetSubType;
		/// <summary>
		/// Optional like the other decimals here; it is output only when VersionNumberSpecified is
		/// true.
		/// </summary>
		public decimal VersionNumber;
		[XmlIgnore]
		public bool VersionNumberSpecified;

		[System.Xml.Serialization.XmlElementAttribute(DataType="date")]
		public System.DateTime CreatedDate;
		[System.Xml.Serialization.XmlIgnoreAttribute()]
		public bool CreatedDateSpecified;

		[System.Xml.Serialization.XmlElementAttribute(DataType="date")]
		public System.DateTime UpdatedDate;
		[System.Xml.Serialization.XmlIgnoreAttribute()]
		public bool UpdatedDateSpecified;

		[System.Xml.Serialization.XmlElementAttribute(DataType="date")]
		public System.DateTime StartDate;
		[System.Xml.Serialization.XmlIgnoreAttribute()]
		public bool StartDateSpecified;

		/// <summary>
		/// Omitted unless ClosureDateSpecified is true; when written, only the date part appears.
		/// </summary>
		[System.Xml.Serialization.XmlElementAttribute(DataType="date")]
		public System.DateTime ClosureDate;
		[System.Xml.Serialization.XmlIgnoreAttribute()]
		public bool ClosureDateSpecified;

		public string StartNorthings;
		public string StartEastings;
		public string EndNorthings;
		public string EndEastings;
		/// <summary>
		/// Tolerance is dropped from the output unless ToleranceSpecified is set.
		/// </summary>
		public decimal Tolerance;
		[XmlIgnore]
		public bool ToleranceSpecified;
		public string StreetUse;
		public string AuthorityCode;
	}
}
