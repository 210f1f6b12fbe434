using System;
using System.Globalization;

namespace CyviMex.Sample.Helper
{
    public static class DateTimeExtension
    {
        /// <summary>
        /// The same text on every device, whatever its language.
        /// </summary>
        public static string ToStringFormatted(this DateTime v_date, string v_format)
        {
            return v_date.ToString(v_format, CultureInfo.InvariantCulture);
        }
    }
}
