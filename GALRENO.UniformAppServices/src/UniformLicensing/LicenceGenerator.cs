using System;
using GALRENO.UniformAppServices.Cryptography;

namespace GALRENO.UniformAppServices.UniformLicensing
{
	/// <summary>
	/// Utility for creation of licence key strings, checksums and validation strings.
	/// </summary>
	public class LicenceGenerator
	{
		private LicenceGenerator() { }

		/// <summary>
		/// Generates a Module Licence string for a Uniform module.
		/// </summary>
		public static string GenerateModuleLicenceString(string strSiteID, string strModuleCode)
		{
			//Generate the key string
			string strKeyString = strSiteID + strModuleCode;

			string strLicenceString =
				UniCrypto.Encrypt(strKeyString, strSiteID);
			return strLicenceString.Substring(strLicenceString.Length - 11);
		}

		/// <summary>
		/// Generates a Module Licence string for a Uniform module.
		/// </summary>
		public static string GenerateModuleLicenceString(string strSiteID, string strModuleCode, DateTime datExpiryDate)
		{
			string strExpiryString =
				datExpiryDate.Year +
				DateFormatter.TwoDigitPad(datExpiryDate.Month.ToString()) +
				DateFormatter.TwoDigitPad(datExpiryDate.Day.ToString());

			//Generate the key string
			string strKeyString = strSiteID + strModuleCode + strExpiryString;

			return generateEncyptedLicenceString(strKeyString, strSiteID);
		}

		/// <summary>
		/// Generates a Site Licence string for a Uniform site
		/// </summary>
		public static string GenerateSiteLicenceString(string strSiteID, int iMaxUsers)
		{
			string strKeyString = getKeyStringForUserCount(iMaxUsers);

			if (strKeyString.IndexOf(m_NO_LICENCE) >= 0)
			{
				return strKeyString;
			}
			else
			{
				return generateEncyptedLicenceString(strKeyString, strSiteID);
			}
		}

		/// <summary>
		/// Generates a Spatial Licence string for a Uniform site
		/// </summary>
		public static string GenerateSpatialLicenceString(string strSiteID, int iMaxUsers)
		{
			string strKeyString = getKeyStringForUserCount(iMaxUsers);

			if (strKeyString.IndexOf(m_NO_LICENCE) >= 0)
			{
				return strKeyString;
			}
			else
			{
				strKeyString = "SO" + strKeyString;
				return generateEncyptedLicenceString(strKeyString, strSiteID);
			}
		}

		/// <summary>
		/// Generates a checksum based upon the site ID and expiry date of the site licence
		/// </summary>
		public static string GenerateCheckString(string strSiteID, DateTime datSiteLicenceExpiryDate)
		{
			string strExpiry =
				datSiteLicenceExpiryDate.Year.ToString() +
				DateFormatter.TwoDigitPad(datSiteLicenceExpiryDate.Month.ToString()) +
				DateFormatter.TwoDigitPad(datSiteLicenceExpiryDate.Day.ToString());

			string strKeyString = strSiteID + strExpiry;

			string strCheck = generateEncyptedLicenceString(strKeyString, strSiteID);
			return strCheck;
		}

		/// <summary>
		/// General method for encrypting a key string to an 11 character representation
		/// </summary>
		private static string generateEncyptedLicenceString(string strKeyString, string strSiteID)
		{
			string strEnc = UniCrypto.Encrypt(strKeyString, strSiteID);

			//Extract the last 11 characters of the encrypted string
			int iStart = strEnc.Length-11;
			strEnc = strEnc.Substring(iStart, 11);

			return strEnc;
		}

		/// <summary>
		/// Returns the key string for a given user count
		/// </summary>
		private static string getKeyStringForUserCount(int iUsers)
		{
			switch (iUsers)
			{
				case 1: return "cornwall";
				case 2: return "sussex";
				case 3: return "berkshire";
				case 4: return "yorkshire";
				case 5: return "alaska";
				case 6: return "nebraska";
				case 7: return "virginia";
				case 8: return "maine";
				case 10: return "pineapple";
				case 12: return "mango";
				case 16: return "grapefruit";
				case 20: return "tangerine";
				case 24: return "captain";

				case 28: return "admiral";
				case 30: return "commander";
				case 32: return "seaman";

				case 40: return "bishop";
				case 48: return "eldridge";
				case 50: return "dorchester";

				case 56: return "savoy";
				case 60: return "hostel";
				case 64: return "dolphin";
				case 70: return "seagull";

				case 80: return "gillimot";
				case 90: return "savoie";
				case 100: return "provence";
				case 110: return "normandy";
				case 120: return "loire";
				case 130: return "thames";
				case 140: return "severn";
				case 150: return "trent";
				case 160: return "rother";

				case 170: return "grisons";
				case 180: return "vaux";
				case 190: return "geneve";
				case 200: return "bern";

				case 210: return "Chile";
				case 220: return "Brazil";
				case 230: return "Columbia";
				case 240: return "Peru";
				case 250: return "Ecquador";
				case 260: return "Uganda";
				case 270: return "Nigeria";
				case 280: return "Chad";
				case 290: return "Eygpt";
				case 300: return "Kenya";

				case 350: return "Atlantic";
				case 400: return "Pacific";
				case 450: return "Indian";
				case 500: return "Arctic";

				default: return m_NO_LICENCE;
			}
		}

		private const string m_NO_LICENCE = "No Licence";
	}
}
