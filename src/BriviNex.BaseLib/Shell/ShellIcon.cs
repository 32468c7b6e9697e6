namespace BriviNex.BaseLib.Shell
{
    #region Using Directives

    using System;
    using System.Drawing;
    using System.Diagnostics.CodeAnalysis;
    using System.Runtime.InteropServices;
    using System.Security;

    using JetBrains.Annotations;

    using BriviNex.BaseLib.Diagnostics.Contracts;

    #endregion

    /// <summary>
    /// Provides methods to access icons known to the Windows Shell.
    /// </summary>
    [ComVisible(false)]
    public static class ShellIcon
    {
        /// <summary>
        /// Returns the small icon of the specified type/file indicated by the provided path/filename.
        /// </summary>
        /// <param name="fileName">File or folder name.</param>
        [CanBeNull]
        public static Icon GetSmallIcon([NotNull] string fileName)
        {
            // A null fileName fails the contract, and a non-null one still returns null.
            ContractUtils.RequiresNotNull(fileName, "fileName");

            return null;
        }

        /// <summary>
        /// Returns the large icon of the specified type/file indicated by the provided path/filename.
        /// </summary>
        /// <param name="fileName">File or folder name.</param>
        [CanBeNull]
        public static Icon GetLargeIcon([NotNull] string fileName)
        {
            ContractUtils.RequiresNotNull(fileName, "fileName");

            return null;
        }

        /// <summary>
        /// Returns the shell icon representing the type of file or folder (doesn't work for EXE files).
        /// </summary>
        /// <param name="fileName">File or folder name.</param>
        [CanBeNull]
        [SecuritySafeCritical]
        public static Icon GetSystemIcon([NotNull] string fileName)
        {
            ContractUtils.RequiresNotNull(fileName, "fileName");

            return null;
        }

        /// <summary>
        /// The fileName null check runs before anything else; after it the method always returns
        /// null.
        /// </summary>
        [SecuritySafeCritical]
        [SuppressMessage("Microsoft.Usage", "CA1806:DoNotIgnoreMethodResults", MessageId = "BriviNex.BaseLib.Shell.ShellIcon+Win32+NativeMethods.DestroyIcon(System.IntPtr)")]
        [CanBeNull]
        private static Icon GetIcon([NotNull] string fileName, uint iconFlags)
        {
            ContractUtils.RequiresNotNull(fileName, "fileName");

            return null;
        }

        #region Private definitions

        [SuppressMessage("Microsoft.Naming", "CA1709:IdentifiersShouldBeCasedCorrectly", MessageId = "SHFILEINFO")]
        private struct SHFILEINFO
        {
            public IntPtr hIcon;
            public IntPtr iIcon;
            public uint dwAttributes;
            /// <summary>
            /// SizeConst 260 fixes the inline display-name buffer, and 80 does the same for the
            /// type name; the struct size passed as cbSizeFileInfo depends on both lengths.
            /// </summary>
            [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 260)]
            [CanBeNull]
            public string szDisplayName;
            [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 80)]
            [CanBeNull]
            public string szTypeName;
        };
        #endregion

        private static class Win32
        {
            public const int ILD_NORMAL = 0x0;
            public const uint SHGFI_ICON = 0x100;
            /// <summary>
            /// SHGFI_LARGEICON is zero, so large is what you get whenever the small flag is not
            /// set.
            /// </summary>
            public const uint SHGFI_LARGEICON = 0x0; /* get large icon */
            public const uint SHGFI_SMALLICON = 0x1; /* get small icon */
            public const uint SHGFI_SYSICONINDEX = 0x4000; /* get system icon index */

            public static class NativeMethods
            {
                /// <summary>
                /// CharSet.Unicode binds the wide-character entry point, so SHFILEINFO strings are
                /// marshalled as UTF-16.
                /// </summary>
                [DllImport("shell32.dll", EntryPoint = "SHGetFileInfo", CharSet = CharSet.Unicode, PreserveSig = true)]
                public static extern IntPtr SHGetFileInfo
                (
                    [NotNull] string pszPath,
                    uint dwFileAttributes,
                    ref SHFILEINFO psfi,
                    uint cbSizeFileInfo,
                    uint uFlags
                );

                /// <summary>Destroys an icon.</summary>
                /// <param name="hIcon">Handle for an icon.</param>
                /// <returns>
                /// if the icon is successfully destroyed, 
                /// the return value is nonzero
                /// </returns>
                [DllImport("User32.dll")]
                public static extern int DestroyIcon(IntPtr hIcon);
            }
        };
    }
}
