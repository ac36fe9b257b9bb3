using System;
using System.Collections;
using System.IO;
using System.Reflection;
using System.Xml.Serialization;
using GALRENO.UniformAppServices;

namespace GALRENO.Persistence.ORMetadata
{
	/// <summary>
	/// The mapping of classes to tables and of their fields to columns. Each assembly that holds
	/// mapped classes embeds it as a resource whose name ends in "ORMetadata.xml":
	/// &lt;ORMetadata&gt;&lt;Class Name="Ns.Type" Table="TABLE"&gt;&lt;Field Name="Field" Column="COLUMN"/&gt;...
	/// </summary>
	[XmlRoot("ORMetadata")]
	public class ORMetadataDocument
	{
		[XmlElement("Class")]
		public ClassMap[] Classes = new ClassMap[0];
	}

	public class ClassMap
	{
		[XmlAttribute] public string Name;
		[XmlAttribute] public string Table;
		[XmlElement("Field")] public FieldMap[] Fields = new FieldMap[0];

		/// <summary>
		/// The field mapped to a column (the case of the column name doesn't count), or null.
		/// </summary>
		public FieldMap GetFieldByColumn(string strColumn)
		{
			foreach (FieldMap field in Fields)
			{
				if (String.Compare(field.Column, strColumn, true) == 0)
					return field;
			}
			return null;
		}
	}

	public class FieldMap
	{
		[XmlAttribute] public string Name;
		[XmlAttribute] public string Column;
	}

	public class ClassMapRepository
	{
		private static readonly Hashtable m_maps = new Hashtable();
		private static readonly Hashtable m_loadedAssemblies = new Hashtable();

		private ClassMapRepository() { }

		public static ClassMap GetClassMap(Type classType)
		{
			lock (m_maps)
			{
				if (!m_loadedAssemblies.ContainsKey(classType.Assembly))
				{
					loadAssembly(classType.Assembly);
					m_loadedAssemblies[classType.Assembly] = true;
				}
				ClassMap map = (ClassMap)m_maps[classType.FullName];
				if (map == null)
					throw new UniformException("There is no OR metadata for the class \"" + classType.FullName + "\".");
				return map;
			}
		}

		private static void loadAssembly(Assembly asm)
		{
			foreach (string strName in asm.GetManifestResourceNames())
			{
				if (!strName.EndsWith("ORMetadata.xml"))
					continue;
				using (Stream stream = asm.GetManifestResourceStream(strName))
				{
					ORMetadataDocument doc = (ORMetadataDocument)new XmlSerializer(typeof(ORMetadataDocument)).Deserialize(stream);
					foreach (ClassMap map in doc.Classes)
						m_maps[map.Name] = map;
				}
			}
		}
	}
}
