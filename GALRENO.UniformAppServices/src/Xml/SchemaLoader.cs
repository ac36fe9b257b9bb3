using System;
using System.IO;
using System.Reflection;
using System.Resources;
using System.Xml;
using System.Xml.Schema;

namespace GALRENO.UniformAppServices.Xml
{
	/// <summary>
	/// Loads schemas into an XmlSchemaCollection from files, resources or directories.
	/// </summary>
	public class SchemaLoader
	{
		private SchemaLoader() {}

		/// <summary>
		/// Loads a directory of schemas into the schemaColl parameter.
		/// </summary>
		public static bool LoadSchemasFromDirectory(XmlSchemaCollection schemaColl, string strDirectoryPath)
		{
			//Ensure that our directory exists
			if (!Directory.Exists(strDirectoryPath))
			{
				return false;
			}

			string[] xsds = Directory.GetFiles(strDirectoryPath, "*.xsd");

			foreach (string strSchemaFilePath in xsds)
			{
				LoadSchemaFromFile(schemaColl, strSchemaFilePath);
			}

			return true;
		}

		/// <summary>
		/// Loads a single schema from the strFilePath parameter.
		/// </summary>
		public static bool LoadSchemaFromFile(XmlSchemaCollection schemaColl, string strFilePath)
		{
			//Ensure that our file exists
			if (!File.Exists(strFilePath))
			{
				return false;
			}

			XmlTextReader xtr = null;
			
			try
			{
				xtr = new XmlTextReader(strFilePath);
				XmlSchema xsd = XmlSchema.Read(xtr, null);
				safeAddSchemaToCollection(xsd, schemaColl);
				LogService.ProcessScopedLog.Debug("Schema added from file \"" + strFilePath + "\".");
			}
			catch (Exception ex)
			{
				LogService.ProcessScopedLog.Error("Error loading schema file " + strFilePath, ex);
				return false;
			}
			finally
			{
				xtr.Close();
			}

			return true;
		}
        
		/// <summary>
		/// Loads a file from Resources.  To ensure that it is visible to us in Visual Studio.NET 
		/// it must be included in your project and its build action should have been set to Embedded Resource.
		/// </summary>
		public static void LoadSchemaFromResourceFile(XmlSchemaCollection schemaColl, string strRoot, string strAssemblyName, string strResourceName) 
		{
			Assembly _assembly = Assembly.Load(strAssemblyName);
			ResourceManager rm   = new ResourceManager(strRoot, _assembly);
		
			StringReader sr = new StringReader(rm.GetString(strResourceName));

			XmlTextReader xtr = null;

			try
			{
				xtr = new XmlTextReader(sr);
				XmlSchema xsd = XmlSchema.Read(xtr, null);
				safeAddSchemaToCollection(xsd, schemaColl);
			}
			finally
			{
				xtr.Close();
			}

			LogService.ProcessScopedLog.Debug("Schema added from resource \"" + strResourceName + "\".");
		}


		/// <summary>
		/// Loads an embedded resource file into the schemaColl parameter.   To ensure that it is visible to us in Visual Studio.NET
		/// it must be included in your project and its build action should have been set to Embedded Resource.
		/// If no resource assembly name is given, the entry assembly is searched.
		/// </summary>
		public static void LoadSchemaFromEmbeddedResourceFile(XmlSchemaCollection schemaColl, string strResourceFileName, string strResourceAssemblyName, string strResourceFileNamespace)
		{
			string strResourceString = strResourceFileName;

			if (strResourceFileNamespace != null)
			{
				strResourceString = strResourceFileNamespace + "." + strResourceString;
			}

			Assembly ourAssembly;

			if (strResourceAssemblyName == null)
			{
				ourAssembly = Assembly.GetEntryAssembly();
			}
			else
			{
				ourAssembly = Assembly.LoadWithPartialName(strResourceAssemblyName);
				if (ourAssembly == null)
				{
					throw new UniformException("Could not load the specified resource assembly \"" + strResourceAssemblyName + "\".");
				}
			}

			XmlTextReader xtr = null;
			Stream embeddedResourceStream = null;

			try
			{
				embeddedResourceStream = ourAssembly.GetManifestResourceStream(strResourceString);

				if (embeddedResourceStream == null)
				{
					throw new UniformException(
						"The assembly \"" + ourAssembly.FullName + "\" does not contain an embedded resource with the identifier \"" + strResourceString + "\".");
				}

				xtr = new XmlTextReader(embeddedResourceStream);
				
				XmlSchema newSchema = XmlSchema.Read(xtr, null);
				safeAddSchemaToCollection(newSchema, schemaColl);

				LogService.ProcessScopedLog.Debug("Schema added from embedded resource file \"" + strResourceString + "\".");
			}
			finally
			{
				if (embeddedResourceStream != null) embeddedResourceStream.Close();
				if (xtr != null) xtr.Close();
			}
		}

		/// <summary>
		/// Loads an embedded resource file from the entry assembly into the schemaColl parameter.   To ensure that it is visible to us in Visual Studio.NET
		/// it must be included in your project and its build action should have been set to Embedded Resource.
		/// </summary>
		public static void LoadSchemaFromEmbeddedResourceFile(XmlSchemaCollection schemaColl, string strResourceFileName, string strResourceFileNamespace)
		{
			LoadSchemaFromEmbeddedResourceFile(schemaColl, strResourceFileName, null, strResourceFileNamespace);
		}


		/// <summary>
		/// Ensures that the schema being added has been compiled,
		/// compiling it first if it has not already been compiled.
		/// </summary>
		private static void safeAddSchemaToCollection(XmlSchema newSchema, XmlSchemaCollection schemaColl)
		{
			if (!newSchema.IsCompiled)
			{
				newSchema.Compile(null);
			}

			schemaColl.Add(newSchema);
		}
	}
}
