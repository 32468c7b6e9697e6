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
    /// Provides file system directory write related methods and properties.
    /// </summary>
    [ComVisible(false)]
    [CLSCompliant(true)]
    public interface IWritableDirectoryContents : IDirectoryContents2, IWritableDirectory
    {
        /// <summary>
        /// Creates the directory.
        /// </summary>
        [Throws(typeof(IOException))]
        [Throws(typeof(NotSupportedException))]
        [Throws(typeof(SecurityException))]
        [Throws(typeof(UnauthorizedAccessException))]
        void Create();
        
        /// <summary>
        /// Deletes the directory.
        /// </summary>
        /// <param name="recursive">
        /// If set to true, delete subdirectories and files in the directory. Otherwise, an exception is thrown.
        /// </param>
        [Throws(typeof(DirectoryNotFoundException))]
        [Throws(typeof(IOException))]
        [Throws(typeof(NotSupportedException))]
        [Throws(typeof(SecurityException))]
        [Throws(typeof(UnauthorizedAccessException))]
        void Delete(bool recursive);
        
        /// <summary>
        /// Moves the directory to a new location.
        /// </summary>
        /// <param name="destinationDirectoryPath"> 
        /// The path of the directory to move.
        /// </param>
        /// <remarks>
        /// If <paramref name="destinationDirectoryPath" /> is relative, it is interpreted as being relative to the
        /// <see cref="Info.Directory" /> given to the <see cref="IFileProvider2" />.
        /// </remarks>
        [Throws(typeof(ArgumentException))]
        [Throws(typeof(ArgumentNullException))]
        [Throws(typeof(DirectoryNotFoundException))]
        [Throws(typeof(IOException))]
        [Throws(typeof(NotSupportedException))]
        [Throws(typeof(SecurityException))]
        void MoveTo([NotNull] string destinationDirectoryPath);
    }
}
