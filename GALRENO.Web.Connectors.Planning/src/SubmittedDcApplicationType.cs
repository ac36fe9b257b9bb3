/*
 * Receives a submitted DC application as XML and turns it into a new domain object, the reverse
 * direction of DcApplicationType. It reuses several group types but substitutes Submitted variants
 * for identification, site, application type, fee and residential details, and has no
 * administration or decision groups. XmlSerializer builds an instance through the constructor,
 * fills the fields present in the XML, and sets each Specified flag for which it finds an element.
 * MakeDcApplicationDomainObject then copies strings directly and carries a number across only when
 * its flag is set.
 */
namespace GALRENO.Web.Connectors.Planning
{
	using System.Xml.Serialization;
	using GALRENO.Web.Connectors.Common;
	using GALRENO.Web.Connectors.Common.UniformXsdTypes;

	[XmlTypeAttribute(Namespace="http://www.planning-schemas.example/schema/uniform/72b/planning/dc/dctypes")]
	public class SubmittedDcApplicationType
	{
		public SubmittedApplicationIdentificationType ApplicationIdentification;

		public SubmittedAppSiteLocationType SiteLocation;

		public SubmittedTypeOfApplicationType TypeOfApplication ;

		public string Proposal ;

		public ApplicantType ApplicantDetails  ;

		public AgentType AgentDetails  ;

		public SubmittedApplicationFeeType ApplicationFee;

		public ParkingProvisionType ParkingProvision ;

		public ClassifiedRoadsType ClassifiedRoads;

		public SubmittedAppResidentialDetailsType ResidentialDetails;

		public FloorspaceDetailsType FloorspaceDetails ;

		public LandUseType LandUse ;

		public EmploymentDetailsType EmploymentDetails ;

		public ListedBuildingType ListedBuilding ;


		/// <summary>
		/// Creating every group here lets MakeDcApplicationDomainObject read nested fields even
		/// when the incoming XML leaves a group out. XmlSerializer keeps the constructor's object
		/// and assigns only the elements it finds, so a missing group reads as empty rather than
		/// null.
		/// </summary>
		public SubmittedDcApplicationType()
		{
			ApplicationIdentification = new SubmittedApplicationIdentificationType();
			SiteLocation = new SubmittedAppSiteLocationType();
			TypeOfApplication = new SubmittedTypeOfApplicationType();
			ApplicantDetails = new ApplicantType();
			AgentDetails = new AgentType();
			ApplicationFee = new SubmittedApplicationFeeType();
			ParkingProvision = new ParkingProvisionType() ;
			ClassifiedRoads = new ClassifiedRoadsType();
			ResidentialDetails = new SubmittedAppResidentialDetailsType();
			FloorspaceDetails = new FloorspaceDetailsType();
			LandUse = new LandUseType();
			EmploymentDetails = new EmploymentDetailsType();
			ListedBuilding = new ListedBuildingType();
		}

	    /// <summary>
	    /// Makes and populates an instance of the DC Application domain object.
	    /// </summary>
	    public GALRENO.Modules.DC.DcApplication MakeDcApplicationDomainObject()
	    {
			// Each call returns a fresh DcApplication, so nothing from an earlier call carries
			// over. Fields this method does not set, and numbers whose flag is false, keep
			// whatever the DcApplication constructor gives them.
			GALRENO.Modules.DC.DcApplication dcApp = new GALRENO.Modules.DC.DcApplication();

			dcApp.AgentAddress = this.AgentDetails.AgentAddress;
			dcApp.AgentName = this.AgentDetails.AgentName;
			dcApp.AgentPhoneNumber = this.AgentDetails.AgentPhoneNumber;
			dcApp.ApplicantAddress = this.ApplicantDetails.ApplicantAddress;
			dcApp.ApplicantName = this.ApplicantDetails.ApplicantName;
			dcApp.ApplicantPhoneNumber = this.ApplicantDetails.ApplicantPhoneNumber;
			dcApp.AdditionalClassifiedRoadNumber = this.ClassifiedRoads.AdditionalClassifiedRoadNumber;
			dcApp.ClassifiedRoadNumber = this.ClassifiedRoads.ClassifiedRoadNumber;
			// ToYesNoCharField is the reverse of the FromYesNoCharField conversion used in
			// DcApplicationType, and this is the only yes/no field carried back.
			dcApp.IsOnClassifiedRoad = YesNoFieldConverter.ToYesNoCharField(this.ClassifiedRoads.IsOnClassifiedRoad);
			// A number crosses only when its Specified flag is true, which XmlSerializer sets when
			// the element is present. For example, XML with a NumberOfNewJobs of 5 but no
			// TotalNumberOfJobs gives dcApp.NumberOfNewJobs = 5 and leaves TotalNumberOfJobs
			// untouched instead of storing 0. Each value is cast explicitly from decimal to
			// NullableTypes.NullableDecimal.
			if (this.EmploymentDetails.NumberOfNewJobsSpecified)
				dcApp.NumberOfNewJobs = (NullableTypes.NullableDecimal)this.EmploymentDetails.NumberOfNewJobs;
			if (this.EmploymentDetails.TotalNumberOfJobsSpecified)
				dcApp.TotalNumberOfJobs = (NullableTypes.NullableDecimal)this.EmploymentDetails.TotalNumberOfJobs;

			if (this.FloorspaceDetails.NetGainFloorspaceSpecified)
				dcApp.NetGainFloorspace = (NullableTypes.NullableDecimal)this.FloorspaceDetails.NetGainFloorspace;
			if (this.FloorspaceDetails.NewFloorspaceSpecified)
				dcApp.NewFloorspace = (NullableTypes.NullableDecimal)this.FloorspaceDetails.NewFloorspace;

			if (this.LandUse.AreaOfMainLandUseSpecified)
				dcApp.AreaOfMainLandUse = (NullableTypes.NullableDecimal)this.LandUse.AreaOfMainLandUse;
			if (this.LandUse.AreaOfPropertySpecified)
				dcApp.AreaOfProperty = (NullableTypes.NullableDecimal)this.LandUse.AreaOfProperty;
			// Only the land-use codes are copied back; their _Text companions, which
			// DcApplicationType fills, are not read here.
			dcApp.ExistingMainLandUse = this.LandUse.ExistingMainLandUse;
			dcApp.ProposedMainLandUse = this.LandUse.ProposedMainLandUse;

			dcApp.ListedBuildingGrade = this.ListedBuilding.ListedBuildingGrade;
			dcApp.ListedBuildingReference = this.ListedBuilding.ListedBuildingReference;

			if (this.ParkingProvision.ExistingCarParkingSpacesSpecified)
				dcApp.ExistingCarParkingSpaces = (NullableTypes.NullableDecimal)this.ParkingProvision.ExistingCarParkingSpaces;
			if (this.ParkingProvision.ExistingHgvParkingSpacesSpecified)
				dcApp.ExistingHgvParkingSpaces = (NullableTypes.NullableDecimal)this.ParkingProvision.ExistingHgvParkingSpaces;
			if (this.ParkingProvision.ProposedCarParkingSpacesSpecified)
				dcApp.ProposedCarParkingSpaces = (NullableTypes.NullableDecimal)this.ParkingProvision.ProposedCarParkingSpaces;
			if (this.ParkingProvision.ProposedHgvParkingSpacesSpecified)
				dcApp.ProposedHgvParkingSpaces = (NullableTypes.NullableDecimal)this.ParkingProvision.ProposedHgvParkingSpaces;
			dcApp.Proposal = this.Proposal;

			// From the identification, site and application-type groups, only the two references,
			// Address, UPRN and the three type codes reach the domain object.
			dcApp.AlternativeReference = this.ApplicationIdentification.AlternativeReference;
			dcApp.ApplicantOrAgentReference = this.ApplicationIdentification.ApplicantOrAgentReference;
			dcApp.Address = this.SiteLocation.Address;
			dcApp.UPRN = this.SiteLocation.UPRN;
			dcApp.ApplicationType = this.TypeOfApplication.ApplicationType;
			dcApp.DevelopmentTypeCode = this.TypeOfApplication.DevelopmentTypeCode;
			dcApp.DevelopmentTypeCodeNumber = this.TypeOfApplication.DevelopmentTypeCodeNumber;

			// Eight residential figures are carried back, each guarded by its own flag;
			// HousingDensity, NetHousingGain and TotalNumberNewResidentialUnits are not among
			// them.
			if (this.ResidentialDetails.NumberOfHabitableRoomsSpecified)
				dcApp.NumberOfHabitableRooms = (NullableTypes.NullableDecimal)this.ResidentialDetails.NumberOfHabitableRooms;
			if (this.ResidentialDetails.NumberOfHousesDemolishedSpecified)
				dcApp.NumberOfHousesDemolished = (NullableTypes.NullableDecimal)this.ResidentialDetails.NumberOfHousesDemolished;
			if (this.ResidentialDetails.NumberOfNewBungalowsSpecified)
				dcApp.NumberOfNewBungalows = (NullableTypes.NullableDecimal)this.ResidentialDetails.NumberOfNewBungalows;
			if (this.ResidentialDetails.NumberOfNewFlatsSpecified)
				dcApp.NumberOfNewFlats = (NullableTypes.NullableDecimal)this.ResidentialDetails.NumberOfNewFlats;
			if (this.ResidentialDetails.NumberOfNewHousesSpecified)
				dcApp.NumberOfNewHouses = (NullableTypes.NullableDecimal)this.ResidentialDetails.NumberOfNewHouses;
			if (this.ResidentialDetails.NumberOfNewShelteredSpecified)
				dcApp.NumberOfNewSheltered = (NullableTypes.NullableDecimal)this.ResidentialDetails.NumberOfNewSheltered;
			if (this.ResidentialDetails.SiteAreaMetresSquaredSpecified)
				dcApp.SiteAreaMetresSquared = (NullableTypes.NullableDecimal)this.ResidentialDetails.SiteAreaMetresSquared;
			if (this.ResidentialDetails.UnitsOfAffordableHousingSpecified)
				dcApp.UnitsOfAffordableHousing = (NullableTypes.NullableDecimal)this.ResidentialDetails.UnitsOfAffordableHousing;

			// FeeAmount is the only fee value carried into the domain object, under the same flag
			// rule as the other numbers.
			if (this.ApplicationFee.FeeAmountSpecified)
				dcApp.FeeAmount = (NullableTypes.NullableDecimal)this.ApplicationFee.FeeAmount;

			return dcApp;
	    }

	}

}
