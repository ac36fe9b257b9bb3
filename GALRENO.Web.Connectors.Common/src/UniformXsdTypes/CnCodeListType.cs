/*
 * Turns a domain code list into an XML list type. InstantiateFromDomainObject copies the list's
 * name and text, converts its code values to a typed array and passes that array to
 * CnCodeType.InstantiateArrayFromDomainObjects, which builds one CnCodeType for each code in
 * order.
 */
using System;
using System.Xml.Serialization;

namespace GALRENO.Web.Connectors.Common.UniformXsdTypes
{
	/// <summary>
	/// Description of CnCodeList.
	/// </summary>
    [XmlTypeAttribute(Namespace = CommonConnectorNamespaceConstants.XMLNS_UNIFORMTYPES)]
	public class CnCodeListType
	{
		#region Fields

		public string ListName;
       	public System.String ListText;
        /// <summary>
        /// Serialized as a CodeList wrapper with one CnCode element per entry; IsNullable=false
        /// means null entries are written as nothing rather than as xsi:nil elements.
        /// </summary>
        [System.Xml.Serialization.XmlArrayItemAttribute("CnCode", IsNullable = false)]
        public CnCodeType[] CodeList;

		#endregion Fields


		#region Factory Methods
		
		/// <summary>
		/// A null codeList or a null CodeValues throws NullReferenceException before anything is
		/// returned.
		/// </summary>
		public static CnCodeListType InstantiateFromDomainObject(GALRENO.CentralServices.CN.CnCodeList codeList)
		{
			CnCodeListType retval  = new CnCodeListType();
			
			// Populate the root element fields
			retval.ListName = codeList.ListName;
			retval.ListText = codeList.ListText;
			// The cast to CnCode[] fails if the array handed back is of another element type.
			GALRENO.CentralServices.CN.CnCode[] arrCnCodes = (GALRENO.CentralServices.CN.CnCode[]) codeList.CodeValues.ToArray(typeof(GALRENO.CentralServices.CN.CnCode));
			// Populate the list of CnCodes
			retval.CodeList = CnCodeType.InstantiateArrayFromDomainObjects(arrCnCodes);
			
			return retval;
		}
		
		#endregion Factory Methods
		
		
		#region Constructors

		/// <summary>
		/// XmlSerializer needs this public parameterless constructor to create instances when
		/// reading.
		/// </summary>
		public CnCodeListType()
		{

		}


		#endregion Constructors
		
	}
}
