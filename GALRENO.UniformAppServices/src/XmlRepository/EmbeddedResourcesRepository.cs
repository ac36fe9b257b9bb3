using System;
using System.Reflection;
using System.IO;

namespace GALRENO.UniformAppServices.XmlRepository
{
	/// <summary>
	/// EmbeddedResourcesRepository : Deals with XML Repositories that are contained 
	/// in embedded resources in an Assembly
	/// </summary>
	public class EmbeddedResourcesRepository : XmlRepository
	{
		public string ResourceAssemblyName; 
		public string ResourceAssemblyFilePath;
		public string ResourceFileNamespace;

		private Assembly m_resourceAsm;

		//
		//OVERRIDE XmlRepository abstract method
		//
		public override object DeserializeObjectFromRepository(string strXmlDocumentName, Type objectType)
		{
			string strFullResourceName = strXmlDocumentName;
			
			// Manifest resource names are namespace-qualified and case-sensitive: namespace "A.B"
			// with document "c.xml" gives "A.B.c.xml".
			if(this.ResourceFileNamespace != null)
			{
				strFullResourceName = this.ResourceFileNamespace + "." + strFullResourceName;
			}

			//if we don't have an Assembly instance yet, we need to get one
			if(this.m_resourceAsm == null)
			{
				//if both file path and assembly name are undefined,
				//we get assumes that the Assembly has already been loaded and
				//we attempt to get a handle to it
				if((this.ResourceAssemblyFilePath == null) && (this.ResourceAssemblyName == null))
				{
					// GetEntryAssembly can return null when there is no managed entry point, as
					// under ASP.NET.
					m_resourceAsm = Assembly.GetEntryAssembly();

					if(m_resourceAsm == null)
					{
						throw new UniformException("No resource assembly is set and there is no entry assembly to search.");
					}
				}
					//if the Assembly FilePath is set, we try to load it from the path
				else if(this.ResourceAssemblyFilePath != null)
				{
					m_resourceAsm = Assembly.LoadFrom(this.ResourceAssemblyFilePath);

					if(m_resourceAsm == null)
					{
						throw new UniformException("Could not load the specified resource assembly from \"" + this.ResourceAssemblyFilePath + "\".");
					}
				}
					//if the Assembly Name is set, we try to load it using a partial name
				else if(this.ResourceAssemblyName != null)
				{
					m_resourceAsm = Assembly.LoadWithPartialName(this.ResourceAssemblyName);

					if(m_resourceAsm == null)
					{
						throw new UniformException("Could not load the specified resource assembly \"" + this.ResourceAssemblyName + "\".");
					}
				}
			}

			Stream xmlStream = null;
			object retObj = null;

			try
			{
				xmlStream = m_resourceAsm.GetManifestResourceStream(strFullResourceName);

				if(xmlStream == null)
				{
					throw new UniformException("The assembly \"" + m_resourceAsm.FullName + "\" does not contain an embedded resource with the identifier \"" + strFullResourceName + "\".");
				}

				retObj = XmlSerializationHelper.DeserializeObjectFromStream(xmlStream, objectType);
			}
				
			finally
			{
				if(xmlStream != null)
				{
					xmlStream.Close();
				}
			}
							
			LogService.ProcessScopedLog.Debug("Object of type \"" + objectType.ToString() + 
											  "\" deserialized from EmbeddedResourcesRepository in assembly \"" + 
											  m_resourceAsm.FullName + "\".");
			return retObj;
		}
	}
}
