/*
 * Formats a date as a two-digit day with an English ordinal suffix, then the full month name and
 * the four-digit year.
 */
using System;

namespace AlmeTix.Shared.Extensions
{
    public static class DateTimeExtensions
    {
        public static string ToStringWithOrdinalDay(this DateTime d)
        {
            // Days 11, 12 and 13 reach the default and get "th". Because of "dd", day 2 is written
            // "02nd".
            switch (d.Day)
            {
                case 1:
                case 21:
                case 31: return d.ToString("dd'st' MMMM yyyy");
                case 2:
                case 22: return d.ToString("dd'nd' MMMM yyyy");
                case 3:
                case 23: return d.ToString("dd'rd' MMMM yyyy");
                default: return d.ToString("dd'th' MMMM yyyy");
            }
        }
    }
}
