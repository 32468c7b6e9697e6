using System;
using System.Runtime.InteropServices;

using JetBrains.Annotations;


namespace BriviNex.BaseLib.Extensions
{
    /// <summary>
    /// Provides extension methods on the <c>System.DateTime</c> class or interface.
    /// </summary>
    [ComVisible(false)]
    public static class DateTimeExtension
    {
        /// <summary>
        /// Converts the date and time given by this instance to FILETIME value (UTC), and supports values 
        /// <c>DateTime.MinValue</c> and <c>DateTime.MaxValue</c>. In such cases, FILETIME value of 0 and -1 is used.
        /// </summary>
        /// <param name="dateTime">
        /// This object.
        /// </param>
        /// <returns>
        /// FILETIME value of the date and time (UTC), 0 or -1. 
        /// </returns>
        public static long ToFileTimeUtcLimits(this DateTime dateTime)
        {
            // MinValue would map to a time before 1601, for which ToFileTimeUtc throws, so it is
            // mapped to 0 instead.
            if (dateTime == DateTime.MinValue)
                return 0L;
            // -1 is all bits set as a FILETIME, standing in for "no upper limit"; it is returned
            // before ToFileTimeUtc is reached.
            if (dateTime == DateTime.MaxValue)
                return -1L;
            // Local or Unspecified kinds are converted to UTC by ToFileTimeUtc itself.
            return dateTime.ToFileTimeUtc();
        }
    }
}
