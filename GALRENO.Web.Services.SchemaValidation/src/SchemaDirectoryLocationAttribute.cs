/*
 * Marks a service class with a directory whose schema files are loaded into the validation schema
 * set; a class can carry several of these.
 */
using System;

namespace GALRENO.Web.Services.SchemaValidation
{
    [AttributeUsage(AttributeTargets.Class,AllowMultiple=true)]
    public class SchemaDirectoryLocationAttribute : Attribute
    {
        private string m_strRelativeDirectory;
        
        public SchemaDirectoryLocationAttribute(string strRelativeDirectory)
        {
            m_strRelativeDirectory = strRelativeDirectory;
        }

        public string RelativeDirectory
        {
            get { return(m_strRelativeDirectory); }
        }
    }
}
