/*
 * Names the two ways a property reference can be given; the type is excluded from generated XML
 * schema.
 */
using System.Xml.Serialization;

namespace GALRENO.Web.Connectors.Common.UniformXsdTypes
{
	[System.Xml.Serialization.XmlTypeAttribute(Namespace="http://www.connector-vendor.example/schema/uniform/72b/propertydatabase/pr/prtypes", IncludeInSchema=false)]
	public enum PropertyReferenceChoiceType 
	{
		UprnReference,
		LpiKeyValue,
	}
}
