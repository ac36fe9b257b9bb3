/*
 * Marks a service class with a single schema file to add to the validation schema set; a class can
 * carry several of these.
 */
using System;

namespace GALRENO.Web.Services.SchemaValidation
{
    [AttributeUsage(AttributeTargets.Class,AllowMultiple=true)]
    public class SchemaFileLocationAttribute : Attribute
    {
        private string m_strRelativeFileLocation;
        
        public SchemaFileLocationAttribute(string strRelativeFileLocation)
        {
            m_strRelativeFileLocation = strRelativeFileLocation;
        }

        public string RelativeFileLocation
        {
            get { return(m_strRelativeFileLocation); }
        }
    }
}
