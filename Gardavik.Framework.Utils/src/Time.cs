using System;

namespace Gardavik.Framework.Utils
{
    public class Time
    {
        /// <summary>
        /// Validate and Normalize string date using specified format (eg. yyyyMMdd)
        /// </summary>
        /// <param name="date">Date in string format</param>
        /// <returns>DateTime</returns>
        public static DateTime? ConvertDate(string date, string format = "yyyyMMdd")
        {
            DateTime tempDate;
            // Only input that matches the format exactly is accepted. The invariant culture keeps
            // parsing independent of machine settings.
            if (DateTime.TryParseExact(date, format, System.Globalization.CultureInfo.InvariantCulture, System.Globalization.DateTimeStyles.None, out tempDate))
            {
                return tempDate;
            }

            // Null, empty or malformed text gives null rather than an exception.
            return null;
        }

    }
}
