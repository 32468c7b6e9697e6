/*
 * Orders strings for display the way the Windows shell's logical comparison does. It calls the
 * native shlwapi function when it can and otherwise uses a managed comparison. A static flag picks
 * the path: it starts false when the Mono runtime type is present, and the first failure to load
 * the library or entry point clears it, so later calls go straight to the managed code.
 */
using System;
using System.Globalization;
using System.Runtime.InteropServices;
using JetBrains.Annotations;

// ReSharper disable InconsistentNaming
namespace BriviNex.BaseLib.Forms.Browsing.Parts
{

internal static class SafeNativeMethods
{

    #region Unmanaged methods

    [DllImport("shlwapi.dll", CharSet = CharSet.Unicode, EntryPoint = "StrCmpLogicalW")]
    private static extern int StrCmpLogicalWNative([NotNull] String psz1, [NotNull] String psz2);

    /// <summary>
    /// Compares two strings as the Windows Explorer does: runs of digits are compared as numbers, the rest without
    /// regard to case. Without the Windows shell library (for example under Mono), an equivalent managed comparison is
    /// used.
    /// </summary>
    public static int StrCmpLogicalW([NotNull] String psz1, [NotNull] String psz2)
    {
        if (s_useNative)
        {
            try
            {
                return StrCmpLogicalWNative(psz1, psz2);
            }
            catch (Exception exception) when (exception is DllNotFoundException || exception is EntryPointNotFoundException)
            {
                s_useNative = false;
            }
        }
        return ManagedStrCmpLogical(psz1, psz2);
    }

    #endregion Unmanaged methods

    private static bool s_useNative = Type.GetType("Mono.Runtime") == null;

    private static int ManagedStrCmpLogical([NotNull] string a, [NotNull] string b)
    {
        int i = 0, j = 0;
        while (i < a.Length && j < b.Length)
        {
            if (char.IsDigit(a[i]) && char.IsDigit(b[j]))
            {
                int si = i, sj = j;
                while (i < a.Length && char.IsDigit(a[i])) i++;
                while (j < b.Length && char.IsDigit(b[j])) j++;
                // Leading zeros are dropped so "007" and "7" compare equal. A shorter remaining
                // run is the smaller number, so "9" sorts before "10" without parsing, even for
                // runs too long for any integer type.
                string da = a.Substring(si, i - si).TrimStart('0'), db = b.Substring(sj, j - sj).TrimStart('0');
                if (da.Length != db.Length)
                    return da.Length < db.Length ? -1 : 1;
                int c = string.CompareOrdinal(da, db);
                if (c != 0)
                    return c < 0 ? -1 : 1;
            }
            else
            {
                // Compares one character at a time under the current culture and folds the result
                // to -1, 0 or 1.
                int c = string.Compare(a[i].ToString(), b[j].ToString(), CultureInfo.CurrentCulture, CompareOptions.IgnoreCase);
                if (c != 0)
                    return c < 0 ? -1 : 1;
                i++;
                j++;
            }
        }
        // Once one side runs out, the side with characters left sorts later. For "file" and
        // "file2", the remaining counts 0 and 1 give -1.
        return (a.Length - i).CompareTo(b.Length - j);
    }
}

}
