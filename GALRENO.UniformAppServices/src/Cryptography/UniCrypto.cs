using System;
using System.IO;
using System.Security.Cryptography;
using System.Text;

namespace GALRENO.UniformAppServices.Cryptography
{
	/// <summary>
	/// Symmetric encryption of strings. The key and the initialisation vector are derived from the
	/// key string, so the same text and key always give the same Base64 result.
	/// </summary>
	public class UniCrypto
	{
		private UniCrypto() { }

		public static string Encrypt(string strText, string strKey)
		{
			using (Rijndael alg = Rijndael.Create())
			{
				byte[] keyBytes = Encoding.UTF8.GetBytes(strKey);
				alg.Key = SHA256.Create().ComputeHash(keyBytes);
				alg.IV = MD5.Create().ComputeHash(keyBytes);
				using (MemoryStream ms = new MemoryStream())
				{
					using (CryptoStream cs = new CryptoStream(ms, alg.CreateEncryptor(), CryptoStreamMode.Write))
					{
						byte[] textBytes = Encoding.UTF8.GetBytes(strText);
						cs.Write(textBytes, 0, textBytes.Length);
					}
					return Convert.ToBase64String(ms.ToArray());
				}
			}
		}
	}
}
