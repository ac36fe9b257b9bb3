using System;
using System.Collections;

namespace GALRENO.UniformAppServices
{
	/// <summary>
	/// Provides utilities for formating sql statements
	/// </summary>
	public class SqlFormatter
	{
		#region CONSTANTS
		
		/// <summary>
		/// Oracle format masks matching DateFormatter output. The TO_DATE methods below spell out
		/// the same masks inline, so a change here must be made there too.
		/// </summary>
		public const string DBMS_DATEFORMAT = "DD/MM/YYYY";
		public const string DBMS_DATETIMEFORMAT = "DD/MM/YYYY HH24:MI:SS";
		public const string DBMS_TIMEFORMAT = "HH24:MI:SS";

		#endregion //CONSTANTS

		//PRIVATE c'TOR
		private SqlFormatter(){}

		/// <summary>
		/// Escapes one apostrophe with another to prepare a string for insertion
		/// into a database.
		/// </summary>
		/// <param name="strInput">the input string</param>
		/// <returns>Copy of the input with apostrophes replaced with double apostrophes</returns>
		public static string EscapeApostrophes(string strInput)
		{
			// Doubling each quote lets the value sit inside a single-quoted SQL literal: O'Brien
			// becomes O''Brien. Null is returned unchanged.
			if(strInput != null)
			{
				return strInput.Replace("'", "''");
			}
			else return strInput;
		}

		/// <summary>
		/// Converts the backslash into a double backslash (escaped backslash) required for most 
		/// systems when inserting strings into a database.
		/// </summary>
		/// <param name="strInput"></param>
		/// <returns></returns>
		public static string EscapeBackSlash(string strInput)
		{
			// C:\dir becomes C:\\dir. Null is returned unchanged.
			if(strInput != null)
			{
				return strInput.Replace(@"\", @"\\");
			}
			else return strInput;
		}

		/// <summary>
		/// Wraps a string in apostrophes 
		/// </summary>
		/// <param name="strInput"></param>
		/// <returns></returns>
		public static string WrapStringWithApostrophes(string strInput)
		{
			// No escaping is done, so an input containing an apostrophe ends the literal early
			// unless it was escaped first. Null gives ''.
			return "'" + strInput + "'";
		}

		/// <summary>
		/// Wraps all of the strings in a string array with apostrophes
		/// </summary>
		/// <param name="stringArrayInput">Array of strings to be wrapped</param>
		/// <returns>A copy of the input array wrapped in apostrophes</returns>
		public static string[] WrapStringArrayWithApostrophes(string[] stringArrayInput)
		{
			// Null or empty input gives a new empty array, never null. A null element becomes ''.
			if(stringArrayInput != null && stringArrayInput.Length > 0)
			{
				ArrayList outArr = new ArrayList();

				foreach(string s in stringArrayInput)
				{
					outArr.Add(WrapStringWithApostrophes(s));
				}
				return (string[])outArr.ToArray(typeof(string));
			}
			else
			{
				return new string[0];
			}
		}

		/// <summary>
		/// Converts a Date into a string using Oracle's TO_DATE function for inserting into a database
		/// Uses the string format "DD/MM/YYYY".
		/// </summary>
		/// <param name="datVal">the date to convert</param>
		/// <returns>A string formatted for the Oracle TO_Date function</returns>
		public static string DateAsOraToDateString(DateTime datVal)
		{
			// Day and month are zero-padded to two digits so the text fits the DD/MM/YYYY mask.
			string dateString = DateFormatter.GetFormattedDate(datVal);
			return "TO_DATE('" + dateString + "', '" + DBMS_DATEFORMAT + "')";
		}

		/// <summary>
		/// Converts a Date into a string using Oracle's TO_DATE function for inserting into a database
		/// Uses the string format "DD/MM/YYYY HH24:MI:SS".
		/// </summary>
		/// <param name="datVal">the date to convert</param>
		/// <returns>A string formatted for the Oracle TO_Date function</returns>
		public static string DateTimeAsOraToDateString(DateTime datVal)
		{
			string dateString = DateFormatter.GetFormattedDateTime(datVal);
			return "TO_DATE('" + dateString + "', '" + DBMS_DATETIMEFORMAT + "')";
		}

		/// <summary>
		/// Converts a Date into a string using Oracle's TO_DATE function for inserting into a database
		/// Uses the string format "HH24:MI:SS".
		/// </summary>
		/// <param name="datVal">the date to convert</param>
		/// <returns>A string formatted for the Oracle TO_Date function</returns>
		public static string TimeAsOraToDateString(DateTime datVal)
		{
			// With only a time mask, Oracle's TO_DATE fills in the first day of the current month
			// as the date.
			string dateString = DateFormatter.GetFormattedTime(datVal);
			return "TO_DATE('" + dateString + "','" + DBMS_TIMEFORMAT + "')";
		}

		/// <summary>
		/// Works the same as DateAsOraToDateString, but always uses DateTime.Now
		/// </summary>
		/// <returns></returns>
		public static string CurrentDateAsOraToDateString()
		{
			// DateTime.Now is the local time of the machine running this code, not the database
			// server's time.
			return DateAsOraToDateString(DateTime.Now);
		}

		/// <summary>
		/// Works the same as DateTimeAsOraToDateString, but always uses DateTime.Now
		/// </summary>
		/// <returns></returns>
		public static string CurrentDateTimeAsOraToDateString()
		{
			return DateTimeAsOraToDateString(DateTime.Now);
		}
	}
}
