using System;
using System.Xml;
using System.Xml.Schema;

namespace GALRENO.UniformAppServices
{
	/// <summary>
	/// Static helper methods for creating and cleaning Xml documents and strings.
	/// </summary>
	public class XmlUtils
	{
		/// <summary>
		/// Creates an XmlDocument from an Xml string.
		/// </summary>
		/// <param name="strXml">The Xml document as a string</param>
		/// <returns>The loaded XmlDocument</returns>
		public static XmlDocument CreateXmlDocumentFromString(string strXml)
		{
			 XmlDocument doc = new XmlDocument();
			doc.XmlResolver = null;
			doc.LoadXml(strXml);
			return doc;
		}

		public static XmlDocument CreateXmlDocumentFromFile(string strFilepath)
		{
			XmlDocument doc = new XmlDocument();
			doc.XmlResolver = null;
			doc.Load(strFilepath);
			return doc;
		}


		/// <summary>
		/// Inserts an XML declaration for the strEncoding at the top of the Xml document.
		/// </summary>
		/// <param name="strXml">An XML document string</param>
		/// <param name="strEncoding">An encoding for the XML document</param>
		/// <returns>An XML document string with an encoding Xml declaration at the top</returns>
		public static string InsertXmlEncodingAttribute(string strXml, string strEncoding)
		{

			int loc = strXml.IndexOf("?>");
			if (loc == -1)
			{
				throw new UniformException("No XML declaration found.");
			}

			string declaration = strXml.Substring(0, loc + 2);

			if (declaration.IndexOf("encoding") != -1)
			{
				throw new UniformException("XML declaration already contains an encoding attribute.");
			}

			string encoding = " encoding=\"" + strEncoding + "\"";
			
			return strXml.Insert(loc, encoding);
		}


		/// <summary>
		/// Replaces the reserved XML characters with their escape sequence.
		/// </summary>
		/// <param name="strSource">The string to replace any reserved characters in.</param>
		/// <returns>String with reserved characters replaced by their escape sequence.</returns>
		public static string ReplaceReservedChars(string strSource)
		{
			if (StringUtils.StringIsNullOrEmpty(strSource))
			{
				return strSource;
			}

			// The ampersend sign & is represented as escape sequence &amp;
			strSource = strSource.Replace("&", "&amp;");

			// The left angle bracket < is represented as escape sequence &lt;
			strSource = strSource.Replace("<", "&lt;");

			// The right angle bracket > is represented as escape sequence &gt;
			strSource = strSource.Replace(">", "&gt;");

			// The quotation mark " is represented as escape sequence &quot;
			strSource = strSource.Replace("\"", "&quot;");

			// The apostrophe ' is represented as escape sequence &apos;
			strSource = strSource.Replace("'", "&apos;");

			return strSource;
		}


		/// <summary>
		/// Replaces the invalid XML characters with their valid equivalents.
		/// </summary>
		/// <param name="strSource"></param>
		/// <returns></returns>
		/// <remarks>
		///	<para>
		///		See: http://support.microsoft.com/kb/315580
		///	</para>	
		///	<para>
		///		8 Bit Char (Char)	Description		Suggested Replacement
		///		&&#09;				Horizontal Tab	This is allowed in XML
		///		&&#10;				Line Feed		This is allowed in XML 
		///		&&#13;				Carriage Return This is allowed in XML 
		///		&&#17;				Device Control 1 (XON) ?
		///		&&#22;				Synchronous idle &
		///		&&#26;				Substitute		  ?
		/// </para>
		/// </remarks>
		public static string RemoveInvalidXmlChars(string strSource)
		{
			if (StringUtils.StringIsNullOrEmpty(strSource))
			{
				return strSource;
			}

			for (int i = 0; i < 32; i++)
			{
				if (i != 9 && i != 10 && i != 13)
				{
					switch (i)
					{
						case 17:
							strSource = strSource.Replace(((char)i).ToString(), "?");
							break;
						case 22:
							strSource = strSource.Replace(((char)i).ToString(), "&");
							break;
						default:
							strSource = strSource.Replace(((char)i).ToString(), string.Empty);
							break;
					}
				}
			}

			return strSource;
		}


		private XmlUtils() {}

	}
}
