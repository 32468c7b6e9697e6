using System;
using System.Runtime.InteropServices;
using JetBrains.Annotations;
using BriviNex.BaseLib.Diagnostics;

namespace BriviNex.BaseLib.Utilities;

/// <summary>
/// Utility methods for <see cref="Guid"/> struct.
/// </summary>
[ComVisible(false)]
public static class GuidUtilities
{
    /// <summary>
    ///   Returns true if two <see cref="Guid"/> values match;
    ///   i.e. either they are identical, or at least one of them is empty.
    /// </summary>
    /// <param name="first">A first <see cref="Guid"/> value.</param>
    /// <param name="second">A second <see cref="Guid"/> value.</param>
    public static bool Match(Guid first, Guid second)
    {
        // An empty first value matches any second value, including a non-empty one, so the check
        // runs before any equality test.
        if (first == Guid.Empty)
            return true;

        if (second == Guid.Empty)
            return true;

        // Reached only when both values are non-empty; then only identical values match.
        return (first == second);
    }

    /// <summary>
    ///   Parses a string value, treating an empty string as an empty
    ///   <see cref="Guid"/> value.
    /// </summary>
    /// <param name="input">The string to parse.</param>
    /// <returns>A <see cref="Guid"/> value.</returns>
    public static Guid ParseEmptyToEmpty([NotNull] string input)
    {
        Always.RequiresNotNull(input, nameof(input));

        // Only empty text maps to Guid.Empty; any other text that is not a valid Guid makes
        // Guid.Parse throw.
        return (!(string.IsNullOrEmpty(input)) ? Guid.Parse(input) : Guid.Empty);
    }
}
