namespace GALRENO.Deployment
{
	using System;
	using System.IO;
	using System.Reflection;
	using System.Windows.Forms;
	using System.Xml.Serialization;
	using System.Data.OracleClient;


	/// <summary>
	/// Summary description for DeploymentController.
	/// </summary>
	public class DeploymentController
	{
		#region Internals & Constructor
		private OracleConnection mDbConnection;
		private InstallationConfig mInstallationConfig;
		private string mLogfilePath;

		/// <summary>
		/// A supplied connection skips the credentials dialog.
		/// </summary>
		public DeploymentController(OracleConnection databaseConnection) {
			mDbConnection = databaseConnection;

			// Sets LogfilePath straight away; it is recomputed when the progress form is created.
			CreateLogFilePath();
		}

		public DeploymentController() {
			CreateLogFilePath();
		}
		#endregion
		#region Public methods
		/// <summary>
		/// Kicks off the installation process by checking with the install configuration
		/// loaded earlier, which determines what database components will be installed
		/// and what database Uni-form version is required.
		/// </summary>		
		public void InstallDatabaseComponents() {
			// The configuration must be loaded first because the credentials dialog requires it.
			ReadInstallationConfig();

			if(mDbConnection == null) {			
				DataBaseConnection DbConnectForm = new DataBaseConnection(mInstallationConfig);
				DialogResult result = DbConnectForm.ShowDialog();
				// A cancelled dialog ends the installation as cancelled.
				if(result == DialogResult.OK) {
					mDbConnection = new OracleConnection();				
					// The builder quotes values, so a password containing ';' or '=' still yields
					// a valid connection string.
					OracleConnectionStringBuilder connectionBuilder = new OracleConnectionStringBuilder();
					connectionBuilder.UserID = DbConnectForm.DbUsername;
					connectionBuilder.DataSource = DbConnectForm.DbInstance;
					connectionBuilder.Password = DbConnectForm.DbPassword;
					mDbConnection.ConnectionString = connectionBuilder.ConnectionString;
				}
				DbConnectForm.Dispose();
				if(result != DialogResult.OK)
					throw new Exception("Configuration of the UNI-from database was cancelled");
			}

			// InstallProgress starts the worker thread in its constructor, so work begins before
			// the dialog is shown.
			InstallProgress ProgressForm = new InstallProgress(mDbConnection,mInstallationConfig,this.InstallationPath,CreateLogFilePath());
			DialogResult progressResult = ProgressForm.ShowDialog();
			// Abort and Cancel become exceptions for the host installer; OK returns normally.
			if(progressResult == DialogResult.Abort) {
				ProgressForm.Dispose();
				throw new Exception("There was an error configuring the UNI-from database - Please check the installation log for more details");
			}
			if(progressResult == DialogResult.Cancel) {
				ProgressForm.Dispose();
				throw new Exception("Configuration of the UNI-from database was cancelled");
			}
			ProgressForm.Dispose();
		}
		#endregion
		#region Private methods
		/// <summary>
		/// Builds the dated path of the installation logfile.
		/// </summary>
		private string CreateLogFilePath() {
			// Day and month are not zero-padded. Runs on the same day share one name, and
			// InstallProgress deletes an existing file, so an earlier log from that day is
			// replaced.
			mLogfilePath = this.InstallationPath + "Install_Log_" + DateTime.Now.Date.Day + "-" + DateTime.Now.Date.Month + "-" + DateTime.Now.Date.Year + ".log";
			return mLogfilePath;
		}

		/// <summary>
		/// Determines the location of the application, which will denote where
		/// such other miscelaneous assembly pieces can be located.
		/// </summary>
		private string InstallationPath {
			get {
				Assembly exeAssembly = Assembly.GetExecutingAssembly();
				// The result ends with a separator only if the file is named exactly
				// connectordeployment.dll; the Replace is case-sensitive.
				return exeAssembly.Location.Replace("connectordeployment.dll","");
			}
		}

		/// <summary>
		/// Logfile path, used internally to reference the current connector installation process
		/// logfile which is the only real mechanism that the installer has to report on failure.
		/// </summary>
		public string LogfilePath {
			get {
				return mLogfilePath;
			}
		}

		/// <summary>
		/// Rehydrate the install configuration object.
		/// </summary>
		private void ReadInstallationConfig() {
			XmlSerializer serial = new XmlSerializer(typeof(InstallationConfig));
			// InstallationConfig.xml is expected beside the assembly.
			InstallationConfig theConfig;
			using(StreamReader SerializedFileRead = new StreamReader(this.InstallationPath + "InstallationConfig.xml"))
				theConfig = (InstallationConfig) serial.Deserialize(SerializedFileRead);
			if(theConfig != null)
				mInstallationConfig = theConfig;
			else
				throw new Exception("Failed to load configuration");
		}
		#endregion
	}
}
