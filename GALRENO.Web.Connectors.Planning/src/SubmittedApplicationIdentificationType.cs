/*
 * The subset of identifiers a submission carries: only the alternative and applicant-or-agent
 * references, with no key or reference value.
 */
namespace GALRENO.Web.Connectors.Planning
{
	using System.Xml.Serialization;
	using GALRENO.Web.Connectors.Common;

	[XmlTypeAttribute(Namespace="http://www.planning-schemas.example/schema/uniform/72b/planning/dc/dctypes")]
	public class SubmittedApplicationIdentificationType {
		
		public string AlternativeReference;
		
		public string ApplicantOrAgentReference;
	}
}
