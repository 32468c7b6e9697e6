using System;
using System.Runtime.InteropServices;
using JetBrains.Annotations;

// ReSharper disable InconsistentNaming
namespace BriviNex.BaseLib.Forms.Browsing.Parts
{

internal static class SafeNativeMethods
{

    #region Unmanaged methods

    /// <summary>
    /// Compares with runs of digits taken as numbers, so "file2" sorts before "file10"; the result
    /// is negative, zero or positive like a normal string compare.
    /// </summary>
    [DllImport("shlwapi.dll", CharSet = CharSet.Unicode)]
    public static extern int StrCmpLogicalW([NotNull] String psz1, [NotNull] String psz2);

    #endregion Unmanaged methods
}

}
