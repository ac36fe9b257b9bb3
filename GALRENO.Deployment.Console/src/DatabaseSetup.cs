/*
 * Configures an Oracle database from the command line. The three arguments become a connection,
 * InstallationConfig.xml is deserialized into static state, and a DeploymentController installs
 * the database components over that connection. Main runs these steps in that order, so a failure
 * reading the configuration stops the run before installation begins.
 */
using System;
using System.IO;
using System.Data.OracleClient;
using System.Xml;
using System.Xml.Serialization;
using GALRENO.Deployment;

namespace GALRENO.Deployment
{
	class DatabaseSetup
	{
		static InstallationConfig mInstallationConfig;
		static OracleConnection mDbConnection;

		[STAThread]
		static void Main(string[] args)
		{
			// Fewer than three arguments only prints usage. Any extra arguments are ignored.
			if (args.Length < 3)
				DisplayUsage();
			else
			{
				// Any exception reaching this catch ends the program with no further output.
				// ReadConfiguration prints its own message before throwing.
				try
				{
                    // The arguments are positional: args[0] is the user, args[1] the password and
                    // args[2] the instance.
                    mDbConnection = BuildConnection(args[0],args[1],args[2]);
					ReadConfiguration();
					StartInstallation();
				}
				catch(Exception)
				{}
			}
		}

		static void DisplayUsage()
		{
			System.Console.WriteLine("The ConnectorDatabaseConfigurationConsole is used to configure a ");
			System.Console.WriteLine("UNI-form database for operation with a UNI-Form Connector web service");
			System.Console.WriteLine("Useage: ConnectorDatabaseConfigurationConsole.exe [username] [password] [database instance]");
		}

		static void StartInstallation()
		{
			// Installation errors are printed here and not rethrown, so Main's catch only sees
			// failures from the earlier steps.
			try
			{
			DeploymentController DepControl = new DeploymentController(mDbConnection);
			DepControl.InstallDatabaseComponents();
			}
			catch(Exception e)
			{
				System.Console.WriteLine(e.Message + "There was an error configuring the database");
			}
		}
		/// <summary>
		/// reads the installation configuration file into an InstallationConfig object
		/// </summary>
		static void ReadConfiguration()
		{
		    
			try
			{
				System.Xml.Serialization.XmlSerializer xmlSerializer=
					new System.Xml.Serialization.XmlSerializer(typeof(InstallationConfig));
				InstallationConfig installConfig;
				// The path is relative to the current working directory, so a missing or malformed
				// file ends up in the catch below.
				using(StreamReader streamReader = new StreamReader("InstallationConfig.xml"))
					installConfig = 
						(InstallationConfig)xmlSerializer.Deserialize(streamReader);

				if(installConfig != null)
					mInstallationConfig = installConfig;
				else
					throw new Exception("Failed to load configuration");
			}
			catch
			{
				System.Console.WriteLine("There was an error reading the InstallationConfig.xml file");
				// The caught exception's details are not passed on. This throw only makes Main
				// stop before StartInstallation.
				throw new Exception();
			}
		}

        static OracleConnection BuildConnection(string username, string password, string instance)
        {
            // The connection is only configured here; it is not opened. The builder quotes values,
            // so a password containing ';' or '=' still yields a valid connection string.
            OracleConnection oCon = new OracleConnection();
            OracleConnectionStringBuilder connectionBuilder = new OracleConnectionStringBuilder();
            connectionBuilder.UserID = username;
            connectionBuilder.DataSource = instance;
            connectionBuilder.Password = password;
            oCon.ConnectionString = connectionBuilder.ConnectionString;
            return oCon;
        }
	}
}
