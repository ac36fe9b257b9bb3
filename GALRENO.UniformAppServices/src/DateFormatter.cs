using System;

namespace GALRENO.UniformAppServices
{
	/// <summary>
	/// Formats dates and times
	/// </summary>
	public class DateFormatter
	{
		#region CONSTANTS
		// WARNING !!!
		// Don't do anything stupid, like, you know, change these!
		// They're here as a convenience
		private const string m_DATE_SEPARATOR = "/";
		/// <summary>
		/// These separators must match the masks in SqlFormatter; changing them makes the generated
		/// TO_DATE text fail to parse.
		/// </summary>
		private const string m_TIME_SEPARATOR = ":";
		#endregion

		//PRIVATE c'TOR
		private DateFormatter(){}

		/// <summary>
		/// Takes a date and formats it using the following format:
		/// DD/MM/YYYY
		/// </summary>
		/// <param name="datVal">The date to format</param>
		/// <returns>A string containing the formated date</returns>
		public static string GetFormattedDate(DateTime datVal)
		{
			// Day and month become two digits; the year is only padded to two, so years below 1000
			// come out shorter than the YYYY mask.
			string formattedDate = TwoDigitPad(datVal.Day.ToString()) + DateFormatter.m_DATE_SEPARATOR +
				TwoDigitPad(datVal.Month.ToString()) + DateFormatter.m_DATE_SEPARATOR +
				TwoDigitPad(datVal.Year.ToString());
			return formattedDate;
		}

		/// <summary>
		/// Formats Time as a string in HH:MM:SS format
		/// </summary>
		/// <param name="datVal">Date with time to convert</param>
		/// <returns>Formatted time string</returns>
		public static string GetFormattedTime(DateTime datVal)
		{
			// Seconds are added to HH:MM, so 9:05:07 becomes "09:05:07". Hour runs 0 to 23, which
			// matches HH24.
			string strOut = DateFormatter.GetFormattedShortTime(datVal) + DateFormatter.m_TIME_SEPARATOR + 
							TwoDigitPad(datVal.Second.ToString());
			return strOut;
		}

		/// <summary>
		/// Returns the time portion of the date value as a string using the short
		/// format -> HH:MM
		/// </summary>
		/// <param name="datVal">Date with time to convert</param>
		/// <returns>Formatted time string</returns>
		public static string GetFormattedShortTime(DateTime datVal)
		{
			string strOut =  TwoDigitPad(datVal.Hour.ToString()) + DateFormatter.m_TIME_SEPARATOR + 
							TwoDigitPad(datVal.Minute.ToString());
			return strOut;
		}

		/// <summary>
		/// Takes a date and time and formats it using the following format:
		/// DD/MM/YYYY HH:MM:SS
		/// </summary>
		/// <param name="date">The date and time to format</param>
		/// <returns>A string containing the formated date and time</returns>
		public static string GetFormattedDateTime(DateTime date)
		{
			string strFormattedDate = DateFormatter.GetFormattedDate(date);
			string strFormattedTime = DateFormatter.GetFormattedTime(date);
			return strFormattedDate + " " + strFormattedTime;
		}

		/// <summary>
		/// Takes a date and converts the day to an ordinal format.
		/// </summary>
		/// <param name="date">The date to format</param>
		/// <returns>The "Ordinal" formatted day of the month (1st, 2nd, 3rd, etc)</returns>
		public static string DayToOrdinal(DateTime date)
		{
			int day = date.Day;
			string strDay = day.ToString();

			// 11, 12 and 13 take "th" even though they end in 1 to 3; the other days use their
			// last digit, giving 21st, 22nd and 23rd.
			if(day >= 11 && day <= 13)
			{
				strDay += "th";
			}
			else if(strDay.EndsWith("1"))
			{
				strDay += "st";
			}
			else if(strDay.EndsWith("2"))
			{
				strDay += "nd";
			}
			else if(strDay.EndsWith("3"))
			{
				strDay += "rd";
			}
			else
			{
				strDay += "th";
			}

			return strDay;
		}

		/// <summary>
		/// Converts a string of length 1 into a sting of length 2
		/// padded with zero. If the format's length is already 2,
		/// it just returns it.
		/// </summary>
		/// <param name="s">The string</param>
		/// <returns>A two digit string</returns>
		public static string TwoDigitPad(string s)
		{
			// An empty string becomes "00". A string of two or more characters is returned
			// unchanged, so "123" stays "123". Null throws.
			if(s.Length < 2)
			{
				s = s.PadLeft(2, '0');
			}
			
			return s;
		}
	}
}
