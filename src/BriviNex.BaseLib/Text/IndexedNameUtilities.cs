using System;
using System.Globalization;
using System.Runtime.InteropServices;
using JetBrains.Annotations;
using BriviNex.BaseLib.Diagnostics;
using BriviNex.BaseLib.Extensions.Internal;

namespace BriviNex.BaseLib.Text;

/// <summary>
/// Provides methods pertinent to indexed names.
/// </summary>
[ComVisible(false)]
public static class IndexedNameUtilities
{
    /// <summary>
    /// Returns a name representing an integer index.
    /// </summary>
    [NotNull]
    public static string FormatNameFromIndex(int index)
    {
        // Validate arguments
        Always.Requires<ArgumentOutOfRangeException>(index >= 0, nameof(index));

        //
        // Note: The name is a literal "#" followed by a non-negative integer number.
        //
        return FormattableString.Invariant($"#{index}");
    }

    /// <summary>
    /// Returns a value indicating whether a name looks like an index (one that could be obtained using <see cref="FormatNameFromIndex"/>).
    /// </summary>
    public static bool NameIsIndex([NotNull] string name)
    {
        // Validate arguments
        Always.RequiresNotNull(name, nameof(name));

        // Quick check: it examines the leading characters only
        return name.StartsWith("#", StringComparison.Ordinal) && !name.StartsWith("##", StringComparison.Ordinal);
    }

    /// <summary>
    /// Returns a value indicating whether a name matches the form of names as returned by <see cref="FormatNameFromIndex"/>,
    /// and if so, also returns the index.
    /// </summary>
    public static bool TryParseIndexFromName([NotNull] string name, out int index)
    {
        // Validate arguments
        Always.RequiresNotNull(name, nameof(name));

        //
        // Note: The name is a literal "#" followed by a non-negative integer number.
        //

        // The "index" must be assigned on all return paths.
        index = 0;

        // Must fulfill "NameIsIndex" already
        if (!NameIsIndex(name))
        {
            // A name starting with "##" is excluded, so "##5" is not an index.
            return false;
        }

        // Attempt to parse the number following the "#"
        var success = int.TryParse(name.Mid(1), NumberStyles.Integer, CultureInfo.InvariantCulture, out var tempIndex);
        // NumberStyles.Integer accepts surrounding white space and a leading sign, so "#+5" and "#
        // 5" both give 5. A value outside the int range, such as "#99999999999", fails.
        if (!success)
        {
            return false;
        }

        // Negative
        if (tempIndex < 0)
        {
            // "#-1" parses as an int, but it is refused so that accepted names stay in the
            // non-negative range FormatNameFromIndex produces.
            return false;
        }

        // Success
        index = tempIndex;
        return true;
    }
}
