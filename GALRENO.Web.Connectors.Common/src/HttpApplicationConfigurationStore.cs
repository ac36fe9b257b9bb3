/*
 * Saves and reads the connector configuration in ASP.NET Application state under a string key.
 * CommonConnectorHttpModule saves it once from Init, and later readers fetch it with
 * GetConnectorConfiguration. Both directions need HttpContext.Current, so they work only while a
 * request or application event is running. Reads report a missing entry and a wrongly typed entry
 * as separate errors.
 */
using System;
using System.Web;

namespace GALRENO.Web.Connectors.Common
{
	/// <summary>
	/// Description of HttpApplicationConfigurationStore.
	/// </summary>
	/// 
    public class HttpApplicationConfigurationStore
    {
        /// <summary>
        /// Both parameterless overloads use this key, so reassigning it changes where they save and
        /// read.
        /// </summary>
        public static string DEFAULT_CONFIG_KEY = @"ConnectorConfig";

        public static UniformConnectorConfiguration GetConnectorConfiguration()
        {
            return GetConnectorConfiguration(DEFAULT_CONFIG_KEY);
        }

        public static UniformConnectorConfiguration GetConnectorConfiguration(string strApplicationContextKey)
        {

            // Throws when no request context exists, for example on a thread started outside the
            // pipeline.
            if (HttpContext.Current == null)
            { throw new InvalidOperationException("HttpContext does not exist, cannot access configuration objects stored in Application scope."); }

            Object conf = HttpContext.Current.Application.Contents[strApplicationContextKey];
            // An absent key and a stored null both land here.
            if (conf == null)
            { throw new ConnectorException("Configuration object named \"" + strApplicationContextKey + "\" does not exist in Application scope."); }

            UniformConnectorConfiguration settings = conf as UniformConnectorConfiguration;
            // Reached when something other than a UniformConnectorConfiguration was stored under
            // the same key.
            if (settings == null)
            { throw new ConnectorException("Configuration object named \"" + strApplicationContextKey + "\" exists in Application scope but cannot be cast to an instance of the expected type."); }

            return settings;
        }


        public static void SaveConnectorConfiguration(UniformConnectorConfiguration settings)
        {
            SaveConnectorConfiguration( settings, DEFAULT_CONFIG_KEY);
        }

        public static void SaveConnectorConfiguration(UniformConnectorConfiguration settings, string strApplicationContextKey)
        {
            if (HttpContext.Current == null)
            { throw new InvalidOperationException("HttpContext does not exist, cannot store configuration objects in Application scope."); }

            // The indexer replaces any entry already stored under the key.
            HttpContext.Current.Application.Contents[strApplicationContextKey] = settings;
        }
    }
}
