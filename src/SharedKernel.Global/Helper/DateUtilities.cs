/*
 * Shifts a date by the given days, which may be negative, and formats it in the Umm al-Qura
 * calendar as day/month/year, with day and month zero-padded.
 */
using System.Globalization;

namespace SharedKernel.Global.Helper
{
    public static class DateUtilities
    {
        public static string ConvertDateToHijri(DateTime date, int adjustmentDays)
        {
            var calendar = new UmAlQuraCalendar();
            date = date.AddDays(adjustmentDays);
            return $"{calendar.GetDayOfMonth(date):00}/{calendar.GetMonth(date):00}/{calendar.GetYear(date)}";
        }
    }
}
