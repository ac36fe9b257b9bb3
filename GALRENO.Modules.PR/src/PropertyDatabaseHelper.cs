using GALRENO.Persistence;
using GALRENO.Persistence.QueryObjects;
using GALRENO.UniformAppServices;
using NullableTypes;
using System;
using System.Collections;

namespace GALRENO.Modules.PR
{
	/// <summary>
	/// Helper class for interaction with the property database.
	/// </summary>
	public class PropertyDatabaseHelper
	{
		/// <summary>
		/// Every query runs on this session, and the helper holds no other state.
		/// </summary>
		private PersistenceSession m_session;

		public PropertyDatabaseHelper( PersistenceSession session )
		{
			m_session = session;
		}


		/// <summary>
		/// Gets an address for a full UPRN by using the highest priority LPI
		/// linked to that UPRN (via the full BPLU).  
		/// 
		/// If multiple LPIs are linked, the official LPI marked as OFFICIAL_ADDR='Y' with the
		/// lowest value in the LOGICAL_STATUS field ('Approved Preferred' takes priority over 'Alternative')
		/// will be returned.
		/// 
		/// If no LPI is linked, null will be returned.
		/// </summary>
		/// <param name="strUprn">The requested UPRN.</param>
		/// <returns>An address string.</returns>
		public String GetBestMatchingLpiAddress( String strUprn )
		{
			Lpi lpi = GetBestMatchingLpiByUprn( strUprn );
			if ( lpi == null )
				return null;

			return lpi.Address;
		}

		/// <summary>
		/// Gets the highest priority LPI linked to a UPRN (via the BLPU).
		/// 
		/// If multiple LPIs are linked, the official LPI marked as OFFICIAL_ADDR='Y' with the
		/// lowest value in the LOGICAL_STATUS field ('Approved Preferred' takes priority over 'Alternative')
		/// will be returned.
		/// 
		/// If no LPI is linked, null will be returned.
		/// </summary>
		/// <param name="strUprn">The requested UPRN.</param>
		/// <returns>An LPI.</returns>
		public Lpi GetBestMatchingLpiByUprn( String strUprn )
		{
			// The '=' subquery expects at most one BLPU per UPRN. OFFICIAL_ADDR descending puts
			// 'Y' before 'N', and then the lowest LOGICAL_STATUS comes first, so row one is the
			// preferred address.
			String strSql =
				"SELECT * FROM PR_LPI" +
				" WHERE PKEYVAL = " +
				"(SELECT KEYVAL" +
				" FROM PR_BLPU" +
				" WHERE UPRN" +
				"='" +
				SqlFormatter.EscapeApostrophes( strUprn ) + "')" +
				" ORDER BY OFFICIAL_ADDR DESC,LOGICAL_STATUS";

			Type classType = typeof( Lpi );
			ArrayList arrCandidates = m_session.RetrieveObjectList( strSql, classType );
			Lpi[] lpis = (Lpi[]) arrCandidates.ToArray( classType );
			// A UPRN with no BLPU and a BLPU with no LPI both give an empty list, so both return
			// null.
			if ( lpis.Length == 0 )
				return null;

			return lpis[ 0 ];
		}


		/// <summary>
		/// Gets the highest priority LPI linked to a property key value.
		/// 
		/// If multiple LPIs are linked, the official LPI marked as OFFICIAL_ADDR='Y' with the
		/// lowest value in the LOGICAL_STATUS field ('Approved Preferred' takes priority over 'Alternative')
		/// will be returned.
		/// 
		/// If no LPI is linked, null will be returned.
		/// </summary>
		/// <param name="strPKeyval">The requested property key value.</param>
		/// <returns>An LPI.</returns>
		public Lpi GetBestMatchingLpiByPKeyval( String strPKeyval )
		{
			// Uses the same ordering as the UPRN lookup but keys directly on the BLPU key value,
			// so it skips the PR_BLPU subquery.
			String strSql =
				"SELECT * FROM PR_LPI" +
				" WHERE PKEYVAL" +
				" = '" +
				SqlFormatter.EscapeApostrophes( strPKeyval ) +
				"' ORDER BY OFFICIAL_ADDR DESC,LOGICAL_STATUS";

			Type classType = typeof( Lpi );
			ArrayList arrCandidates = m_session.RetrieveObjectList( strSql, classType );
			Lpi[] lpis = (Lpi[]) arrCandidates.ToArray( classType );
			if ( lpis.Length == 0 )
				return null;

			return lpis[ 0 ];
		}


		/// <summary>
		/// Retrieves a BLPU from the local database based on its UPRN.
		/// 
		/// If no BLPU is found, null will be returned.
		/// </summary>
		/// <param name="strUprn">The property's UPRN.</param>
		/// <returns>An initialized PrBlpu object.</returns>
		public Blpu GetBlpuByUprn( String strUprn )
		{
			String strSql = 
				"SELECT * FROM PR_BLPU" 
				+ " WHERE UPRN='" + SqlFormatter.EscapeApostrophes( strUprn ) + "'";

			SelectStatement select = new SelectStatement( strSql );
			// This reads a single object; ValidateUprn treats null as "no BLPU for this UPRN".
			return (Blpu) m_session.RetrieveObject( select, typeof( Blpu ) );
		}


		/// <summary>
		/// Retrieves all of the LPIs from the local database linked to the supplied BLPU key value.
		/// </summary>
		/// <param name="strPropertyKeyVal">The BLPU key value.</param>
		/// <returns>An array of LPIs.</returns>
		public Lpi[] GetLpisByPropertyKeyVal( String strPropertyKeyVal )
		{
			// There is no ORDER BY here, so LPIs come back in database order, unlike the
			// best-match lookups.
			String strSql =
				"SELECT * FROM PR_LPI"
				+ " WHERE PKEYVAL = '" 
				+ SqlFormatter.EscapeApostrophes( strPropertyKeyVal ) + "'";
			return retrieveLpis( strSql );
		}


		/// <summary>
		/// Retrieves all of the LPIs from the local database linked to the supplied UPRN.
		/// </summary>
		/// <param name="strUprn">The UPRN.</param>
		/// <returns>An array of LPIs.</returns>
		public Lpi[] GetLpisByUprn( String strUprn )
		{
			String strSql =
				"SELECT * FROM PR_LPI"
				+ " WHERE PKEYVAL = "
				+ "(SELECT KEYVAL"
				+ " FROM PR_BLPU WHERE "
				+ "UPRN='"
				+ SqlFormatter.EscapeApostrophes( strUprn ) + "')";
			return retrieveLpis( strSql );
		}


		/// <summary>
		/// Retrieves the LPI from the local database with the supplied LPI key value.
		/// </summary>
		/// <param name="strLpiKeyVal">The LPI key value.</param>
		/// <returns>An LPI.</returns>
		public Lpi GetLpiByKeyVal( String strLpiKeyVal )
		{
			String strSql =
				"SELECT * FROM PR_LPI"
				+ " WHERE KEYVAL='"
				+ SqlFormatter.EscapeApostrophes( strLpiKeyVal ) + "'";

			return (Lpi) m_session.RetrieveObject( strSql, typeof( Lpi ) );
		}


		/// <summary>
		/// Retrieves an array of LPIs from the local property database dependant on the
		/// supplied SQL statement.
		/// 
		/// If no LPIs are found, and empty LPI array is returned.
		/// </summary>
		/// <param name="strSql">A SQL SELECT statement.</param>
		/// <returns>An array of LPIs.</returns>
		private Lpi[] retrieveLpis( String strSql )
		{
			Type classType = typeof( Lpi );
			SelectStatement select = new SelectStatement( strSql );
			ArrayList arrLpis = m_session.RetrieveObjectList( select, classType );
			// ToArray with the element type gives a typed Lpi[]. An empty result gives an empty
			// array, not null.
			return (Lpi[]) arrLpis.ToArray( classType );
		}


		/// <summary>
		/// Determines whether or not an LPI with a particular address exists for
		/// the supplied property key value.
		/// </summary>
		/// <param name="strAddress">THe address to search for.</param>
		/// <param name="strPropertyKeyVal">The property key value to search for matching LPIs.</param>
		/// <returns>true if a matching LPI is found, false otherwise.</returns>
		public bool CheckAddressExistsForBlpuKeyVal( String strAddress, String strPropertyKeyVal )
		{
			Lpi[] lpis = GetLpisByPropertyKeyVal( strPropertyKeyVal );
			return findAddressInLpiArray( strAddress, lpis );
		}


		/// <summary>
		/// Determines whether or not an LPI with a particular address exists for
		/// the supplied UPRN.
		/// </summary>
		/// <param name="strAddress">THe address to search for.</param>
		/// <param name="strUprn">The UPRN to search for matching LPIs.</param>
		/// <returns>true if a matching LPI is found, false otherwise.</returns>
		public bool CheckAddressExistsForUprn( String strAddress, String strUprn )
		{
			Lpi[] lpis = GetLpisByUprn( strUprn );
			return findAddressInLpiArray( strAddress, lpis );
		}


		/// <summary>
		/// Determines whether or not an address already exists in the supplied
		/// array of LPIs.
		/// </summary>
		/// <param name="strMatchAddress">The address to check for existence in the array of LPIs.</param>
		/// <param name="arrLpis">The LPI array to search.</param>
		/// <returns>true if a matching LPI is found, false otherwise.</returns>
		private bool findAddressInLpiArray( String strMatchAddress, Lpi[] arrLpis )
		{
			// A null or empty LPI list means no match.
			if ( arrLpis == null || arrLpis.Length == 0 ) 
				return false;

			bool addressFound = false;
			String sourceAddress = null;
			// Both sides go through the same normalisation before they are compared.
			String matchAddress = StringUtils.NormalizeString( strMatchAddress );

			for ( int i = 0; i < arrLpis.Length; i++ )
			{
				Lpi lpi = arrLpis[ i ];
				sourceAddress = StringUtils.NormalizeString( lpi.Address );

				// This is a prefix match: the supplied address only has to be the start of an LPI
				// address, so "1 HIGH STREET" matches "1 HIGH STREET TOWN". An address that is
				// empty after normalisation matches any LPI.
				if ( sourceAddress.IndexOf( matchAddress ) == 0 )
				{
					addressFound = true;
					break;
				}
			}

			return addressFound;
		}


		/// <summary>
		/// Retrieves constraints from the local property database for the supplied
		/// property key value.
		/// </summary>
		/// <param name="strPropertyKeyVal">THe property key value.</param>
		/// <returns>An array of property constraints.</returns>
		public PropertyConstraint[] GetBlpuConstraints( String strPropertyKeyVal )
		{
			// A null or empty key returns null, not an empty array, so callers must handle both.
			if ( StringUtils.StringIsNullOrEmpty( strPropertyKeyVal ) )
				return null;

			// IN collapses duplicate PRCNLINK rows, so each linked constraint is returned once.
			String strSql = 
				"SELECT * FROM PRCONSTRNT" 
				+ " WHERE "
				+ "KEYVAL"
				+ " IN (SELECT "
				+ "PRCNKEYVAL"
				+ " FROM PRCNLINK WHERE "
				+ "PRPRKEYVAL='"
				+ SqlFormatter.EscapeApostrophes( strPropertyKeyVal ) + "')";

			Type classType = typeof( PropertyConstraint );
			ArrayList arrRetrieved = m_session.RetrieveObjectList( strSql, classType );
			return (PropertyConstraint[]) arrRetrieved.ToArray( classType );
		}


		/// <summary>
		/// Retrieves the additional info record for the specified property.
		/// </summary>
		/// <param name="strPropertyKeyVal">The property key value.</param>
		/// <returns>An additional info record for the specified property.</returns>
		public BlpuAdditionalInfo GetBlpuAdditionalInfo( String strPropertyKeyVal )
		{
			// Same null or empty guard as for constraints. At most one record is read for the
			// property.
			if ( StringUtils.StringIsNullOrEmpty( strPropertyKeyVal ) )
				return null;

			String strSql = 
				"SELECT * FROM PR_ADD_BLPU_INFO"
				+ " WHERE "
				+ "PKEYVAL"
				+ "='"
				+ SqlFormatter.EscapeApostrophes( strPropertyKeyVal )
				+ "'";

			Type classType = typeof( BlpuAdditionalInfo );
			return (BlpuAdditionalInfo) m_session.RetrieveObject( strSql, classType );

		}


		/// <summary>
		/// Retrieves a substreet record by its unique ID.
		/// </summary>
		/// <param name="substreetID">The unique substreet ID.</param>
		/// <returns>The substreet record for the specified ID.</returns>
		public PrSubstreet GetSubstreetByID( NullableDecimal substreetID )
		{
			// The ID is numeric and written unquoted, so no apostrophe escaping applies.
			String strSql = 
				"SELECT * FROM SUBSTREET"
				+ " WHERE "
				+ "SUBSTREETID"
				+ "="
				+ substreetID.Value;

			return (PrSubstreet) m_session.RetrieveObject( strSql, typeof( PrSubstreet ) );
		}


		/// <summary>
		/// Retrieves a street by its unique key.
		/// </summary>
		/// <param name="strStreetKeyVal">The unique key of the required street record.</param>
		/// <returns>The matching street record, or null if none is found.</returns>
		public PrStreet GetStreetByKeyVal( String strStreetKeyVal )
		{
			String strSql = 
				"SELECT * FROM PR_STREET" +
				" WHERE " +
				"KEYVAL" +
				"='" +
				SqlFormatter.EscapeApostrophes( strStreetKeyVal ) + "'";
			// Returns null when no row has this key.
			return (PrStreet) m_session.RetrieveObject( strSql, typeof( PrStreet ) );
		}


		/// <summary>
		/// Retrieves a street description by its unique key.
		/// </summary>
		/// <param name="strStreetDescKeyVal">The unique key of the required street description record.</param>
		/// <returns>The matching street description record, or null if none is found.</returns>
		public PrStreetDescription GetStreetDescriptionByKeyVal( String strStreetDescKeyVal )
		{
			String strSql = 
				"SELECT * FROM PR_ST_DESC" +
				" WHERE " +
				"KEYVAL" +
				"='" +
				SqlFormatter.EscapeApostrophes( strStreetDescKeyVal ) + "'";
			return (PrStreetDescription) m_session.RetrieveObject( strSql, typeof( PrStreetDescription ) );
		}


		/// <summary>
		/// When given a street value it will retrieve the Esu for the given street.
		/// </summary>
		/// <param name="strStreetKeyValue">The street key value</param>
		/// <returns>The Esu street link record</returns>
		public PrEsuStreetLink[] GetEsuStreetLinksByStreet( String strStreetKeyValue )
		{
			// Only the WHERE clause is written by hand; the builder supplies the rest of the
			// statement for PrEsuStreetLink.
			String strWhere = "ST_KEYVAL='" + SqlFormatter.EscapeApostrophes( strStreetKeyValue ) + "'";
			Type classType = typeof( PrEsuStreetLink );
			SelectStatement select = SelectStatementBuilder.BuildStatementWithWhereSql( classType, strWhere );
			return (PrEsuStreetLink[]) m_session.RetrieveObjectList( select, classType ).ToArray( classType );
		}


		/// <summary>
		/// Retrieves all the UPRNs allocated to a substreet.
		/// </summary>
		/// <param name="substreetID">The unique substreet ID.</param>
		/// <returns>An array of UPRNs that are allocated to the specified substreet.</returns>
		public PrSubstreetBlpu[] GetSubstreetBlpus( Decimal substreetID )
		{
			String strWhere = "SUBSTID=" + substreetID.ToString();
			Type classType = typeof( PrSubstreetBlpu );	
			SelectStatement select = SelectStatementBuilder.BuildStatementWithWhereSql( classType, strWhere );
			// DISTINCT drops identical rows, so a link recorded twice with the same values comes
			// back once.
			select.UseSelectDistinct = true;
			return (PrSubstreetBlpu[]) m_session.RetrieveObjectList( select, classType ).ToArray( classType );
		}
	}
}
