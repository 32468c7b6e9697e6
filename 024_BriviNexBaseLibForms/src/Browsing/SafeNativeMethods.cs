/*
 * Declares the Windows shlwapi StrCmpLogicalW function, which compares strings with runs of digits
 * treated as numbers.
 */
using System.Diagnostics.CodeAnalysis;
using System.Runtime.InteropServices;
using JetBrains.Annotations;

namespace BriviNex.BaseLib.Forms.Browsing
{
    /// <summary>
    /// Safe native methods.
    /// </summary>
    internal static class SafeNativeMethods
    {
        /// <summary>
        /// Returns a negative, zero or positive value, so that "Item2" sorts before "Item10".
        /// </summary>
        [DllImport("shlwapi.dll", EntryPoint = "StrCmpLogicalW", CharSet = CharSet.Unicode)]
        [SuppressMessage("Microsoft.Security", "CA5122:PInvokesShouldNotBeSafeCriticalFxCopRule")]  // Allowed to provide library interface
        public static extern int StrCmpLogicalW([NotNull] string psz1, [NotNull] string psz2);
    }
}
