using System.Collections;
using System.Runtime.InteropServices;

using JetBrains.Annotations;

namespace BriviNex.BaseLib.Forms.Browsing.Parts
{
    /// <summary>
    /// Provides a string comparer with numeric ordering based on ShlwAPI.StrCmpLogicalW.
    /// </summary>
    /// <remarks>
    /// For example, when comparing strings "1", "10" and "2", this comparer will produce
    /// results in a numerically ascending order: "1", "2" and "10".
    /// </remarks>
    /// <seealso href="https://msdn.microsoft.com/en-us/library/windows/desktop/bb759947(v=vs.85).aspx">StrCmpLogicalW</seealso>
    internal class StringLogicalComparer : IComparer
    {
        public int Compare(object x, object y)
        {
            // Non-string values are compared by their ToString text, and null stays null so it
            // still sorts first.
            return Compare(x as string ?? x?.ToString(), y as string ?? y?.ToString());
        }

        /// <summary>
        /// Compares two strings.
        /// </summary>
        public static int Compare(
            [CanBeNull]
            string strX,

            [CanBeNull]
            string strY
            )
        {
            // Null sorts before any string and two nulls are equal, so the native call below never
            // receives null.
            if (strX == null)
            {
                if (strY == null)
                {
                    return 0;
                }

                return -1;
            }

            if (strY == null)
            {
                return 1;
            }

            // Digit runs compare by numeric value, so "2" sorts before "10". (The shared copy, which compares in managed
            // code where shlwapi is missing, as under Mono.)
            return Browsing.Parts.SafeNativeMethods.StrCmpLogicalW(strX, strY);
        }

        internal static class SafeNativeMethods
        {
            /// <summary>
            /// Unicode marshaling matches the wide-character W entry point.
            /// </summary>
            [DllImport("shlwapi.dll", CharSet = CharSet.Unicode)]
            // ReSharper disable once InconsistentNaming
            public static extern int StrCmpLogicalW([NotNull] string psz1, [NotNull] string psz2);
        }
    }
}
