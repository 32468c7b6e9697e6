using System;

// Type visibility SHALL be kept to the minimum. DO NOT CHANGE class visibility unless you really are not interested
// in the design of consistent, integrated, well-thought out, stable public interface of this product.  Instead,
// expose the features on the Easy APIs.

namespace BriviNex.EasyOpc.UA.Utilities.Implementation
{
    /// <summary>
    /// A collection of static methods related to UA version time.
    /// </summary>
    internal static class UAVersionTimeUtilities
    {
        /// <summary>
        /// Gets the maximum encodable <see cref="DateTime"/>.
        /// </summary>
        public static DateTime MaximumDateTime
        {
            // Version time counts whole seconds from 2000-01-01 in an unsigned 32-bit range, so
            // 4294967295 seconds (about 136 years) is the largest encodable value.
            get { return new DateTime(2000, 1, 1, 0, 0, 0).AddSeconds(4294967295d); }
        }

        /// <summary>
        /// Gets the minimum encodable <see cref="DateTime"/>, other than <see cref="DateTime.MinValue"/>.
        /// </summary>
        public static DateTime MinimumDateTime
        {
            // Zero is reserved to map to DateTime.MinValue, so the smallest real date is one
            // second past the epoch.
            get { return new DateTime(2000, 1, 1, 0, 0, 0).AddSeconds(1d); }
        }

        /// <summary>
        /// Converts <see cref="DateTime"/> to UA version time.
        /// </summary>
        public static Int64 FromDateTime(DateTime dateTime)
        {
            // The conversion to 64-bit integer truncates anything below 1 second.

            if (dateTime == DateTime.MinValue)
                return 0;

            // The cast truncates toward zero, so 2000-01-01 00:00:01.9 gives 1, and a date before
            // the epoch gives a negative number that IsValid(Int64) rejects.
            return (Int64) ((dateTime - new DateTime(2000, 1, 1, 0, 0, 0)).TotalSeconds);
        }

        /// <summary>
        /// Determines whether <see cref="DateTime"/> can be converted to version time.
        /// </summary>
        public static Boolean IsValid(DateTime dateTime)
        {
            // DateTime.MinValue is accepted separately because it round-trips through version time
            // 0.
            return (dateTime == DateTime.MinValue) || (MinimumDateTime <= dateTime && dateTime <= MaximumDateTime);
        }

        /// <summary>
        /// Determines whether UA version time is valid.
        /// </summary>
        public static Boolean IsValid(Int64 versionTime)
        {
            return 0L <= versionTime && versionTime <= 4294967295L;
        }

        /// <summary>
        /// Converts UA version time to <see cref="DateTime"/>.
        /// </summary>
        public static DateTime ToDateTime(Int64 versionTime)
        {
            // Zero is the "no version time" value and maps back to DateTime.MinValue, not to the
            // epoch itself.
            if (versionTime == 0)
                return DateTime.MinValue;

            return new DateTime(2000, 1, 1, 0, 0, 0).AddSeconds(versionTime);
        }
    }
}
