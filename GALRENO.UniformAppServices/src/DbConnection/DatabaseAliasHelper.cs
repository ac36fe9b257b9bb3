using System;
using System.Configuration;
using System.Xml.Serialization;

namespace GALRENO.UniformAppServices.DbConnection
{
	/// <summary>
	/// What a client may see of a database alias: its ID and description.
	/// </summary>
	public class UniformDatabaseAliasWithoutConnectionInfo
	{
		public string DatabaseID;
		public string Description;
	}

	/// <summary>
	/// A database alias with the connection information that the server keeps to itself.
	/// </summary>
	public class UniformDatabaseAlias : UniformDatabaseAliasWithoutConnectionInfo
	{
		public string UserID;
		public string Password;
		public string DataSource;
	}

	/// <summary>
	/// The "GALRENO.Uniform/UniformDatabaseAliases" configuration section, read through
	/// <see cref="GALRENO.UniformAppServices.XmlSerializerSectionHandler"/>.
	/// </summary>
	public class UniformDatabaseAliases
	{
		[XmlElement("UniformDatabaseAlias")]
		public UniformDatabaseAlias[] Aliases = new UniformDatabaseAlias[0];
	}

	public class DatabaseAliasHelper
	{
		private const string CONFIG_SECTION = "GALRENO.Uniform/UniformDatabaseAliases";

		private DatabaseAliasHelper() { }

		public static UniformDatabaseAlias[] GetAvailableAliases()
		{
			UniformDatabaseAliases aliases = (UniformDatabaseAliases)ConfigurationSettings.GetConfig(CONFIG_SECTION);
			if (aliases == null)
				throw new UniformException("The configuration section \"" + CONFIG_SECTION + "\" could not be found.");
			return aliases.Aliases;
		}

		public static UniformDatabaseAliasWithoutConnectionInfo[] GetAvailableAliasesWithoutConnInfo()
		{
			UniformDatabaseAlias[] aliases = GetAvailableAliases();
			UniformDatabaseAliasWithoutConnectionInfo[] retVal = new UniformDatabaseAliasWithoutConnectionInfo[aliases.Length];
			for (int i = 0; i < aliases.Length; i++)
			{
				retVal[i] = new UniformDatabaseAliasWithoutConnectionInfo();
				retVal[i].DatabaseID = aliases[i].DatabaseID;
				retVal[i].Description = aliases[i].Description;
			}
			return retVal;
		}

		/// <summary>
		/// The alias with this ID, or null.
		/// </summary>
		public static UniformDatabaseAlias GetAlias(string strDatabaseID)
		{
			foreach (UniformDatabaseAlias alias in GetAvailableAliases())
			{
				if (alias.DatabaseID == strDatabaseID)
					return alias;
			}
			return null;
		}
	}
}
