/*
 * Two job counts held as decimals, each with a Specified flag marked XmlIgnore that decides
 * whether XmlSerializer writes it, so zero and absent stay distinct.
 */
namespace GALRENO.Web.Connectors.Planning
{
	using System.Xml.Serialization;
	using GALRENO.Web.Connectors.Common;

	[XmlTypeAttribute(Namespace="http://www.planning-schemas.example/schema/uniform/72b/planning/dc/dctypes")]
	public class EmploymentDetailsType {
		
		public decimal NumberOfNewJobs;
		
		[XmlIgnoreAttribute()]
		public bool NumberOfNewJobsSpecified;
		
		public decimal TotalNumberOfJobs;
		
		[XmlIgnoreAttribute()]
		public bool TotalNumberOfJobsSpecified;
	}
}
