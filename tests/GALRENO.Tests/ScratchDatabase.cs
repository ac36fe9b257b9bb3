/*
 * Builds the SQLite file behind the TEST alias by deleting any old file and piping
 * stubs/uniform.sql into the sqlite3 command-line tool. RepositoryRoot finds that script by
 * climbing from the test assembly's folder. When preparation is asked for, dbWork then runs over
 * the file through an OracleConnection whose data source is the file name, and the first script
 * error is thrown.
 */
using System;
using System.Data.OracleClient;
using System.Diagnostics;
using System.IO;
using System.Reflection;
using GALRENO.Deployment;

namespace GALRENO.Tests
{
	/// <summary>
	/// Makes the scratch database of the alias TEST anew from stubs/uniform.sql, optionally
	/// prepared by the deployment tool's shipped configuration and scripts.
	/// </summary>
	public static class ScratchDatabase
	{
		public const string ALIAS = "TEST";
		public const string FILE = "test-uniform.db";

		public static string RepositoryRoot
		{
			get
			{
				string dir = Path.GetDirectoryName(Assembly.GetExecutingAssembly().Location);
				// Climbs one parent at a time until the script is found.
				while (!File.Exists(Path.Combine(dir, "stubs/uniform.sql")))
					dir = Path.GetDirectoryName(dir);
				return dir;
			}
		}

		public static void Create(bool bPreparedForConnector = false)
		{
			Create(FILE);
			if (bPreparedForConnector)
			{
				string strError = RunDeployment(FILE, "InstallationConfig.xml");
				if (strError != null)
					throw new Exception(strError);
			}
		}

		public static void Create(string strFile)
		{
			// Deleted first so sqlite3 starts from an empty file instead of running the script
			// over old tables; a missing file is not an error for File.Delete.
			File.Delete(strFile);
			Run("sqlite3", strFile, File.ReadAllText(Path.Combine(RepositoryRoot, "stubs/uniform.sql")));
		}

		public static void Run(string strCommand, string strArgs, string strInput)
		{
			ProcessStartInfo info = new ProcessStartInfo(strCommand, strArgs);
			info.UseShellExecute = false;
			info.RedirectStandardInput = true;
			using (Process p = Process.Start(info))
			{
				p.StandardInput.Write(strInput);
				// Closing input ends sqlite3's script so the process can exit and WaitForExit
				// returns.
				p.StandardInput.Close();
				p.WaitForExit();
			}
		}

		public static void Sql(string strSql, string strFile = FILE)
		{
			Run("sqlite3", strFile, strSql);
		}

		/// <summary>
		/// Runs dbWork as the progress dialog does; returns the first script error, or null.
		/// </summary>
		public static string RunDeployment(string strFile, string strConfigFile)
		{
			string strDir = Path.GetDirectoryName(typeof(dbWork).Assembly.Location) + "/";
			InstallationConfig config;
			using (StreamReader reader = new StreamReader(strDir + strConfigFile))
				config = (InstallationConfig)new System.Xml.Serialization.XmlSerializer(typeof(InstallationConfig)).Deserialize(reader);
			return RunDeployment(strFile, config, strDir, null);
		}

		public static string RunDeployment(string strFile, InstallationConfig config, string strDir, System.Collections.Generic.List<string> log)
		{
			OracleConnection connection = new OracleConnection("user id=u;password=p;data source=" + strFile);
			dbWork work = new dbWork(connection, config, strDir);
			string strError = null;
			work.ProgressMessage += delegate(string m) { };
			work.LogMessageEvent += delegate(string m, LogLevel l) { if (log != null) log.Add(l + ": " + m); };
			// Only the first script error is kept and returned; the log, when given, gets every
			// message prefixed with its level.
			work.ScriptError += delegate(string m) { if (strError == null) strError = m; };
			work.WorkComplete += delegate(string m) { };
			work.PerformInstallation();
			connection.Close();
			return strError;
		}
	}
}
