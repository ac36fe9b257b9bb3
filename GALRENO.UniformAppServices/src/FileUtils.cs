/*
 * Small file helpers that read a whole text file, write a string as ASCII bytes to a new or
 * truncated file, and make GUID-based or random temporary file names.
 */
using System;
using System.IO;
using System.Text;

namespace GALRENO.UniformAppServices
{
	/// <summary>
	/// Summary description for FileUtils.
	/// </summary>
	public class FileUtils
	{

		public static string GetTextFileContent(string path)
		{
			return GetTextFileContent(path, false);
		}

		public static string GetTextFileContent(string path, bool throwOnFileNotFound)
		{
			bool exists = File.Exists(path);
			string ret = "";

			// A missing file gives an empty string unless the caller asks for a UniformException,
			// so an empty result cannot tell a missing file from an empty one.
			if (throwOnFileNotFound & !exists)
				throw new UniformException("The File: " + path + " could not be found");

			if (exists)
			{
				using (StreamReader sr = File.OpenText(path))
				{
					ret= sr.ReadToEnd();
					sr.Close();
				}
			}
			return ret;
		}

		public static void SaveStringToFile(string strData, string strFilePath)
		{
			if(StringUtils.StringIsNullOrEmpty(strFilePath))
			{
				throw new ArgumentNullException ("strFilePath");
			}

			ASCIIEncoding encoding = new ASCIIEncoding();
			byte[] byteData = encoding.GetBytes(strData);

			using(FileStream fs = File.Create(strFilePath))
			{
				fs.Write(byteData, 0, byteData.Length);

				fs.Flush();
				fs.Close();
			}
		}

		public static string MakeGuidFileName(string strExtension)
		{
			return Guid.NewGuid().ToString() + strExtension;
		}
		
		public static string MakeTempFileName(string strExtension)
		{
			return FileUtils.MakeTempFileName("temp", strExtension);
		}

		public static string MakeTempFileName(string strFilePrefix, string strExtension)
		{
			Random rand = new Random();
			// The upper bound is exclusive, so the number runs from 0 to 999998, padded to six
			// digits: 42 with prefix temp and extension .tmp gives temp000042.tmp.
			string strRandomPart = rand.Next(0, 999999).ToString("000000");

			string strOut = strFilePrefix + strRandomPart + strExtension;
			return strOut;
		}


	}
}
