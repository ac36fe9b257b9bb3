/*
 * Xunit tests of DcManager against a scratch database that is re-created with
 * ScratchDatabase.Create(true) before each test. They read seeded applications by reference, by
 * technical key and by alternative reference, and they read an application's status. They also
 * create applications, with or without a payment, and check how the UPRN and the address are
 * linked to the property data. The constructor sets the property-link rules to strict: no empty
 * UPRN, no unknown UPRN, and an exception on an address mismatch. The tests then loosen these
 * rules in place and rely on the manager reading the same rules object.
 */
using System;
using GALRENO.CentralServices.CN;
using GALRENO.CentralServices.SC.Authentication;
using GALRENO.Modules.DC;
using GALRENO.Modules.PR;
using GALRENO.Modules.XP;
using GALRENO.UniformAppServices;
using Xunit;

namespace GALRENO.Tests
{
	[Collection("Database")]
	public class DcManagerTests : IDisposable
	{
		/// <summary>
		/// xUnit calls Dispose after each test, which disposes this manager.
		/// </summary>
		private readonly DcManager m_manager;
		private readonly PropertyDatabaseLinkValidationRules m_rules;

		public DcManagerTests()
		{
			ScratchDatabase.Create(true);
			AuthenticationCredentials credentials = new AuthenticationCredentials();
			credentials.DatabaseID = ScratchDatabase.ALIAS;
			m_manager = new DcManager(credentials);
			m_rules = PropertyDatabaseLinkValidationRulesLoader.GetPropertyDatabaseLinkValidationRules;
			// All three settings are set here, so a test that loosens one of them still lets the
			// next test start strict, as long as the loader hands back the same object.
			m_rules.AllowEmptyUprn = false;
			m_rules.AllowNonExistentUprn = false;
			m_rules.AddressUprnMismatchAction = AddressUprnMismatchActionEnum.RaiseException;
		}

		public void Dispose() { m_manager.Dispose(); }

		/// <summary>
		/// Builds a householder application whose other fields are fixed (two new houses, on a
		/// classified road, alternative reference PP-0099). Only the UPRN and the address vary
		/// between tests.
		/// </summary>
		private static DcApplication newApplication(string strUprn, string strAddress)
		{
			DcApplication app = new DcApplication();
			app.ApplicationType = "HOU";
			app.Proposal = "Loft conversion";
			app.AlternativeReference = "PP-0099";
			app.UPRN = strUprn;
			app.Address = strAddress;
			app.NumberOfNewHouses = new NullableTypes.NullableDecimal(2);
			app.IsOnClassifiedRoad = YesNoFieldValue.Yes;
			return app;
		}

		[Fact]
		public void GettersReadTheApplicationWithItsTexts()
		{
			DcApplication app = m_manager.GetDcApplicationByReferenceValue("26/00001/FUL");
			Assert.Equal("DCAPP0000001", app.ApplicationKeyValue);
			Assert.Equal("Full", app.ApplicationType_Text);
			Assert.Equal("Joe Bloggs", app.CaseOfficer_Name);
			Assert.Equal(206m, app.FeeAmount.Value);
			Assert.Equal(new DateTime(2026, 11, 2), app.DateApplicationReceived.Value);
			Assert.Equal(YesNoFieldValue.No, app.IsOnClassifiedRoad.Value);
			Assert.True(app.DecisionDate.IsNull);
			Assert.Equal("26/00002/HOU", m_manager.GetDcApplicationByTechnicalKey("DCAPP0000002").ReferenceValue);
			// Both seeded applications share the alternative reference PP-0001, so the search must
			// return every match, not just the first.
			Assert.Equal(2, m_manager.GetDcApplicationsByAlternativeReference("PP-0001").Length);
		}

		[Fact]
		public void GettersOfUnknownKeysGiveNothing()
		{
			Assert.Null(m_manager.GetDcApplicationByReferenceValue("26/99999/FUL"));
			Assert.Null(m_manager.GetDcApplicationByTechnicalKey("NONE"));
			Assert.Empty(m_manager.GetDcApplicationsByAlternativeReference("NONE"));
		}

		[Fact]
		public void StatusIsTheCodeWithItsText()
		{
			CnCodeNameValuePair status = m_manager.GetDcApplicationStatusByTechnicalKey("DCAPP0000002");
			Assert.Equal("APP", status.CodeValue);
			Assert.Equal("Approved", status.CodeText);
			// Unlike the getters, which give null or an empty array for an unknown key, the status
			// lookup throws.
			Assert.Throws<RecordDoesNotExistException>(() => m_manager.GetDcApplicationStatusByTechnicalKey("NONE"));
		}

		[Fact]
		public void CreateWithValidUprnAndPaymentFillsTheSite()
		{
			DcApplication app = newApplication("100012345678", "1 HIGH STREET");
			AmountsReceived payment = new AmountsReceived();
			payment.DateReceived = DateTime.Now;
			payment.AmountReceived = 103.5m;
			payment.PayerName = "A Payer";
			m_manager.CreateDcApplication(app, payment);

			// The new key and number follow the two seeded applications. The reference is the
			// two-digit year of today, then the zero-padded number, then the type code: in 2026
			// this gives 26/00003/HOU.
			Assert.Equal("DCAPP0000003", app.ApplicationKeyValue);
			Assert.Equal(DateTime.Today.ToString("yy") + "/00003/HOU", app.ReferenceValue);
			DcApplication stored = m_manager.GetDcApplicationByTechnicalKey(app.ApplicationKeyValue);
			// None of these site fields were set on the application. They are expected to be
			// filled from the property record of UPRN 100012345678, whose BLPU key is B1.
			Assert.Equal("B1", stored.PropertyKeyVal);
			Assert.Equal("512345", stored.MapEastings);
			Assert.Equal("Northfield", stored.Parish_Text);
			Assert.Equal("W01", stored.Ward);
			Assert.Equal("OCC", stored.PropertyStatus);
			Assert.Equal("RES", stored.PropertyType);
			// The received date was not set either, so the create is expected to stamp today's
			// date.
			Assert.Equal(DateTime.Today, stored.DateApplicationReceived.Value);
			Assert.Equal(2m, stored.NumberOfNewHouses.Value);
			Assert.Equal(YesNoFieldValue.Yes, stored.IsOnClassifiedRoad.Value);
			Assert.Equal("PP-0099", stored.AlternativeReference);
			// .output is a sqlite3 shell command that sends the next query's rows to payment.txt
			// in the working directory. In list mode the columns are separated by '|'.
			ScratchDatabase.Sql(".output payment.txt\nselect caseno, amountreceived, payername from xpamtrec;");
			Assert.Equal("DCAPP0000003|103.5|A Payer", System.IO.File.ReadAllText("payment.txt").Trim());
		}

		[Fact]
		public void CreateWithoutPaymentRecordsNone()
		{
			// An empty address with a known UPRN must not raise an exception, even though a
			// mismatch raises one under these rules.
			m_manager.CreateDcApplication(newApplication("100012345678", ""), null);
			ScratchDatabase.Sql(".output payment.txt\nselect count(*) from xpamtrec;");
			Assert.Equal("0", System.IO.File.ReadAllText("payment.txt").Trim());
		}

		[Fact]
		public void UnknownUprnFollowsTheRules()
		{
			Assert.Throws<PropertyDatabaseLinkException>(() => m_manager.CreateDcApplication(newApplication("123", "1 HIGH STREET"), null));
			// The failed create must leave no row, so the number it would have taken is still
			// free.
			Assert.Null(m_manager.GetDcApplicationByTechnicalKey("DCAPP0000003"));
			m_rules.AllowNonExistentUprn = true;
			DcApplication app = newApplication("123", "1 HIGH STREET");
			m_manager.CreateDcApplication(app, null);
			DcApplication stored = m_manager.GetDcApplicationByTechnicalKey(app.ApplicationKeyValue);
			Assert.Equal("123", stored.UPRN);
			// With unknown UPRNs allowed, the UPRN is stored as given but no property is linked.
			Assert.Null(stored.PropertyKeyVal);
		}

		[Fact]
		public void AddressMismatchFollowsTheConfiguredAction()
		{
			Assert.Throws<PropertyDatabaseLinkException>(() => m_manager.CreateDcApplication(newApplication("100012345678", "2 LOW ROAD"), null));

			// DiscardUprn keeps the given address but drops both the UPRN and the property link.
			m_rules.AddressUprnMismatchAction = AddressUprnMismatchActionEnum.DiscardUprn;
			DcApplication discarded = newApplication("100012345678", "2 LOW ROAD");
			m_manager.CreateDcApplication(discarded, null);
			DcApplication stored = m_manager.GetDcApplicationByTechnicalKey(discarded.ApplicationKeyValue);
			Assert.Null(stored.UPRN);
			Assert.Null(stored.PropertyKeyVal);
			Assert.Equal("2 LOW ROAD", stored.Address);

			// UseBestMatchingLpiAddress replaces the given address with the property's own
			// address.
			m_rules.AddressUprnMismatchAction = AddressUprnMismatchActionEnum.UseBestMatchingLpiAddress;
			DcApplication replaced = newApplication("100012345678", "2 LOW ROAD");
			m_manager.CreateDcApplication(replaced, null);
			Assert.Equal("1 HIGH STREET NORTHFIELD TOWN", m_manager.GetDcApplicationByTechnicalKey(replaced.ApplicationKeyValue).Address);

			// AllowMismatch keeps both the given address and the property link.
			m_rules.AddressUprnMismatchAction = AddressUprnMismatchActionEnum.AllowMismatch;
			DcApplication allowed = newApplication("100012345678", "2 LOW ROAD");
			m_manager.CreateDcApplication(allowed, null);
			stored = m_manager.GetDcApplicationByTechnicalKey(allowed.ApplicationKeyValue);
			Assert.Equal("2 LOW ROAD", stored.Address);
			Assert.Equal("B1", stored.PropertyKeyVal);
		}
	}
}
