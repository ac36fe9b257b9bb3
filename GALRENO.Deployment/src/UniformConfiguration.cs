namespace GALRENO.Deployment
{
	using System;
	using System.Data;
	using System.Data.OracleClient;
	using System.Windows.Forms;

	/// <summary>
	/// This object gathers together the system's configuration so that
	/// the installation process can adapt to the target Uni-form version.
	/// </summary>
	public class UniformConfiguration
	{
		private OracleConnection mDbConnection;

		public UniformConfiguration(OracleConnection databaseConnection) {
			if(databaseConnection == null)
				throw new ArgumentNullException("","Database connection must be supplied");
			mDbConnection = databaseConnection;
		}

		/// <summary>
		/// Mechanism to decide if the target Uni-form system is in tabbed or modal
		/// Uni-form mode of operation.
		/// </summary>
		/// <param name="moduleCode">Uni-form module code.  AR, IN, OE for example</param>
		/// <returns>True if the module is in tabbed (non-modal) operation, false for modal operation.</returns>
		public bool ModuleIsInTabbedMode(string moduleCode) {
			// The module code is bound as a named parameter rather than spliced into the SQL text.
			OracleCommand licenceTypeQuery = new OracleCommand("select mlevel from scmlicence where subsys = :subsys",mDbConnection);
			licenceTypeQuery.Parameters.AddWithValue("subsys", moduleCode);
			try {
				// The shared connection is opened if closed and left open for the later queries
				// and scripts.
				if(licenceTypeQuery.Connection.State == ConnectionState.Closed)
					licenceTypeQuery.Connection.Open();
				using(OracleDataReader reader = licenceTypeQuery.ExecuteReader()) {
					// Read's result is unchecked, so a module with no licence row makes the next call
					// throw, which is reported as a failure to determine the mode.
					reader.Read();
					// Tabbed mode is indicated in the mlevel column as the character "1"
					if(	reader.GetOracleString(0).ToString() == "1")
						return true;
					return false;
				}
			}
			catch(Exception e) {
				throw new Exception("There was an error determining module mode for: " + moduleCode,e);
			}
			finally {
				licenceTypeQuery.Dispose();
			}
		}

		/// <summary>
		/// Mechanism to decide what version of Uni-form database the target system
		/// is operating.
		/// </summary>
		/// <returns>Four place version of database like 3.3.0.0 for example</returns>
		public string UniformVersion() {
			// Only the first row is read, and an empty table fails the read and is reported as an
			// error.
			OracleCommand versionQuery = new OracleCommand("select versid from scsiteinfo",mDbConnection);
			try {
				if(versionQuery.Connection.State == ConnectionState.Closed)
					versionQuery.Connection.Open();
				using(OracleDataReader versionReader = versionQuery.ExecuteReader()) {
					versionReader.Read();
					// Returned untrimmed; it must match a configured VersionIdString exactly.
					return versionReader.GetOracleString(0).ToString();
				}
			}
			catch(Exception e) {
				throw new Exception("There was an error determining Uni-form version: " + e.Message,e);
			}
			finally {
				versionQuery.Dispose();
			}
		}
	}
}
