/*
 * Loads repository documents from a directory named in configuration. The path is validated the
 * first time DirectoryPath is read, which requires the configured value to be present, non-empty
 * and an existing directory. Documents are then read from that directory by file name and
 * deserialized by XmlSerializationHelper, with one debug log entry per load.
 */
using System;
using System.Xml;
using System.Xml.Serialization;
using System.IO;

namespace GALRENO.UniformAppServices.XmlRepository
{
	/// <summary>
	/// SpecifiedDirectoryRepository
	/// </summary>
	public class SpecifiedDirectoryRepository : XmlRepository
	{
		/// <summary>
		/// Follows the XmlSerializer Specified convention: the serializer sets this to true when
		/// DirectoryPath is read from XML, so a missing element leaves it false and validation
		/// fails.
		/// </summary>
		[System.Xml.Serialization.XmlIgnoreAttribute()]
		public bool DirectoryPathSpecified;

		public string DirectoryPath
		{
			get 
			{
				if(!m_bRepositoryDirectoryPathValidated)
				{
					this.validateRepositoryDirectoryPath();
				}

                if(!m_bRepositoryDirectoryPathIsValid)
                {
                    throw new UniformException("XML Repository storage directory settings are invalid.");
                }

				return m_strRepositoryDirectoryPath;
			}
			set 
			{
				// The setter only stores the value; once validation has passed it is not repeated,
				// so a later assignment is used unchecked.
				m_strRepositoryDirectoryPath = value;
			}
		}
	
		private string m_strRepositoryDirectoryPath;

		private bool m_bRepositoryDirectoryPathValidated = false;
		private bool m_bRepositoryDirectoryPathIsValid = false;

		private void validateRepositoryDirectoryPath()
		{
			// Every failure throws before the validated flag is set, so the next access runs the
			// checks again.
			if(this.DirectoryPathSpecified)
            {
                if(StringUtils.StringIsNullOrEmpty(m_strRepositoryDirectoryPath))
                {
                    m_bRepositoryDirectoryPathIsValid = false;

                    throw new UniformException("An empty string value was used in the application configuration file to specify the XML Repository storage directory.  Initialize the application correctly.");                        
                }

                if(!Directory.Exists(m_strRepositoryDirectoryPath))
                {
                    m_bRepositoryDirectoryPathIsValid = false;
                    throw new UniformException("The XML Repository storage directory specified in the application configuration file does not exist.");
                }
            
                m_bRepositoryDirectoryPathIsValid = true;
                m_bRepositoryDirectoryPathValidated = true;
            }
            else
            {
                throw new UniformException("No value was used in the application configuration file to specify the XML Repository storage directory.  Initialize the application correctly.");                        
            }
		}
		//
		//OVERRIDE XmlRepository abstract method
		//
		public override object DeserializeObjectFromRepository(string strXmlDocumentName, System.Type objectType)
		{
			string strXmlDocumentFilePath = this.makeXmlDocumentFilePath(strXmlDocumentName);
            object retObj = XmlSerializationHelper.DeserializeObjectFromXmlFile(strXmlDocumentFilePath, objectType);
			LogService.ProcessScopedLog.Debug("Object of type \"" + objectType.ToString() + 
				"\" deserialized from SpecifiedDirectoryRepository at \"" + 
				strXmlDocumentFilePath + "\".");
			return retObj;
		}

		//PRIVATE 
		private string makeXmlDocumentFilePath(string strXmlDocumentName)
		{
			// With DirectoryPath C:\Repo and the name Items.xml, the file read is
			// C:\Repo\Items.xml; reading DirectoryPath here triggers validation.
			return this.DirectoryPath + "\\" + strXmlDocumentName;
		}
	}
}
