/*
 * Runs the property database helper and the link validator against a scratch database that is
 * rebuilt for every fact, since xUnit makes a new instance of the class per fact. The constructor
 * recreates the database, opens a PersistenceSession on its alias and sets the shared link
 * validation rules to strict; Dispose closes the session. Validators read that same rules object,
 * so facts change behaviour by editing it in place, and the constructor resets it for the next
 * fact. The Database collection keeps these facts from running alongside other facts in that
 * collection, since they rebuild the same scratch file.
 */
using System;
using GALRENO.Modules.PR;
using GALRENO.Persistence;
using GALRENO.UniformAppServices;
using NullableTypes;
using Xunit;

namespace GALRENO.Tests
{
	[Collection("Database")]
	public class PropertyModuleTests : IDisposable
	{
		private readonly PersistenceSession m_session;
		private readonly PropertyDatabaseHelper m_helper;
		private readonly PropertyDatabaseLinkValidationRules m_rules;

		public PropertyModuleTests()
		{
			// Rebuilt each time because some facts change rows, such as the module flag update.
			ScratchDatabase.Create();
			m_session = new PersistenceSession(ScratchDatabase.ALIAS);
			m_helper = new PropertyDatabaseHelper(m_session);
			// The validator consults this same object, so rule changes here and in the facts take
			// effect without passing it in.
			m_rules = PropertyDatabaseLinkValidationRulesLoader.GetPropertyDatabaseLinkValidationRules;
			m_rules.AllowEmptyUprn = false;
			m_rules.AllowNonExistentUprn = false;
			m_rules.AddressUprnMismatchAction = AddressUprnMismatchActionEnum.RaiseException;
		}

		public void Dispose() { m_session.Dispose(); }

		[Fact]
		public void LpiLookupsMapColumnsToFields()
		{
			// Three LPIs share this UPRN and the BLPU B1; L2 is chosen as best match whether
			// looked up by UPRN or by BLPU key.
			Lpi best = m_helper.GetBestMatchingLpiByUprn("100012345678");
			Assert.Equal("L2", best.LPIKeyval);
			Assert.Equal("B1", best.PropertyKeyVal);
			Assert.Equal("1 HIGH STREET NORTHFIELD TOWN", m_helper.GetBestMatchingLpiAddress("100012345678"));
			Assert.Equal("L2", m_helper.GetBestMatchingLpiByPKeyval("B1").LPIKeyval);
			Assert.Equal(3, m_helper.GetLpisByPropertyKeyVal("B1").Length);
			Assert.Equal(3, m_helper.GetLpisByUprn("100012345678").Length);
			Assert.Equal("FLAT A 1 HIGH STREET", m_helper.GetLpiByKeyVal("L3").Address);
		}

		[Fact]
		public void LookupsOfUnknownKeysGiveNullOrEmpty()
		{
			// Unknown, empty or null keys give null from single-row lookups and an empty array
			// from list lookups, not exceptions.
			Assert.Null(m_helper.GetBestMatchingLpiAddress("100099999999"));
			Assert.Null(m_helper.GetBlpuByUprn("1"));
			Assert.Empty(m_helper.GetLpisByUprn("1"));
			Assert.Null(m_helper.GetBlpuConstraints(""));
			Assert.Null(m_helper.GetBlpuAdditionalInfo(null));
			Assert.Null(m_helper.GetStreetByKeyVal("S9"));
		}

		[Fact]
		public void AddressChecksArePrefixMatches()
		{
			// A leading fragment of a stored LPI address matches, for the UPRN or the BLPU key;
			// the same street text without its leading number does not.
			Assert.True(m_helper.CheckAddressExistsForUprn("1 HIGH STREET", "100012345678"));
			Assert.True(m_helper.CheckAddressExistsForBlpuKeyVal("FLAT A", "B1"));
			Assert.False(m_helper.CheckAddressExistsForUprn("HIGH STREET", "100012345678"));
		}

		[Fact]
		public void BlpuDetailsBecomeNullableTypes()
		{
			Blpu blpu = m_helper.GetBlpuByUprn("100012345678");
			// Map coordinates come back as strings, while numeric and date columns become
			// NullableDecimal and NullableDateTime, and a null column reads as IsNull.
			Assert.Equal("512345", blpu.MapEast);
			BlpuAdditionalInfo info = m_helper.GetBlpuAdditionalInfo("B1");
			Assert.Equal(120.5m, info.SiteArea.Value);
			Assert.Equal(new DateTime(2020, 1, 2), info.DateCreated.Value);
			Assert.True(info.DateUpdated.IsNull);
			Assert.Equal("Castle Ward", info.WardName);
			PropertyConstraint[] constraints = m_helper.GetBlpuConstraints("B1");
			Assert.Equal(2, constraints.Length);
			// A constraint with no buffer value keeps Buffer in its null state rather than zero.
			Assert.True(Array.Exists(constraints, c => c.ReferenceValue == "TPO/7" && c.Buffer.IsNull));
		}

		[Fact]
		public void StreetLookups()
		{
			PrStreet street = m_helper.GetStreetByKeyVal("S1");
			Assert.Equal(7100001m, street.Usrn.Value);
			Assert.Equal(new DateTime(1990, 1, 1), street.StartDate.Value);
			Assert.Equal("HIGH STREET", m_helper.GetStreetDescriptionByKeyVal("SD1").StreetName);
			Assert.Equal(2, m_helper.GetEsuStreetLinksByStreet("S1").Length);
			PrSubstreet substreet = m_helper.GetSubstreetByID(new NullableDecimal(11));
			Assert.Equal("S1", substreet.ParentStreetKeyValue);
			// The duplicate link row comes back once.
			PrSubstreetBlpu[] blpus = m_helper.GetSubstreetBlpus(11);
			Assert.Single(blpus);
			// The Verified column maps to a YesNoCharField.
			Assert.Equal(YesNoFieldValue.Yes, blpus[0].Verified.Value);
		}

		[Fact]
		public void ValidUprnGivesItsBlpu()
		{
			Assert.Equal("B1", new PropertyDatabaseLinkValidator(m_session).ValidateUprn("100012345678", "DC").KeyVal);
		}

		[Fact]
		public void EmptyUprnFollowsTheRuleWhenTheLinkIsOn()
		{
			PropertyDatabaseLinkValidator validator = new PropertyDatabaseLinkValidator(m_session);
			// With the DC link on, an empty UPRN throws unless AllowEmptyUprn is set, in which
			// case the result is null; the strict value is put back for the rest of the fact.
			Assert.Throws<PropertyDatabaseLinkException>(() => validator.ValidateUprn("", "DC"));
			m_rules.AllowEmptyUprn = true;
			Assert.Null(validator.ValidateUprn("", "DC"));
			m_rules.AllowEmptyUprn = false;
			// The PR module has no link flag: anything goes.
			Assert.Null(validator.ValidateUprn(null, "PR"));
		}

		[Fact]
		public void UprnLongerThanTwelveCharactersIsInvalid()
		{
			// Thirteen digits fail the length check even for PR, whose link is off, so length is
			// checked before the link flag.
			Assert.Throws<InvalidFieldValueException>(() => new PropertyDatabaseLinkValidator(m_session).ValidateUprn("1000123456789", "PR"));
		}

		[Fact]
		public void UnknownUprnFollowsTheRuleWhenTheLinkIsOn()
		{
			PropertyDatabaseLinkValidator validator = new PropertyDatabaseLinkValidator(m_session);
			Assert.Throws<PropertyDatabaseLinkException>(() => validator.ValidateUprn("123", "DC"));
			m_rules.AllowNonExistentUprn = true;
			Assert.Null(validator.ValidateUprn("123", "DC"));
			m_rules.AllowNonExistentUprn = false;
			ScratchDatabase.Sql("update scmodflag set flagvalue = 'N' where subsys = 'DC';");
			// Setting the DC row of scmodflag to N turns the link off, and the unknown UPRN is
			// then accepted with a null result.
			Assert.Null(validator.ValidateUprn("123", "DC"));
		}

		[Fact]
		public void AddressMismatchFollowsTheConfiguredAction()
		{
			PropertyDatabaseLinkValidator validator = new PropertyDatabaseLinkValidator(m_session);
			// A matching leading address is valid and an empty address also counts as valid, but
			// an empty UPRN with an address is an argument error.
			Assert.True(validator.ValidateAddressUprnPair("100012345678", "1 HIGH STREET").AddressUprnPairIsValid);
			Assert.True(validator.ValidateAddressUprnPair("100012345678", "").AddressUprnPairIsValid);
			Assert.Throws<ArgumentException>(() => validator.ValidateAddressUprnPair("", "1 HIGH STREET"));

			m_rules.AddressUprnMismatchAction = AddressUprnMismatchActionEnum.RaiseException;
			Assert.Throws<PropertyDatabaseLinkException>(() => validator.ValidateAddressUprnPair("100012345678", "2 LOW ROAD"));

			m_rules.AddressUprnMismatchAction = AddressUprnMismatchActionEnum.AllowMismatch;
			AddressUprnPairValidationResult allowed = validator.ValidateAddressUprnPair("100012345678", "2 LOW ROAD");
			// AllowMismatch reports invalid without asking to discard the UPRN or replace the
			// address.
			Assert.False(allowed.AddressUprnPairIsValid || allowed.DiscardUprn || allowed.ReplaceAddress);

			m_rules.AddressUprnMismatchAction = AddressUprnMismatchActionEnum.DiscardUprn;
			Assert.True(validator.ValidateAddressUprnPair("100012345678", "2 LOW ROAD").DiscardUprn);

			m_rules.AddressUprnMismatchAction = AddressUprnMismatchActionEnum.UseBestMatchingLpiAddress;
			AddressUprnPairValidationResult replaced = validator.ValidateAddressUprnPair("100012345678", "2 LOW ROAD");
			Assert.True(replaced.ReplaceAddress);
			// The replacement is the best matching LPI address, the same text
			// GetBestMatchingLpiAddress returns.
			Assert.Equal("1 HIGH STREET NORTHFIELD TOWN", replaced.ReplacementAddress);
		}
	}
}
