/*
 * Returns the temp folder named in the general settings configuration, throwing a UniformException
 * when the section is missing, names no folder, or names a folder that does not exist.
 */
using System.IO;

namespace GALRENO.UniformAppServices
{
	/// <summary>
	/// Summary description for GeneralSettings.
	/// </summary>
	public class GeneralSettings
	{
        public static string GetValidTempFolder()
        {
            GeneralSettingsConfiguration genSettings = GeneralSettingsConfigLoader.GetConfiguration();
            
            if(genSettings == null)
            {
                throw new UniformException("The General Settings Configuration section could not be found in the Application's configuration file. Please contact your UNI-form System Administrator should this problem persist!");
            }

            if(StringUtils.StringIsNullOrEmpty(genSettings.TempFilesDirectory))
            {
                throw new UniformException("No temporary file folder was specfied in the General Settings Configuration section in the Application's configuration file.");
            }

            // This check runs on every call, so a folder removed after startup is reported here
            // rather than when a file is written.
            if(! Directory.Exists(genSettings.TempFilesDirectory))
            {
                throw new UniformException("The temporary file folder specfied in the General Settings Configuration section does not exist on the server.");
            }

            return genSettings.TempFilesDirectory;
        }
	}
}
