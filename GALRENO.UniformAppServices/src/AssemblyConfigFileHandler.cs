/*
 * Reads settings for an assembly from an XML file named after its code base plus ".config".
 * GetConfig turns the first assemblySettings element into a dictionary, which an instance keeps
 * for string lookups. The other static methods deserialize matching elements with XmlSerializer,
 * either directly or through XmlSerializerSectionHandler. Every static call loads and parses the
 * file again.
 */
using System;
using System.Collections;
using System.Configuration;
using System.Xml;
using System.Xml.Serialization;
using System.Xml.XPath;
using System.Reflection;

namespace GALRENO.UniformAppServices
{
	/// <summary>
	/// AssemblyConfigFileHandler Class
	/// 
	/// This class can be used to access the config file
	/// for any assembly that uses an XML configuration file
	/// </summary>
	public class AssemblyConfigFileHandler
	{
		/// <summary>
		/// The settings of this handler's assembly.
		/// </summary>
		private IDictionary m_settingsDictionary;

		/// <summary>
		/// GetCallingAssembly is evaluated here, so the file read is the one for the assembly whose
		/// code called this constructor.
		/// </summary>
		public AssemblyConfigFileHandler() : this(Assembly.GetCallingAssembly()) {}

		public AssemblyConfigFileHandler(Assembly asm)
		{
			m_settingsDictionary = GetConfig(asm);
		}

		public string this[string key]
		{
			get
			{
				string strRet = null;

				if(m_settingsDictionary != null)
				{
					strRet = m_settingsDictionary[key] as string;
				}

				// A missing key, a non-string value or a dictionary that failed to load all give
				// an empty string, never null.
				return (strRet == null) ? "" : strRet;
			}
		}

		public static IDictionary GetConfig()
		{
			return AssemblyConfigFileHandler.GetConfig(Assembly.GetCallingAssembly());
		}

		public static IDictionary GetConfig(Assembly asm)
		{
			IDictionary retDict = null;

			try
			{
				string strAsFilePath = AssemblyConfigFileHandler.MakeConfigFilePathFromAssembly(asm);
				XmlDocument cfgDoc = new XmlDocument();
				using(XmlTextReader cfgReader = new XmlTextReader(strAsFilePath))
				{
					cfgReader.XmlResolver = null;
					cfgDoc.Load(cfgReader);
				}
				//Retreive node collection
				XmlNodeList nodeCol = cfgDoc.GetElementsByTagName("assemblySettings");

				foreach(XmlNode cfgNode  in nodeCol)
				{
					if(cfgNode.LocalName == "assemblySettings")
					{
						DictionarySectionHandler dsh = new DictionarySectionHandler();
						// DictionarySectionHandler builds the dictionary from the element's add,
						// remove and clear children; the break keeps only the first
						// assemblySettings element.
						retDict = (IDictionary)dsh.Create(null, null, cfgNode);
						break;
					}
				}
			} 
			catch 
			{
				// Any failure, such as a missing file or malformed XML, returns null rather than
				// throwing, and the indexer treats that as having no settings.
				return null;
			}

			return retDict;
		}

		public static ArrayList GetDeserializedConfig(string strSectionName, string strTypeName)
		{
			return AssemblyConfigFileHandler.GetDeserializedConfig(Assembly.GetCallingAssembly(), strSectionName, strTypeName);
		}

		public static ArrayList GetDeserializedConfig(Assembly asm, string strSectionName, string strTypeName)
		{
			string strAsFilePath = AssemblyConfigFileHandler.MakeConfigFilePathFromAssembly(asm);

			return GetDeserializedConfig(strAsFilePath, strSectionName, strTypeName);
		}

		public static ArrayList GetDeserializedConfig(string strConfigFilePath, string strSectionName, string strTypeName)
		{
			ArrayList retArray = new ArrayList();
			Type t = Type.GetType(strTypeName);
			XmlSerializer ser = new XmlSerializer(t);
			XmlDocument cfgDoc = new XmlDocument();
			using(XmlTextReader cfgReader = new XmlTextReader(strConfigFilePath))
			{
				cfgReader.XmlResolver = null;
				cfgDoc.Load(cfgReader);
			}
			//Retreive node collection
			XmlNodeList nodeCol = cfgDoc.SelectNodes("//" + strSectionName);

			// The XPath matches the element at any depth, so two Printer elements give a two-item
			// list in document order; errors here propagate.
			foreach(XmlNode cfgNode  in nodeCol)
			{
				if(cfgNode.LocalName == strSectionName)
				{
					retArray.Add(ser.Deserialize(new XmlNodeReader(cfgNode)));
				}
			}

			return retArray;
		}

		public static object GetDeserializedConfigObject(string strSectionName)
		{
			return GetDeserializedConfigObject(Assembly.GetCallingAssembly(), strSectionName);
		}

		public static object GetDeserializedConfigObject(Assembly asm, string strSectionName)
		{
			string strAsFilePath = AssemblyConfigFileHandler.MakeConfigFilePathFromAssembly(asm);

			return GetDeserializedConfigObject(strAsFilePath, strSectionName);
		}

		public static object GetDeserializedConfigObject(string strCfgFile, string strSectionName)
		{
			XmlSerializerSectionHandler sh = new XmlSerializerSectionHandler();
			object parent = new object();
			object context = new object();

			XmlDocument section = new XmlDocument();
			using(XmlTextReader cfgReader = new XmlTextReader(strCfgFile))
			{
				cfgReader.XmlResolver = null;
				section.Load(cfgReader);
			}
			
			// Only a direct child of a configuration element is taken; if none matches, null
			// reaches the handler, which fails when creating a navigator.
			return sh.Create(parent, context, section.SelectSingleNode("//configuration/" + strSectionName));
		}
		
		public static string MakeConfigFilePathFromAssembly(Assembly asm)
		{				
			// CodeBase gives the location in URL form, so a code base ending in My.dll yields a
			// path ending in My.dll.config.
			return AssemblyConfigFileHandler.MakeConfigFilePathFromAssemblyFilePath(asm.CodeBase);
		}

		public static string MakeConfigFilePathFromAssemblyFilePath(string strFilePath)
		{
			return strFilePath + ".config";
		}

		private static bool m_DocLoaded = false;
	}
}
