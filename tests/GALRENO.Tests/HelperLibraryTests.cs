/*
 * Exercises the shared helper library one helper at a time with xUnit facts: configuration
 * loading, Welsh character mapping, paging bounds, reflection-based member setting through a
 * TypeBinder, char-backed yes/no and true/false fields, caching, stream and string utilities, date
 * and SQL formatting, web address building, licence strings, serialization, schema, repository,
 * XSL and mail helpers. Each fact builds its own inputs and asserts on the outputs, so they share
 * no state beyond what the helpers themselves keep, which is why the cache fact clears first.
 * Several facts rely on the test assembly's .config file, and some write files under the temp
 * directory.
 */
using System;
using System.Collections;
using System.IO;
using System.Reflection;
using System.Text;
using System.Xml.Schema;
using GALRENO.UniformAppServices;
using GALRENO.UniformAppServices.Email;
using GALRENO.UniformAppServices.UniformLicensing;
using GALRENO.UniformAppServices.WindowsSecurity;
using GALRENO.UniformAppServices.Xml;
using GALRENO.UniformAppServices.XmlRepository;
using NullableTypes;
using Xunit;

namespace GALRENO.Tests
{
	/// <summary>
	/// Target for the reflection, XML serialization and section handler facts: fields of plain,
	/// nullable and char-field types, a Count paired with CountSpecified, a property, and two
	/// indexers that share the name Item and differ only by parameter type, so looking up Item by
	/// name alone would match both.
	/// </summary>
	public class Sample
	{
		public string Name;
		public NullableDecimal Amount;
		public NullableDateTime When;
		public YesNoCharField Flag;
		public TrueFalseCharField Truth;
		public int Count;
		/// <summary>
		/// Paired with Count by name; setting Count through ReflectionUtils is expected to set this
		/// flag too, since the test never sets it directly yet GetSpecifiedFlagValue reads it as
		/// true.
		/// </summary>
		public bool CountSpecified;
		public string Title { get; set; }
		/// <summary>
		/// The indexers return fixed strings; only their signatures matter, to the property lookup
		/// by parameter type.
		/// </summary>
		public string this[int i] { get { return "by number"; } }
		public string this[string s] { get { return "by name"; } }
	}

	public class HelperLibraryTests
	{
		[Fact]
		public void GeneralSettingsComeFromTheSectionWithDefaults()
		{
			// The expected values come from the general settings section of the test
			// configuration, so editing that file changes these assertions.
			GeneralSettingsConfiguration settings = GeneralSettingsConfigLoader.GetConfiguration();
			Assert.Equal("/tmp", settings.TempFilesDirectory);
			Assert.Equal("127.0.0.1", settings.SmtpServer);
			Assert.Equal("/tmp", GeneralSettings.GetValidTempFolder());
		}

		[Fact]
		public void WelshCharactersRoundTrip()
		{
			// A caret before a letter marks its circumflexed Welsh form: ^y becomes U+0177 and ^w
			// becomes U+0175, and UnWelshify restores the caret text exactly.
			string strWelsh = LanguageHelper.Welshify("T^y ^w");
			Assert.Equal("T\u0177 \u0175", strWelsh);
			Assert.Equal("T^y ^w", LanguageHelper.UnWelshify(strWelsh));
		}

		[Fact]
		public void PagingRejectsNonPositiveValues()
		{
			PagingInfo paging = new PagingInfo();
			paging.PageSize = 25;
			Assert.Equal(25, paging.PageSize);
			// Zero is rejected for both PageSize and CurrentPage, so the lowest accepted value of
			// each is one.
			Assert.Throws<ArgumentOutOfRangeException>(() => paging.PageSize = 0);
			Assert.Throws<ArgumentOutOfRangeException>(() => paging.CurrentPage = 0);
		}

		[Fact]
		public void ReflectionSettersConvertStringsAndMarkSpecified()
		{
			Sample sample = new Sample();
			TypeBinder binder = new TypeBinder();
			// Text is converted to each field's declared type: decimal text into NullableDecimal,
			// date text into NullableDateTime, and single letters into the char fields, with
			// lowercase y accepted for Yes and uppercase F for False.
			ReflectionUtils.SetFieldValue(sample, "Amount", "12.5", binder);
			ReflectionUtils.SetFieldValue(sample, "When", "2026-01-31", binder);
			ReflectionUtils.SetFieldValue(sample, "Flag", "y", binder);
			ReflectionUtils.SetFieldValue(sample, "Truth", "F", binder);
			// MemberTypes.Field tells the setter which kind of member Count is, instead of leaving
			// it to find a field or a property by name.
			ReflectionUtils.SetNamedMemberValue(sample, "Count", MemberTypes.Field, "42", binder);
			Assert.Equal(12.5m, sample.Amount.Value);
			Assert.Equal(new DateTime(2026, 1, 31), sample.When.Value);
			Assert.Equal(YesNoFieldValue.Yes, sample.Flag.Value);
			Assert.Equal(TrueFalseFieldValue.False, sample.Truth.Value);
			Assert.Equal(42, sample.Count);
			Assert.True(ReflectionUtils.GetSpecifiedFlagValue(sample, typeof(Sample), "Count"));
			// Name has no NameSpecified partner, so the flag lookup throws UniformException rather
			// than returning false.
			Assert.Throws<UniformException>(() => ReflectionUtils.GetSpecifiedFlagValue(sample, typeof(Sample), "Name"));
			Assert.Equal(42, ReflectionUtils.GetNamedMemberValue(sample, "Count", MemberTypes.Field));
			ReflectionUtils.SetPropertyValue(sample, "Title", "x", binder);
			// Null clears a string property instead of failing conversion.
			ReflectionUtils.SetPropertyValue(sample, "Title", null, binder);
			Assert.Null(sample.Title);
			// The TypeBinder is handed to the framework's GetProperty as its binder, and with the
			// int parameter type it picks the by-number indexer out of the two Item overloads.
			PropertyInfo byNumber = typeof(Sample).GetProperty("Item", BindingFlags.Public | BindingFlags.Instance, binder, typeof(string), new[] { typeof(int) }, null);
			Assert.Equal(typeof(int), byNumber.GetIndexParameters()[0].ParameterType);
		}

		[Fact]
		public void BlankStringsBecomeNullAndBadOnesFail()
		{
			Sample sample = new Sample();
			sample.Amount = new NullableDecimal(1);
			TypeBinder binder = new TypeBinder();
			// Whitespace-only text puts the field into its null state, replacing the value 1 set
			// above; unparseable decimal or yes/no text throws UniformException instead.
			ReflectionUtils.SetFieldValue(sample, "Amount", "  ", binder);
			Assert.True(sample.Amount.IsNull);
			Assert.Throws<UniformException>(() => ReflectionUtils.SetNamedMemberValue(sample, "Amount", MemberTypes.Field, "abc", binder));
			Assert.Throws<UniformException>(() => ReflectionUtils.SetNamedMemberValue(sample, "Flag", MemberTypes.Field, "maybe", binder));
			// Reading Value of an unset NullableDateTime throws rather than giving a default date.
			Assert.Throws<InvalidOperationException>(() => new NullableDateTime().Value);
		}

		[Fact]
		public void CharFieldsParseAndPrint()
		{
			// The word yes parses to Yes and prints as the single letter Y; empty text gives a
			// field whose ToString is null; a letter outside the set throws
			// ArgumentOutOfRangeException from the constructor.
			Assert.Equal("Y", new YesNoCharField("yes").ToString());
			Assert.Null(new YesNoCharField("").ToString());
			Assert.Equal(TrueFalseFieldValue.True, TrueFalseCharField.Parse("t").Value);
			Assert.Throws<ArgumentOutOfRangeException>(() => new TrueFalseCharField("x"));
		}

		[Fact]
		public void StaticCacheKeepsOneObjectAKey()
		{
			StaticCache cache = new StaticCache();
			// Cleared first so the fact starts from an empty cache whatever other code stored
			// under the same key.
			cache.Clear();
			Assert.True(cache.AddObjectToCache("k", "v"));
			Assert.Equal("v", cache.GetCachedObject("k"));
			cache.RemoveObjectFromCache("k");
			Assert.Null(cache.GetCachedObject("k"));
		}

		[Fact]
		public void StreamsAreCopiedInTheEncoding()
		{
			MemoryStream from = new MemoryStream(Encoding.UTF8.GetBytes("\u0175 abc"));
			MemoryStream to = new MemoryStream();
			StreamUtils.CopyStreams(from, to, Encoding.UTF8);
			// The copy may add a UTF-8 byte order mark and a trailing newline, so both are trimmed
			// before comparing; the non-ASCII character checks that the given encoding is used
			// both ways.
			Assert.Equal("\u0175 abc", Encoding.UTF8.GetString(to.ToArray()).Trim('\uFEFF', '\n'));
		}

		[Fact]
		public void StringHelpers()
		{
			Assert.True(StringUtils.StringIsNullOrEmpty(null));
			// Longer strings are cut to the length but shorter ones are not padded: abc stays abc
			// at 5 and becomes ab at 2.
			Assert.Equal("abc", StringUtils.ForceStringLength("abc", 5));
			Assert.Equal("ab", StringUtils.ForceStringLength("abc", 2));
			Assert.Equal("v", StringUtils.ExtractValueFromNameValuePair("n=v", '='));
			// Each byte becomes two lowercase hex digits with a leading zero kept: 10 gives 0a and
			// 255 gives ff.
			Assert.Equal("0aff", StringUtils.ByteArrayToHexString(new byte[] { 10, 255 }));
			Assert.True(StringUtils.IsNumeric("12.5"));
			Assert.False(StringUtils.IsNumeric("x"));
			// Each element is wrapped in apostrophes first, then the list is joined with commas
			// and no spaces.
			Assert.Equal("'a','b'", StringUtils.MakeDelimitedListFromArray(SqlFormatter.WrapStringArrayWithApostrophes(new[] { "a", "b" })));
		}

		[Fact]
		public void TypeLoaderFindsTypesByQualifiedName()
		{
			Assert.Equal(typeof(Sample), TypeLoader.GetType(typeof(Sample).AssemblyQualifiedName));
		}

		[Fact]
		public void AssemblyConfigFileIsRead()
		{
			// The path is the assembly file's path with .config appended.
			string strPath = AssemblyConfigFileHandler.MakeConfigFilePathFromAssembly(Assembly.GetExecutingAssembly());
			Assert.EndsWith("GALRENO.Tests.dll.config", strPath);
			GALRENO.UniformAppServices.DbConnection.UniformDatabaseAliases aliases = (GALRENO.UniformAppServices.DbConnection.UniformDatabaseAliases)
				AssemblyConfigFileHandler.GetDeserializedConfigObject(strPath, "GALRENO.Uniform/UniformDatabaseAliases");
			// The alias points at the same file name that ScratchDatabase.FILE builds.
			Assert.Equal("test-uniform.db", aliases.Aliases[0].DataSource);
			// Each handler keeps the settings of its own assembly.
			AssemblyConfigFileHandler handler = new AssemblyConfigFileHandler(Assembly.GetExecutingAssembly());
			// Made only for its side effect; the assertion below checks that it leaves the first
			// handler's settings alone.
			new AssemblyConfigFileHandler(typeof(FactAttribute).Assembly);
			Assert.Equal("from the test assembly", handler["origin"]);
		}

		[Fact]
		public void CommandLineParametersAreParsed()
		{
			// Prefixes -, -- and / are all accepted, a value may follow = or come as the next
			// argument, quotes around a value are removed, a switch with no value reads as true
			// and an unknown name gives null.
			CommandLineArgParser args = new CommandLineArgParser(new[] { "-user=bob", "--db", "'LIVE'", "/verbose", "-dir", @"C:\temp" });
			Assert.Equal("bob", args["user"]);
			Assert.Equal(@"C:\temp", args["dir"]);
			Assert.Equal("LIVE", args["db"]);
			Assert.Equal("true", args["verbose"]);
			Assert.Null(args["none"]);
		}

		[Fact]
		public void DatesAreFormattedAndCompared()
		{
			DateTime date = new DateTime(2026, 3, 2, 9, 5, 7);
			// Dates are day/month/year with leading zeros, times are 24-hour with seconds, and the
			// ordinal adds the English suffix to the day number.
			Assert.Equal("02/03/2026", DateFormatter.GetFormattedDate(date));
			Assert.Equal("09:05:07", DateFormatter.GetFormattedTime(date));
			Assert.Equal("2nd", DateFormatter.DayToOrdinal(date));
			// End minus start; "m" is minutes.
			Assert.Equal(-10, DateUtils.DateDiff("d", date.AddDays(10), date));
			Assert.Equal(90, DateUtils.DateDiff("m", date, date.AddHours(1.5)));
			// Interval q counts quarters: 365 days after the start gives 4.
			Assert.Equal(4, DateUtils.DateDiff("q", date, date.AddDays(365)));
		}

		[Fact]
		public void SqlFormatting()
		{
			// Apostrophes are doubled for SQL literals, and DateAsOraToDateString wraps the
			// day/month/year text in an Oracle TO_DATE call with the matching mask.
			Assert.Equal("O''Brien", SqlFormatter.EscapeApostrophes("O'Brien"));
			Assert.Equal("'x'", SqlFormatter.WrapStringWithApostrophes("x"));
			Assert.Equal("TO_DATE('02/03/2026', 'DD/MM/YYYY')", SqlFormatter.DateAsOraToDateString(new DateTime(2026, 3, 2)));
		}

		/// <summary>
		/// Gives the address helper a property to write into; Key is the field the query parameter
		/// reads.
		/// </summary>
		public class Addressed : IHasExternalWebAddress
		{
			public string Key = "K1";
			public string ExternalWebAddress { get; set; }
		}

		[Fact]
		public void ExternalWebAddressIsBuiltFromMembers()
		{
			ExternalWebAddressDefinition def = new ExternalWebAddressDefinition();
			def.BaseUrl = "http://localhost/page";
			QueryParameter param = new QueryParameter();
			param.ParameterName = "key";
			param.MemberName = "Key";
			param.MemberType = MemberTypes.Field;
			def.QueryParameters = new[] { param };
			Addressed target = new Addressed();
			// SetWebAddress reads the member named by each QueryParameter from the target and
			// appends it to the base URL as name=value after a question mark.
			ExternalWebAddressHelper.SetWebAddress(target, def);
			Assert.Equal("http://localhost/page?key=K1", target.ExternalWebAddress);
			target.Key = "A & B=C";
			ExternalWebAddressHelper.SetWebAddress(target, def);
			// Reserved characters in the value are percent-encoded, with a space as %20 rather
			// than +, so the value cannot split into extra parameters.
			Assert.Equal("http://localhost/page?key=A%20%26%20B%3DC", target.ExternalWebAddress);
		}

		[Fact]
		public void FilesAreSavedAndRead()
		{
			string strPath = FileUtils.MakeTempFileName("txt");
			FileUtils.SaveStringToFile("hello", strPath);
			// The second save replaces the file's content rather than appending to it.
			FileUtils.SaveStringToFile("hi", strPath);
			Assert.Equal("hi", FileUtils.GetTextFileContent(strPath));
			File.Delete(strPath);
			// Once the file is gone, reading it with true as the second argument throws
			// UniformException.
			Assert.Throws<UniformException>(() => FileUtils.GetTextFileContent(strPath, true));
		}

		[Fact]
		public void ExceptionsKeepTheirMessageAcrossSerialization()
		{
			System.Runtime.Serialization.Formatters.Binary.BinaryFormatter formatter = new System.Runtime.Serialization.Formatters.Binary.BinaryFormatter();
			MemoryStream stream = new MemoryStream();
			// The derived exception is written with BinaryFormatter and read back as a
			// UniformException with its message kept.
			formatter.Serialize(stream, new RecordDoesNotExistException("gone"));
			stream.Position = 0;
			Assert.Equal("gone", ((UniformException)formatter.Deserialize(stream)).Message);
		}

		[Fact]
		public void LicenceStringsAreElevenStableCharacters()
		{
			// Licences are deterministic: the same site and module give the same 11 characters
			// each time, and another site gives a different string; check strings are 11
			// characters too.
			string strLicence = LicenceGenerator.GenerateModuleLicenceString("SITE1", "DC");
			Assert.Equal(11, strLicence.Length);
			Assert.Equal(strLicence, LicenceGenerator.GenerateModuleLicenceString("SITE1", "DC"));
			Assert.NotEqual(strLicence, LicenceGenerator.GenerateModuleLicenceString("SITE2", "DC"));
			Assert.Equal(11, LicenceGenerator.GenerateCheckString("SITE1", new DateTime(2027, 1, 1)).Length);
		}

		[Fact]
		public void ImpersonationNeedsAllItsArguments()
		{
			// A null user name is rejected with ArgumentException.
			Assert.Throws<ArgumentException>(() => new WindowsImpersonation().ImpersonateValidUser(null, "d", "p"));
		}

		/// <summary>
		/// A minimal schema whose target namespace is the key the schema fact looks up after
		/// loading.
		/// </summary>
		private const string XSD = "<xs:schema xmlns:xs='http://www.w3.org/2001/XMLSchema' targetNamespace='urn:t'><xs:element name='a' type='xs:int'/></xs:schema>";

		[Fact]
		public void SchemasLoadFromADirectory()
		{
			// A new GUID-named directory keeps this run from seeing schema files from any other.
			string strDir = Path.Combine(Path.GetTempPath(), Guid.NewGuid().ToString());
			Directory.CreateDirectory(strDir);
			File.WriteAllText(Path.Combine(strDir, "t.xsd"), XSD);
			XmlSchemaCollection schemas = new XmlSchemaCollection();
			// The loader returns true after adding the directory's schema, keyed by its target
			// namespace, and false for a directory that does not exist.
			Assert.True(SchemaLoader.LoadSchemasFromDirectory(schemas, strDir));
			Assert.True(schemas.Contains("urn:t"));
			Assert.False(SchemaLoader.LoadSchemasFromDirectory(schemas, strDir + "-none"));
		}

		[Fact]
		public void RepositoriesFindDocuments()
		{
			string strDir = Path.Combine(Path.GetTempPath(), Guid.NewGuid().ToString());
			Directory.CreateDirectory(strDir);
			Sample sample = new Sample();
			sample.Name = "from file";
			XmlSerializationHelper.SerializeObjectToXmlFile(sample, Path.Combine(strDir, "sample.xml"), true);
			SpecifiedDirectoryRepository repository = new SpecifiedDirectoryRepository();
			repository.DirectoryPath = strDir;
			// The path is set together with its Specified flag; the repository then finds the file
			// name inside that directory.
			repository.DirectoryPathSpecified = true;
			Assert.Equal("from file", ((Sample)repository.DeserializeObjectFromRepository("sample.xml", typeof(Sample))).Name);

			EmbeddedResourcesRepository embedded = new EmbeddedResourcesRepository();
			embedded.ResourceAssemblyName = "GALRENO.Persistence";
			// An unknown resource name in the named assembly is expected to throw, whatever the
			// exception type.
			Assert.ThrowsAny<Exception>(() => embedded.DeserializeObjectFromRepository("none.xml", typeof(Sample)));
		}

		[Fact]
		public void SectionHandlerNeedsATypeAttribute()
		{
			XmlSerializerSectionHandler handler = new XmlSerializerSectionHandler();
			System.Xml.XmlDocument doc = XmlUtils.CreateXmlDocumentFromString("<Sample><Name>x</Name></Sample>");
			// Create reads an assembly-qualified type name from the node's type attribute; without
			// it Create throws UniformException, with it the node is deserialized into that type.
			Assert.Throws<UniformException>(() => handler.Create(null, null, doc.DocumentElement));
			doc.DocumentElement.SetAttribute("type", typeof(Sample).AssemblyQualifiedName);
			Assert.Equal("x", ((Sample)handler.Create(null, null, doc.DocumentElement)).Name);
		}

		[Fact]
		public void XmlUtilities()
		{
			// The ampersand and angle brackets become entities; control characters such as U+0001,
			// which XML 1.0 forbids, are dropped; the encoding attribute is added to the XML
			// declaration.
			Assert.Equal("a &amp; &lt;b&gt;", XmlUtils.ReplaceReservedChars("a & <b>"));
			Assert.Equal("ab", XmlUtils.RemoveInvalidXmlChars("a\u0001b"));
			Assert.Contains("encoding=\"utf-8\"", XmlUtils.InsertXmlEncodingAttribute("<?xml version=\"1.0\"?><a/>", "utf-8"));
		}

		[Fact]
		public void XslTransformsAndReportsErrorsAsXml()
		{
			// Text output makes the result the plain string, with no XML declaration in front.
			string strXsl = "<xsl:stylesheet version='1.0' xmlns:xsl='http://www.w3.org/1999/XSL/Transform'><xsl:output method='text'/><xsl:template match='/'>Hello <xsl:value-of select='/a'/></xsl:template></xsl:stylesheet>";
			Assert.Equal("Hello World", XslHelper.TransformFromString("<a>World</a>", strXsl, null));
			// An invalid stylesheet is reported as an XML error document returned as the result
			// rather than thrown.
			Assert.StartsWith("<error><description>", XslHelper.TransformFromString("<a>World</a>", "<not-xsl/>", null));
			// The error of a select with "<" in it is still a well-formed document.
			string strError = XslHelper.TransformFromString("<a>World</a>", strXsl.Replace("/a", "1 &lt;"), null);
			Assert.Equal("error", XmlUtils.CreateXmlDocumentFromString(strError).DocumentElement.Name);
		}

		[Fact]
		public void MailMessageIsMadeFromItsSettings()
		{
			SerializableMailMessage message = (SerializableMailMessage)XmlSerializationHelper.DeserializeObjectFromStream(
				new MemoryStream(Encoding.UTF8.GetBytes("<SerializableMailMessage><From>a@localhost</From><To>b@localhost</To><Subject>S</Subject><BodyFormat>Html</BodyFormat><Priority>High</Priority></SerializableMailMessage>")),
				typeof(SerializableMailMessage));
			// The XML element values are copied onto a System.Web.Mail.MailMessage, with the
			// format and priority names turned into the matching enum values.
			System.Web.Mail.MailMessage mail = message.MakeCDOMailMessage();
			Assert.Equal("b@localhost", mail.To);
			Assert.Equal(System.Web.Mail.MailFormat.Html, mail.BodyFormat);
			Assert.Equal(System.Web.Mail.MailPriority.High, mail.Priority);
		}
	}
}
