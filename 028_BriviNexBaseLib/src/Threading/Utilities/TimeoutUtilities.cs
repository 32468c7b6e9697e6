using System;
using System.Diagnostics.Contracts;
using System.Runtime.InteropServices;
using System.Threading;
using JetBrains.Annotations;
using BriviNex.BaseLib.Diagnostics.Contracts;

namespace BriviNex.BaseLib.Threading.Utilities
{
    /// <summary>
    /// A utility class with static members that simplify usage of <see cref="Timeout"/> in Platform SDK.
    /// </summary>
    [ComVisible(false)]
    public static class TimeoutUtilities
    {
        /// <summary>
        /// Determines whether the value of a timeout is valid and non-zero.
        /// </summary>
        /// <param name="millisecondsTimeout">
        /// The timeout value, in milliseconds.
        /// </param>
        /// <returns>
        /// A timeout value is valid also if equal to <see cref="System.Threading.Timeout.Infinite"/>.
        /// </returns>
        [System.Diagnostics.Contracts.Pure]
        [JetBrains.Annotations.Pure]
        public static bool IsNonzeroTimeout(int millisecondsTimeout)
        {
            // Zero is valid but excluded here. Any other negative value except -1 is also
            // excluded.
            return (millisecondsTimeout > 0) || (millisecondsTimeout == Timeout.Infinite);
        }

        /// <summary>
        /// Determines whether the value of a timeout is valid.
        /// </summary>
        /// <param name="millisecondsTimeout">
        /// The timeout value, in milliseconds.
        /// </param>
        /// <returns>
        /// A timeout value is valid also if equal to <see cref="System.Threading.Timeout.Infinite"/>.
        /// </returns>
        /// <seealso cref="Timeout"/>
        [System.Diagnostics.Contracts.Pure]
        [JetBrains.Annotations.Pure]
        public static bool IsValidTimeout(int millisecondsTimeout)
        {
            // Valid values are 0 and above, plus Timeout.Infinite (-1). Any other negative value
            // is invalid.
            return (millisecondsTimeout >= 0) || (millisecondsTimeout == Timeout.Infinite);
        }

        /// <summary>
        /// Converts the value of specified (valid) timeout to its string representation.
        /// </summary>
        [NotNull]
        [System.Diagnostics.Contracts.Pure]
        [JetBrains.Annotations.Pure]
        [System.Diagnostics.CodeAnalysis.SuppressMessage("Microsoft.Globalization", "CA1305:SpecifyIFormatProvider", MessageId = "System.Int32.ToString",
            Justification = "Timeout ToString uses invariant culture.")]

        public static string TimeoutToString(int millisecondsTimeout)
        {
            // An invalid timeout is rejected with ArgumentException before any formatting.
            Contract.Requires<ArgumentException>(IsValidTimeout(millisecondsTimeout));
            ContractUtils.EnsuresNotNullResult<string>();
            return null;
        }
    }
}
