using System.IO.IsolatedStorage;
using System.Runtime.InteropServices;
using JetBrains.Annotations;
using Microsoft.Extensions.FileProviders;
using BriviNex.BaseLib.Diagnostics;

namespace BriviNex.BaseLib.Extensions.FileProviders.IsolatedStorage;

/// <summary>
/// Serves writable files from an <see cref="IsolatedStorageFile" />.
/// </summary>
[ComVisible(false)]
public class IsolatedStorageWritableFileProvider : IsolatedStorageFileProvider, IWritableFileProvider
{
    /// <summary>
    /// Initializes a new instance of the <see cref="IsolatedStorageWritableFileProvider" /> class
    /// using the specified <see cref="IsolatedStorageFile" />.
    /// </summary>
    /// <param name="isolatedStorageFile">
    /// The isolated storage file.
    /// </param>
    public IsolatedStorageWritableFileProvider([NotNull] IsolatedStorageFile isolatedStorageFile) :
        base(Always.PassThroughNonNull(isolatedStorageFile))
    {
    }

    /// <summary>
    /// Initializes a new instance of the <see cref="IsolatedStorageWritableFileProvider" /> class
    /// using the specified <see cref="IsolatedStorageFileProvider" />.
    /// </summary>
    /// <param name="isolatedStorageFileProvider">
    /// The isolated storage file provider.
    /// </param>
    public IsolatedStorageWritableFileProvider([NotNull] IsolatedStorageFileProvider isolatedStorageFileProvider) :
        this(Always.PassThroughNonNull(isolatedStorageFileProvider).IsolatedStorageFile)
    {
    }

    // ------ Methods ------

    /// <summary>
    /// Returns the <see cref="IWritableDirectoryContents" /> for the folder containing the file.
    /// </summary>
    /// <seealso cref="IWritableFileProvider.GetWritableDirectoryContents" />
    public IWritableDirectoryContents GetWritableDirectoryContents(string subpath)
    {
        // A null subpath is replaced by the empty string, which addresses the storage root instead
        // of failing.
        return new IsolatedStorageWritableDirectoryContents(IsolatedStorageFile, subpath ?? "");
    }

    /// <summary>
    /// Locate a file at the given path in the isolated storage.
    /// </summary>
    /// <param name="subpath">A path under the root directory.</param>
    /// <returns>
    /// An <see cref="IFileInfo" /> if the path represents a file. The file does not need to exist.
    /// </returns>
    public IWritableFileInfo GetWritableFileInfo(string subpath)
    {
        // Unlike GetWritableDirectoryContents, a null subpath is rejected here; the returned
        // object is built without checking whether the file exists.
        return new IsolatedStorageWritableFileInfo(IsolatedStorageFile, Always.PassThroughNonNull(subpath));
    }
}
