/*
 * Wraps the Windows StrCmpLogicalW call, which compares strings treating runs of digits as
 * numbers, so "a2" sorts before "a10".
 */
using System.Diagnostics.CodeAnalysis;
using System.Runtime.InteropServices;
//---
using JetBrains.Annotations;

namespace BriviNex.BaseLib.Forms.Browsing.Parts
{
    internal static class SafeNativeMethods
    {
        #region _StrCmpLogicalW PInvokes

        /// <summary>
        /// Returns a negative, zero or positive value; neither argument may be null.
        /// </summary>
        [SuppressMessage("Microsoft.Security", "CA5122:PInvokesShouldNotBeSafeCriticalFxCopRule")]
        [DllImport("shlwapi.dll", CharSet = CharSet.Unicode)]
        public static extern int StrCmpLogicalW([NotNull] string psz1, [NotNull] string psz2);
        #endregion
    }
}
