/*
 * Holds a BLPU record from the property database as an XmlSerializer type. Optional numbers and
 * dates pair with an ignored Specified flag that decides whether the element is written. Date
 * fields carry DataType "date", so only the date part of the DateTime goes into the XML.
 */
using System;
using System.Xml.Serialization;


namespace GALRENO.Web.Connectors.Common.UniformXsdTypes
{
	/// <summary>
	/// Description of BlpuType.
	/// </summary>
	[XmlTypeAttribute(Namespace=CommonConnectorNamespaceConstants.XMLNS_PROPDBTYPES)]
	public class BlpuType 
	{
		public string BlpuKeyValue;
		public string Uprn;
		public decimal CurrencyFlag;
		/// <summary>
		/// While false, CurrencyFlag is omitted on output; a read sets it when the element is
		/// present.
		/// </summary>
		[XmlIgnore]
		public bool CurrencyFlagSpecified;
		public decimal LogicalStatus;
		[XmlIgnore]
		public bool LogicalStatusSpecified;
		public string BlpuUse;

		/// <summary>
		/// StartDate has no Specified flag, so it is always written, and an unset value appears as
		/// 0001-01-01.
		/// </summary>
		[System.Xml.Serialization.XmlElementAttribute(DataType="date")]
		public System.DateTime StartDate;

		[System.Xml.Serialization.XmlElementAttribute(DataType="date")]
		public System.DateTime EndDate;
		[System.Xml.Serialization.XmlIgnoreAttribute()]
		public bool EndDateSpecified;

		/// <summary>
		/// With no Specified flag, this is always written and defaults to 0.
		/// </summary>
		public decimal RelativePositionalAccuracy;
		public string CustodianCode;
		/// <summary>
		/// Coordinates are carried as strings, so their text passes through unchanged.
		/// </summary>
		public string MapEastings;
		public string MapNorthings;

		[System.Xml.Serialization.XmlElementAttribute(DataType="date")]
		public System.DateTime CreatedDate;
		[System.Xml.Serialization.XmlIgnoreAttribute()]
		public bool CreatedDateSpecified;

		[System.Xml.Serialization.XmlElementAttribute(DataType="date")]
		public System.DateTime UpdatedDate;
		[System.Xml.Serialization.XmlIgnoreAttribute()]
		public bool UpdatedDateSpecified;

	}
}
