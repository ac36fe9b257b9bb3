/*
 * Defines the abstract repository contract, which turns a document name and a type into a
 * deserialized object, and a repository that reads from a fixed folder under the web application
 * or the working directory. DefaultDirectoryRepository resolves and checks its folder the first
 * time DirectoryPath is used, caches it only after the folder is found, then builds each document
 * path from it.
 */
using System.IO;
using System.Web;

namespace GALRENO.UniformAppServices.XmlRepository
{
	//
	// XmlRepository Base Class
	//
	public abstract class XmlRepository
	{
		/// <summary>
		/// Implementations find the XML named by strXmlDocumentName and deserialize it into
		/// objectType.
		/// </summary>
		public abstract object DeserializeObjectFromRepository(string strXmlDocumentName, System.Type objectType);
	}

	// DefaultDirectoryRepository Class
	// -----------------------------------
	public class DefaultDirectoryRepository : XmlRepository
	{	
		private const string DEFAULT_XMLREPOSITORY_FOLDERNAME = "XmlRepository";
		private string m_strRepositoryDirectoryPath;
		private string m_strRepositoryDirectoryName;

		public string DirectoryName
		{
			get 
			{
				// An unset name falls back to XmlRepository, so the default folder needs no
				// configuration.
				if(m_strRepositoryDirectoryName == null)
				{
					return DEFAULT_XMLREPOSITORY_FOLDERNAME;
				}
				else
				{
					return m_strRepositoryDirectoryName;
				}
			}
			set 
			{
				m_strRepositoryDirectoryName = value;
			}
		}

		[System.Xml.Serialization.XmlIgnoreAttribute()]
		public bool DirectoryNameSpecified;

		[System.Xml.Serialization.XmlIgnoreAttribute()]
		public string DirectoryPath
		{
			get 
			{
				if(!m_bRepositoryDirectoryPathValidated)
				{
					this.validateRepositoryDirectoryPath();
				}

                if(! m_bRepositoryDirectoryPathIsValid)
                {
                    throw new UniformException("XML Repository storage directory settings are invalid.");
                }
				return m_strRepositoryDirectoryPath;
			}
		}

		private bool m_bRepositoryDirectoryPathValidated = false;
		private bool m_bRepositoryDirectoryPathIsValid = false;

		private void validateRepositoryDirectoryPath()
		{
			string strDirectoryPath = null;

			if(HttpContext.Current != null)
			{
				// Under ASP.NET the relative name is mapped through the current request; otherwise
				// it is joined to the working directory, so C:\app plus the default name gives
				// C:\app\XmlRepository.
				strDirectoryPath = HttpContext.Current.Server.MapPath(this.DirectoryName);
			}
			else
			{
				strDirectoryPath = System.Environment.CurrentDirectory + "\\" + this.DirectoryName; 
			}

			if(!Directory.Exists(strDirectoryPath))
			{
				m_bRepositoryDirectoryPathIsValid = false;
                throw new UniformException("The default XML Repository storage directory for this application \"" + strDirectoryPath + "\" does not exist.");
			}
            
            // Path and flags are stored only after the existence check passes, and a later change
            // to DirectoryName or the working directory does not move the cached folder.
            m_bRepositoryDirectoryPathIsValid = true;
			m_bRepositoryDirectoryPathValidated = true;
			m_strRepositoryDirectoryPath = strDirectoryPath;
		}
		//
		//OVERRIDE XmlRepository abstract method
		//
		public override object DeserializeObjectFromRepository(string strXmlDocumentName, System.Type objectType)
		{
			string strXmlDocumentFilePath = this.makeXmlDocumentFilePath(strXmlDocumentName);

			object retObj = XmlSerializationHelper.DeserializeObjectFromXmlFile(strXmlDocumentFilePath, objectType);

			LogService.ProcessScopedLog.Debug("Object of type \"" + objectType.ToString() + 
				"\" deserialized from DefaultDirectoryRepository at \"" + 
				strXmlDocumentFilePath + "\".");
			return retObj;
		}

		//PRIVATE 
		private string makeXmlDocumentFilePath(string strXmlDocumentName)
		{
			return this.DirectoryPath + "\\" + strXmlDocumentName;
		}
  }
}
