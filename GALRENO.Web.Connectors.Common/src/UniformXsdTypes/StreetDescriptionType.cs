/*
 * Holds a street description record from the property database for XmlSerializer: key values and
 * place names as strings, with created and updated dates written only when their Specified flags
 * are true. Null strings are left out of the output.
 */
using System;
using System.Xml.Serialization;

namespace GALRENO.Web.Connectors.Common.UniformXsdTypes
{
	/// <summary>
	/// Description of StreetDescriptionType.
	/// </summary>
	[XmlTypeAttribute(Namespace=CommonConnectorNamespaceConstants.XMLNS_PROPDBTYPES)]
	public class StreetDescriptionType
	{
		public string StreetDescriptionKeyValue;
		public string StreetKeyValue;
		public string StreetName;
		public string LocalityName;
		public string TownName;
		public string CountyName;
		public string DistrictName;
		public string TradingEstate;
		public string PostalTown;
		public string PostalCounty;

		[System.Xml.Serialization.XmlElementAttribute(DataType="date")]
		public System.DateTime CreatedDate;
		[System.Xml.Serialization.XmlIgnoreAttribute()]
		public bool CreatedDateSpecified;

		/// <summary>
		/// Written as a date only, and only while UpdatedDateSpecified is true.
		/// </summary>
		[System.Xml.Serialization.XmlElementAttribute(DataType="date")]
		public System.DateTime UpdatedDate;
		[System.Xml.Serialization.XmlIgnoreAttribute()]
		public bool UpdatedDateSpecified;
	}
}
