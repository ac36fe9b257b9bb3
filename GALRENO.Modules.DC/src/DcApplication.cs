/*
 * Holds one DC application as plain public fields: strings for codes and their texts,
 * NullableDecimal and NullableDateTime for values that may be absent, and YesNoCharField for
 * flags. DcManager fills it from DCAPPL_VIEW through its class map. When it creates an
 * application, DcManager sets the keys, the received date and the site fields, then inserts every
 * mapped field except the _Text and _Name ones.
 */
using System;
using GALRENO.UniformAppServices;
using NullableTypes;

namespace GALRENO.Modules.DC
{
	/// <summary>
	/// A DC (planning) application. ApplicationKeyValue is the technical key (CASENO),
	/// ReferenceValue the reference (REFVAL) and AlternativeReference the alternative one (ALTREF).
	/// Each coded field comes with its text (_Text) or, for an officer, the officer's name (_Name),
	/// which are read only.
	/// </summary>
	public class DcApplication
	{
		public string ActualDecision;
		public string ActualDecision_Text;
		public string AdditionalClassifiedRoadNumber;
		/// <summary>
		/// When the UPRN is kept, CreateDcApplication can overwrite this with the replacement
		/// address that the property database validation returns.
		/// </summary>
		public string Address;
		public string AgentAddress;
		public string AgentName;
		public string AgentPhoneNumber;
		public string AlternativeReference;
		public string ApplicantAddress;
		public string ApplicantName;
		public string ApplicantOrAgentReference;
		public string ApplicantPhoneNumber;
		/// <summary>
		/// CreateDcApplication overwrites this with "DCAPP" and the next DCAPPL number from
		/// SCKEYGEN, padded to seven digits; for example, 42 gives DCAPP0000042.
		/// </summary>
		public string ApplicationKeyValue;
		public string ApplicationStatus;
		/// <summary>
		/// GetDcApplicationStatusByTechnicalKey returns this text as CodeText, paired with
		/// ApplicationStatus as CodeValue.
		/// </summary>
		public string ApplicationStatus_Text;
		public string ApplicationType;
		public string ApplicationType_Text;
		public NullableDecimal AreaOfMainLandUse;
		public NullableDecimal AreaOfProperty;
		public string CasSys;
		public string CaseOfficer;
		public string CaseOfficer_Name;
		public string ClassifiedRoadNumber;
		/// <summary>
		/// On insert, a null flag becomes DBNull and any other flag is written as its ToString
		/// text.
		/// </summary>
		public YesNoCharField ConditionalConsentGiven;
		public NullableDateTime DateApplicationAcknowledged;
		/// <summary>
		/// CreateDcApplication replaces any value the caller set here with today's date.
		/// </summary>
		public NullableDateTime DateApplicationReceived;
		public NullableDateTime DateApplicationReturned;
		public NullableDateTime DateApplicationValidated;
		public NullableDateTime DateClockStarted;
		public NullableDateTime DateClockStopped;
		public NullableDateTime DateDecisionIssued;
		public NullableDateTime DateDraftDecisionIssued;
		public NullableDateTime DateNotifiedInvalid;
		public NullableDateTime DateofMostRecentAmendment;
		public string DcAreaTeam;
		public string DcAreaTeam_Text;
		public NullableDateTime DecisionDate;
		public string DecisionType;
		public string DecisionType_Text;
		public string DevelopmentTypeCode;
		public string DevelopmentTypeCodeNumber;
		public string DevelopmentTypeCodeNumber_Text;
		public string DevelopmentTypeCode_Text;
		public string DistrictOffice;
		public string DistrictOffice_Text;
		public NullableDateTime EightWeekDate;
		public NullableDecimal ExistingCarParkingSpaces;
		public NullableDecimal ExistingHgvParkingSpaces;
		public string ExistingMainLandUse;
		public string ExistingMainLandUse_Text;
		public string ExpectedDecisionLevel;
		public string ExpectedDecisionLevel_Text;
		public NullableDecimal FeeAmount;
		public NullableDecimal HousingDensity;
		public string InvalidityLetterCode;
		public string InvalidityLetterCode_Text;
		public YesNoCharField IsCommitteeLevelRequested;
		public YesNoCharField IsDecisionToBeIssued;
		public YesNoCharField IsDraftDecision;
		public YesNoCharField IsOnClassifiedRoad;
		public string ListedBuildingGrade;
		public string ListedBuildingReference;
		public string LocalLibrary;
		public string LocalLibrary_Text;
		public string MapBaseReference;
		public string MapEastings;
		public string MapNorthings;
		public NullableDecimal NetGainFloorspace;
		public NullableDecimal NetHousingGain;
		public NullableDecimal NewFloorspace;
		public NullableDecimal NumberOfHabitableRooms;
		public NullableDecimal NumberOfHousesDemolished;
		public NullableDecimal NumberOfNewBungalows;
		public NullableDecimal NumberOfNewFlats;
		public NullableDecimal NumberOfNewHouses;
		public NullableDecimal NumberOfNewJobs;
		public NullableDecimal NumberOfNewSheltered;
		public string OfficerAgreeingRecommendation;
		public string OfficerAgreeingRecommendation_Name;
		public string Parish;
		public string Parish_Text;
		public string PaymentReference;
		/// <summary>
		/// This, the map references, parish, ward, property status and property type are filled
		/// only when the UPRN matches a BLPU and is not discarded. Parish, ward, status and type
		/// also need the BLPU's additional info to exist.
		/// </summary>
		public string PropertyKeyVal;
		public string PropertyStatus;
		public string PropertyStatus_Text;
		public string PropertyType;
		public string PropertyType_Text;
		public string Proposal;
		public NullableDecimal ProposedCarParkingSpaces;
		public NullableDecimal ProposedHgvParkingSpaces;
		public string ProposedMainLandUse;
		public string ProposedMainLandUse_Text;
		public string ReasonClockStopped;
		public string ReasonClockStopped_Text;
		public string ReasonDelayed;
		public string ReasonDelayed_Text;
		public string ReasonNotIssued;
		public string ReasonNotIssued_Text;
		public string ReceivingOfficer;
		public string ReceivingOfficer_Name;
		public string RecommendationAcceptanceFlag;
		public NullableDateTime RecommendationDate;
		public string RecommendedDecision;
		public string RecommendedDecision_Text;
		public string RecommendingOfficer;
		public string RecommendingOfficer_Name;
		/// <summary>
		/// On creation, this is the two-digit year, a slash and the same key number padded to five
		/// digits, plus a slash and ApplicationType when the type is set. For example, number 42
		/// with type FUL gives yy/00042/FUL.
		/// </summary>
		public string ReferenceValue;
		public string RevisedApplicationType;
		public string RevisedApplicationType_Text;
		public NullableDecimal SiteAreaMetresSquared;
		public NullableDateTime TargetReportDate;
		public NullableDecimal TotalNumberNewResidentialUnits;
		public NullableDecimal TotalNumberOfJobs;
		/// <summary>
		/// If the address doesn't match this UPRN and the validation says to discard it,
		/// CreateDcApplication sets it to null and leaves every other site field as the caller gave
		/// it.
		/// </summary>
		public string UPRN;
		public string U_VERSION;
		public NullableDecimal UnitsOfAffordableHousing;
		public string Ward;
		public string Ward_Text;
	}
}
