/*
 * Deserializes a configuration element into the type named in its type attribute, either as a
 * section handler or through AssemblyConfigFileHandler.
 */
using System;
using System.Configuration;
using System.Xml;
using System.Xml.Serialization;
using System.Xml.XPath;

namespace GALRENO.UniformAppServices 
{
	/// <summary>
	/// XmlSerializerSectionHandler Class
	/// 
	/// This class will deserialize an Xml Configuration 
	/// file section into any specified Object type
	/// </summary>
	public class XmlSerializerSectionHandler : IConfigurationSectionHandler
	{
		public object Create(object parent, object configContext, XmlNode section)
		{
			XPathNavigator nav = section.CreateNavigator();
			string typename = (string)nav.Evaluate("string(@type)");

			if(StringUtils.StringIsNullOrEmpty(typename))
			{
				throw new UniformException("No \"type\" attribute has been defined on the target configuration section.");
			}

			// Without an assembly-qualified name, Type.GetType searches only this assembly and the
			// core library.
			Type t = Type.GetType(typename);

			if(t == null)
			{
				throw new UniformException("Cannot generate a valid type for configuration file type \"" + typename + "\".");
			}

			XmlSerializer ser = new XmlSerializer(t);
			// XmlSerializer expects the element's name to match the type's root element name,
			// which by default is its class name.
			return ser.Deserialize(new XmlNodeReader(section));
		}
	}
}
