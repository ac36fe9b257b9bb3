/*
 * Xunit tests of the central services, run against a scratch database that the constructor
 * re-creates before each test, since xUnit builds a new instance for every test. They cover the
 * alias list, opening a session, and logging in and out through UniformAuthenticationManager.
 * Login results are checked against the rows in SCUSERLOGIN, which are read with a separate
 * session. The last test reads a code list in a chosen order. Membership of the "Database"
 * collection keeps xUnit from running these tests in parallel with the other classes that share
 * the scratch database.
 */
using System;
using GALRENO.CentralServices.CN;
using GALRENO.CentralServices.SC.Authentication;
using GALRENO.Persistence;
using GALRENO.Persistence.QueryObjects;
using GALRENO.UniformAppServices;
using GALRENO.UniformAppServices.DbConnection;
using Xunit;

namespace GALRENO.Tests
{
	[Collection("Database")]
	public class CentralServicesTests
	{
		public CentralServicesTests() { ScratchDatabase.Create(); }

		/// <summary>
		/// Reads the database directly through its own session, so a test checks what was actually
		/// written rather than the manager's own state. The scalar comes back as an object, hence
		/// Convert.ToInt32.
		/// </summary>
		private static int loginRecords(string strUser)
		{
			using (PersistenceSession session = new PersistenceSession(ScratchDatabase.ALIAS))
			{
				System.Data.OracleClient.OracleCommand cmd = session.CreateCommand("SELECT COUNT(*) FROM SCUSERLOGIN WHERE USERID = :u");
				cmd.Parameters.AddWithValue("u", strUser);
				return Convert.ToInt32(cmd.ExecuteScalar());
			}
		}

		[Fact]
		public void AliasesAreListedWithoutConnectionInfo()
		{
			UniformDatabaseAliasWithoutConnectionInfo[] aliases = DatabaseAliasHelper.GetAvailableAliasesWithoutConnInfo();
			Assert.Single(aliases);
			Assert.Equal("TEST", aliases[0].DatabaseID);
			// Compares the exact type, so an entry that is a subclass of the no-connection-info
			// type would fail the test.
			Assert.Equal(typeof(UniformDatabaseAliasWithoutConnectionInfo), aliases[0].GetType());
		}

		[Fact]
		public void SessionOfAnUnknownAliasFails()
		{
			Assert.Throws<UniformException>(() => new PersistenceSession("NONE"));
		}

		[Fact]
		public void LoginWithGoodCredentialsWritesTheLoginRecord()
		{
			UniformAuthenticationManager manager = new UniformAuthenticationManager();
			LoginResponse response = manager.LoginToUniform("TEST", "PLANNER", "secret", true);
			Assert.True(response.LogonSuccessful);
			Assert.True(manager.CredentialsExist());
			Assert.Equal("PLANNER", manager.CurrentCredentials.CurrentUniformUser.Name);
			Assert.True(manager.UniformDatabaseLoginIsValid());
			Assert.Equal(1, loginRecords("PLANNER"));
		}

		[Fact]
		public void LoginWithBadCredentialsOrAliasFails()
		{
			UniformAuthenticationManager manager = new UniformAuthenticationManager();
			// The three failures in turn are a wrong password, an unknown user and an unknown
			// alias. The unknown alias's message must name it, and none of the three may leave
			// credentials behind.
			Assert.False(manager.LoginToUniform("TEST", "PLANNER", "wrong", true).LogonSuccessful);
			Assert.False(manager.LoginToUniform("TEST", "NOBODY", "secret", true).LogonSuccessful);
			LoginResponse response = manager.LoginToUniform("NONE", "PLANNER", "secret", true);
			Assert.False(response.LogonSuccessful);
			Assert.Contains("NONE", response.Message);
			Assert.False(manager.CredentialsExist());
		}

		[Fact]
		public void AnotherLoginOfTheSameUserReplacesTheRecord()
		{
			UniformAuthenticationManager first = new UniformAuthenticationManager();
			first.LoginToUniform("TEST", "PLANNER", "secret", true);
			// With false as the last argument, a login by a user who already has a login record is
			// refused. With true, the new login takes over and the first manager's login stops
			// being valid.
			Assert.False(new UniformAuthenticationManager().LoginToUniform("TEST", "PLANNER", "secret", false).LogonSuccessful);
			UniformAuthenticationManager second = new UniformAuthenticationManager();
			Assert.True(second.LoginToUniform("TEST", "PLANNER", "secret", true).LogonSuccessful);
			Assert.False(first.UniformDatabaseLoginIsValid());
			Assert.True(second.UniformDatabaseLoginIsValid());
			// The replaced session's logout leaves the other login alone.
			first.LogoutFromUniform(LogoutLogType.AbandonSession);
			// The first manager's logout must not delete the row that the second login wrote, so
			// exactly one row remains.
			Assert.Equal(1, loginRecords("PLANNER"));
		}

		[Fact]
		public void LogoutRemovesTheLoginRecord()
		{
			UniformAuthenticationManager manager = new UniformAuthenticationManager();
			manager.LoginToUniform("TEST", "PLANNER", "secret", true);
			manager.LogoutFromUniform(LogoutLogType.AbandonSession);
			Assert.False(manager.CredentialsExist());
			Assert.Equal(0, loginRecords("PLANNER"));

			manager.LoginToUniform("TEST", "PLANNER", "secret", true);
			// The session-end path must delete the login record too, given only the credentials of
			// the manager that logged in.
			new AspSessionAuthenticationManager().LogoutUserOnAspSessionEnd(manager.CurrentCredentials);
			Assert.Equal(0, loginRecords("PLANNER"));
			// A session that ends outside a request leaves the module's handler nothing to do.
			new GALRENO.Web.Connectors.Common.CommonConnectorHttpModule().OnSessionEnd(new object(), EventArgs.Empty);
		}

		[Fact]
		public void CodeListComesInTheGivenOrder()
		{
			using (PersistenceSession session = new PersistenceSession(ScratchDatabase.ALIAS))
			{
				OrderBys orderBys = new OrderBys();
				// Descending by CODEVALUE gives OUT, HOU, FUL, so index 2 is FUL, whose ExtraText
				// is checked. An unknown list gives null rather than an empty list.
				orderBys.AppendOrderBy("CODEVALUE", OrderByDirection.Descending);
				CnCodeList list = CnCodeManager.GetCnCodeListFromDb(session, "DCAPPTYP", orderBys);
				Assert.Equal("DC application types", list.ListText);
				Assert.Equal(new[] { "OUT", "HOU", "FUL" }, Array.ConvertAll(list.CodeValues.ToArray(), c => ((CnCode)c).CodeValue));
				Assert.Equal("Full planning permission", ((CnCode)list.CodeValues[2]).ExtraText);
				Assert.Null(CnCodeManager.GetCnCodeListFromDb(session, "NOSUCHLIST", orderBys));
			}
		}
	}
}
