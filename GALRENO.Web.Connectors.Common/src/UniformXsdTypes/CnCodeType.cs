/*
 * Maps a domain code to an XML code type field by field, and maps an array of codes element by
 * element. CnCodeListType calls the array method to fill its list.
 */
using System;
using System.Xml.Serialization;


namespace GALRENO.Web.Connectors.Common.UniformXsdTypes
{
    [XmlTypeAttribute(Namespace = CommonConnectorNamespaceConstants.XMLNS_UNIFORMTYPES)]
	public class CnCodeType
	{
		#region Fields

		public System.String CodeValue;
		public System.String CodeText;
        public System.String ExtraText;

		#endregion Fields

		#region Factory Methods

		public static CnCodeType InstantiateFromDomainObject(GALRENO.CentralServices.CN.CnCode cnCode)
		{
			CnCodeType retval  = new CnCodeType();
			
            retval.CodeText = cnCode.CodeText;
            retval.CodeValue = cnCode.CodeValue;
            retval.ExtraText = cnCode.ExtraText;
			
			return retval;
		}

		/// <summary>
		/// Keeps length and order: three codes in give a three-element array in the same order, and
		/// an empty array gives an empty array. A null array throws at Length, and a null element
		/// throws inside InstantiateFromDomainObject.
		/// </summary>
		public static CnCodeType[] InstantiateArrayFromDomainObjects(GALRENO.CentralServices.CN.CnCode[] cnCodes)
		{
			CnCodeType [] cnCodeArray = new CnCodeType[cnCodes.Length];
			
			// Loop through all the CnCodes
			for(int i=0; i<cnCodes.Length; i++)
			{
				cnCodeArray[i] = InstantiateFromDomainObject( cnCodes[i] );
			}
			
			return cnCodeArray;
		}

		#endregion Factory Methods


		#region Constructors

		public CnCodeType()
		{

		}

		#endregion Constructors

	}
}
