namespace GALRENO.Deployment {
	using System;
	using System.Data.OracleClient;

	/// <summary>
	/// An object representation of the InstallationConfig.xml which drives
	/// the deployment process.
	/// </summary>
	public class InstallationConfig {
		/// <summary>
		/// XmlSerializer maps these public fields, so the element names in InstallationConfig.xml
		/// must match the field names.
		/// </summary>
		public String ProductName;
		public UniformVersion[] SupportedVersions;
		public String ContainingAssembly;
		/// <summary>
		/// Actions run in array order, and their count sets the progress bar maximum.
		/// </summary>
		public DatabaseAction[] Actions;
		public InstallationConfig() {
		}
	}

	/// <summary>
	/// Supplement the DabaseAction variables to provide some safer
	/// operation.  Should this class be preceeded with an "auto" 
	/// element which derives its contents from the ScriptName
	/// member?
	/// </summary>
	public class DatabaseAction {
		public String ScriptName;
		public String Description;
		/// <summary>
		/// Used only when ModuleModeRequired is not Any.
		/// </summary>
		public String ModuleCode;
		public ActionType ScriptType;
		public ModuleMode ModuleModeRequired;
		public DatabaseAction() {
		}
	}
	/// <summary>
	/// This really exists as it is easier to serialize with nested elements
	/// which is a little more flexible in case support must be expanded.
	/// </summary>
	public class UniformVersion {
		/// <summary>
		/// Compared exactly against scsiteinfo.versid.
		/// </summary>
		public String VersionIdString;
		public UniformVersion() {
		}
	}
}
