/*
 * Exposes the comctl32 call that builds an icon from one image-list entry.
 */
using System.Runtime.InteropServices;

namespace BriviNex.BaseLib.Shell
{
    internal static class ImageLists
    {
        /// <summary>
        /// The caller destroys the returned HICON; zero means failure, readable through
        /// GetLastWin32Error.
        /// </summary>
        public static class NativeMethods
        {
            // https://msdn.microsoft.com/en-us/library/windows/desktop/bb761002.aspx
            [DllImport("comctl32.dll", SetLastError = true)]
            public static extern System.IntPtr ImageList_GetIcon(System.IntPtr himl, int i, int flags);
        }
    }
}
