/*
 * Turns the configuration section into link rules: the loader's ConfigurationSettings.GetConfig
 * call reaches Create, which deserializes the section XML.
 */
using GALRENO.UniformAppServices.LogService;
using System;
using System.Configuration;
using System.Xml;
using System.Xml.Serialization;

namespace GALRENO.Modules.PR
{
	public class PropertyDatabaseLinkValidationRulesSectionHandler : IConfigurationSectionHandler
	{
		/// <summary>
		/// Default constructor.
		/// </summary>
		public PropertyDatabaseLinkValidationRulesSectionHandler()
		{
		}


		#region IConfigurationSectionHandler Members

		public object Create( object parent, object configContext, XmlNode section )
		{
			// The section element must be named PropertyDatabaseLinkValidationRules, matching the
			// class, or deserialization fails. Fields missing from the XML keep their defaults,
			// such as RaiseException.
			XmlSerializer serializer = new XmlSerializer( typeof( PropertyDatabaseLinkValidationRules ) );
			return serializer.Deserialize( new XmlNodeReader( section ) );
		}
		#endregion
	}
}
