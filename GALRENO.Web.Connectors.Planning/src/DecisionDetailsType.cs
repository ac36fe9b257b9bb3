/*
 * Declares the XML shape of an application's decision: string codes with _Text or _Name
 * companions, YesNoField flags, and four dates. Each date is paired with a Specified flag marked
 * XmlIgnore, so XmlSerializer writes the date only when its flag is true. DcApplicationType's
 * mapping raises each flag only for a non-null domain date.
 */
namespace GALRENO.Web.Connectors.Planning
{
	using System.Xml.Serialization;
	using System;
	using GALRENO.Web.Connectors.Common;
	using GALRENO.Web.Connectors.Common.UniformXsdTypes;

	[XmlTypeAttribute(Namespace="http://www.planning-schemas.example/schema/uniform/72b/planning/dc/dctypes")]
	public class DecisionDetailsType {
		
		public string ActualDecision;
		
		public string ActualDecision_Text;
		
		public string DecisionType;
		
		public string DecisionType_Text;
		
		/// <summary>
		/// DataType "date" makes XmlSerializer write an xs:date, dropping the time of day; the
		/// other three dates use the same attribute.
		/// </summary>
		[XmlElementAttribute(DataType="date")]
		public System.DateTime DecisionDate;
		
		/// <summary>
		/// Kept out of the XML itself; it only switches the DecisionDate element on or off.
		/// </summary>
		[XmlIgnoreAttribute()]
		public bool DecisionDateSpecified;
		
		public YesNoField IsDecisionToBeIssued;
		
		[XmlElementAttribute(DataType="date")]
		public System.DateTime DateDecisionIssued;
		
		[XmlIgnoreAttribute()]
		public bool DateDecisionIssuedSpecified;
		
		public string ReasonNotIssued;
		
		public string ReasonNotIssued_Text;
		
		public string ReasonDelayed;
		
		public string ReasonDelayed_Text;
		
		public string ExpectedDecisionLevel;
		
		public string ExpectedDecisionLevel_Text;
		
		public YesNoField IsCommitteeLevelRequested;
		
		public YesNoField IsDraftDecision;
		
		[XmlElementAttribute(DataType="date")]
		public System.DateTime DateDraftDecisionIssued;
		
		[XmlIgnoreAttribute()]
		public bool DateDraftDecisionIssuedSpecified;
		
		public string RecommendedDecision;
		
		public string RecommendedDecision_Text;
		
		public string RecommendingOfficer;
		
		public string RecommendingOfficer_Name;
		
		public string RecommendationAcceptanceFlag;
		
		public string OfficerAgreeingRecommendation;
		
		public string OfficerAgreeingRecommendation_Name;
		
		[XmlElementAttribute(DataType="date")]
		public System.DateTime RecommendationDate;
		
		[XmlIgnoreAttribute()]
		public bool RecommendationDateSpecified;
		
		public YesNoField ConditionalConsentGiven;
	}
}
