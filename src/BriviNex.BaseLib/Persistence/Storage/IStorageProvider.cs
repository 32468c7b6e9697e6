using BriviNex.BaseLib.Extensions.FileProviders;
using System;
using System.IO;
using System.Runtime.InteropServices;
using System.Security;
using JetBrains.Annotations;
using BriviNex.BaseLib.Annotations;

namespace BriviNex.BaseLib.Persistence.Storage
{
    /// <summary>
    /// Storage provider.
    /// </summary>
    /// <remarks>
    /// From the point of view of an application, a "storage provider" an object providing accesses to storage locations.
    ///
    /// The instance methods can potentially be called from multiple threads at the same time, so they need to be
    /// thread-safe.
    /// </remarks>
    [ComVisible(false)]
    [CLSCompliant(true)]
    [ExceptionContractAnnotation(mustNotThrow: true)]
    public interface IStorageProvider
    {
        /// <summary>
        /// Gets (potentially creates) the directory in a specific scope.
        /// </summary>
        /// <param name="storageScope">
        /// The scope.
        /// </param>
        /// <returns>
        /// A <see cref="IDirectory2"/> instance.
        /// </returns>
        [NotNull]
        [Throws(typeof(ArgumentException))]
        [Throws(typeof(IOException))]
        [Throws(typeof(NotSupportedException))]
        [Throws(typeof(SecurityException))]
        [Throws(typeof(UnauthorizedAccessException))]
        IDirectory2 GetDirectory(StorageScope storageScope);

        /// <summary>
        /// Gets (potentially creates) the writable directory in a specific scope.
        /// </summary>
        /// <param name="storageScope">
        /// The scope.
        /// </param>
        /// <returns>
        /// A <see cref="IWritableDirectory"/> instance.
        /// </returns>
        [NotNull]
        [Throws(typeof(ArgumentException))]
        [Throws(typeof(IOException))]
        [Throws(typeof(NotSupportedException))]
        [Throws(typeof(SecurityException))]
        [Throws(typeof(UnauthorizedAccessException))]
        IWritableDirectory GetWritableDirectory(StorageScope storageScope);
    }
}
