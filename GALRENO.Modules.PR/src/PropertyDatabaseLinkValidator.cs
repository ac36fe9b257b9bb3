using GALRENO.Persistence;
using GALRENO.CentralServices.SC;
using GALRENO.UniformAppServices;
using GALRENO.UniformAppServices.LogService;
using System;

namespace GALRENO.Modules.PR
{
	/// <summary>
	/// Provides the ability to validate UPRNs against the actual local property database and
	/// to validate UPRN-Address pairs against LPIs in the property database.
	/// </summary>
	public class PropertyDatabaseLinkValidator
	{
		private PropertyDatabaseLinkValidationRules m_linkRules;

		private PropertyDatabaseHelper m_propDbHelper;
		private PersistenceSession m_session;

		/// <summary>
		/// The helper is created on first use and shares this validator's session, so a validator
		/// that never queries never builds one.
		/// </summary>
		private PropertyDatabaseHelper getPropDbHelper
		{
			get
			{
				if ( m_propDbHelper == null )
					m_propDbHelper = new PropertyDatabaseHelper( m_session ); 

				return m_propDbHelper;
			}
		}


		/// <summary>
		/// Default constructor.
		/// </summary>
		/// <param name="session"></param>
		public PropertyDatabaseLinkValidator( PersistenceSession session )
		{
			m_session = session;
			// This is the process-wide cached rules instance, read once per validator.
			m_linkRules = PropertyDatabaseLinkValidationRulesLoader.GetPropertyDatabaseLinkValidationRules;
		}


		/// <summary>
		/// Provides linkage between a UPRN and the local property database via LLPGs.
		/// 
		/// A UPRN is valid if it exists as a BLPU in the LLPGs stored in the property 
		/// database.  
		/// 
		/// If UPRN link is a valid UPRN, a valid BLPU will be returned.
		/// 
		/// If the UPRN link is an invalid UPRN, a null BLPU will be returned.
		/// 
		/// Whether or not invalid or null UPRNs are treated as errors is defined
		/// by the rules defined in the configuration section handler <see cref="PropertyDatabaseLinkValidationRules"/>.
		/// </summary>
		/// <param name="strUprn">The UPRN value to validate and link.</param>
		/// <param name="strSubSys">The subsystem used to determine whether the property database link is enabled.</param>
		/// <returns>An initialized BLPU object if the UPRN maps to a BLPU item, or null otherwise.</returns>
		/// <exception cref="GALRENO.Modules.PR.PropertyDatabaseLinkException">If the linkage didn't succeed, and the rules state that it should.</exception>
		/// <exception cref="GALRENO.UniformAppServices.InvalidFieldValueException">If the UPRN is longer than 12 characters.</exception>
		public Blpu ValidateUprn( String strUprn, String strSubSys )
		{
			ProcessScopedLog.Debug( "Validating UPRN: \"" + strUprn + "\"" );
			// The link flag is read first, so an empty or unknown UPRN is only an error when the
			// link is enabled and the matching rule disallows it.
			bool propertyDbLinkEnabled = ModuleFlagManager.IsPropertyDatabaseLinkEnabled( m_session, strSubSys );

			// validate UPRN, return null if it is not there or not valid
			if ( StringUtils.StringIsNullOrEmpty( strUprn ) )
			{
				if ( propertyDbLinkEnabled && !m_linkRules.AllowEmptyUprn )
				{
					ProcessScopedLog.Debug( "UPRN is empty or null, settings force exception." );
					throw new PropertyDatabaseLinkException( "Property database link is enabled for this UNI-form system, but no UPRN has been specified.  You must specify a valid UPRN." );
				}
				else
				{
					ProcessScopedLog.Debug( "UPRN is empty or null, settings allow continue." );
					return null;
				}
			}
			else
			{
				// blow off silly UPRNs (longer than 12 digits)
				if ( strUprn.Length > 12 )
					throw new InvalidFieldValueException( "The format of the specified UPRN is invalid." );

				Blpu dbBlpu = getPropDbHelper.GetBlpuByUprn( strUprn );
				// A found BLPU is always returned, whatever the link flag or rules say.
				if ( dbBlpu != null )
				{
					ProcessScopedLog.Debug( "Matching BLPU found for UPRN." );
					return dbBlpu;
				}
				else
				{
					if ( propertyDbLinkEnabled && !m_linkRules.AllowNonExistentUprn )
					{
						ProcessScopedLog.Debug( "Matching BLPU not found for UPRN, settings force exception." );
						throw new PropertyDatabaseLinkException( "The specified UPRN does not match with any BLPU in the UNI-form property database.  The UPRN must be valid." );
					}
					else
					{
						ProcessScopedLog.Debug( "Matching BLPU not found for UPRN, settings allow continue." );
						return null;
					}
				}
			}
		}


		/// <summary>
		/// Validates an address against LPIs linked to the BLPU of the supplied UPRN.
		/// </summary>
		/// <param name="strUprn">The UPRN to match on.</param>
		/// <param name="strAddress">The address to validate against LPIs.</param>
		/// <returns>The result of the validation, including any action to take on a mismatch.</returns>
		public AddressUprnPairValidationResult ValidateAddressUprnPair( String strUprn, String strAddress )
		{
			ProcessScopedLog.Debug( "Validating address against UPRN." );

			// Unlike ValidateUprn, an empty UPRN is always an argument error here, whatever the
			// rules say.
			if ( StringUtils.StringIsNullOrEmpty( strUprn ) )
				throw new System.ArgumentException( "Cannot validate an address against an empty UPRN.", "strUprn" );

			// Only a mismatch consults the rules. An empty address is accepted without touching
			// the database.
			AddressUprnPairValidationResult result = new AddressUprnPairValidationResult();
			
			// no address supplied, accept it
			if ( StringUtils.StringIsNullOrEmpty(strAddress ) )
				result.AddressUprnPairIsValid = true;

			// address supplied, match with UPRN
			else if ( getPropDbHelper.CheckAddressExistsForUprn( strAddress, strUprn ) )
			{
				ProcessScopedLog.Debug( "Address matches UPRN." );
				result.AddressUprnPairIsValid = true;
			}

			// address is supplied and mismatched with supplied UPRN, use rules
			// to determine correct action
			else
			{
				ProcessScopedLog.Debug( "Address does not match UPRN, checking settings for action." );
				result.AddressUprnPairIsValid = false;

				// A value outside the enum matches no case, which leaves an invalid pair with no
				// discard and no replacement.
				switch ( m_linkRules.AddressUprnMismatchAction )
				{
					// if the rules allow the mismatch, just allow it
					case AddressUprnMismatchActionEnum.AllowMismatch:
						ProcessScopedLog.Debug( "Address-UPRN mismatch rules allow mismatch." );
						break;

					// discard the UPRN
					case AddressUprnMismatchActionEnum.DiscardUprn:
						ProcessScopedLog.Debug( "Address-UPRN mismatch rules discard uprn." );
						result.DiscardUprn = true;
						break;

					// force exception
					case AddressUprnMismatchActionEnum.RaiseException:
						ProcessScopedLog.Debug( "Address-UPRN mismatch rules force exception" );
						throw new PropertyDatabaseLinkException( "An LPI address matching the supplied Address could not be located for this UPRN.  Ensure that the Address is valid for this UPRN." );

					case AddressUprnMismatchActionEnum.UseBestMatchingLpiAddress:
						result.DiscardUprn = false;
						result.ReplaceAddress = true;

						// ReplacementAddress is null when the UPRN has no LPI, even though
						// ReplaceAddress is already true.
						String strBestMatchAddr = getPropDbHelper.GetBestMatchingLpiAddress( strUprn );
						result.ReplacementAddress = strBestMatchAddr;
						ProcessScopedLog.Debug( "Address-UPRN mismatch rules use best matching address.  New address is \"" + strBestMatchAddr + "\"." );
						break;
				}
			}

			return result;
		}

	}
}
