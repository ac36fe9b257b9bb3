/*
 * Defines the connector's exception type, a UniformException subclass whose constructors all pass
 * straight to the base; the HTTP module and HttpApplicationConfigurationStore throw it when
 * configuration cannot be created or found.
 */
using System;
using System.Runtime.Serialization;
using GALRENO.UniformAppServices;

namespace GALRENO.Web.Connectors.Common
{
	/// <summary>
	/// Summary description for ConnectorException.
	/// </summary>
	
	[Serializable]
	public class ConnectorException :	UniformException, ISerializable
	{
		public ConnectorException() : base() 
		{     
		}

		public ConnectorException(String message) : base(message) 
		{        
		}

		public ConnectorException(String message,  Exception inner) : base(message, inner) 
		{     
		}

		/// <summary>
		/// Together with [Serializable], this constructor lets an instance be rebuilt from
		/// serialized data.
		/// </summary>
		public ConnectorException(    SerializationInfo info,   StreamingContext context) : base(info, context) 
		{   
		}   
	}
}
