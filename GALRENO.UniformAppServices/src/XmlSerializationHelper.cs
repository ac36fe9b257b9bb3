using System;
using System.IO;
using System.Xml;
using System.Xml.Serialization;

namespace GALRENO.UniformAppServices
{
	/// <summary>
	/// Provides methods to help with the serialisation and deserialisation of custom objects.
	/// </summary>
	public class XmlSerializationHelper
	{
		/// <summary>
		/// Private constructor since this is a static utility class
		/// </summary>
		private XmlSerializationHelper() { }

		/// <summary>
		/// Deserialisation of xml files back out to objects
		/// </summary>
		public static object DeserializeObjectFromXmlFile(string strFilePath, Type objectType)
		{
			//Ensure that our file exists
			if (!File.Exists(strFilePath))
			{
				throw new UniformException("The specified xml file \"" + strFilePath + "\" could not be loaded as the file does not exist.");
			}

			XmlSerializer ser = new XmlSerializer(objectType); 
			XmlTextReader xtr = null;
			object objRetVal = null;

			try
			{
				xtr = new XmlTextReader(strFilePath);
				xtr.XmlResolver = null;
				objRetVal = ser.Deserialize(xtr);
			}
			finally
			{
				xtr.Close();
			}

			if (objRetVal == null)
			{
				throw new UniformException("The specified xml file \"" + strFilePath + "\" could not be deserialized to a valid object of type \"" + objectType.ToString() + "\".  A null reference was returned.");
			}

			return objRetVal;
		}

		/// <summary>
		/// Deserialisation of xml files back out to objects
		/// </summary>
		public static object DeserializeObjectFromStream(Stream stream, Type objectType)
		{
			XmlSerializer ser = new XmlSerializer(objectType); 
			XmlTextReader xtr = null;
			object objRetVal = null;

			try
			{
				xtr = new XmlTextReader(stream);
				xtr.XmlResolver = null;
				objRetVal = ser.Deserialize(xtr);
			}
			finally
			{
				xtr.Close();
			}

			if (objRetVal == null)
			{
				throw new UniformException("The supplied Stream could not be deserialized to a valid object of type \"" + objectType.ToString() + "\".  A null reference was returned.");
			}

			return objRetVal;
		}

		/// <summary>
		/// Serialisation of objects to xml documents.  An existing file is only over-written
		/// when the bOverwrite parameter is true.
		/// </summary>
		public static void SerializeObjectToXmlFile(object obj, string strFilePath, bool bOverwrite)
		{
			//Ensure that an existing file is only overwritten on request
			if (!bOverwrite && File.Exists(strFilePath))
			{
				throw new UniformException("The specified xml file \"" + strFilePath + "\" could not be generated as the file already exists.  If you wish to overwrite the file the bOverwrite parameter must be set to true.");
			}

			FileStream fs = null;
			Type objType = obj.GetType();

			try
			{
				XmlSerializer ser = new XmlSerializer(objType);
				// The file is only opened, and an existing one emptied, once the type can be serialized.
				fs = new FileStream(strFilePath, FileMode.Create, FileAccess.Write);
				ser.Serialize(fs, obj);
			}
			catch (Exception ex)
			{
				string strMsg = "An error occured during an attempt to serialize an object of Type \"" + objType.ToString() + "\" to the xml file.\"" + strFilePath + "\"";
                LogService.ProcessScopedLog.Error(strMsg, ex);
				throw new UniformException(strMsg, ex);
			}
			finally
			{
				if (fs != null) fs.Close();
			}
		}

		/// <summary>
		/// Serialisation of objects to streams.
		/// </summary>
		public static void SerializeObjectToStream(object obj, Stream stream)
		{
			Type objType = obj.GetType();

			try
			{
				XmlSerializer ser = new XmlSerializer(objType);
				ser.Serialize(stream, obj);
			}
			catch (Exception ex)
			{
				string strMsg = "An error occured during an attempt to serialize an object of Type \"" + objType.ToString() + "\" to a stream.";
				LogService.ProcessScopedLog.Error(strMsg, ex);
				throw new UniformException(strMsg, ex);
			}
		}
	}
}
