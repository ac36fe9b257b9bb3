/*
 * Gathers general-purpose helpers shared by the rest of the application.
 * GeneralSettingsConfigLoader reads one GeneralSettingsConfiguration once per AppDomain and caches
 * it. GeneralSettingsConfigSectionHandler builds that object with XmlSerializer, and a missing
 * section falls back to a default instance. ReflectionUtils reads and writes fields and properties
 * by name and honours the XmlSerializer-style boolean companion named after the member plus
 * "Specified". TypeBinder can be passed to its setters so that values, including strings, are
 * converted to the member's type, and strings can become NullableTypes structs. The string,
 * Welsh-character, stream, printing, paging and cache helpers stand alone, and the later
 * namespaces hold only code constants, enumerations and interfaces.
 */
using System;
using System.Xml;
using System.Data.SqlClient;
using System.Security.Cryptography;
using System.Xml.Serialization;
using System.Collections;
using log4net;
using System.Runtime.Serialization.Formatters.Binary;
using System.Reflection;
using System.Xml.Schema;
using System.Drawing.Printing;
using System.Text;
using System.Web.UI;

using System.IO;
using System.Text.RegularExpressions;
using Microsoft.VisualBasic;
using System.Globalization;
using System.Configuration;













namespace GALRENO.UniformAppServices
{
	/// <summary>
	/// Allows querying the configuration for GeneralSettings
	/// </summary>
	/// <remarks>
	/// See <see cref="GALRENO.UniformAppServices.GeneralSettingsConfiguration"/> for available 
	/// configuration values.
	/// </remarks>
	public class GeneralSettingsConfigLoader
	{
		/// <summary>
		/// ConfigurationSettings.GetConfig reads this slash-separated path as a section group and,
		/// after the slash, a section name. The handler below must be able to deserialize that
		/// element as GeneralSettingsConfiguration.
		/// </summary>
		private const string CONFIG_SECTION = "GALRENO.Uniform/GeneralSettingsConfiguration";
		/// <summary>
		/// Both fields are static, so every caller in the AppDomain shares one configuration. Once
		/// _bLoaded is true, neither overload of GetConfiguration reads configuration again.
		/// </summary>
		private static bool _bLoaded = false;
		private static GeneralSettingsConfiguration _config;

		/// <summary>
		/// Loads a <see cref="GALRENO.UniformAppServices.GeneralSettingsConfiguration"/> object from 
		/// the Configuration Section of the current AppDomain 
		/// </summary>
		/// <returns>
		/// <see cref="GALRENO.UniformAppServices.GeneralSettingsConfiguration"/>
		/// </returns>
		/// <remarks>
		/// If the corresponding Configuration Section is not found, this method will 
		/// return a <see cref="GALRENO.UniformAppServices.GeneralSettingsConfiguration"/> object 
		/// with Default values for initialization.
		/// </remarks>
		public static GeneralSettingsConfiguration GetConfiguration()
		{
			// Every call after the first successful load returns the cached object, even if that
			// load fell back to defaults.
			if(_bLoaded)
				return _config;

			// GetConfig returns the object built by the registered section handler, or null when
			// the section is absent. Both outcomes go through setConfig.
			System.Object o = System.Configuration.ConfigurationSettings.GetConfig(CONFIG_SECTION);
			setConfig(o);

			return _config;
		}
		/// <summary>
		/// Loads a <see cref="GALRENO.UniformAppServices.GeneralSettingsConfiguration"/> object from 
		/// the Configuration Section of the specified config file path.
		/// </summary>
		/// <returns>
		/// <see cref="GALRENO.UniformAppServices.GeneralSettingsConfiguration"/>
		/// </returns>
		/// <remarks>
		/// If the corresponding Configuration Section is not found, this method will 
		/// return a <see cref="GALRENO.UniformAppServices.GeneralSettingsConfiguration"/> object 
		/// with Default values for initialization.
		/// </remarks>
		public static GeneralSettingsConfiguration GetConfiguration(string strConfigFilePath)
		{
			// This overload shares its cache with the parameterless one. If either has already
			// loaded, strConfigFilePath is never read and the earlier result is returned.
			if(_bLoaded)
				return _config;

			// The path-based lookup uses the same section path, and its result is handled exactly
			// like the AppDomain lookup.
			System.Object o = AssemblyConfigFileHandler.GetDeserializedConfigObject(strConfigFilePath,
				CONFIG_SECTION);
			setConfig(o);

			return _config;
		}

		private static void setConfig(object objConfig)
		{
			if(objConfig != null)
				_config = (GeneralSettingsConfiguration)objConfig;
			else
				_config = new GeneralSettingsConfiguration();

			// The flag is set only after _config has been assigned, so a failed cast leaves the
			// loader in its unloaded state.
			_bLoaded = true;
		}

	}


	/// <summary>
	/// A class used to restore the GeneralSettingsConfiguration object based on settings in a .config file
	/// </summary>
	/// <remarks>
	/// See <see cref="GALRENO.UniformAppServices.GeneralSettingsConfiguration"/> for available 
	/// configuration values.
	/// </remarks>
	public class GeneralSettingsConfigSectionHandler : System.Configuration.IConfigurationSectionHandler
	{
		/// <summary>
		/// Deserializes a .config section into an instance of GeneralSettingsConfiguration
		/// </summary>
		/// <param name="parent"></param>
		/// <param name="configContext"></param>
		/// <param name="section"></param>
		/// <remarks>
		/// See <see cref="GALRENO.UniformAppServices.GeneralSettingsConfiguration"/> for available 
		/// configuration values.
		/// </remarks>
		public object Create(object parent, object configContext, System.Xml.XmlNode section)
		{
			// XmlSerializer expects the section element's name to match the root name derived from
			// GeneralSettingsConfiguration. Child elements map to the public fields by name. A
			// field whose element is missing keeps its initialiser value, because the serializer
			// creates the object through its parameterless constructor.
			XmlSerializer serializer = new XmlSerializer(typeof(GeneralSettingsConfiguration));
			return serializer.Deserialize(new XmlNodeReader(section));
		}

	}


	/// <summary>
	/// A configuration class that defines the run-time configuration parameters needed by the UniformAppServices Assembly.
	/// </summary>
	/// <remarks>
	/// Values can be retrieved using the <see cref="GALRENO.UniformAppServices.GeneralSettingsConfigLoader"/>.
	/// </remarks>
	public class GeneralSettingsConfiguration
	{
		/// <summary>
		/// The directory where temp files will be stored
		/// </summary>
		/// <remarks>
		/// This directory must exist.  Use the Configuration .config file value in the RuntimeProperties Section to specify 
		/// its value.  Example:
		/// &lt;GALRENO.Uniform/GeneralSettingsConfiguration&gt;
		///		&lt;TempFilesDirectory&gt;c:/temp&lt;/TempFilesDirectory&gt;
		///	&lt;/GALRENO.Uniform/GeneralSettingsConfiguration&gt;
		///	</remarks>
		public string TempFilesDirectory;

				/// <summary>
		/// The smtp server name or address
		/// </summary>
		/// <remarks>
		/// This address is needed to send email.  Use the Configuration .config file value in the RuntimeProperties 
		/// Section to specify its value.  Example:
		/// &lt;GALRENO.Uniform/GeneralSettingsConfiguration&gt;
		///		&lt;SmtpServer&gt;127.0.0.1&lt;/SmtpServer&gt;
		///	&lt;/GALRENO.Uniform/GeneralSettingsConfiguration&gt;
		///	</remarks>
		public string SmtpServer = "127.0.0.1";

	}


	/// <summary>
	/// Class for handling languages and language formatting
	/// </summary>
	public class LanguageHelper
	{
		#region SystemLanguage Enum		
		public enum SystemLanguage
		{ English = 0, Welsh = 1 }
		#endregion

		/// <summary>
		/// The characters at code points 372 to 375 are held as one-character strings so that
		/// String.Replace can swap them with the two-character caret forms below. Each one pairs
		/// with the unWelsh_ field of the same letter.
		/// </summary>
		private static string welsh_W = new string(Convert.ToChar( 372 ), 1);
		private static string welsh_w = new string(Convert.ToChar( 373 ), 1);
		private static string welsh_Y = new string(Convert.ToChar( 374 ), 1);
		private static string welsh_y = new string(Convert.ToChar( 375 ), 1);

		/// <summary>
		/// These are the two-character ASCII encodings that UnWelshify produces and Welshify
		/// reverses. Case matters, so ^W and ^w map to different characters.
		/// </summary>
		private static string unWelsh_W = "^W";
		private static string unWelsh_w = "^w";
		private static string unWelsh_Y = "^Y";
		private static string unWelsh_y = "^y";


		/// <summary>
		/// Encode a text string that has been 'unWelshified', replacing the relevant Welsh characters as necessary.
		/// </summary>
		/// <param name="unWelsh">The Unicode string to be encoded.</param>
		/// <remarks>All Welsh language characters that map to an English character with a diacritic are encoded.</remarks>
		/// <returns></returns>
		public static string Welshify(string unWelsh)
		{

            // Each Replace scans the whole string. The four patterns never overlap, so their order
            // does not change the result: "^wy" becomes character 373 followed by "y". Every caret
            // pair in the input is converted whether or not UnWelshify produced it, and a null
            // argument throws NullReferenceException.
            string welsh =unWelsh.Replace(unWelsh_W,welsh_W);
			welsh = welsh.Replace(unWelsh_w,welsh_w);
			welsh = welsh.Replace(unWelsh_Y,welsh_Y);
			welsh = welsh.Replace(unWelsh_y,welsh_y);
			return welsh;
		}


		/// <summary>
		/// Encodes all Welsh language characters in the specified text string to ASCII Unicode
		/// </summary>
		/// <param name="welsh">The Unicode string to encode</param>
		/// <remarks>All Welsh language characters that map to an English character with a diacritic are encoded.</remarks>
		/// <returns>The encoded string</returns>
		public static string UnWelshify(string welsh)
		{
			// This is the inverse of Welshify. Each replaced character becomes two characters, so
			// a string holding character 374 once grows by one. A caret sequence already present
			// in the input is not escaped, so Welshify(UnWelshify(s)) differs from s when s
			// contains text such as "^y".
			string unWelsh = welsh.Replace(welsh_W,unWelsh_W);
			unWelsh = unWelsh.Replace(welsh_w,unWelsh_w);
			unWelsh = unWelsh.Replace(welsh_Y,unWelsh_Y);
			unWelsh = unWelsh.Replace(welsh_y,unWelsh_y);
			return unWelsh;
		}

		/// <summary>
		/// Encodes each Welsh language character to an array
		/// </summary>
		/// <param name="inputCharacter">The Unicode character to encode</param>
		/// <remarks>All Welsh language characters that map to an English character with a diacritic are encoded.</remarks>
		/// <returns>The encoded string</returns>
		public static char[] UnWelshify(char inputCharacter)
		{
			char[] unWelshChars;


			// This is the per-character form of the string overload. The four special characters
			// expand to a two-element caret array and every other character comes back as a
			// one-element array. Callers must append the whole returned array rather than assume
			// one output char per input char.
			switch (inputCharacter)
			{
				case (char)372: unWelshChars = new char[2] {'^','W'} ; break;
				case (char)373: unWelshChars = new char[2] {'^','w'} ; break;
				case (char)374: unWelshChars = new char[2] {'^','Y'} ; break;
				case (char)375: unWelshChars = new char[2] {'^','y'}; break;
				default: unWelshChars = new char[1] {inputCharacter}; break;
			}


			return unWelshChars;

		}




	}


	/// <summary>
	/// Class for handling Custom Paging info. (eg. a single page out of a larger set of pages)
	/// </summary>
	public class PagingInfo
	{
		/// <summary>
		/// Gets or Sets the Actual Record Count
		/// </summary>
		public int ActualRecordCount = 0;
		/// <summary>
		/// Gets or Sets the Paged Record Count
		/// </summary>
		public int PagedRecordCount = 0;

		/// <summary>
		/// Gets or Sets the Page Count
		/// </summary>
		public int PageCount = 0;

		/// <summary>
		/// These defaults apply until the setters are used: pages hold 10 records and numbering
		/// starts at 1.
		/// </summary>
		private int m_iPageSize = 10;
		private int m_iCurrentPage = 1;

		/// <summary>
		/// Gets or Sets the Page size
		/// </summary>
		public int PageSize
		{
			get { return m_iPageSize;}
			set
			{
				// Zero and negative sizes are rejected here. The public count fields above have no
				// checks, and this class does not keep them in step with PageSize or CurrentPage.
				if (value <= 0)
				{
					throw new ArgumentOutOfRangeException("value", value, 
						"PageSize must be an integer greater than zero.");
				}
				m_iPageSize = value;
			}
		}

		/// <summary>
		/// Gets or Sets the Current Page
		/// </summary>
		public int CurrentPage
		{
			get { return m_iCurrentPage;}
			set
			{
				// CurrentPage is one-based, so 1 is the first page and 0 throws. No upper bound
				// against PageCount is enforced.
				if (value <= 0)
				{
					throw new ArgumentOutOfRangeException("value", value, 
						"CurrentPage must be an integer greater than zero.");
				}
				m_iCurrentPage = value;
			}

		}

	}

	/// <summary>
	/// Utilities for printing
	/// </summary>
	/// <remarks>
	/// Handles printing common objects and objects needed to set up the prints.
	/// </remarks>
	/// 
	public class PrintUtilities
	{
		/// <summary>
		/// Private constructor to prevent object creation of a class containing
		/// only static methods. Pattern based on System.Data.SqlClient.SqlHelper class.
		/// </summary>
		private PrintUtilities()
		{
		}

		/// <summary>
		/// [re]Set the page size to the specified paper kind
		/// </summary>
		/// <param name="printDocument">The document object to apply the page size to</param>
		/// <param name="paperKind">The paperKind for which to find a corresponding paper size to apply</param>
		/// <returns>true if found, false otherwise</returns>
		public static bool SetPrintDocumentPageSize(PrintDocument printDocument, PaperKind paperKind)
		{
			// The printer's paper sizes are scanned in order, and the first whose Kind equals
			// paperKind is applied. For example, asking for PaperKind.A4 on a printer listing
			// Letter then A4 selects index 1. When nothing matches, DefaultPageSettings is left as
			// it was and false is returned.
			for(int i=0; i<printDocument.PrinterSettings.PaperSizes.Count; i++)
			{
				if(printDocument.PrinterSettings.PaperSizes[i].Kind == paperKind)
				{
					printDocument.DefaultPageSettings.PaperSize = printDocument.PrinterSettings.PaperSizes[i];
					return true;
				}
			}
			return false;
		}


	}
	/// <summary>
	/// Class for simplifying code that is required to work with reflection
	/// </summary>
	public class ReflectionUtils
	{
		/// <summary>
		/// Private constructor to prevent object creation of a class containing
		/// only static methods. Pattern based on System.Data.SqlClient.SqlHelper class.
		/// </summary>
		private ReflectionUtils()
		{
		}

		/// <summary>
		/// Gets the value of an object's property or field by property or field name.  The property or 
		/// field is specified by name and MemberType instead of by using MemberInfo methods.  
		/// </summary>
		/// <param name="obj">The object to reflect</param>
		/// <param name="strMemberName">The name of the Property or Field</param>
		/// <param name="memberType">MemberType.Property or MemberType.Field</param>
		/// <returns>The value, represented as a System.Object or Nothing if the property of field is not defined on the object.</returns>
		public static System.Object GetNamedMemberValue(object obj, string strMemberName, MemberTypes memberType)
		{
			// Dispatch depends only on memberType. Any other MemberTypes value, such as Method,
			// throws UniformException instead of returning null.
			switch(memberType)
			{
				case MemberTypes.Field:
					return GetFieldValue(obj, strMemberName);
				case MemberTypes.Property:
					return GetPropertyValue(obj, strMemberName);
				default :
					throw new UniformException("Invalid MemberType.  Member values can only be retrieved for "
						+ "Fields or Properties using this method.");
			}
		}

		/// <summary>
		/// Sets the value of an object's property or field by property or field name.  The property or 
		/// field is specified by name and MemberType instead of by using MemberInfo methods.
		/// </summary>
		/// <param name="obj">The object to reflect</param>
		/// <param name="strMemberName">The name of the Property or Field</param>
		/// <param name="memberType">MemberType.Property or MemberType.Field</param>
		/// <param name="valueToSet">The value to set the Property or Field to</param>
		/// <returns></returns>
		public static void SetNamedMemberValue(object obj, string strMemberName, MemberTypes memberType, 
			object valueToSet)
		{
			// A null binder leaves member lookup and value conversion to the default reflection
			// binder.
			SetNamedMemberValue(obj, strMemberName, memberType, valueToSet, null);
		}

		/// <summary>
		/// Sets the value of an object's property or field by property or field name.  The property or 
		/// field is specified by name and MemberType instead of by using MemberInfo methods.
		/// </summary>
		/// <param name="obj">The object to reflect</param>
		/// <param name="strMemberName">The name of the Property or Field</param>
		/// <param name="memberType">MemberType.Property or MemberType.Field</param>
		/// <param name="valueToSet">The value to set the Property or Field to</param>
		/// <param name="binder">A BindingFlags class that controls the reflection search, 
		/// determining which members are searched and what constraints are placed on the search</param>
		/// <returns></returns>
		public static void SetNamedMemberValue(object obj, string strMemberName, MemberTypes memberType, 
			object valueToSet, Binder binder)
		{
			// Field and Property share one try block. Any reflection failure, such as a missing
			// member or a value of the wrong type, reaches the caller as a UniformException that
			// names the member and carries the original as its inner exception.
			switch(memberType)
			{
				case MemberTypes.Field:
				case MemberTypes.Property:
					try
					{
						switch(memberType)
						{
							case MemberTypes.Field:
								SetFieldValue(obj, strMemberName, valueToSet, binder);
								break;
							case MemberTypes.Property:
								SetPropertyValue(obj, strMemberName, valueToSet, binder);
								break;
						}
					}
					catch(Exception e)
					{
						throw new UniformException("Cannot set Member named \"" + strMemberName + "\" using Reflection.  "
							+ "Check inner exception for details.", e);
					}
					return;
			}
			// This line is reached only for member types other than Field and Property, because
			// both accepted cases return inside the switch.
			throw new UniformException("Invalid MemberType.  Member values can only be set for "
				+ "Fields or Properties using this method.");
		}

		/// <summary>
		/// Get the value of an object's property by property name
		/// </summary>
		/// <param name="obj">The object to reflect</param>
		/// <param name="strPropName">The name of the Property</param>
		/// <returns>The Property value, represented as a System.Object</returns>
		public static System.Object GetPropertyValue(System.Object obj, System.String strPropName)
		{
			System.Type objType = obj.GetType();
			// This follows the XmlSerializer convention in which a boolean member named after the
			// member plus "Specified" records whether the value is present. For "Amount" the code
			// looks for "AmountSpecified". If that exists and is false, null is returned even
			// though Amount itself holds a value.
			System.String strSpecifiedFlag = strPropName + "Specified";

			// GetMember matches public members of any kind with this exact name. The flag is then
			// read as a field or a property and cast to bool.
			if (objType.GetMember(strSpecifiedFlag).Length > 0) 
			{
				bool IsSpecified = 
					(bool)objType.InvokeMember(strSpecifiedFlag,
					BindingFlags.GetProperty | BindingFlags.GetField | BindingFlags.Instance | BindingFlags.Public ,
					null, obj, new object[0]);

				if (!IsSpecified) 
				{
					return(null);
				}
			}

			// The property is read as a public instance property. The empty argument array means
			// indexed properties cannot be read this way.
			System.Object objFieldValue = 
				objType.InvokeMember(strPropName, BindingFlags.GetProperty | BindingFlags.Instance | BindingFlags.Public ,
				null, obj, new object[0]);
			return objFieldValue;
		}

		/// <summary>
		/// Set the value of an object's property by property name
		/// </summary>
		/// <param name="obj">The object to reflect</param>
		/// <param name="strPropName">The name of the Property</param>
		/// <param name="valueToSet">The value to set the Property to</param>
		/// <returns></returns>
		public static void SetPropertyValue(object obj, string strPropName, object valueToSet)
		{
			SetPropertyValue(obj, strPropName, valueToSet, null);
		}

		/// <summary>
		/// Set the value of an object's property by property name
		/// </summary>
		/// <param name="obj">The object to reflect</param>
		/// <param name="strPropName">The name of the Property</param>
		/// <param name="valueToSet">The value to set the Property to</param>
		/// <param name="binder">A BindingFlags class that controls the reflection search, 
		/// determining which members are searched and what constraints are placed on the search</param>
		public static void SetPropertyValue(object obj, string strPropName, object valueToSet, Binder binder)
		{
			// The property is written before it is marked present. If InvokeMember throws, the
			// Specified flag is left unchanged.
			Type objType = obj.GetType();
			objType.InvokeMember(strPropName, BindingFlags.SetProperty, binder,
				obj, new object[]{valueToSet});

			// Trace for Amount set to 5: SetSpecifiedFlagValue finds "AmountSpecified" and passes
			// true to SetNamedMemberValue. That call runs SetFieldValue or SetPropertyValue on the
			// flag, which in turn looks for "AmountSpecifiedSpecified". Such a member normally
			// does not exist, so the chain stops there.
			SetSpecifiedFlagValue(obj, objType, strPropName, true);
		}

		/// <summary>
		/// Get the value of an object's field by field name
		/// </summary>
		/// <param name="obj">The object to reflect</param>
		/// <param name="strFieldName">The name of the Field</param>
		/// <returns>The Field value, represented as a System.Object</returns>
		public static System.Object GetFieldValue(System.Object obj, System.String strFieldName)
		{
			System.Type objType = obj.GetType();
			// This is the same presence check as in GetPropertyValue.
			System.String strSpecifiedFlag = strFieldName + "Specified";

			if (objType.GetMember(strSpecifiedFlag).Length > 0) 
			{
				bool IsSpecified = 
					(bool)objType.InvokeMember(strSpecifiedFlag,
					BindingFlags.GetField | BindingFlags.GetProperty | BindingFlags.Instance | BindingFlags.Public ,
					null, obj, new object[0]);

				if (!IsSpecified) 
				{
					return null;
				}
			}

			// A value-type field comes back boxed as object, so callers must unbox it to the
			// field's type.
			object objFieldValue =
				objType.InvokeMember(strFieldName, BindingFlags.GetField | BindingFlags.Instance | BindingFlags.Public ,
				null, obj, new object[0]);
			return objFieldValue;
		}

		/// <summary>
		/// Set the value of an object's field by field name
		/// </summary>
		/// <param name="obj">The object to reflect</param>
		/// <param name="strFieldName">The name of the Field</param>
		/// <param name="valueToSet">The value to set the Field to</param>
		/// <returns></returns>
		public static void SetFieldValue(object obj, string strFieldName, object valueToSet)
		{
			SetFieldValue(obj, strFieldName, valueToSet, null);
		}

		/// <summary>
		/// Set the value of an object's field by field name
		/// </summary>
		/// <param name="obj">The object to reflect</param>
		/// <param name="strFieldName">The name of the Field</param>
		/// <param name="valueToSet">The value to set the Field to</param>
		/// <param name="binder">A BindingFlags class that controls the reflection search, 
		/// determining which members are searched and what constraints are placed on the search</param>
		public static void SetFieldValue(object obj, string strFieldName, object valueToSet, Binder binder)
		{
			Type objType = obj.GetType();
			// InvokeMember consults the supplied binder, for example a TypeBinder, to pick the
			// field and convert valueToSet to its type. With null, the default binder is used.
			objType.InvokeMember(strFieldName, BindingFlags.SetField, binder, 
				obj, new object[]{valueToSet});

			// Setting a value always marks it as specified, even when valueToSet is null. No path
			// through these setters clears the flag.
			SetSpecifiedFlagValue(obj, objType, strFieldName, true);
		}

		/// <summary>
		/// Set the specified member's "*Specified" field, if it exists
		/// </summary>
		/// <param name="obj">The object to reflect</param>
		/// <param name="type">The type to reflect</param>
		/// <param name="strMemberName">The member name of the property or field (used to find the &nbsp*Specified&nbsp field)</param>
		/// <param name="bIsSpecified">The value to set</param>
		public static void SetSpecifiedFlagValue(object obj, Type type, string strMemberName, bool bIsSpecified)
		{
			// When the type has no Specified companion, this does nothing, so the setters also
			// work on plain types. The companion's own member kind decides whether it is written
			// as a field or a property.
			MemberInfo memberInfo = GetSpecifiedFlagMember(type, strMemberName);
			if(memberInfo != null)
				SetNamedMemberValue(obj, memberInfo.Name, memberInfo.MemberType, bIsSpecified);
		}

		/// <summary>
		/// Gets the "*Specified" boolean field, for the given field or property name, if it exists.  If
		/// not, an exception is thrown
		/// </summary>
		/// <param name="obj">The object to reflect</param>
		/// <param name="type">The object's type</param>
		/// <param name="strMemberName">The name of the prop or field</param>
		/// <returns></returns>
		public static bool GetSpecifiedFlagValue(object obj, Type type, string strMemberName)
		{
			// Unlike SetSpecifiedFlagValue, a missing companion here throws UniformException
			// instead of being ignored.
			MemberInfo memberInfo = GetSpecifiedFlagMember(type, strMemberName);
			if(memberInfo == null)
				throw new UniformException("*Specified Member flag for \"" + 
					strMemberName + "\" does not exist.");

			// GetNamedMemberValue reads the companion, first checking for its own
			// "...SpecifiedSpecified" companion. The bool cast throws if the member is not
			// boolean, and a companion that is neither field nor property throws UniformException.
			return (bool)GetNamedMemberValue(obj, memberInfo.Name, memberInfo.MemberType);

		}

		/// <summary>
		/// Gets the *Specified member, if it exists
		/// </summary>
		/// <param name="type">The type to reflect</param>
		/// <param name="strMemberName">The member name (property or field) of the *Specified Field 
		/// or null if it does not exist</param>
		public static MemberInfo GetSpecifiedFlagMember(Type type, string strMemberName)
		{
			string strSpecifiedFlag = strMemberName + "Specified";
			// With only a name, Type.GetMember returns public members of every kind, so a public
			// method with the flag's name also counts. No match gives null, and more than one
			// match throws.
			MemberInfo [] mis = type.GetMember(strSpecifiedFlag);
			if(mis == null || mis.Length == 0)
				return null;
			if(mis.Length == 1)
				return mis[0];
			
			throw new UniformException("More than one *Specified Flag member was found on the target type");
		}

	}

	/// <summary>
	/// A synchronized cache of objects keyed by string.
	/// </summary>
	public class StaticCache
	{
		/// <summary>
		/// The Synchronized wrapper makes single reads and writes thread-safe. The lock in
		/// AddObjectToCache extends this to its check-then-add sequence.
		/// </summary>
		private Hashtable m_htCache = Hashtable.Synchronized( new Hashtable() );

		public StaticCache()
		{
		}

		public int Count
		{
			get
			{
				return m_htCache.Count;
			}
		}

		/// <summary>
		/// The live synchronized table is exposed, not a copy. Entries added through it skip the
		/// duplicate check in AddObjectToCache.
		/// </summary>
		public Hashtable Hashtable
		{
			get
			{
				return m_htCache;
			}
		}

		public void Clear()
		{
			m_htCache.Clear();
		}

		/// <summary>
		/// The Hashtable indexer returns null for an absent key, so a null result cannot
		/// distinguish a missing entry from one stored as null. A null key throws
		/// ArgumentNullException.
		/// </summary>
		public object GetCachedObject( string strKeyValue )
		{
			return( m_htCache[ strKeyValue ] );
		}

		public bool AddObjectToCache( string strKeyValue, object obj )
		{
			// This unlocked first check avoids taking the lock when the key is already cached. An
			// existing entry is never replaced, and false tells the caller that its object was not
			// stored.
			if(m_htCache.ContainsKey(strKeyValue))  
			{ 
				return false;
			} 
			else 
			{
				// Another thread may add the same key between the first check and taking the lock,
				// so the key is checked again here. With the check and Add under one lock, the
				// first of two concurrent callers wins and the second gets false instead of an
				// ArgumentException from Add.
				lock ( m_htCache ) 
				{
					if(m_htCache.ContainsKey(strKeyValue)) 
					{ 
						return false;
					} 
					else 
					{
						m_htCache.Add( strKeyValue, obj );
						return true;
					}
				}
			}
		}

		public void RemoveObjectFromCache( string strKeyValue )
		{
			// Removing a key that is not present is allowed, because Hashtable.Remove ignores
			// missing keys.
			m_htCache.Remove( strKeyValue );
		}
	}

	/// <summary>
	/// Utilities for working with streams
	/// </summary>
	public class StreamUtils
	{

		/// <summary>
		/// Private constructor to prevent object creation of a class containing
		/// only static methods. Pattern based on System.Data.SqlClient.SqlHelper class.
		/// </summary>
		private StreamUtils()
		{
		}


		/// <summary>
		/// Copy One Stream to Another
		/// </summary>
		/// <param name="fromStream">From Stream</param>
		/// <param name="toStream">To Stream</param>
		/// <param name="encoding">Text Encoding</param>
		public static void CopyStreams(
			Stream fromStream,
			Stream toStream,
			System.Text.Encoding encoding
			)
		{
			// ReadStream
			StreamReader sr = new StreamReader(fromStream ,encoding);
			// WriteStream
			StreamWriter sw = new StreamWriter(toStream, encoding);

			// The whole source, read from fromStream's current position, is loaded into one
			// string and written as it is.
			sw.Write(sr.ReadToEnd());    // Copy Stream Content
			// Flush pushes the buffered text into toStream. Neither the reader nor the writer is
			// closed, so both streams stay open for the caller to manage.
			sw.Flush();    // Refresh the Stream

		}
	}

	/// <summary>
	/// Utility methods for working with Strings
	/// </summary>
	public class StringUtils
	{
		/// <summary>
		/// Do not allow instantiation for this class
		/// </summary>
		private StringUtils() : base() {}

		/// <summary>
		/// Normalizes a string by removing all redundant whitespace
		/// </summary>
		/// <param name="s">Value to normalize</param>
		/// <returns>The normalized string</returns>
		public static string NormalizeString(string s) 
		{ 
			// Every run of whitespace, including tabs and line breaks, becomes one space, and the
			// ends are not trimmed. For example, "  a\t\n b " becomes " a b ".
			return Regex.Replace(s, @"\s+", " "); 
		}
		/// <summary>
		/// Determines if the specified string is null or empty.
		/// </summary>
		/// <param name="s">The string to test</param>
		/// <returns></returns>
		public static bool StringIsNullOrEmpty(string s)
		{
			// A string made only of spaces counts as not empty here. Callers that treat blanks as
			// empty trim first, as getNullableTypeFromString does.
			if(s == null || s.Length == 0)
				return true;
			return false;
		}
		/// <summary>
		/// Returns the left portion of a string specified by iLen.  If the specified
		/// string length is longer tha the string itself, the original string is returned.
		/// Null is returned if s is null
		/// </summary>
		/// <param name="s">The string to extract from</param>
		/// <param name="iLen">The desired string length</param>
		/// <returns></returns>
		public static string ForceStringLength(string s, int iLen)
		{
			// Null passes straight through. Otherwise the result is at most iLen characters:
			// ("Council", 3) gives "Cou", and a string at or under iLen is returned unchanged. A
			// negative iLen reaches Substring and throws ArgumentOutOfRangeException.
			if(s == null)
				return null;
			if(s.Length > iLen)
			{
				s = s.Substring(0, iLen);
			}
			return s;
		}

		/// <summary>
		/// Extracts the property value from a "property=value" string, using the specified separator
		/// character.  This is useful when implementing ParameterParser methods.
		/// </summary>
		/// <param name="strNvPair">The string from which to extract the name-value pair</param>
		/// <param name="chSeparator">The separator character, as a char</param>
		/// <returns></returns>
		public static string ExtractValueFromNameValuePair(string strNvPair, char chSeparator)
		{
			// Only the first separator counts, so "a=b=c" with '=' yields "b=c". A separator at
			// index 0, meaning an empty name, is treated like a missing one and throws.
			int iIndex = strNvPair.IndexOf(chSeparator.ToString());
			if(iIndex > 0)
			{
				string strValue = strNvPair.Substring(iIndex + 1);
				// Quotes are stripped before trimming. So name="x y" yields x y, but name= "x"
				// keeps its quotes, because its value starts with a space.
				if(strValue.StartsWith("\"") && strValue.EndsWith("\""))
					strValue = strValue.Substring(1, strValue.Length - 2);
				return strValue.Trim();
			}
			throw new UniformException("Name-value pair string does not contain the specified separator character.");
		}

		/// <summary>
		/// Converts a byte array to a hex string
		/// </summary>
		/// <param name="bytes">Byte array to be converted to a hex string</param>
		/// <returns>A hex string representing the byte array</returns>
		public static string ByteArrayToHexString(byte[] bytes)
		{
			StringBuilder sb = new StringBuilder();

			int iByteArrayLength = bytes.Length;

			for (int i = 0; i < iByteArrayLength; i++)
			{
				// Width 2 pads with a space, which Replace turns into a leading zero. So 10
				// formats as " a" and becomes "0a", and 255 becomes "ff". Each byte always yields
				// exactly two lowercase hex digits.
				sb.Append(string.Format("{0,2:x}", bytes[i]).Replace(" ", "0"));
			}

			return sb.ToString();
		}

		/// <summary>
		/// Determines if the specified string is numeric
		/// </summary>
		/// <param name="s"></param>
		/// <returns></returns>
		public static bool IsNumeric(string s)
		{
			// This delegates to the Visual Basic runtime's IsNumeric, which applies Visual Basic's
			// numeric conversion rules rather than a plain digits test.
			return Information.IsNumeric(s);
		}
		/// <summary>
		/// Determines if the specified string contains a parsable date
		/// </summary>
		/// <param name="strDate">the string</param>
		/// <returns></returns>
		public static bool IsDate(string strDate)
		{
			bool b = true;
			try
			{
				// DateTime.Parse uses the current thread culture, so a string with a day above 12
				// in the first position parses only under day-first cultures. A null argument or
				// any parse failure is caught and reported as false.
				DateTime.Parse(strDate);
			}
			catch(Exception)
			{
				b = false;
			}
			return b;
		}
		/// <summary>
		/// Builds a string that is a delimited list from the string array values, comma-
		/// delimited by default
		/// </summary>
		/// <param name="values">The string array to build the list from</param>
		/// <returns></returns>
		public static string MakeDelimitedListFromArray(string[] values)
		{
			return MakeDelimitedListFromArray(values, ",");
		}
		/// <summary>
		/// Builds a string that is a delimited list of values from each 
		/// element in the string array 
		/// </summary>
		/// <param name="values">The string array to build the list from</param>
		/// <param name="strDelimiter">The delimter string to use</param>
		public static string MakeDelimitedListFromArray(string[] values, string strDelimiter)
		{
			// s starts as null, and C# concatenation treats null as empty. So {"a","b","c"} gives
			// "a,b,c", a one-element array gives just that element, and an empty array returns
			// null rather than an empty string. A null element adds nothing, but its delimiter is
			// still written.
			string s = null;
			// A null delimiter falls back to the same comma as the one-argument overload.
			if(strDelimiter == null)
				strDelimiter = ",";

			for(int i = 0; i < values.Length; i++)
			{
				s += values[i];
				if(i < values.Length - 1)
					s += strDelimiter;
			}
			return s;
		}
		/// <summary>
		/// Replaces the characters '{', '|', '}', '~' with Welsh characters, consisten with the 
		/// TRX print formatter
		/// </summary>
		public static string TRXToASCII(string strTRX)
		{
			// Each code is "{" followed by one character, and each is replaced by exactly one
			// character. For example, "Line{+Next" becomes "Line", a line feed, then "Next".
			strTRX = strTRX.Replace("{B","|");  // Accented i
			strTRX = strTRX.Replace("{C","}");  // Accented e
			strTRX = strTRX.Replace("{D","~");  // Accented o
			strTRX = strTRX.Replace("{i","£");  // Pound sign
			strTRX = strTRX.Replace("{+",Constants.vbLf);
			strTRX = strTRX.Replace("{.",Constants.vbCr);
			strTRX = strTRX.Replace("{*",Constants.vbTab);
			// Last, so the brace it leaves is not read as the start of another code.
			strTRX = strTRX.Replace("{A","{");  // Accented a
			return strTRX;
		}

	}
	/// <summary>
	/// Custom binder for type info methods...needed to support Reflection (and Castor)
	/// </summary>
	public class TypeBinder : Binder
	{
		/// <summary>
		/// This holds a copy of the caller's original arguments between BindToMethod and
		/// ReorderArgumentArray, because BindToMethod rewrites args in place when it matches named
		/// arguments.
		/// </summary>
		class BinderState 
		{
			public object[] args;
		}

		/// <summary>
		/// no-op constructor
		/// </summary>
		public TypeBinder(){}

		/// <summary>
		/// Selects a field from a set of fields.
		/// </summary>
		/// <param name="bindingAttr">A set of flags, as specified in the BindingFlags enumeration. The access can be specified by using one of the following flags: BindingFlags.Instance, BindingFlags.Public, BindingFlags.NonPublic.</param>
		/// <param name="match">An array containing the fields that can be selected. This array should consist of methods that all have the same name; however, they should differ in the number and type of parameters</param>
		/// <param name="value">When BindToField returns, this must contain a field object that is an exact match for value. This is typically accomplished by using BindingFlags.ExactBinding.</param>
		/// <param name="culture">Null, for the invariant culture, or an instance CultureInfo used to govern the coercion.</param>
		/// <returns></returns>
		public override FieldInfo BindToField(BindingFlags bindingAttr, FieldInfo[] match, object value, CultureInfo culture)
		{
			// The first candidate whose field type ChangeType can produce from value (any, for a
			// null value) is returned,
			// so the order of match decides which field wins. A primitive mismatch gives null and
			// moves on. A failing non-primitive conversion throws out of this method instead.
			if (match == null) 
				throw new ArgumentNullException("match");

			for (int i=0;i<match.Length;i++)
			{
				if (value == null || ChangeType(value, match[i].FieldType, culture) != null)
					return match[i];
			}

			return null;
		}

		/// <summary>
		/// Selects a method to be invoked from a set of methods.
		/// </summary>
		/// <param name="bindingAttr">A combination of zero or more bit flags that affect the search for the method to be invoked. In particular, this parameter could include either the BindingFlags.InvokeMethod or BindingFlags.CreateInstance bit flags.</param>
		/// <param name="match">An array of MethodBase objects that represent the methods to be selected by this Binder. The set should consist of methods with the same name, but the signatures must differ. The BindToMethod method modifies the order of the items in match from the original default order and returns the modified array.</param>
		/// <param name="args">An array of objects representing the arguments to the method. The BindToMethod method may change the order of the values in this array in order to match a particular method; if this occurs, the method returns the changed array.</param>
		/// <param name="modifiers">An array of ParameterModifier objects that represent the attributes associated with the arguments of the method.</param>
		/// <param name="culture">A CultureInfo object that represents the software preferences of a particular culture.</param>
		/// <param name="names"> An array of Strings containing parameter names. </param>
		/// <param name="state"></param>
		/// <returns></returns>
		public override MethodBase BindToMethod(BindingFlags bindingAttr, MethodBase[] match, ref object[] args, ParameterModifier[] modifiers, CultureInfo culture, string[] names, out object state)
		{
			// The original arguments are copied before any rewriting. state carries this copy to
			// ReorderArgumentArray, which writes it back into args afterwards.
			BinderState bs = new BinderState();
			object[] b = new object[args.Length];
			args.CopyTo(b, 0);
			bs.args = b;
			state = bs; //needed for ReOrderArgumentArray 

			if (match == null) 
				throw new ArgumentNullException();

			int i, j;

			for (i=0;i<match.Length;i++)
			{
				int j2 = 0;
				ParameterInfo[] parameters = match[i].GetParameters();

				// Only candidates with exactly as many parameters as arguments are tested.
				if (args.Length == parameters.Length)
				{
					for (j=0;j<args.Length;j++)
					{
						// For parameter j, the original argument whose name equals that
						// parameter's name is moved into slot j. For Foo(int a, string b) with
						// names {"b","a"} and args {"x", 5}, slot 0 takes 5 and slot 1 takes "x".
						// The comparison is case-sensitive, and a slot whose parameter matches no
						// name keeps its current value.
						if (names != null)
						{
							// The names array must have one entry per argument. Any other length
							// throws ArgumentException before any conversion test.
							if (names.Length != args.Length)
								throw new ArgumentException("names and args must have the same number of elements.");
							for(int iName = 0; iName < names.Length; iName++)
							{
								if(String.Compare(parameters[j].Name, names[iName].ToString()) == 0)
								{
									args[j] = bs.args[iName];
								}
							}
						}
						// The argument is only tested for conversion and is not replaced by the
						// converted value; a null one needs none. The first argument that fails
						// abandons this candidate.
						if (args[j] != null && ChangeType(args[j], parameters[j].ParameterType, culture) == null)
							break;
						j2 ++;
					}

					// A candidate is returned only if every argument passed. Candidates are tried
					// in match order, and null is returned when none fits.
					if (j2 == args.Length)
						return match[i];
				}
			}

			return null;
		}

		/// <summary>
		/// Changes a value supporting type conversion from one type to as specified by the type's code.
		/// </summary>
		/// <param name="value">The object value to be converted.</param>
		/// <param name="myChangeType">A Type object representing the type to which the value will be converted.</param>
		/// <param name="culture">A CultureInfo object that supplies culture-specific formatting.</param>
		/// <returns></returns>
		public override object ChangeType(object value, Type myChangeType, CultureInfo culture)
		{
			// Conversion between two primitive types is allowed only along the table in
			// CanConvertFrom. An int converts to a long, but a long to an int returns null, which
			// BindToField and BindToMethod treat as no match. They pass no null value here,
			// since null needs no conversion.
			if (value.GetType().IsPrimitive && myChangeType.IsPrimitive)
			{
				if (CanConvertFrom(value.GetType(), myChangeType))
				{
					return Convert.ChangeType(value, myChangeType);
				}
				else
				{
					//in this case return a null object
					return null;
				}
			}
			else
			{
				// Other values, such as strings, DateTime, decimals or NullableTypes structs, go
				// through changeNonPrimitiveType. That method returns a converted value or throws,
				// but never signals no match with null.
				return changeNonPrimitiveType(value, myChangeType);
			}
		}

		/// <summary>
		/// Rearranges an array of arguments in such a way that they match the specified ParameterInfo array.
		/// </summary>
		/// <param name="args">An array of objects representing the arguments to the method.</param>
		/// <param name="state">An array of objects representing the arguments to the method.</param>
		/// <remarks>Typically, the index values are rearranged from left-to-right or right-to-left.</remarks>
		public override void ReorderArgumentArray(ref object[] args, object state)
		{
			// The saved originals are copied back over args, undoing any reordering BindToMethod
			// made, so the caller sees its arguments in the order it passed them.
			BinderState bs = (BinderState) state;
			bs.args.CopyTo(args, 0); 
		}

		/// <summary>
		/// Selects a method from the set of methods.  The set should contain methods with the same name; however, they should differ in number, order, or type of parameters.
		/// </summary>
		/// <param name="bindingAttr">A combination of zero or more bit flags that affect the search for match. There are two possible defaults that you can specify: When types is empty, DefaultBinding specifies a method that takes no parameters..</param>
		/// <param name="match">An array containing the methods that can be selected. This array should consist of methods with the same name; however, they should differ in the number and type of parameters.</param>
		/// <param name="types">An array containing the order and number of types with which to bind. This cannot be null.</param>
		/// <param name="modifiers">An array of ParameterModifier objects representing the attributes associated with types. ParameterModifier cannot be null if ChangeType also cannot be null</param>
		/// <returns></returns>
		public override MethodBase SelectMethod(BindingFlags bindingAttr, MethodBase[] match, Type[] types, ParameterModifier[] modifiers)
		{
			if (match == null) 
				throw new ArgumentNullException("match");

			int i, j;

			for (i=0;i<match.Length;i++)
			{
				int j2 = 0;
				ParameterInfo[] parameters = match[i].GetParameters();

				if (types.Length == parameters.Length)
				{
					for (j=0;j<types.Length;j++)
					{
						// Only declared types are checked here, with no values. For a candidate
						// with one parameter, a supplied Int32 is accepted by an Int64 or Double
						// parameter but rejected by an Int16 one.
						if (CanConvertFrom(types[j], parameters[j].ParameterType) == false)	
							break;
						j2 ++;
					}

					if (j2 == types.Length)
						return match[i];
				}
			}

			return null;
		}

		/// <summary>
		/// Selects a property from a set of properties.
		/// </summary>
		/// <param name="bindingAttr">A combination of zero or more bit flags that affect the search for the property to be selected.</param>
		/// <param name="match">An array containing the properties to be selected. This array should consist of properties with the same name; however, they should differ in the number and type of parameters.</param>
		/// <param name="returnType">The return type for the property.</param>
		/// <param name="indexes"> An array containing the number and type of indexers for the properties. If BindToProperty is called from a call to InvokeMember then this parameter will be null if the caller did not supply indexer values.</param>
		/// <param name="modifiers">An array of ParameterModifier objects representing the attributes associated with indexes. ParameterModifier cannot be null if ChangeType also cannot be null.</param>
		/// <returns></returns>
		public override PropertyInfo SelectProperty(BindingFlags bindingAttr, PropertyInfo[] match, Type returnType, Type[] indexes, ParameterModifier[] modifiers)
		{
			if (match == null) 
				throw new ArgumentNullException("match");

			int i;

			for (i=0;i<match.Length;i++)
			{
				int j = 0 , j2 = 0 ;
				// Index parameters are checked like method parameters. A non-indexed property has
				// none, so it matches only an empty indexes array.
				ParameterInfo[] parameters = match[i].GetIndexParameters();

				if (indexes.Length == parameters.Length)
				{
					for (j=0;j<indexes.Length;j++)
					{
						if (CanConvertFrom(indexes[j], parameters[j].ParameterType) == false)	
							break;
						j2 ++;
					}

					// The return type, when one is given, must convert to the property's type.
					if (j2 == indexes.Length && (returnType == null || CanConvertFrom(returnType, match[i].PropertyType)))
						return match[i];
				}
			}

			return null;

		}

		private bool CanConvertFrom(Type fromType, Type toType)
		{
			// TypeCode is coarse: every class and most structs report TypeCode.Object, so any two
			// such types pass the first check as convertible. The switch below only grants moves
			// between primitive numeric types and char.
			TypeCode fromTypeCode = Type.GetTypeCode(fromType);
			TypeCode toTypeCode = Type.GetTypeCode(toType);
			
			if (fromTypeCode == toTypeCode)
				return true;

			// The table mostly allows widening. For example, Int16 reaches Int32, Int64, Single
			// and Double, while Int32 to Int16 gives false. Char may also go to Byte, and Byte to
			// Char. Boolean and Double convert only to their own type code.
			if (fromType.IsPrimitive && toType.IsPrimitive)
			{
				switch (fromTypeCode)
				{
					case TypeCode.Char : 
						switch (toTypeCode)
						{
							case TypeCode.UInt16 : 
							case TypeCode.UInt32 : 
							case TypeCode.Int32 : 
							case TypeCode.UInt64 : 
							case TypeCode.Int64 : 
							case TypeCode.Single : 
							case TypeCode.Double : 
							case TypeCode.Byte :
								return true;
							default : 
								return false;
						}

					case TypeCode.Byte : 
						switch (toTypeCode)
						{
							case TypeCode.Char : 
							case TypeCode.UInt16 : 
							case TypeCode.Int16 : 
							case TypeCode.UInt32 : 
							case TypeCode.Int32 : 
							case TypeCode.UInt64 : 
							case TypeCode.Int64 : 
							case TypeCode.Single : 
							case TypeCode.Double :
								return true;
							default : 
								return false;
						}

					case TypeCode.SByte : 
						switch (toTypeCode)
						{
							case TypeCode.Int16 : 
							case TypeCode.Int32 : 
							case TypeCode.Int64 : 
							case TypeCode.Single : 
							case TypeCode.Double :
								return true;
							default : 
								return false;
						}

					case TypeCode.UInt16 : 
						switch (toTypeCode)
						{
							case TypeCode.UInt32 : 
							case TypeCode.Int32 : 
							case TypeCode.UInt64 : 
							case TypeCode.Int64 : 
							case TypeCode.Single : 
							case TypeCode.Double :
								return true;
							default : 
								return false;
						}

					case TypeCode.Int16 : 
						switch (toTypeCode)
						{
							case TypeCode.Int32 : 
							case TypeCode.Int64 : 
							case TypeCode.Single : 
							case TypeCode.Double :
								return true;
							default : 
								return false;
						}

					case TypeCode.UInt32 : 
						switch (toTypeCode)
						{
							case TypeCode.UInt64 : 
							case TypeCode.Int64 : 
							case TypeCode.Single : 
							case TypeCode.Double :
								return true;
							default : 
								return false;
						}

					case TypeCode.Int32 : 
						switch (toTypeCode)
						{
							case TypeCode.Int64 : 
							case TypeCode.Single : 
							case TypeCode.Double :
								return true;
							default : 
								return false;
						}

					case TypeCode.UInt64 : 
						switch (toTypeCode)
						{
							case TypeCode.Single : 
							case TypeCode.Double :
								return true;
							default : 
								return false;
						}

					case TypeCode.Int64 : 
						switch (toTypeCode)
						{
							case TypeCode.Single : 
							case TypeCode.Double :
								return true;
							default : 
								return false;
						}

					case TypeCode.Single : 
						switch (toTypeCode)
						{
							case TypeCode.Double : 
								return true;
							default : 
								return false;
						}

				}

			}
			
			// Non-primitive pairs with different type codes, such as String to Int32, are refused
			// here even though ChangeType itself could convert them.
			return false;
		}

		
		private object changeNonPrimitiveType(object objValue, Type targetType)
		{
			Type valueType = objValue.GetType();
			TypeCode valueTypeCode = Type.GetTypeCode(valueType);
			TypeCode targetTypeCode = Type.GetTypeCode(targetType);
			
			// Equal type codes return the value unchanged. Because most classes share
			// TypeCode.Object, an object of one class is returned as-is for a target of a
			// different class.
			if (valueTypeCode == targetTypeCode)
			{
				return objValue;
			}

			else if (valueTypeCode == TypeCode.String)
			{
				// String sources are parsed into the target type, which covers the NullableTypes
				// structs and the char-field classes.
				return getTypedValueFromString(targetType, objValue.ToString());
			}
			else if (targetTypeCode == TypeCode.String)
			{
				if (objValue == null)
				{
					return objValue;
				}
				else
				{
					// byte[] is decoded as ASCII, so bytes above 127 are replaced rather than
					// preserved. Other values use their ToString result.
					if (valueType == typeof(byte[]))
						return Encoding.ASCII.GetString((byte[])objValue);
					else
						return objValue.ToString();
				}
			}
			else
			{
				// The remaining cases use Convert.ChangeType, which throws InvalidCastException
				// when no IConvertible conversion exists.
				return Convert.ChangeType(objValue, targetType);
			}

		}

		private object getTypedValueFromString(Type targetType, string strValue)
		{

			// Any type whose namespace contains "NullableTypes" goes to getNullableTypeFromString.
			// The match is a substring test on the full namespace, so nested namespaces also
			// match, and a listed type is required there or it throws.
			if (targetType.Namespace.IndexOf("NullableTypes") >= 0)
			{
				return getNullableTypeFromString(targetType, strValue);
			}
			else if (targetType == typeof(YesNoCharField))
			{
				// YesNoCharField and TrueFalseCharField are built by passing the raw string to
				// their constructors, which apply their own parsing rules.
				return new YesNoCharField(strValue);
			}
			else if (targetType == typeof(TrueFalseCharField))
			{
				return new TrueFalseCharField(strValue);
			}
			else if (targetType == typeof(DateTime))
			{
				// This uses the same current-culture parse as IsDate, so a string IsDate accepts
				// is also accepted here under the same culture.
				return DateTime.Parse(strValue);
			}
			else
			{
				// For example, "42" to Int32 gives 42, while a non-numeric string throws
				// FormatException.
				return Convert.ChangeType(strValue, targetType);
			}

		}

		private object getNullableTypeFromString(Type targetType, string strValue)
		{
			// Blank input, judged after trimming, yields a new instance from Activator with no
			// arguments instead of a parse. A null strValue throws at Trim.
			if ( StringUtils.StringIsNullOrEmpty(strValue.Trim()) )
			{
				return Activator.CreateInstance(targetType);
			}
			
			if (targetType == typeof(NullableTypes.NullableDateTime))
			{
				// Non-blank values go untrimmed to the conversion call for each type. Bad text
				// surfaces as FormatException, and out-of-range numbers as OverflowException.
				DateTime dt = System.DateTime.Parse(strValue);
				return new NullableTypes.NullableDateTime(dt);
			}

			else if (targetType == typeof(NullableTypes.NullableDecimal))
			{
				return new NullableTypes.NullableDecimal(System.Convert.ToDecimal(strValue));
			}

			else if (targetType == typeof(NullableTypes.NullableDouble))
			{
				return new NullableTypes.NullableDouble(System.Convert.ToDouble(strValue));
			}

			else if (targetType == typeof(NullableTypes.NullableBoolean))
			{
				// Convert.ToBoolean accepts only "True" or "False" in any letter case, so "Y" or
				// "1" throws FormatException.
				return new NullableTypes.NullableBoolean(System.Convert.ToBoolean(strValue));
			}

			else if (targetType == typeof(NullableTypes.NullableInt16))
			{
				return new NullableTypes.NullableInt16(System.Convert.ToInt16(strValue));
			}

			else if (targetType == typeof(NullableTypes.NullableInt32))
			{
				return new NullableTypes.NullableInt32(System.Convert.ToInt32(strValue));
			}

			else if (targetType == typeof(NullableTypes.NullableInt64))
			{
				return new NullableTypes.NullableInt64(System.Convert.ToInt64(strValue));
			}

			else if (targetType == typeof(NullableTypes.NullableSingle))
			{
				return new NullableTypes.NullableSingle(Convert.ToSingle(strValue));
			}

			else if (targetType == typeof(NullableTypes.NullableString))
			{
				// Once the text is known to be non-blank, NullableString keeps it exactly as
				// given, surrounding whitespace included.
				return new NullableTypes.NullableString(strValue);
			}
			
			// Any NullableTypes type without a branch above ends here.
			// NullableTypeCode.NullableByte, for example, has no branch.
			throw new NotSupportedException("Cannot convert string to " + targetType.FullName);
		}
	}

	/// <summary>
	/// Summary description for TypeLoader.
	/// </summary>
	public class TypeLoader
	{
		private TypeLoader()

		{
		}
		/// <summary>
		/// Returns a type from an assembly-qualified name
		/// </summary>
		/// <param name="strAssemblyQualifiedName"></param>
		/// <returns></returns>
		public static Type GetType(string strAssemblyQualifiedName)
		{
			try
			{
				// Passing true makes Type.GetType throw instead of returning null. The caller
				// therefore gets either a Type or a UniformException carrying the name and the
				// original failure.
				return Type.GetType(strAssemblyQualifiedName, true/*throw on error*/);
			}
			catch (Exception e)
			{
				throw new UniformException("Unable to create Type with AQN \"" + 
					strAssemblyQualifiedName + "\".", e);
			}
		}
	}


}


namespace GALRENO.UniformAppServices
{
	/// <summary>
	/// Module codes for Uniform Web Forms.  Codes are from geograph.U_MODULE
	/// </summary>
	public struct WebFormsModuleCodes
	{
		/// <summary>
		/// Development Control Module
		/// </summary>
		public static readonly string DevelopmentControl = "DC";
		/// <summary>
		/// Building Control Module
		/// </summary>
		public static readonly string BuildingControl = "BC";
		/// <summary>
		/// Service Delivery Module
		/// </summary>
		public static readonly string ServiceRequest = "SR";
		/// <summary>
		/// Central
		/// </summary>
		public static readonly string Central = "CN";
	}

	/// <summary>
	/// Development Control WebForm RecordType values, valid for use with the 
	/// UniformWebForms and UniformWebFormsOnline assemblies.
	/// </summary>
	public struct DevelopmentControlWebFormRecordTypes
	{
		/// <summary>
		/// DevelopmentControlApplication
		/// </summary>
		public static readonly string DevelopmentControlApplication = "DC";
	}

	/// <summary>
	/// Central WebForm RecordType values, valid for use with the 
	/// UniformWebForms and UniformWebFormsOnline assemblies.
	/// </summary>
	public struct CentralWebFormRecordTypes
	{
		/// <summary>
		/// Ward Councillor Defails
		/// </summary>
		public static readonly string WardCouncillorDetails = "WC";
	}

	/// <summary>
	/// Service Request WebForm RecordType values, valid for use with the 
	/// UniformWebForms and UniformWebFormsOnline assemblies.
	/// </summary>
	public struct ServiceRequestWebFormRecordTypes
	{
		/// <summary>
		/// General 
		/// </summary>
		public static readonly string General = "GE";
		/// <summary>
		/// Indoor Visit EnviromentalHealth
		/// </summary>
		public static readonly string IVVisits = "IV";
		/// <summary>
		/// Contract 
		/// </summary>
		public static readonly string Contract = "CO";
		/// <summary>
		/// Food
		/// </summary>
		public static readonly string Food = "FO";
		/// <summary>
		/// Pest Control
		/// </summary>
		public static readonly string Pest = "PC";
		/// <summary>
		/// Pest Control Locations
		/// </summary>
		public static readonly string PestLocations = "PL";
		/// <summary>
		/// Pest Control Visits
		/// </summary>
		public static readonly string PestVisits = "PV";

	}

	/// <summary>
	/// Building Control WebForm RecordType values, valid for use with the 
	/// UniformWebForms and UniformWebFormsOnline assemblies.
	/// </summary>
	public struct BuildingControlWebFormRecordTypes
	{
		/// <summary>
		/// BuildingControlApplication
		/// </summary>
		public static readonly string BuildingControlApplication = "BC";
		/// <summary>
		/// Plots
		/// </summary>
		public static readonly string Plots = "BP";
		/// <summary>
		/// Resubmissions
		/// </summary>
		public static readonly string Resubmissions = "BR";
	}


}
namespace GALRENO.UniformAppServices
{
	/// <summary>
	/// Interface to be used by classes that whish to provide access to external 
	/// web addresses.
	/// </summary>
	public interface IHasExternalWebAddress
	{
		/// <summary>
		/// The external web address
		/// </summary>
		string ExternalWebAddress
		{
			get;
			set;
		}
	}

	/// <summary>
	/// An enumeration for Request types (Request.Form or Request.QueryString)
	/// </summary>
	public enum RequestType 
	{
		/// <summary>
		/// A Request.Form value, from an HttpRequest
		/// </summary>
		Form,
		/// <summary>
		/// A Request.QueryString value, from an HttpRequest
		/// </summary>
		QueryString
	}

	/// <summary>
	/// Yes, No, No Value Enumerated Value Class
	/// </summary>
	/// <remarks>
	/// http://www.martinfowler.com/isa/typeSafeEnum.html
	/// </remarks>
	public enum YesNoFieldValue 
	{
		/// <summary>
		/// No Value
		/// </summary>
		Null,
		/// <summary>
		/// Yes
		/// </summary>
		Yes, 
		/// <summary>
		/// No
		/// </summary>
		No
	}
	/// <summary>
	/// True, False, No Value Enumerated Value Class
	/// </summary>
	/// <remarks>
	/// http://www.martinfowler.com/isa/typeSafeEnum.html
	/// </remarks>
	public enum TrueFalseFieldValue 
	{
		/// <summary>
		/// No Value
		/// </summary>
		Null,
		/// <summary>
		/// True
		/// </summary>
		True, 
		/// <summary>
		/// False
		/// </summary>
		False
	}

}
namespace GALRENO.UniformAppServices.XmlRepository
{
	/// <summary>
	/// IncludeInSchema=false keeps this enumeration out of XML schemas that XmlSerializer exports.
	/// </summary>
	[XmlTypeAttribute(IncludeInSchema=false)]
	public enum RepositoryChoiceType 
	{
		/// <summary>
		/// Use Default Directory Repository
		/// </summary>
		DefaultDirectoryRepository,
		/// <summary>
		/// Use Embedded Resource Repository
		/// </summary>
		EmbeddedResourcesRepository,
		/// <summary>
		/// Use Specified Directory Repository
		/// </summary>
		SpecifiedDirectoryRepository,
	}
}
namespace GALRENO.UniformAppServices.Email
{

	/// <summary>
	/// Enumeration for body format for sending email
	/// </summary>
	public enum SerializableMailBodyFormat
	{
		/// <summary>
		/// Send email in Text format
		/// </summary>
		Text,
		/// <summary>
		/// Send email in HTML format
		/// </summary>
		Html
	}

	/// <summary>
	/// Enumeration for body (file attachement) encoding method for sending email.
	/// </summary>
	public enum SerializableMailEncodingEnum
	{
		/// <summary>
		/// Send email using Base64 encoding
		/// </summary>
		Base64,
		/// <summary>
		/// Send email using UUEncode encoding
		/// </summary>
		UUEncode
	}

	/// <summary>
	/// Enumeration for email priority levels.  
	/// </summary>
	public enum SerializableMailPriority
	{
		/// <summary>
		/// Send email with Low Priority
		/// </summary>
		Low,
		/// <summary>
		/// Send email with Normal Priority
		/// </summary>
		Normal,
		/// <summary>
		/// Send email with High Priority
		/// </summary>
		High
	}
}
namespace NullableTypes
{
	/// <summary>
	/// Provides an interface for specifying whether a type can be null.
	/// </summary>
	public interface INullable  
	{
		/// <summary>
		/// Gets a value indicating whether the type is null
		/// </summary>
		bool IsNull 
		{
			get;
		}
	}

	/// <summary>
	/// Simple byte type code enumeration for the Nullable types
	/// </summary>
	[Serializable()]
		public enum NullableTypeCode
	{
		/// <summary>Boolean</summary>
		NullableBoolean = 3,
		/// <summary>Byte</summary>
		NullableByte = 6,
		/// <summary>Int16</summary>
		NullableInt16 = 7,
		/// <summary>Int32</summary>
		NullableInt32 = 9,
		/// <summary>Int64</summary>
		NullableInt64 = 11,
		/// <summary>Single</summary>
		NullableSingle = 13,
		/// <summary>Double</summary>
		NullableDouble = 14,
		/// <summary>Decimal</summary>
		NullableDecimal = 15,
		/// <summary>DateTime</summary>
		NullableDateTime = 16,
		/// <summary>String</summary>
		NullableString = 18,
	}
}
