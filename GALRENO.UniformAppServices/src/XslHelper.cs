using System;
using System.IO;
using System.Text;
using System.Security.Policy;
using System.Xml;
using System.Xml.XPath;
using System.Xml.Xsl;

namespace GALRENO.UniformAppServices
{
	/// <summary>
	/// Static utility class to assist in Xsl transformation of Xml.
	/// </summary>
	public class XslHelper
	{
		private static bool m_bCachingDisabled = false;
        private static StaticCache m_xslCache = new StaticCache();

		/// <summary>
		/// Private constructor since this is a static utility class
		/// </summary>
		private XslHelper() { }

		
		/// <summary>
		/// Private method to retrieve the appropriate XslTransform from the StaticCache.
		/// </summary>
		private static XslTransform getXslFromCache(string strKeyValue)
		{
			return m_bCachingDisabled ? null : (XslTransform)m_xslCache.GetCachedObject(strKeyValue);

		}


		/// <summary>
		/// Private method to add the appropriate XslTransform to the StaticCache.
		/// </summary>
		private static void addXslToCache(string strKeyValue, XslTransform xsl)
		{
			if (!m_bCachingDisabled)
			{
				LogService.ProcessScopedLog.Debug("Adding \"" + strKeyValue + "\" to XslTransform cache.");
				m_xslCache.AddObjectToCache(strKeyValue, xsl);
			}
		}


		/// <summary>
		/// Performs an Xsl Transformation on the Xml string using Xsl located at the specified file path.
		/// </summary>
		/// <param name="strXml">A string containing the Xml document to transform</param>
		/// <param name="strXslFilePath">A string containing the file path of the Xsl document</param>
		/// <returns>A string representing the resultant XML document.  If no results just returns an empty string representing an XML document.  If an error occured in the process, a string representation of an error xml document is returned.</returns>
		public static string TransformFromFile(string strXml, string strXslFilePath)
		{
			return TransformFromFile(strXml, strXslFilePath, null, null);
		}

		
		/// <summary>
		/// Performs an Xsl Transformation on the Xml string using Xsl located at the specified file path.
		/// </summary>
		/// <param name="strXml">A string containing the Xml document to transform</param>
		/// <param name="strXslFilePath">A string containing the file path of the Xsl document</param>
		/// <param name="xslParams">Xsl parameters for the transformation</param>
		/// <returns>A string representing the resultant XML document.  If no results just returns an empty string representing an XML document.  If an error occured in the process, a string representation of an error xml document is returned.</returns>
		public static string TransformFromFile(string strXml, string strXslFilePath, XsltArgumentList xslParams)
		{
			return TransformFromFile(strXml, strXslFilePath, xslParams, null);
		}

		
		/// <summary>
		/// Performs an Xsl Transformation on the Xml string using Xsl located at the specified file path.
		/// </summary>
		/// <param name="strXml">A string containing the Xml document to transform</param>
		/// <param name="strXslFilePath">A string containing the file path of the Xsl document</param>
		/// <param name="xslParams">Xsl parameters for the transformation</param>
		/// <param name="xmlResolver">An XmlResolver to use in the transformation</param>
		/// <returns>A string representing the resultant XML document.  If no results just returns an empty string representing an XML document.  If an error occured in the process, a string representation of an error xml document is returned.</returns>
		public static string TransformFromFile(string strXml, string strXslFilePath, XsltArgumentList xslParams, XmlResolver xmlResolver)
		{
			try
			{
				IXPathNavigable xmlInput = getXPathNavigatorFromString(strXml);

				XslTransform xslt = null;

				//Try to find an XslTransform with the strXslFilePath file name as the key
				xslt = getXslFromCache(strXslFilePath);

				if (xslt == null)
				{
					xslt = new XslTransform();
					xslt.Load(strXslFilePath);
					addXslToCache(strXslFilePath, xslt);
				}

				return xslTransformAsString(xslt, xmlInput, xslParams, xmlResolver);
			}
			catch (Exception ex)
			{
				return returnErrorAsXmlString(ex);
			}
		}

		/// <summary>
		/// Performs an Xsl Transformation on the Xml string using the specified Xsl provided.
		/// </summary>
		/// <param name="strXml">A string containing the Xml document to transform</param>
		/// <param name="strXsl">A string containing the Xsl document to perform the transform with</param>
		/// <returns>A string representing the resultant XML document.  If no results just returns an empty string representing an XML document.  If an error occured in the process, a string representation of an error xml document is returned.</returns>
		public static string TransformFromString(string strXml, string strXsl, XsltArgumentList xslParams)
		{
			return TransformFromString(strXml, strXsl, xslParams, null);
		}

		
		/// <summary>
		/// Performs an Xsl Transformation on the Xml string using the specified Xsl provided.
		/// </summary>
		/// <param name="strXml">A string containing the Xml document to transform</param>
		/// <param name="strXsl">A string containing the Xsl document to perform the transform with</param>
		/// <param name="xslParams">Xsl parameters for the transformation</param>
		/// <param name="xmlResolver">An XmlResolver to use in the transformation</param>
		/// <returns>A string representing the resultant XML document.  If no results just returns an empty string representing an XML document.  If an error occured in the process, a string representation of an error xml document is returned.</returns>
		public static string TransformFromString(string strXml, string strXsl, XsltArgumentList xslParams, XmlResolver xmlResolver)
		{
			try
			{
				XPathDocument xslInput = loadXPathDocumentFromString(strXml);
				XPathDocument xmlInput = loadXPathDocumentFromString(strXsl);

				XslTransform xslt = new XslTransform();
				// No evidence: a stylesheet string gets none of this library's trust for its scripts.
				xslt.Load(xmlInput, null, null);

				return xslTransformAsString(xslt, xslInput, xslParams, xmlResolver);
			}
			catch (Exception ex)
			{
				return returnErrorAsXmlString(ex);
			}
		}

		/// <summary>
		/// Helper method for performing the actual Xsl transformation and returning the transformed output as a string.
		/// </summary>
		private static string xslTransformAsString(XslTransform xslTransform, IXPathNavigable xmlInput, XsltArgumentList xsltParams, XmlResolver xmlResolver)
		{
			StringWriter stringWriter = new StringWriter();

			xslTransform.Transform(xmlInput, xsltParams, stringWriter, xmlResolver);
			
			string strRetVal = stringWriter.ToString();
			
			stringWriter.Close();

			return strRetVal;
		}


		/// <summary>
		/// Gets an IXPathNavigable object from the strXml parameter.
		/// </summary>
		private static IXPathNavigable getXPathNavigatorFromString(string strXml)
		{
			IXPathNavigable xpathNav;
		
			if (!StringUtils.StringIsNullOrEmpty(strXml))
			{
				//A normal xml string is provided, parse it into a string reader
				XPathDocument xpd = loadXPathDocumentFromString(strXml);
				xpathNav = xpd;
			}
			else
			{
				//We can just pass an empty XmlDocument
				XmlDocument xmlDoc = new XmlDocument();
				xpathNav = xmlDoc;
			}

			return xpathNav;
		}


		/// <summary>
		/// Helper method for parsing an XmlDocument as a string into an XPathDocument object.
		/// </summary>
		private static XPathDocument loadXPathDocumentFromString(string strXml)
		{
			StringReader documentPath = new StringReader(strXml);
			XmlTextReader textReader = new XmlTextReader(documentPath);
			textReader.XmlResolver = null;

			XPathDocument xpd = new XPathDocument(textReader);
			return xpd;
		}


		/// <summary>
		/// Private method to return an Exception object as an xml string.  The error
		/// is logged, and a simple xml document describing it is returned.  If an error
		/// occurs while building that document, it is logged and rethrown.
		/// </summary>
		private static string returnErrorAsXmlString(Exception ex)
		{
			string strRetVal;

			try
			{
				StringBuilder sb = new StringBuilder();
				sb.Append("<error>");

				if (ex == null)
				{
					//We got an exception, but no detail about it
					sb.Append("<description>");
					sb.Append("An error occured during the execution of an Xsl transformation, but no additional error information could be retrieved.");
					sb.Append("</description>");

					LogService.ProcessScopedLog.Error("An error occured during the execution of an Xsl transformation, but no additional error information could be retrieved.", ex);
				}
				else
				{
					LogService.ProcessScopedLog.Error("An error occured during an Xsl transformation.", ex);

					sb.Append("<description>");
					sb.Append(XmlUtils.ReplaceReservedChars(ex.Message));
					sb.Append("</description>");

					sb.Append("<source>");
					sb.Append(XmlUtils.ReplaceReservedChars(ex.StackTrace));
					sb.Append("</source>");

					sb.Append("<innerException>");
					sb.Append(XmlUtils.ReplaceReservedChars(Convert.ToString(ex.InnerException)));
					sb.Append("</innerException>");

					sb.Append("<when>");
					sb.Append(DateTime.Now.ToString());
					sb.Append("</when>");
				}

				sb.Append("</error>");
				strRetVal = sb.ToString();
			}
			catch (Exception ex2)
			{
				//We ran in to an error just trying to prepare an Xml req for an Exception!, log it and ditch processing
				LogService.ProcessScopedLog.Error("An additional error occured during the creation of an XML document describing an exception raised by an Xsl transformation.", ex2);
				throw;
			}

			return strRetVal;
		}

        /// <summary>
        /// Dynamically disable caching in cases like XSLT development.
        /// </summary>
		public static void DisableCaching()
		{
			m_bCachingDisabled = true;
		}

        /// <summary>
        /// Enable caching of loaded XslTransform objects.
        /// </summary>
		public static void EnableCaching()
		{
			m_bCachingDisabled = false;
		}
	}
}
