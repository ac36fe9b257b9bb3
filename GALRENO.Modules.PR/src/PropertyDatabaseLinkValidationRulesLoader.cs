using GALRENO.UniformAppServices.LogService;
using System;
using System.Configuration;

namespace GALRENO.Modules.PR
{
	/// <summary>
	/// Loader for PropertyDatabaseLinkValidationRules.
	/// </summary>
	public class PropertyDatabaseLinkValidationRulesLoader
	{
		private static PropertyDatabaseLinkValidationRules m_linkRules;
		private static bool m_bRulesAreLoaded = false;


		/// <summary>
		/// Cannot be intialized.
		/// </summary>
		private PropertyDatabaseLinkValidationRulesLoader()
		{
		}


		/// <summary>
		/// The singleton PropertyDatabaseLinkValidationRules instance, as defined in the
		/// application configuration file.
		/// </summary>
		public static PropertyDatabaseLinkValidationRules GetPropertyDatabaseLinkValidationRules
		{
			get
			{
				// The rules are built on first access and cached for the life of the process, so
				// later configuration edits are not picked up.
				if ( !m_bRulesAreLoaded )
				{
					m_linkRules = createPropDbLinkRules();
					m_bRulesAreLoaded = true;
				}

				return m_linkRules;
			}
		}


		/// <summary>
		/// Creates the rules object for validating property database linkages, as defined
		/// by the current section handler to use the application configuration file.
		/// </summary>
		/// <returns>A valid PropertyDatabaseLinkValidationRules object.</returns>
		private static PropertyDatabaseLinkValidationRules createPropDbLinkRules()
		{
			// GetConfig runs the registered section handler, and this name must match the section
			// in the configuration file. A null result means the section is absent, so the
			// defaults are used.
			Object objRetVal = ConfigurationSettings.GetConfig( "GALRENO.Uniform/PropertyDatabaseLinkValidationRules" );

			PropertyDatabaseLinkValidationRules linkRules;
			if ( objRetVal != null )
			{
				ProcessScopedLog.Debug( "Initializing PropertyDatabaseLinkValidationRules from application configuration file." );
				linkRules = (PropertyDatabaseLinkValidationRules) objRetVal;
			}
			else
			{
				ProcessScopedLog.Debug( "Initializing PropertyDatabaseLinkValidationRules to use default values (no configuration settinsg found)." );
				linkRules = new PropertyDatabaseLinkValidationRules();
			}

			return linkRules;
		}

	}
}
