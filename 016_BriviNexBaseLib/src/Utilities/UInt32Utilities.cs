using System;

using BriviNex.BaseLib.Extensions.Internal;

namespace BriviNex.BaseLib.Utilities
{
    /// <summary>
    /// Provides <i>UInt32</i> utilities and extensions methods.
    /// </summary>
    [System.Runtime.InteropServices.ComVisible(false)]
    public static class UInt32Utilities
    {
        /// <summary>
        /// Converts the specified string to its 32-bit unsigned integer equivalent, allowing hexadecimal notation.
        /// </summary>
        /// <param name="s">The string any valid representation of a 32-bit unsigned integer.
        /// String may start with "0x" or "&amp;h", which causes it to be parsed as hexadecimal.</param>
        /// <returns>
        /// 32-bit unsigned integer value corresponding to <paramref name="s"/>.
        /// </returns>
        public static uint ParseAllowHex([JetBrains.Annotations.NotNull] string s)
        {
            #region Argument Validation

            Diagnostics.Always.RequiresNotNull(s, nameof(s));

            #endregion

            // Trailing white space is left for the parse styles, which allow it in both branches.
            s = s.TrimStart();
            // The "0x" prefix matches in any case, but "&h" matches only as written, so "&H1F"
            // falls through to decimal parsing and fails. Leading white space is trimmed first, so
            // " 0x1F" yields 31.
            if (s.StartsWith("0x", StringComparison.OrdinalIgnoreCase) || s.StartsWith("&h"))
                return UInt32.Parse(s.Mid(2), System.Globalization.NumberStyles.AllowHexSpecifier | System.Globalization.NumberStyles.AllowTrailingWhite);
            else
                return UInt32.Parse(s);
        }
    }
}
