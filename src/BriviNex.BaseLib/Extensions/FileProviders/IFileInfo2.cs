using System;
using System.IO;
using System.Runtime.InteropServices;
using System.Security;
using BriviNex.BaseLib.Annotations;
using Microsoft.Extensions.FileProviders;

namespace BriviNex.BaseLib.Extensions.FileProviders
{
    /// <summary>
    /// Provides file system file related methods and properties.
    /// </summary>
    [ComVisible(false)]
    [CLSCompliant(true)]
    public interface IFileInfo2 : IFileInfo
    {
        /// <summary>
        /// Updates the <see cref="IFileInfo.Exists"/>, <see cref="IFileInfo.Length" />, <see cref="IFileInfo.LastModified" />
        /// and <see cref="IFileInfo.IsDirectory" /> properties by checking whether the file system object still exists.
        /// </summary>
        [Throws(typeof(ArgumentException))]
        [Throws(typeof(IOException))]
        [Throws(typeof(NotSupportedException))]
        [Throws(typeof(PathTooLongException))]
        [Throws(typeof(SecurityException))]
        [Throws(typeof(UnauthorizedAccessException))]
        void Refresh();
    }
}
