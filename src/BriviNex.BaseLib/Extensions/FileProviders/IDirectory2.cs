using System;
using System.Runtime.InteropServices;
using JetBrains.Annotations;
using BriviNex.BaseLib.Annotations;
using Microsoft.Extensions.FileProviders;

namespace BriviNex.BaseLib.Extensions.FileProviders
{
    /// <summary>
    /// Provides file system directory related methods and properties.
    /// </summary>
    [ComVisible(false)]
    [CLSCompliant(true)]
    public interface IDirectory2
    {
        /// <summary>
        /// Enumerates a directory at the given path.
        /// </summary>
        /// <param name="subpath">
        /// Specifies a relative path from the directory.
        /// </param>
        /// <returns>
        /// A <see cref="IDirectoryContents2" /> interface to operate the directory.
        /// </returns>
        /// <remarks>
        /// The returned instance can be used to traverse the directory's contents.
        /// </remarks>
        [NotNull]
        [ThrowsNothing]
        IDirectoryContents2 GetDirectoryContents2([CanBeNull] string subpath);

        /// <summary>
        /// Locates a file at the given path.
        /// </summary>
        /// <param name="subpath">
        /// Specifies a relative path from the directory.
        /// </param>
        /// <returns>
        /// A <see cref="IFileInfo2" /> interface to operate the file.
        /// </returns>
        [NotNull]
        [ThrowsNothing]
        IFileInfo2 GetFileInfo2([CanBeNull] string subpath);
    }
}
