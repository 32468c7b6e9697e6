/*
 * Declares a P/Invoke binding to the Windows shlwapi StrCmpLogicalW function, which compares two
 * Unicode strings and treats runs of digits as numbers.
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
        /// Returns a negative value, zero or a positive value as psz1 sorts before, equal to or
        /// after psz2; for example, "item2" sorts before "item10".
        /// </summary>
        [SuppressMessage("Microsoft.Security", "CA5122:PInvokesShouldNotBeSafeCriticalFxCopRule")]
        [DllImport("shlwapi.dll", EntryPoint = "StrCmpLogicalW", CharSet = CharSet.Unicode)]
        public static extern int StrCmpLogicalW([NotNull] string psz1, [NotNull] string psz2);
    }
}
