using System;
using System.Globalization;
using System.Runtime.InteropServices;

using JetBrains.Annotations;

using BriviNex.BaseLib.Diagnostics;
using BriviNex.BaseLib.Extensions.Internal;

namespace BriviNex.BaseLib.Utilities.Internal;

/// <summary>
/// <see cref="UInt32"/>-related utility methods.
/// </summary>
[ComVisible(false)]
public static class UInt32Utilities
{
    /// <summary>
    /// Converts the string representation of a number to its 32-bit unsigned integer equivalent.
    /// Also allows hexadecimal numbers prefixed with 0x or &amp;H.
    /// </summary>
    [PublicAPI]
    public static uint ParseAllowHex([NotNull] string s)
    {
        Always.RequiresNotNull(s);

        s = s.TrimStart();
        // Both prefixes are matched case-insensitively, so "0X1F" and "&h1f" are accepted. Leading
        // whitespace has already been trimmed before the check.
        if (!s.StartsWith("0x", StringComparison.OrdinalIgnoreCase) && !s.StartsWith("&h", StringComparison.OrdinalIgnoreCase))
        {
            // The decimal path uses the current culture and default integer styles, so a leading
            // sign or thousands separators depend on those rules.
            return uint.Parse(s);
        }

        // Drops the two prefix characters. Hex parsing allows trailing but not leading whitespace,
        // so "0x 1F" fails, and values above FFFFFFFF throw OverflowException.
        return uint.Parse(s.Mid(2), NumberStyles.AllowTrailingWhite | NumberStyles.AllowHexSpecifier);
    }
}
