using System.ComponentModel;
using System.Runtime.InteropServices;
using BriviNex.BaseLib.Annotations;
using BriviNex.BaseLib.ComponentModel.Internal;

namespace BriviNex.BaseLib.Extensions.FileProviders
{
    /// <summary>
    /// The kind of node in a file system traversal.
    /// </summary>
    [ComVisible(false)]
    [Description("The kind of node in a file system traversal.")]
    [Designable(true)]
    [DisplayName2("File System Node Kind")]
    public enum FileSystemNodeKind
    {
        /// <summary>
        /// None is zero, so a default-initialized value names neither a file nor a directory.
        /// </summary>
        None = 0,
        File,
        Directory
    }
}
