using System.Diagnostics.CodeAnalysis;
using System.Runtime.InteropServices;

namespace BriviNex.BaseLib.Boxing
{
    /// <summary>
    /// Option indices for the Boxed App SDK.
    /// </summary>
    [ComVisible(false)]
    [SuppressMessage("Microsoft.Naming", "CA1704:IdentifiersShouldBeSpelledCorrectly", MessageId = "Sdk")]
    public static class BoxedAppSdkOption
    {
        /// <summary>
        /// All changes are virtual.
        /// </summary>
        public const uint AllChangesAreVirtual = 1;

        /// <summary>
        /// Embed the boxed application in child processes.
        /// </summary>
        public const uint EmbedBoxedAppInChildProcesses = 2;

        /// <summary>
        /// Enable the virtual file system.
        /// </summary>
        public const uint EnableVirtualFileSystem = 3;

        /// <summary>
        /// Recreate a virtual file as virtual.
        /// </summary>
        public const uint RecreateVirtualFileAsVirtual = 4;

        /// <summary>
        /// Enable the virtual registry.
        /// </summary>
        public const uint EnableVirtualRegistry = 5;

        /// <summary>
        /// Hide virtual files from the file dialog.
        /// </summary>
        public const uint HideVirtualFilesFromFileDialog = 6;
    }
}
