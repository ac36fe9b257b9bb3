/*
 * Xunit tests of the deployment library against its own SQLite file, deploy-test.db. They check
 * which scripts a run executes for the Uniform version and each module's mode, and how view
 * scripts and package scripts are prepared. They also check how errors are returned and logged,
 * and whether the progress dialog handles worker events on its own thread. The configuration
 * console's Main is called through reflection. Each helper run re-creates the database before
 * deploying, and results are read back with the sqlite3 shell.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Reflection;
using GALRENO.Deployment;
using Xunit;

namespace GALRENO.Tests
{
	public class DeploymentTests
	{
		private const string DB = "deploy-test.db";

		/// <summary>
		/// Builds one action. A module code is given only when a mode other than Any is required,
		/// since that mode is looked up for the named module.
		/// </summary>
		private static DatabaseAction action(string strScript, ActionType type, ModuleMode mode, string strModule = null)
		{
			DatabaseAction a = new DatabaseAction();
			a.ScriptName = strScript;
			a.ScriptType = type;
			a.ModuleModeRequired = mode;
			a.ModuleCode = strModule;
			return a;
		}

		private static InstallationConfig config(string strVersion, params DatabaseAction[] actions)
		{
			InstallationConfig c = new InstallationConfig();
			c.ProductName = "Test";
			UniformVersion v = new UniformVersion();
			v.VersionIdString = strVersion;
			c.SupportedVersions = new UniformVersion[] { v };
			c.ContainingAssembly = "GALRENO.Tests.dll";
			c.Actions = actions;
			return c;
		}

		/// <summary>
		/// Deploys with the folder of the test assembly, plus a trailing '/', as the script folder.
		/// The tests treat a null return as success and a non-null return as the first error
		/// message.
		/// </summary>
		private static string run(InstallationConfig c, List<string> log = null)
		{
			ScratchDatabase.Create(DB);
			string strDir = Path.GetDirectoryName(Assembly.GetExecutingAssembly().Location) + "/";
			return ScratchDatabase.RunDeployment(DB, c, strDir, log);
		}

		/// <summary>
		/// Pipes the SQL into sqlite3 through sh and reads back the temporary output file. The rows
		/// come out separated by newlines and the columns by '|', for example "Full|Joe Bloggs".
		/// </summary>
		private static string query(string strSql)
		{
			string strOut = Path.GetTempFileName();
			ScratchDatabase.Run("sh", "-c \"sqlite3 " + DB + " > " + strOut + "\"", strSql);
			return File.ReadAllText(strOut).Trim();
		}

		[Fact]
		public void ShippedConfigurationInstallsTheDcViewOnTheStandInDatabase()
		{
			ScratchDatabase.Create(DB);
			Assert.Null(ScratchDatabase.RunDeployment(DB, "InstallationConfig.xml"));
			Assert.Equal("Full|Joe Bloggs", query("select applicationtype_text, caseofficer_name from dcappl_view where caseno = 'DCAPP0000001';"));
		}

		[Fact]
		public void UnsupportedVersionRunsNoScript()
		{
			List<string> log = new List<string>();
			string strError = run(config("9.9.9.9", action("V_ANY.sql", ActionType.ViewCreation, ModuleMode.Any)), log);
			Assert.Equal("Invalid uniform version found: 7.2.0.0", strError);
			Assert.Contains("ERROR: Invalid uniform version found: 7.2.0.0", log);
			Assert.Equal("", query("select name from sqlite_master where name = 'v_any';"));
		}

		[Fact]
		public void ActionsRunByModuleMode()
		{
			// PR is modal (mlevel 0), DC tabbed (mlevel 1).
			Assert.Null(run(config("7.2.0.0",
				action("V_ANY.sql", ActionType.ViewCreation, ModuleMode.Any),
				action("V_MODAL.sql", ActionType.ViewCreation, ModuleMode.Modal, "DC"),
				action("V_NONMODAL.sql", ActionType.ViewCreation, ModuleMode.NonModal, "DC"))));
			// DC is tabbed, so only the NonModal view is created alongside v_any.
			Assert.Equal("v_any\nv_nonmodal", query("select name from sqlite_master where type = 'view' order by name;"));

			Assert.Null(run(config("7.2.0.0",
				action("V_MODAL.sql", ActionType.ViewCreation, ModuleMode.Modal, "PR"),
				action("V_NONMODAL.sql", ActionType.ViewCreation, ModuleMode.NonModal, "PR"))));
			// PR is modal, so the second run creates only v_modal. The database was re-created, so
			// v_any from the first run is gone.
			Assert.Equal("v_modal", query("select name from sqlite_master where type = 'view' order by name;"));
		}

		[Fact]
		public void ViewScriptsLoseRemLinesAndTheirTerminator()
		{
			Assert.Null(run(config("7.2.0.0", action("V_ANY.sql", ActionType.ViewCreation, ModuleMode.Any))));
			// The slash of "8/2", the ";" in a string and the line naming "premises" stay.
			Assert.Equal("4|a;b", query("select x, premises from v_any;"));
		}

		[Fact]
		public void PackageScriptsKeepInnerSemicolonsAndDropTheLoneSlash()
		{
			Assert.Null(run(config("7.2.0.0", action("T_PACKAGE.sql", ActionType.PackageCreation, ModuleMode.Any))));
			ScratchDatabase.Sql("insert into scofficer values ('NEW', 'New Officer');", DB);
			// The two flag rows, in insert order, must come from what the package script set up
			// once the insert into scofficer runs.
			Assert.Equal("NEW|Y\nDIV|4", query("select flagname, flagvalue from scmodflag where subsys = 'XX' order by rowid;"));
		}

		[Fact]
		public void FailingScriptIsReportedAndTheRunGoesOn()
		{
			List<string> log = new List<string>();
			string strError = run(config("7.2.0.0",
				action("V_BAD.sql", ActionType.ViewCreation, ModuleMode.Any),
				action("V_MODAL.sql", ActionType.ViewCreation, ModuleMode.Any)), log);
			// The first failure is returned and logged, yet the action after it still runs, so
			// v_modal exists.
			Assert.Equal("Error running V_BAD.sql", strError);
			Assert.Contains(log, l => l.StartsWith("ERROR: Error running V_BAD.sql"));
			Assert.Equal("v_modal", query("select name from sqlite_master where type = 'view';"));
		}

		[Fact]
		public void ModuleWithoutLicenceRowFailsTheRun()
		{
			string strError = run(config("7.2.0.0", action("V_MODAL.sql", ActionType.ViewCreation, ModuleMode.Modal, "ZZ")));
			// ZZ has no licence row, so its mode cannot be determined and the run fails with this
			// message.
			Assert.Equal("There was an error determining module mode for: ZZ", strError);
		}

		[Fact]
		public void ProgressDialogHandlesTheWorkerEventsOnItsOwnThread()
		{
			ScratchDatabase.Create(DB);
			string strDir = Path.GetDirectoryName(Assembly.GetExecutingAssembly().Location) + "/";
			// The slow script leaves the dialog time to show before the worker's later events.
			InstallationConfig c = config("7.2.0.0", action("T_SLOW.sql", ActionType.ViewCreation, ModuleMode.Any), action("V_ANY.sql", ActionType.ViewCreation, ModuleMode.Any));
			// Makes WinForms throw when a control is touched from a thread other than the one that
			// created it. The setting is static and process-wide, so it is reset in finally.
			System.Windows.Forms.Control.CheckForIllegalCrossThreadCalls = true;
			try
			{
				using (InstallProgress progress = new InstallProgress(new System.Data.OracleClient.OracleConnection("data source=" + DB), c, strDir, Path.GetTempFileName()))
					Assert.Equal(System.Windows.Forms.DialogResult.OK, progress.ShowDialog());
			}
			finally
			{
				System.Windows.Forms.Control.CheckForIllegalCrossThreadCalls = false;
			}
			Assert.Equal("4|a;b", query("select x, premises from v_any;"));
		}

		[Fact]
		public void ProgressDialogThatCannotStartLogsAndPassesOnTheCause()
		{
			string strLog = Path.GetTempFileName();
			InstallationConfig c = config("7.2.0.0");
			c.Actions = null;
			// With Actions null, the constructor throws, but the log file must already hold a line
			// starting "ERROR: ".
			Assert.Throws<NullReferenceException>(() => new InstallProgress(new System.Data.OracleClient.OracleConnection("data source=" + DB), c, "", strLog));
			Assert.StartsWith("ERROR: ", File.ReadAllText(strLog));
		}

		/// <summary>
		/// Runs the console's non-public static Main inside this process. It swaps Console.Out and
		/// the current directory, both process-wide, and restores them in finally even when Main
		/// throws.
		/// </summary>
		private static string runConsole(string strDir, params string[] args)
		{
			Type setup = Type.GetType("GALRENO.Deployment.DatabaseSetup, ConnectorDatabaseConfigurationConsole");
			TextWriter stdout = Console.Out;
			string strCwd = Directory.GetCurrentDirectory();
			StringWriter writer = new StringWriter();
			try
			{
				Console.SetOut(writer);
				Directory.SetCurrentDirectory(strDir);
				setup.GetMethod("Main", BindingFlags.Static | BindingFlags.NonPublic).Invoke(null, new object[] { args });
			}
			finally
			{
				Console.SetOut(stdout);
				Directory.SetCurrentDirectory(strCwd);
			}
			return writer.ToString();
		}

		[Fact]
		public void ConsoleWithFewerThanThreeArgumentsPrintsItsUsage()
		{
			Assert.Contains("Useage: ConnectorDatabaseConfigurationConsole.exe [username] [password] [database instance]",
				runConsole(Directory.GetCurrentDirectory(), "user", "password"));
		}

		[Fact]
		public void ConsoleWithoutInstallationConfigSaysSo()
		{
			// A new empty directory becomes the working directory, so no InstallationConfig.xml
			// can be found there.
			string strDir = Path.Combine(Path.GetTempPath(), Guid.NewGuid().ToString());
			Directory.CreateDirectory(strDir);
			Assert.Equal("There was an error reading the InstallationConfig.xml file",
				runConsole(strDir, "user", "password", DB).Trim());
		}
	}
}
