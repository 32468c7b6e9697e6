using System;
using System.Runtime.InteropServices;
using JetBrains.Annotations;
using BriviNex.BaseLib.Diagnostics;

namespace BriviNex.BaseLib.Utilities.Internal
{
    /// <summary>
    /// Provides utility methods associated with the <see cref="Guid" /> structure.
    /// </summary>
    [ComVisible(false)]
    public static class GuidUtilities
    {
        /// <summary>
        /// Attempts to match two <see cref="Guid"/> values.
        /// </summary>
        /// <param name="first">First <see cref="Guid" /> value.</param>
        /// <param name="second">Second <see cref="Guid" /> value.</param>
        /// <returns>Boolean value indicating whether either value is empty, or the values are equal.</returns>
        public static bool Match(Guid first, Guid second)
        {
            // If either is empty, return true
            if (first == Guid.Empty) { return true; }
            // An empty GUID acts as a wildcard, so Match(Guid.Empty, x) is true for any x.
            if (second == Guid.Empty) { return true; }

            // They are equal, if their guids match
            return first == second;
        }

        /// <summary>
        /// Parses a string to a <see cref="Guid" /> value.
        /// An empty string is converted to the empty <see cref="Guid" /> value.
        /// </summary>
        /// <param name="input">Literal for parsing.</param>
        /// <returns>Parsed <see cref="Guid" /> value.</returns>
        public static Guid ParseEmptyToEmpty([NotNull] string input)
        {
            Always.RequiresNotNull(input, nameof(input));

            // Only the zero-length string maps to Guid.Empty; whitespace still goes to Guid.Parse
            // and throws if it is not a valid GUID.
            return (input.Length > 0 ? Guid.Parse(input) : Guid.Empty);
        }

        /// <summary>
        /// Try to parse a string to a <see cref="Guid" /> value.
        /// An empty string is converted to the empty <see cref="Guid" /> value.
        /// </summary>
        /// <param name="input">Literal for parsing.</param>
        /// <param name="result">Parsed <see cref="Guid" /> value.</param>
        /// <returns>Whether the parsing was successful.</returns>
        public static bool TryParseEmptyToEmpty([NotNull] string input, out Guid result)
        {
            Always.RequiresNotNull(input, nameof(input));

            // A zero-length input counts as a successful parse here, unlike Guid.TryParse.
            if (input.Length == 0)
            {
                result = Guid.Empty;
                return true;
            }
            return Guid.TryParse(input, out result);
        }
        
    }
}
