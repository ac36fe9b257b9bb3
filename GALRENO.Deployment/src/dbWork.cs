namespace GALRENO.Deployment {
	using System;
	using System.Windows.Forms;
	using System.IO;
	using System.Reflection;
	using System.Xml.Serialization;
	using System.Data;
	using System.Data.OracleClient;
	using System.Text.RegularExpressions;

	/// <summary>
	/// Provides all the control of database installation activities.
	/// </summary>
	public class dbWork {
		#region Delegates & Events
		/// <summary>
		/// Event bubbled when status or log messages emited from the 
		/// installation process.
		/// </summary>
		public delegate void EventMessage(string message);
		/// <summary>
		/// Event which is used to efficiently serialize messages for logging.
		/// </summary>
		public delegate void LogMessage(string message,LogLevel level);

		/// <summary>
		/// Eveng emitted when general "wizardy" messages which are suitable
		/// to show as a wizard heading.
		/// </summary>
		public event EventMessage ProgressMessage;
		/// <summary>
		/// Chatty logfile type - normally written out messages to the logfile.
		/// </summary>
		public event LogMessage LogMessageEvent;
		/// <summary>
		/// Script error emitted.
		/// </summary>
		public event EventMessage ScriptError;
		/// <summary>
		/// Raised when the processing thread gets to the end of its allocated work.
		/// </summary>
		public event EventMessage WorkComplete;
		#endregion
		#region Internals & Constructors
		// DbConnection injected
		private OracleConnection mDbConnection;
		// The application configuration detailing what actions are requured etc
		private InstallationConfig mInstallConfig;
		// File system location of the installer files.
		private string mInstallationPath;

		/// <summary>
		/// Leaves every field null; only the three-argument constructor prepares the object for
		/// PerformInstallation.
		/// </summary>
		public dbWork() {
		}

		/// <summary>
		/// Used on dynamic instatiation through a thread.
		/// </summary>
		/// <param name="dbconnection">Database connection object.</param>
		/// <param name="config">Installation configuration.</param>
		/// <param name="installationPath">Absolute path to the installation files.</param>
		public dbWork(OracleConnection dbconnection, InstallationConfig config,string installationPath) {
			mDbConnection = dbconnection;
			mInstallConfig = config;
			mInstallationPath = installationPath;
		}
		#endregion
		#region Public methods
		/// <summary>
		/// Starts processing of the actions asd specified in the configuration.
		/// </summary>
		public void PerformInstallation() {

			// Events are raised without null checks, so all four must have handlers before this
			// runs.
			LogMessageEvent(mInstallConfig.ProductName + " Database configuration started: " + DateTime.Now.ToLongDateString() + " " + DateTime.Now.TimeOfDay.ToString() ,LogLevel.INFO);
			LogMessageEvent("Beginning Installation of Database components",LogLevel.INFO);


			ProgressMessage("Checking Uniform version...");

			try {
				// The version check comes first; an unsupported version runs no scripts and raises
				// ScriptError instead of WorkComplete.
				UniformConfiguration uniConfig = new UniformConfiguration(this.mDbConnection);
				string univer = uniConfig.UniformVersion();
				LogMessageEvent("Uniform version reported: " + univer,LogLevel.INFO);
				if(SupportUniformVersionFound(univer)) {
					foreach(DatabaseAction action in mInstallConfig.Actions) {
						// Any-mode actions run without querying the module's mode.
						if(action.ModuleModeRequired == ModuleMode.Any)
							ExecuteSql(action);
						else {
    						// Tabbed mode selects NonModal actions, and any other mode selects
    						// Modal ones; the two tests exclude each other, so an action runs at
    						// most once.
    						bool tabbedMode = uniConfig.ModuleIsInTabbedMode(action.ModuleCode);
							if(tabbedMode == true & action.ModuleModeRequired == ModuleMode.NonModal)
								ExecuteSql(action);
							if(tabbedMode == false & action.ModuleModeRequired == ModuleMode.Modal)
								ExecuteSql(action);
						}
					}
					// Raised even if scripts failed, because ExecuteSql reports execution errors
					// through ScriptError and the loop continues.
					WorkComplete("Database components installed");
				}
				else {
					LogMessageEvent("Invalid uniform version found: " + univer,LogLevel.ERROR);
					ScriptError("Invalid uniform version found: " + univer);
				}
			}
			catch(Exception ex) {
				LogMessageEvent(ex.Message,LogLevel.ERROR);
				ScriptError(ex.Message);
			}
		}
		#endregion
		#region Private methods
		/// <summary>
		/// Go throught the action configuration member and determine if the supplied
		/// Uni-form version is supported by this Connector.
		/// </summary>
		/// <param name="uniVersion">Reported Uni-form version</param>
		/// <returns>true if supported false if not supported</returns>
		private bool SupportUniformVersionFound(string uniVersion) {
			foreach(UniformVersion univer in mInstallConfig.SupportedVersions) {
				if(univer.VersionIdString == uniVersion) {
					return true;
				}
			}
			return false;
		}

		/// <summary>
		/// Extracts a SQL source file embedded in the configured assembly as
		/// a manifest resource.
		/// </summary>
		/// <param name="AssemblyFileName">Name of the assembly to load the file from.</param>
		/// <param name="action">The action naming the embedded script.</param>
		/// <returns>SQL source as a string.</returns>
		private string ExtractSQLFile(string AssemblyFileName, DatabaseAction action) {
			try {
				// Plain concatenation, so the installation path must already end with a directory
				// separator.
				Assembly assembly = Assembly.LoadFile(mInstallationPath + AssemblyFileName);
				// A resource name that does not match gives a null stream, and the reader then
				// throws; that is reported below as an extraction failure.
				Stream stmSource = assembly.GetManifestResourceStream(action.ScriptName);
				StreamReader sr = new StreamReader(stmSource);
				string Buffer = "";
				while(sr.Peek() >= 0) {
					// ReadLine strips the line ending, so "\n" is added back to keep the lines
					// apart in the command text.
					string currentLine = sr.ReadLine() + "\n";
					// A "rem" (or "remark") comment line is dropped whole. The match is
					// case-sensitive.
					if(!Regex.IsMatch(currentLine, @"^\s*rem(ark)?\s")) {
						// A plain SQL statement is sent without its terminating semicolon, but
						// PL/SQL package text keeps it because it needs its inner semicolons.
						if(action.ScriptType != ActionType.PackageCreation)
							currentLine = Regex.Replace(currentLine, @";\s*$", "\n");
						// A lone "/" line, the SQL*Plus run command, is dropped.
						if(currentLine != "/\n")
							Buffer = Buffer + currentLine;
					}
				}
				sr.Close();
				return Buffer;
			}
			catch(Exception) {
				LogMessageEvent("Failed to extract " + action.ScriptName + " from " + AssemblyFileName,LogLevel.ERROR);
				throw new Exception("Failed to extract " + action.ScriptName + " from " + AssemblyFileName);
			}
		}
		/// <summary>
		/// Entry point for extract and run SQL source.
		/// </summary>
		/// <param name="action">An element of the configuration which defines what to do.</param>
		private void ExecuteSql(DatabaseAction action) {
			ProgressMessage("Running " + action.ScriptName);			
			LogMessageEvent("Running " + action.ScriptName,LogLevel.INFO);
			// The connection is opened if closed and left open for the following actions.
			if(mDbConnection.State == ConnectionState.Closed)
				mDbConnection.Open();
			// Extraction sits outside the try, so its failure reaches PerformInstallation's catch
			// and stops the whole run.
			string theSource = ExtractSQLFile(mInstallConfig.ContainingAssembly, action);
			try {
				// The whole buffer is one command, so each script must hold a single statement or
				// a single PL/SQL unit.
				using(OracleCommand theCommand = new OracleCommand(theSource,mDbConnection))
					theCommand.ExecuteNonQuery();
				ProgressMessage(action.ScriptName + " completed");
				LogMessageEvent("Completed " + action.ScriptName,LogLevel.INFO);
			}
			catch(Exception ex) {
				// The log gets the database message; ScriptError receives only the script name.
				LogMessageEvent("Error running " + action.ScriptName + ex.Message,LogLevel.ERROR);
				ScriptError("Error running " + action.ScriptName);
			}
		}
		#endregion
	}
}
