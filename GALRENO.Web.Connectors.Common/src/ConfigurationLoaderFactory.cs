/*
 * Creates the connector's configuration loader from a type name held in the
 * UniformConnectorConfigurationLoader appSetting. Create asks getConfigLoaderType to resolve the
 * name, then instantiates the type. A missing setting, an unresolved name or a type that does not
 * implement IConnectorConfigLoader all end in a null return, which CommonConnectorHttpModule turns
 * into a ConnectorException.
 */
using System;
using System.Configuration;

using GALRENO.UniformAppServices;
using LogService = GALRENO.UniformAppServices.LogService;

namespace GALRENO.Web.Connectors.Common
{
	/// <summary>
	/// Description of ConfigurationLoaderFactory.
	/// </summary>
	internal class ConfigurationLoaderFactory
	{
		/// <summary>
		/// The private constructor stops instances being made; only the static Create is used.
		/// </summary>
		private ConfigurationLoaderFactory()
		{
		}

		public static IConnectorConfigLoader Create ()
		{
			IConnectorConfigLoader retval = null;

			Type configLoaderType = getConfigLoaderType ();
			// Activator.CreateInstance needs a public parameterless constructor and throws
			// MissingMethodException without one, while the "as" cast yields null for a type
			// outside the interface.
			if (configLoaderType != null)
				retval = Activator.CreateInstance (configLoaderType) as IConnectorConfigLoader;

			return retval;
		}

		private static Type getConfigLoaderType()
		{
			string typeName = null;
			if (ConfigurationSettings.AppSettings["UniformConnectorConfigurationLoader"] != null)
				typeName = ConfigurationSettings.AppSettings["UniformConnectorConfigurationLoader"];

			// Type.GetType with a name that is not assembly-qualified searches only the calling
			// assembly and mscorlib, and returns null when nothing matches.
			Type type = (typeName != null) ? Type.GetType (typeName) : null;
			// When the setting is absent, typeName is null and the message shows empty quotes.
			if (type == null)
				LogService.ProcessScopedLog.Error ("Cannot create Type for named configuration loader type \"" + typeName + "\".");
			else
				LogService.ProcessScopedLog.Debug ("Successfully created Type for named configuration loader type \"" + typeName + "\".");

			return type;
		}
	}
}
