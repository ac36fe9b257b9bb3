/*
 * Maps a DC application domain object onto an XML-serializable shape made of nested group objects,
 * one per area of the application. The constructor creates every group up front, and
 * ConstructFromDcApplicationDomainObject then writes into those groups field by field, so
 * construction must come before any mapping. Each nullable number or date in the domain object
 * becomes a value plus a companion Specified flag, which XmlSerializer uses to decide whether the
 * element is written at all. Yes/no fields pass through YesNoFieldConverter, and strings are
 * copied as they are.
 */
namespace GALRENO.Web.Connectors.Planning
{
	using System.Xml.Serialization;
	using GALRENO.Web.Connectors.Common;
	using GALRENO.Web.Connectors.Common.UniformXsdTypes;

	/// <summary>
	/// Uses the same XML namespace as the group types declared alongside it, so the root element
	/// and its nested groups share one schema namespace.
	/// </summary>
	[XmlTypeAttribute(Namespace="http://www.planning-schemas.example/schema/uniform/72b/planning/dc/dctypes")]
	public class DcApplicationType
	{
		/// <summary>
		/// Declaration order is the order in which XmlSerializer writes the elements, so reordering
		/// these fields changes the XML that is produced.
		/// </summary>
		public ApplicationIdentificationType ApplicationIdentification;

		public SiteLocationType SiteLocation;

		public TypeOfApplicationType TypeOfApplication;

		/// <summary>
		/// Proposal is the only string field held directly on this type, and XmlSerializer leaves
		/// the element out when it is null.
		/// </summary>
		public string Proposal;

		public ApplicantType ApplicantDetails;

		public AgentType AgentDetails;

		public ApplicationFeeType ApplicationFee;

		public AdministrationDetailsType AdministrationDetails;

		public ParkingProvisionType ParkingProvision;

		public ClassifiedRoadsType ClassifiedRoads;

		public ResidentialDetailsType ResidentialDetails;

		public FloorspaceDetailsType FloorspaceDetails;

		public LandUseType LandUse;

		public EmploymentDetailsType EmploymentDetails;

		public ListedBuildingType ListedBuilding;

		/// <summary>
		/// Like AdministrationDetails, this group has no counterpart in SubmittedDcApplicationType,
		/// so in these files it is filled only by ConstructFromDcApplicationDomainObject.
		/// </summary>
		public DecisionDetailsType DecisionDetails;

		/// <summary>
		/// Creates every group so the mapping method can write into nested fields without null
		/// checks. Removing any of these lines would make ConstructFromDcApplicationDomainObject
		/// throw a NullReferenceException at its first write into that group. It also means a
		/// freshly constructed instance serializes with each group element present, even if nothing
		/// has been mapped yet.
		/// </summary>
		public DcApplicationType()
		{
			ApplicationIdentification = new ApplicationIdentificationType();
			SiteLocation = new SiteLocationType();
			TypeOfApplication = new TypeOfApplicationType();
			ApplicantDetails = new ApplicantType();
			AgentDetails = new AgentType();
			ApplicationFee = new ApplicationFeeType();
			AdministrationDetails = new AdministrationDetailsType();
			ParkingProvision = new ParkingProvisionType();
			ClassifiedRoads = new ClassifiedRoadsType();
			ResidentialDetails = new ResidentialDetailsType();
			FloorspaceDetails = new FloorspaceDetailsType();
			LandUse = new LandUseType();
			EmploymentDetails = new EmploymentDetailsType();
			ListedBuilding = new ListedBuildingType();
			DecisionDetails = new DecisionDetailsType();
		}

		/// <summary>
		/// Populates this instance from a DC Application domain object.
		/// </summary>
		public void ConstructFromDcApplicationDomainObject(GALRENO.Modules.DC.DcApplication dcApp)
		{
			// Reads dcApp group by group and writes each value into the matching nested object
			// that the constructor created; dcApp must be non-null because this first line
			// dereferences it. Values are only ever set and Specified flags are only ever raised,
			// never cleared. As a result the copy is exact only on a freshly constructed instance:
			// a value that is null in dcApp leaves whatever this instance already held, together
			// with its flag.
			this.AgentDetails.AgentAddress = dcApp.AgentAddress;
			this.AgentDetails.AgentName = dcApp.AgentName;
			this.AgentDetails.AgentPhoneNumber = dcApp.AgentPhoneNumber;
			this.ApplicantDetails.ApplicantAddress = dcApp.ApplicantAddress;
			this.ApplicantDetails.ApplicantName = dcApp.ApplicantName;
			this.ApplicantDetails.ApplicantPhoneNumber = dcApp.ApplicantPhoneNumber;
			this.ClassifiedRoads.AdditionalClassifiedRoadNumber = dcApp.AdditionalClassifiedRoadNumber;
			this.ClassifiedRoads.ClassifiedRoadNumber = dcApp.ClassifiedRoadNumber;
			// FromYesNoCharField turns the domain object's yes/no field into the YesNoField used
			// for XML. The same conversion is applied to all five yes/no fields in this method.
			this.ClassifiedRoads.IsOnClassifiedRoad = YesNoFieldConverter.FromYesNoCharField(dcApp.IsOnClassifiedRoad);

			// Every nullable number follows one pattern: copy Value and raise the Specified flag
			// only when IsNull is false. For example, a NumberOfNewJobs of 12 gives
			// NumberOfNewJobs = 12 with NumberOfNewJobsSpecified = true. A null leaves the field
			// at 0 and the flag false, so XmlSerializer omits the element instead of writing 0.
			if (!dcApp.NumberOfNewJobs.IsNull)
			{
				this.EmploymentDetails.NumberOfNewJobs = dcApp.NumberOfNewJobs.Value;
				this.EmploymentDetails.NumberOfNewJobsSpecified = true;
			}
			if (!dcApp.TotalNumberOfJobs.IsNull)
			{
				this.EmploymentDetails.TotalNumberOfJobs = dcApp.TotalNumberOfJobs.Value;
				this.EmploymentDetails.TotalNumberOfJobsSpecified = true;
			}

			if (!dcApp.NetGainFloorspace.IsNull)
			{
				this.FloorspaceDetails.NetGainFloorspace = dcApp.NetGainFloorspace.Value;
				this.FloorspaceDetails.NetGainFloorspaceSpecified = true;
			}
			if (!dcApp.NewFloorspace.IsNull)
			{
				this.FloorspaceDetails.NewFloorspace = dcApp.NewFloorspace.Value;
				this.FloorspaceDetails.NewFloorspaceSpecified = true;
			}

			// The two areas follow the nullable pattern, while the land-use codes below are
			// strings copied together with their _Text companions whether or not they are null.
			if (!dcApp.AreaOfMainLandUse.IsNull)
			{
				this.LandUse.AreaOfMainLandUse = dcApp.AreaOfMainLandUse.Value;
				this.LandUse.AreaOfMainLandUseSpecified = true;
			}
			if (!dcApp.AreaOfProperty.IsNull)
			{
				this.LandUse.AreaOfProperty = dcApp.AreaOfProperty.Value;
				this.LandUse.AreaOfPropertySpecified = true;
			}
			this.LandUse.ExistingMainLandUse = dcApp.ExistingMainLandUse;
			this.LandUse.ExistingMainLandUse_Text = dcApp.ExistingMainLandUse_Text;
			this.LandUse.ProposedMainLandUse = dcApp.ProposedMainLandUse;
			this.LandUse.ProposedMainLandUse_Text = dcApp.ProposedMainLandUse_Text;

			this.ListedBuilding.ListedBuildingGrade = dcApp.ListedBuildingGrade;
			this.ListedBuilding.ListedBuildingReference = dcApp.ListedBuildingReference;

			// Four independent counts, existing and proposed for cars and HGVs, each with its own
			// flag, so any subset of them can appear in the XML.
			if (!dcApp.ExistingCarParkingSpaces.IsNull)
			{
				this.ParkingProvision.ExistingCarParkingSpaces = dcApp.ExistingCarParkingSpaces.Value;
				this.ParkingProvision.ExistingCarParkingSpacesSpecified = true;
			}
			if (!dcApp.ExistingHgvParkingSpaces.IsNull)
			{
				this.ParkingProvision.ExistingHgvParkingSpaces = dcApp.ExistingHgvParkingSpaces.Value;
				this.ParkingProvision.ExistingHgvParkingSpacesSpecified = true;
			}
			if (!dcApp.ProposedCarParkingSpaces.IsNull)
			{
				this.ParkingProvision.ProposedCarParkingSpaces = dcApp.ProposedCarParkingSpaces.Value;
				this.ParkingProvision.ProposedCarParkingSpacesSpecified = true;
			}
			if (!dcApp.ProposedHgvParkingSpaces.IsNull)
			{
				this.ParkingProvision.ProposedHgvParkingSpaces = dcApp.ProposedHgvParkingSpaces.Value;
				this.ParkingProvision.ProposedHgvParkingSpacesSpecified = true;
			}
			this.Proposal = dcApp.Proposal;

			// All four identifiers are copied here; the submitted form carries back only
			// AlternativeReference and ApplicantOrAgentReference.
			this.ApplicationIdentification.AlternativeReference = dcApp.AlternativeReference;
			this.ApplicationIdentification.ApplicantOrAgentReference = dcApp.ApplicantOrAgentReference;
			this.ApplicationIdentification.ApplicationKeyValue = dcApp.ApplicationKeyValue;
			this.ApplicationIdentification.ReferenceValue = dcApp.ReferenceValue;

			// Site location is copied in full by direct assignment with no IsNull checks,
			// including the map reference and coordinates and the code/_Text pairs for parish,
			// property status, property type and ward.
			this.SiteLocation.Address = dcApp.Address;
			this.SiteLocation.MapBaseReference = dcApp.MapBaseReference;
			this.SiteLocation.MapEastings = dcApp.MapEastings;
			this.SiteLocation.MapNorthings = dcApp.MapNorthings;
			this.SiteLocation.Parish = dcApp.Parish;
			this.SiteLocation.Parish_Text = dcApp.Parish_Text;
			this.SiteLocation.PropertyKeyVal = dcApp.PropertyKeyVal;
			this.SiteLocation.PropertyStatus = dcApp.PropertyStatus;
			this.SiteLocation.PropertyStatus_Text = dcApp.PropertyStatus_Text;
			this.SiteLocation.PropertyType = dcApp.PropertyType;
			this.SiteLocation.PropertyType_Text = dcApp.PropertyType_Text;
			this.SiteLocation.UPRN = dcApp.UPRN;
			this.SiteLocation.Ward = dcApp.Ward;
			this.SiteLocation.Ward_Text = dcApp.Ward_Text;

			// Each application type and development type code travels with its _Text companion,
			// and RevisedApplicationType is copied the same way.
			this.TypeOfApplication.ApplicationType = dcApp.ApplicationType;
			this.TypeOfApplication.ApplicationType_Text = dcApp.ApplicationType_Text;
			this.TypeOfApplication.DevelopmentTypeCode = dcApp.DevelopmentTypeCode;
			this.TypeOfApplication.DevelopmentTypeCode_Text = dcApp.DevelopmentTypeCode_Text;
			this.TypeOfApplication.DevelopmentTypeCodeNumber = dcApp.DevelopmentTypeCodeNumber;
			this.TypeOfApplication.DevelopmentTypeCodeNumber_Text = dcApp.DevelopmentTypeCodeNumber_Text;
			this.TypeOfApplication.RevisedApplicationType = dcApp.RevisedApplicationType;
			this.TypeOfApplication.RevisedApplicationType_Text = dcApp.RevisedApplicationType_Text;

			// Eleven residential figures, each guarded by its own IsNull check and flagged only
			// when present. HousingDensity, NetHousingGain and TotalNumberNewResidentialUnits are
			// read here but are not written back by MakeDcApplicationDomainObject.
			if (!dcApp.HousingDensity.IsNull)
			{
				this.ResidentialDetails.HousingDensity = dcApp.HousingDensity.Value;
				this.ResidentialDetails.HousingDensitySpecified = true;
			}
			if (!dcApp.NetHousingGain.IsNull)
			{
				this.ResidentialDetails.NetHousingGain = dcApp.NetHousingGain.Value;
				this.ResidentialDetails.NetHousingGainSpecified = true;
			}
			if (!dcApp.NumberOfHabitableRooms.IsNull)
			{
				this.ResidentialDetails.NumberOfHabitableRooms = dcApp.NumberOfHabitableRooms.Value;
				this.ResidentialDetails.NumberOfHabitableRoomsSpecified = true;
			}
			if (!dcApp.NumberOfHousesDemolished.IsNull)
			{
				this.ResidentialDetails.NumberOfHousesDemolished = dcApp.NumberOfHousesDemolished.Value;
				this.ResidentialDetails.NumberOfHousesDemolishedSpecified = true;
			}
			if (!dcApp.NumberOfNewBungalows.IsNull)
			{
				this.ResidentialDetails.NumberOfNewBungalows = dcApp.NumberOfNewBungalows.Value;
				this.ResidentialDetails.NumberOfNewBungalowsSpecified = true;
			}
			if (!dcApp.NumberOfNewFlats.IsNull)
			{
				this.ResidentialDetails.NumberOfNewFlats = dcApp.NumberOfNewFlats.Value;
				this.ResidentialDetails.NumberOfNewFlatsSpecified = true;
			}
			if (!dcApp.NumberOfNewHouses.IsNull)
			{
				this.ResidentialDetails.NumberOfNewHouses = dcApp.NumberOfNewHouses.Value;
				this.ResidentialDetails.NumberOfNewHousesSpecified = true;
			}
			if (!dcApp.NumberOfNewSheltered.IsNull)
			{
				this.ResidentialDetails.NumberOfNewSheltered = dcApp.NumberOfNewSheltered.Value;
				this.ResidentialDetails.NumberOfNewShelteredSpecified = true;
			}
			if (!dcApp.SiteAreaMetresSquared.IsNull)
			{
				this.ResidentialDetails.SiteAreaMetresSquared = dcApp.SiteAreaMetresSquared.Value;
				this.ResidentialDetails.SiteAreaMetresSquaredSpecified = true;
			}
			if (!dcApp.UnitsOfAffordableHousing.IsNull)
			{
				this.ResidentialDetails.UnitsOfAffordableHousing = dcApp.UnitsOfAffordableHousing.Value;
				this.ResidentialDetails.UnitsOfAffordableHousingSpecified = true;
			}
			if (!dcApp.TotalNumberNewResidentialUnits.IsNull)
			{
				this.ResidentialDetails.TotalNumberNewResidentialUnits = dcApp.TotalNumberNewResidentialUnits.Value;
				this.ResidentialDetails.TotalNumberNewResidentialUnitsSpecified = true;
			}

			// FeeAmount uses the nullable pattern, while PaymentReference is a string copied
			// unconditionally.
			if (!dcApp.FeeAmount.IsNull)
			{
				this.ApplicationFee.FeeAmount = dcApp.FeeAmount.Value;
				this.ApplicationFee.FeeAmountSpecified = true;
			}
			this.ApplicationFee.PaymentReference = dcApp.PaymentReference;

			// Decision details mix three shapes: code/_Text or officer/_Name string pairs copied
			// as they are, yes/no flags converted through YesNoFieldConverter, and four dates that
			// follow the nullable pattern. Because DecisionDetailsType marks its dates as xs:date,
			// only the date part of each DateTime reaches the XML.
			this.DecisionDetails.ActualDecision = dcApp.ActualDecision;
			this.DecisionDetails.ActualDecision_Text = dcApp.ActualDecision_Text;
			this.DecisionDetails.ConditionalConsentGiven = YesNoFieldConverter.FromYesNoCharField(dcApp.ConditionalConsentGiven);
			if (!dcApp.DateDecisionIssued.IsNull)
			{
				this.DecisionDetails.DateDecisionIssued = dcApp.DateDecisionIssued.Value;
				this.DecisionDetails.DateDecisionIssuedSpecified = true;
			}
			if (!dcApp.DateDraftDecisionIssued.IsNull)
			{
				this.DecisionDetails.DateDraftDecisionIssued = dcApp.DateDraftDecisionIssued.Value;
				this.DecisionDetails.DateDraftDecisionIssuedSpecified = true;
			}
			if (!dcApp.DecisionDate.IsNull)
			{
				this.DecisionDetails.DecisionDate = dcApp.DecisionDate.Value;
				this.DecisionDetails.DecisionDateSpecified = true;
			}
			this.DecisionDetails.DecisionType = dcApp.DecisionType;
			this.DecisionDetails.DecisionType_Text = dcApp.DecisionType_Text;
			this.DecisionDetails.ExpectedDecisionLevel = dcApp.ExpectedDecisionLevel;
			this.DecisionDetails.ExpectedDecisionLevel_Text = dcApp.ExpectedDecisionLevel_Text;
			this.DecisionDetails.IsCommitteeLevelRequested = YesNoFieldConverter.FromYesNoCharField(dcApp.IsCommitteeLevelRequested);
			this.DecisionDetails.IsDecisionToBeIssued = YesNoFieldConverter.FromYesNoCharField(dcApp.IsDecisionToBeIssued);
			this.DecisionDetails.IsDraftDecision = YesNoFieldConverter.FromYesNoCharField(dcApp.IsDraftDecision);
			this.DecisionDetails.OfficerAgreeingRecommendation = dcApp.OfficerAgreeingRecommendation;
			this.DecisionDetails.OfficerAgreeingRecommendation_Name = dcApp.OfficerAgreeingRecommendation_Name;
			this.DecisionDetails.ReasonDelayed = dcApp.ReasonDelayed;
			this.DecisionDetails.ReasonDelayed_Text = dcApp.ReasonDelayed_Text;
			this.DecisionDetails.ReasonNotIssued = dcApp.ReasonNotIssued;
			this.DecisionDetails.ReasonNotIssued_Text = dcApp.ReasonNotIssued_Text;
			this.DecisionDetails.RecommendationAcceptanceFlag = dcApp.RecommendationAcceptanceFlag;
			if (!dcApp.RecommendationDate.IsNull)
			{
				this.DecisionDetails.RecommendationDate = dcApp.RecommendationDate.Value;
				this.DecisionDetails.RecommendationDateSpecified = true;
			}
			this.DecisionDetails.RecommendedDecision = dcApp.RecommendedDecision;
			this.DecisionDetails.RecommendedDecision_Text = dcApp.RecommendedDecision_Text;
			this.DecisionDetails.RecommendingOfficer = dcApp.RecommendingOfficer;
			this.DecisionDetails.RecommendingOfficer_Name = dcApp.RecommendingOfficer_Name;

			// Administration details hold ten nullable values (the Date… fields, EightWeekDate and
			// TargetReportDate), each guarded and flagged separately. So a record with
			// DateApplicationReceived set but DateApplicationValidated null writes the first
			// element and omits the second.
			this.AdministrationDetails.ApplicationStatus = dcApp.ApplicationStatus;
			this.AdministrationDetails.ApplicationStatus_Text = dcApp.ApplicationStatus_Text;
			this.AdministrationDetails.CaseOfficer = dcApp.CaseOfficer;
			this.AdministrationDetails.CaseOfficer_Name = dcApp.CaseOfficer_Name;
			// The domain member CasSys maps to CASSYS here; only the casing differs.
			this.AdministrationDetails.CASSYS = dcApp.CasSys;
			if (!dcApp.DateApplicationAcknowledged.IsNull)
			{
				this.AdministrationDetails.DateApplicationAcknowledged = dcApp.DateApplicationAcknowledged.Value;
				this.AdministrationDetails.DateApplicationAcknowledgedSpecified = true;
			}
			if (!dcApp.DateApplicationReceived.IsNull)
			{
				this.AdministrationDetails.DateApplicationReceived = dcApp.DateApplicationReceived.Value;
				this.AdministrationDetails.DateApplicationReceivedSpecified = true;
			}
			if (!dcApp.DateApplicationReturned.IsNull)
			{
				this.AdministrationDetails.DateApplicationReturned = dcApp.DateApplicationReturned.Value;
				this.AdministrationDetails.DateApplicationReturnedSpecified = true;
			}
			if (!dcApp.DateApplicationValidated.IsNull)
			{
				this.AdministrationDetails.DateApplicationValidated = dcApp.DateApplicationValidated.Value;
				this.AdministrationDetails.DateApplicationValidatedSpecified = true;
			}
			if (!dcApp.DateClockStarted.IsNull)
			{
				this.AdministrationDetails.DateClockStarted = dcApp.DateClockStarted.Value;
				this.AdministrationDetails.DateClockStartedSpecified = true;
			}
			if (!dcApp.DateClockStopped.IsNull)
			{
				this.AdministrationDetails.DateClockStopped = dcApp.DateClockStopped.Value;
				this.AdministrationDetails.DateClockStoppedSpecified = true;
			}
			if (!dcApp.DateNotifiedInvalid.IsNull)
			{
				this.AdministrationDetails.DateNotifiedInvalid = dcApp.DateNotifiedInvalid.Value;
				this.AdministrationDetails.DateNotifiedInvalidSpecified = true;
			}
			if (!dcApp.DateofMostRecentAmendment.IsNull)
			{
				this.AdministrationDetails.DateofMostRecentAmendment = dcApp.DateofMostRecentAmendment.Value;
				this.AdministrationDetails.DateofMostRecentAmendmentSpecified = true;
			}
			this.AdministrationDetails.DcAreaTeam = dcApp.DcAreaTeam;
			this.AdministrationDetails.DcAreaTeam_Text = dcApp.DcAreaTeam_Text;
			this.AdministrationDetails.DistrictOffice = dcApp.DistrictOffice;
			this.AdministrationDetails.DistrictOffice_Text = dcApp.DistrictOffice_Text;
			if (!dcApp.EightWeekDate.IsNull)
			{
				this.AdministrationDetails.EightWeekDate = dcApp.EightWeekDate.Value;
				this.AdministrationDetails.EightWeekDateSpecified = true;
			}
			this.AdministrationDetails.InvalidityLetterCode = dcApp.InvalidityLetterCode;
			this.AdministrationDetails.InvalidityLetterCode_Text = dcApp.InvalidityLetterCode_Text;
			this.AdministrationDetails.LocalLibrary = dcApp.LocalLibrary;
			this.AdministrationDetails.LocalLibrary_Text = dcApp.LocalLibrary_Text;
			this.AdministrationDetails.ReasonClockStopped = dcApp.ReasonClockStopped;
			this.AdministrationDetails.ReasonClockStopped_Text = dcApp.ReasonClockStopped_Text;
			this.AdministrationDetails.ReceivingOfficer = dcApp.ReceivingOfficer;
			this.AdministrationDetails.ReceivingOfficer_Name = dcApp.ReceivingOfficer_Name;
			if (!dcApp.TargetReportDate.IsNull)
			{
				this.AdministrationDetails.TargetReportDate = dcApp.TargetReportDate.Value;
				this.AdministrationDetails.TargetReportDateSpecified = true;
			}
			// U_VERSION is passed through unchanged, and SubmittedDcApplicationType does not carry
			// it back.
			this.AdministrationDetails.U_VERSION = dcApp.U_VERSION;
		}
	}

	/// <summary>
	/// Four plain string identifiers; any that is null is simply left out of the XML.
	/// </summary>
	[XmlTypeAttribute(Namespace="http://www.planning-schemas.example/schema/uniform/72b/planning/dc/dctypes")]
	public class ApplicationIdentificationType {
		
		public string ApplicationKeyValue;
		
		public string ReferenceValue;
		
		public string AlternativeReference;
		
		public string ApplicantOrAgentReference;
	}
}
