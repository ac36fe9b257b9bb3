using System;
using Microsoft.VisualBasic;

namespace GALRENO.UniformAppServices
{
	public class DateUtils
	{
		/// <summary>
		/// These values line up with Microsoft.VisualBasic.FirstDayOfWeek (System = 0, Sunday = 1
		/// through Saturday = 7), which is why the cast in the "w" case works directly.
		/// </summary>
		public enum FirstDayOfWeek
		{
			System = 0,
			Sunday,
			Monday,
			Tuesday,
			Wednesday,
			Thursday,
			Friday,
			Saturday
		}

		private DateUtils()
		{
		}

		/// <summary>
		/// Returns an number that represents the amount of time between two defined dates.
		/// This function supports several units of time for measuring intervals between dates.
		/// </summary>
		/// <param name="howtocompare">The units for conveting the interval between dates to a count of intervals.</param>
		/// <param name="startDate">The starting date for the interval.</param>
		/// <param name="endDate">The ending date for the interval.</param>
		/// <returns></returns>
		public static double DateDiff(string howtocompare, DateTime startDate,DateTime endDate)
		{
			return DateUtils.DateDiff(howtocompare, startDate, endDate, DateUtils.FirstDayOfWeek.System);
		}

		/// <summary>
		/// Returns an number that represents the amount of time between two defined dates.
		/// This function supports several units of time for measuring intervals between dates.
		/// </summary>
		/// <param name="howtocompare">The units for conveting the interval between dates to a count of intervals.</param>
		/// <param name="startDate">The starting date for the interval.</param>
		/// <param name="endDate">The ending date for the interval.</param>
		/// <returns></returns>
		public static double DateDiff(string howtocompare, DateTime startDate, DateTime endDate, DateUtils.FirstDayOfWeek dayOfWeek)
		{
			double diff = 0;
			try
			{
				// The span is end minus start, so an endDate later than startDate gives a positive
				// result, as in the "w" case, which VB computes separately.
				TimeSpan TS = new TimeSpan(endDate.Ticks-startDate.Ticks);

				switch (howtocompare.ToLower())
				{
					// Here "m" means minutes and "mm" means milliseconds.
					case "m":
						diff=Convert.ToDouble(TS.TotalMinutes);
						break;
					case "s":
						diff=Convert.ToDouble(TS.TotalSeconds);
						break;
					case "t":
						diff=Convert.ToDouble(TS.Ticks);
						break;
					case "mm":
						diff=Convert.ToDouble(TS.TotalMilliseconds);
						break;
					case "yyyy":
						// A year is taken as 365 days with no leap-year adjustment, so 730 days
						// gives 2.0.
						diff=Convert.ToDouble(TS.TotalDays/365);
						break;
					case "q":
						diff=Convert.ToDouble((TS.TotalDays/365)*4);
						break;
					case "w":
						diff = DateAndTime.DateDiff("w", startDate, endDate, (Microsoft.VisualBasic.FirstDayOfWeek)dayOfWeek, FirstWeekOfYear.System);
						break;
					case "d":
						diff=Convert.ToDouble(TS.TotalDays);
						break;
					case "h":
						diff=Convert.ToDouble(TS.TotalHours);
						break;
					// Any unrecognised unit falls back to days.
					default:
						diff=Convert.ToDouble(TS.TotalDays);
						break;
				}

			}
			catch (Exception)
			{
				// Any failure, such as a null unit, returns -1; a genuine difference of -1 looks
				// the same.
				diff = -1;
			}

			return diff ;
		}
	}
}
