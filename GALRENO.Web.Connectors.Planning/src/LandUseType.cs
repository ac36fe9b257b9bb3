/*
 * Carries proposed and existing main land use as code/_Text pairs and two areas as decimals. Each
 * area has a Specified flag marked XmlIgnore, so an unknown area is omitted rather than written as
 * 0.
 */
namespace GALRENO.Web.Connectors.Planning
{
	using System.Xml.Serialization;
	using GALRENO.Web.Connectors.Common;

	/// <summary>
	/// Defines a type used for entry of land use information.
	/// 
	/// </summary>
	[XmlTypeAttribute(Namespace="http://www.planning-schemas.example/schema/uniform/72b/planning/dc/dctypes")]
	public class LandUseType {
		
		public string ProposedMainLandUse;
		
		public string ProposedMainLandUse_Text;
		
		public string ExistingMainLandUse;
		
		public string ExistingMainLandUse_Text;
		
		public decimal AreaOfProperty;
		
		[XmlIgnoreAttribute()]
		public bool AreaOfPropertySpecified;
		
		public decimal AreaOfMainLandUse;
		
		[XmlIgnoreAttribute()]
		public bool AreaOfMainLandUseSpecified;
	}
}
