using System;

using JetBrains.Annotations;

using BriviNex.BaseLib.Diagnostics;

namespace BriviNex.BaseLib.Utilities.Internal
{
    /// <summary>
    /// Sign utilities.
    /// </summary>
    [System.Runtime.InteropServices.ComVisible(false)]
    public static class SignUtilities
    {
        /// <summary>
        /// Sets the cache value if not set yet.
        /// </summary>
        /// <param name="cache">
        /// The cache value to be used/updated.
        /// </param>
        /// <param name="func">
        /// The function returning the cache value.
        /// </param>
        public static Sign CacheSome(ref Sign cache, [NotNull] Func<Sign> func)
        {
            Always.RequiresNotNull(func, nameof(func));

            // Sign.Some marks the unknown state. Any other cached value is final and returned
            // without calling func.
            if (cache != Sign.Some)
                return cache;
            var sign = func();
            // A Some result is returned but not cached, so func runs again on the next call until
            // it yields a definite sign.
            if (sign != Sign.Some)
                cache = sign;
            return sign;
        }

        /// <summary>
        /// Combines the signs.
        /// </summary>
        public static Sign Combine(Sign first, Sign second)
        {
#pragma warning disable CA1829
            // This assumes the underlying values are -1, 0 and 1. The sum is clamped to that
            // range, so Positive plus Negative gives 0, and Positive plus Positive gives 1, not 2.
            return (Sign) Math.Max(-1, Math.Min(((int) first) + ((int) second), 1));
#pragma warning restore
        }

        /// <summary>
        /// True if the signs conflict.
        /// </summary>
        public static bool Conflict(Sign first, Sign second)
        {
            // Only a strict positive against negative pair conflicts. Zero or Some on either side
            // never conflicts.
            return (first == Sign.Negative && second == Sign.Positive)
                   || (first == Sign.Positive && second == Sign.Negative);
        }

        /// <summary>
        /// Returns the maximum sign.
        /// </summary>
        public static Sign Max(Sign first, Sign second)
        {
            // The comparison uses the underlying integer order of Sign, so where Some falls
            // depends on its numeric value.
            return (Sign) Math.Max((int) first, (int) second);
        }

        /// <summary>
        /// Returns the minimum sign.
        /// </summary>
        public static Sign Min(Sign first, Sign second)
        {
            return (Sign) Math.Min((int) first, (int) second);
        }
    }
}
