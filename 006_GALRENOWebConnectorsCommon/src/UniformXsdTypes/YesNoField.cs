using System.Xml.Serialization;
using GALRENO.CentralServices.DB;

namespace GALRENO.Web.Connectors.Common.UniformXsdTypes
{
	/// <summary>
	/// WARNING: this is a direct analogue of the TrueFalseField so please change both if you need to change one!
	/// </summary>
	[System.Xml.Serialization.XmlTypeAttribute(Namespace="http://www.connector-vendor.example/schema/uniform/72b/common/uniformtypes")]
	public enum YesNoField
	{
		/// <summary>
		/// Null is written as the text "Null", a third value besides Yes and No.
		/// </summary>
		Yes,
		No,
		Null
	}

		
}
