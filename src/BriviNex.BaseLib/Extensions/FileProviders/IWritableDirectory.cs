using System;
using System.Runtime.InteropServices;
using JetBrains.Annotations;
using BriviNex.BaseLib.Annotations;

namespace BriviNex.BaseLib.Extensions.FileProviders
{
    /// <summary>
    /// Provides file system directory write related methods and properties.
    /// </summary>
    [ComVisible(false)]
    [CLSCompliant(true)]
    public interface IWritableDirectory
    {
        /// <summary>
        /// Enumerates a directory at the given path.
        /// </summary>
        /// <param name="subpath">
        /// Specifies a relative path from the directory.
        /// </param>
        /// <returns>
        /// A <see cref="IWritableDirectoryContents" /> interface to operate with the directory.
        /// </returns>
        /// <remarks>
        /// The returned instance can be used to traverse the directory's contents.
        /// </remarks>
        [NotNull]
        [ThrowsNothing]
        IWritableDirectoryContents GetWritableDirectoryContents([CanBeNull] string subpath);

        /// <summary>
        /// Returns a file at the given path.
        /// </summary>
        /// <param name="subpath">
        /// Specifies a relative path from the directory.
        /// </param>
        /// <returns>
        /// A <see cref="IWritableFileInfo" /> interface to operate the file.
        /// </returns>
        [NotNull]
        [Throws(typeof(ArgumentNullException))]
        IWritableFileInfo GetWritableFileInfo([NotNull] string subpath);
    }
}
