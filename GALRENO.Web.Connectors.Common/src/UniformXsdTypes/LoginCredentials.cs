/*
 * Holds two XML types in the connector types namespace: the result of a logoff and the credentials
 * used to log in.
 */
using System;
using System.Xml.Serialization;

namespace GALRENO.Web.Connectors.Common.UniformXsdTypes
{
	/// <summary>
	/// Description of UniformLogoffResponseType.
	/// </summary>
	[XmlTypeAttribute(Namespace=CommonConnectorNamespaceConstants.XMLNS_CONNECTORTYPES)]
	public class UniformLogoffResponseType
	{
		/// <summary>
		/// A plain Boolean is always written, so an unset result is sent as false.
		/// </summary>
		public Boolean LogoffSuccessful;
		public string Message;
	}

	[XmlTypeAttribute(Namespace=CommonConnectorNamespaceConstants.XMLNS_CONNECTORTYPES)]
	public class LoginCredentials
	{
		public string DatabaseID; 
		public string UniformUserName; 
		public string UniformPassword; 
	}

}
