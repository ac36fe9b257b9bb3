using System.Xml.Serialization;
using GALRENO.CentralServices.DB;

namespace GALRENO.Web.Connectors.Common.UniformXsdTypes
{
	/// <summary>
	/// WARNING: this is a direct analogue of the YesNoField so please change both if you need to change one!
	/// </summary>
	[System.Xml.Serialization.XmlTypeAttribute(Namespace="http://www.connector-vendor.example/schema/uniform/72b/common/uniformtypes")]
	public enum TrueFalseField
	{
		/// <summary>
		/// The member names are the serialized XML values, so renaming one changes the wire format.
		/// </summary>
		True,
		False,
		Null
	}

		
}
