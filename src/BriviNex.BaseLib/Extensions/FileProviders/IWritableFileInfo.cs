using System;
using System.IO;
using System.Runtime.InteropServices;
using System.Security;
using JetBrains.Annotations;
using BriviNex.BaseLib.Annotations;
using Microsoft.Extensions.FileProviders;

namespace BriviNex.BaseLib.Extensions.FileProviders
{
    /// <summary>
    /// Provides file system file write related methods and properties.
    /// </summary>
    [ComVisible(false)]
    [CLSCompliant(true)]
    public interface IWritableFileInfo : IFileInfo2
    {
        /// <summary>
        /// Reading this property can throw, because it queries the file system and the file may be
        /// missing or inaccessible.
        /// </summary>
        [Throws(typeof(FileNotFoundException))]
        [Throws(typeof(IOException))]
        [Throws(typeof(UnauthorizedAccessException))]
        bool IsReadOnly { get; }

        /// <summary>
        /// Copies the file to a new file.
        /// </summary>
        /// <param name="destinationFilePathAndName">
        /// The path of the new file.
        /// </param>
        /// <param name="overwrite">
        /// If <c>true</c>, allow an existing file to be overwritten; if <c>false</c>, disallow overwriting.
        /// </param>
        /// <returns>
        /// <see cref="IWritableFileInfo" /> instance for operating with the new file.
        /// </returns>
        /// <remarks>
        /// If <paramref name="destinationFilePathAndName" /> is relative, it is interpreted as being relative to the
        /// <see cref="Info.Directory" /> given to the <see cref="IFileProvider2" />.
        ///
        /// If the <paramref name="destinationFilePathAndName"/> file already exists:
        /// 
        /// - If <paramref name="overwrite" /> is true, the file is overwritten.
        /// 
        /// - If <paramref name="overwrite" /> is false, an <see cref="IOException" /> is thrown.
        /// </remarks>
        [Throws(typeof(ArgumentException))]
        [Throws(typeof(ArgumentNullException))]
        [Throws(typeof(DirectoryNotFoundException))]
        [Throws(typeof(FileNotFoundException))]
        [Throws(typeof(IOException))]
        [Throws(typeof(NotSupportedException))]
        [Throws(typeof(PathTooLongException))]
        [Throws(typeof(SecurityException))]
        [Throws(typeof(UnauthorizedAccessException))]
        [NotNull]
        IWritableFileInfo CopyTo([NotNull] string destinationFilePathAndName, bool overwrite);

        /// <summary>
        /// Creates a write-only <see cref="System.IO.Stream" />.
        /// </summary>
        /// <param name="fileMode">
        /// One of the <see cref="System.IO.FileMode" /> values.
        /// </param>
        /// <param name="fileAccess">
        /// One of the <see cref="System.IO.FileAccess" /> values.
        /// </param>
        /// <returns>
        /// A write-only <see cref="System.IO.Stream" /> instance.
        /// </returns>
        [Throws(typeof(ArgumentException))]
        [Throws(typeof(DirectoryNotFoundException))]
        [Throws(typeof(FileNotFoundException))]
        [Throws(typeof(IOException))]
        [Throws(typeof(NotSupportedException))]
        [Throws(typeof(PathTooLongException))]
        [Throws(typeof(SecurityException))]
        [Throws(typeof(UnauthorizedAccessException))]
        [NotNull]
        Stream CreateWriteStream(FileMode fileMode, FileAccess fileAccess);

        /// <summary>
        /// Deletes the named file.
        /// </summary>
        [Throws(typeof(ArgumentException))]
        [Throws(typeof(ArgumentNullException))]
        [Throws(typeof(IOException))]
        [Throws(typeof(NotSupportedException))]
        [Throws(typeof(SecurityException))]
        [Throws(typeof(UnauthorizedAccessException))]
        void Delete();

        /// <summary>
        /// Moves the specified file to a new location, providing the option to specify a new file name.
        /// </summary>
        /// <param name="destinationFilePathAndName"> 
        /// The path of the file to move.
        /// </param>
        /// <param name="overwrite">
        /// If <c>true</c>, allow an existing file to be overwritten; if <c>false</c>, disallow overwriting.
        /// </param>
        /// <remarks>
        /// If <paramref name="destinationFilePathAndName" /> is relative, it is interpreted as being relative to the
        /// <see cref="Info.Directory" /> given to the <see cref="IFileProvider2" />.
        /// </remarks>
        [Throws(typeof(ArgumentException))]
        [Throws(typeof(ArgumentNullException))]
        [Throws(typeof(DirectoryNotFoundException))]
        [Throws(typeof(FileNotFoundException))]
        [Throws(typeof(IOException))]
        [Throws(typeof(NotSupportedException))]
        [Throws(typeof(PathTooLongException))]
        [Throws(typeof(SecurityException))]
        [Throws(typeof(UnauthorizedAccessException))]
        void MoveTo([NotNull] string destinationFilePathAndName, bool overwrite);
    }
}
