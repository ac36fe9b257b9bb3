/*
 * Listed building reference and grade as plain strings, copied unchanged by both mapping methods.
 */
namespace GALRENO.Web.Connectors.Planning
{
	using System.Xml.Serialization;
	using GALRENO.Web.Connectors.Common;

	[XmlTypeAttribute(Namespace="http://www.planning-schemas.example/schema/uniform/72b/planning/dc/dctypes")]
	public class ListedBuildingType {
		
		public string ListedBuildingReference;
		
		public string ListedBuildingGrade;
	}
}
