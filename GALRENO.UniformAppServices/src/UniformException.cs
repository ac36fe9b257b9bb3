/*
 * Defines the library's exception family: UniformException derives from ApplicationException, and
 * each subclass adds either a context value (a field name or a service URL) or only a distinct
 * type. Types that carry a value write it in GetObjectData, read it back in the serialization
 * constructor under the same key, and override Message to append it to the base text.
 */
using System;
using System.Runtime.Serialization;

namespace GALRENO.UniformAppServices
{
	//UNIFORM EXCEPTION - BASE CLASS
    [Serializable] public class UniformException : System.ApplicationException, ISerializable
    {
        public UniformException()
        {
        }

        public UniformException(string message): base(message)
        {
        }

        public UniformException(string message, Exception inner) : base(message, inner)
        {
        }

        /// <summary>
        /// This constructor, together with the Serializable attribute, lets the runtime rebuild the
        /// exception when it is deserialized, for example across an application domain boundary.
        /// </summary>
        public UniformException(SerializationInfo info, StreamingContext context) : base(info, context)
        {
        }
	}

	//UNIFORM EXCEPTION - RECORD DOES NOT EXIST
	[Serializable] public class RecordDoesNotExistException : UniformException, ISerializable
	{												 
		public RecordDoesNotExistException() {}

		public RecordDoesNotExistException(string message) : base(message)
		{
		}

		public RecordDoesNotExistException(string message, Exception inner) : base(message, inner)
		{
		}

		public RecordDoesNotExistException(SerializationInfo info, StreamingContext context) : base(info, context)
		{

		}
	}

	//UNIFORM EXCEPTION - MISSING REQUIRED FIELD
	[Serializable] public class MissingRequiredFieldException : UniformException, ISerializable
	{
		private string m_strFieldName;

		public MissingRequiredFieldException() {}

		/// <summary>
		/// The field name comes first here; the message-only overload leaves it null.
		/// </summary>
		public MissingRequiredFieldException(string strInvalidFieldName, string message) : base(message)
		{
			m_strFieldName = strInvalidFieldName;
		}

		public MissingRequiredFieldException(string message) : base(message)
		{
		}

		public MissingRequiredFieldException(string message, Exception inner) : base(message, inner)
		{
		}
		public MissingRequiredFieldException(SerializationInfo info, StreamingContext context) : base(info, context)
		{
			// The key must match the one written in GetObjectData; a stream without it makes
			// GetString throw.
			m_strFieldName = info.GetString("InvalidFieldName");
		}

		override public void GetObjectData(SerializationInfo info, StreamingContext context)
		{
			// Writes the field name so the deserialization constructor can restore it; the base
			// call adds the message, the inner exception and the other standard fields.
			info.AddValue("InvalidFieldName", m_strFieldName, typeof(string));
			base.GetObjectData (info, context);
		}

		public string InvalidFieldName
		{
			get {return m_strFieldName;}
		}	

		public override string Message 
		{
			get
			{
				// The suffix is added even without a field name: ("Surname", "Required") reads
				// "Required InvalidFieldName: Surname", while the message-only form reads
				// "Required InvalidFieldName: ".
				string strAdditionalMessage = 
					string.Format(" InvalidFieldName: {0}", this.InvalidFieldName);

				return base.Message + strAdditionalMessage;
			}
		}
	}

	//UNIFORM EXCEPTION - INVALID FIELD VALUE
	[Serializable] public class InvalidFieldValueException : UniformException, ISerializable
	{
		private string m_strFieldName;

		public InvalidFieldValueException() {}
		
		public InvalidFieldValueException( string strInvalidFieldName, string message) : base(message)
		{
			m_strFieldName = strInvalidFieldName;
		}
		
		public InvalidFieldValueException(string message) : base(message)
		{
		}

		public InvalidFieldValueException(string message, Exception inner) : base(message, inner)
		{
		}
		public InvalidFieldValueException(SerializationInfo info, StreamingContext context) : base(info, context)
		{
			// This type uses the same key and Message format as MissingRequiredFieldException, so
			// only the exception type tells the two apart.
			m_strFieldName = info.GetString("InvalidFieldName");
		}

		override public void GetObjectData(SerializationInfo info, StreamingContext context)
		{
			info.AddValue("InvalidFieldName", m_strFieldName, typeof(string));
			base.GetObjectData (info, context);
		}

		public string InvalidFieldName
		{
			get {return m_strFieldName;}
		}	

		public override string Message 
		{
			get
			{
				string strAdditionalMessage = 
					string.Format(" InvalidFieldName: {0}", this.InvalidFieldName);

				return base.Message + strAdditionalMessage;
			}			
		}
	}

	//UNIFORM EXCEPTION - WEB SERVICE REQUEST
	[Serializable] public class WebServiceRequestException : UniformException, ISerializable
	{
		private string m_strUrl;

		public WebServiceRequestException() {}

		public WebServiceRequestException(string message) : base(message)
		{
		}

		public WebServiceRequestException(string strServiceUrl, string message) : base(message)
		{
			m_strUrl = strServiceUrl;
		}

		public WebServiceRequestException(string message, Exception inner) : base(message, inner)
		{
		}
		public WebServiceRequestException(string strServiceUrl, string message, Exception inner) : base(message, inner)
		{
			m_strUrl = strServiceUrl;
		}
		public WebServiceRequestException(SerializationInfo info, StreamingContext context) : base(info, context)
		{
			// Reads the URL under the ServiceUrl key that GetObjectData writes.
			m_strUrl = info.GetString("ServiceUrl");
		}

		public string ServiceUrl
		{
			get {return m_strUrl;}
		}
		
		override public void GetObjectData(SerializationInfo info, StreamingContext context)
		{
			info.AddValue("ServiceUrl", m_strUrl, typeof(string));
			base.GetObjectData (info, context);
		}

		public override string Message
		{
			get
			{
				string strOutMessage = base.Message;

				// Unlike the field-name exceptions, the URL is appended only when one was given,
				// so the message-only constructors keep the plain base message.
				if(this.ServiceUrl != null)
				{
					strOutMessage += string.Format(" Service Url: {0}", this.ServiceUrl);
				}

				return strOutMessage;
			}
		}
	}

	//UNIFORM EXCEPTION - BUSINESS SERVICE LOGIC
	[Serializable] public class UniformBusinessLogicException : UniformException, ISerializable
	{
		/// <summary>
		/// Carries no extra data; catching this type separates business-rule failures from other
		/// UniformException types.
		/// </summary>
		public UniformBusinessLogicException() {}

		public UniformBusinessLogicException(string message) : base(message) {}

		public UniformBusinessLogicException(string message, Exception inner) : base(message, inner) {}

		public UniformBusinessLogicException(SerializationInfo info, StreamingContext context) : base(info, context) {}
	}
}
