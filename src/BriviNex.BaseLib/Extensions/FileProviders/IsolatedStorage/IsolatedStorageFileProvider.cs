using System;
using System.IO;
using System.IO.IsolatedStorage;
using System.Runtime.InteropServices;
using JetBrains.Annotations;
using Microsoft.Extensions.FileProviders;
using Microsoft.Extensions.Primitives;
using BriviNex.BaseLib.Annotations;
using BriviNex.BaseLib.Diagnostics;
using BriviNex.BaseLib.IO.IsolatedStorage;

namespace BriviNex.BaseLib.Extensions.FileProviders.IsolatedStorage
{
#pragma warning disable SA1649 // File name must match first type name

/// <summary>
/// An implementation of <see cref="IFileProvider" /> that provides read-only access to the files in <see cref="IsolatedStorageFile"/>
/// </summary>
[DesignableAttribute(false)]
#pragma warning restore SA1649 // File name must match first type name
[ComVisible(false)]
public class IsolatedStorageFileProvider : Object2, IFileProvider2
{
    /// <summary>
    /// Initializes a new instance of the <see cref="IsolatedStorageFileProvider" /> class.
    /// </summary>
    /// <param name="isolatedStorageFile">The isolated storage file, representing the file system the file provider is based upon.</param>
    /// <exception cref="ArgumentNullException"><paramref name="isolatedStorageFile"/> was <see langword="null"/>. </exception>
    [Throws(typeof(ArgumentNullException))]
    public IsolatedStorageFileProvider([NotNull] IsolatedStorageFile isolatedStorageFile)
    {
        // The store is the only state; every call below delegates to it, so it must be present
        // from construction on.
        Always.RequiresNotNull(isolatedStorageFile, nameof(isolatedStorageFile));

        IsolatedStorageFile = isolatedStorageFile;
    }

    /// <summary>
    /// Returns a string that describes the current object.
    /// </summary>
    /// <returns>A string that describes the current object.</returns>
    public override string ToString()
    {
        // ToStringBetter is an extension on the store used to describe which store backs this
        // provider.
        return "IsolatedStorage: " + IsolatedStorageFile.ToStringBetter();
    }

    /// <summary>
    /// Returns the content directory.
    /// </summary>
    /// <param name="subpath">A relative path that identifies the directory. </param>
    /// <returns><see cref="IDirectoryContents2" /> object representing the contents of the directory.</returns>
    public IDirectoryContents2 GetDirectoryContents2(string subpath)
    {
        // The subpath goes unchanged to the store extension, so handling of null and empty depends
        // on it.
        return IsolatedStorageFile.GetDirectoryContents2(subpath);
    }

    /// <summary>
    /// Locates a file at the given path.
    /// </summary>
    /// <param name="subpath">A relative path that identifies the file.</param>
    /// <returns>The file information. Caller must check <see cref="IFileInfo.Exists" /> property.</returns>
    [NotNull]
    public IFileInfo GetFileInfo([CanBeNull] string subpath)
    {
        return GetFileInfo2(subpath);
    }

    /// <summary>
    /// Returns a <see cref="IFileInfo2"/> for the specified file or directory.
    /// </summary>
    /// <param name="subpath"> A path under the root directory</param>
    /// <returns>The <see cref="IFileInfo2"/> for the specified file or directory. </returns>
    public IFileInfo2 GetFileInfo2(string subpath)
    {
        return IsolatedStorageFile.GetFileInfo2(subpath);
    }

    /// <summary>
    /// Enumerate a directory at the given path, if any.
    /// </summary>
    /// <param name="subpath"/> A path under the root directory.
    /// <returns>The <see cref="IDirectoryContents"/>. </returns>
    [NotNull]
    public IDirectoryContents GetDirectoryContents([CanBeNull] string subpath)
    {
        return GetDirectoryContents2(subpath);
    }

    /// <summary>
    /// Creates a <see cref="IChangeToken"/> for the specified <paramref name="filter"/>.
    /// </summary>
    /// <param name="filter">Filter string used to determine what files or folders to monitor.
    /// Example: **/*.cs, *.*, subFolder/**/*.cshtml.</param>
    /// <returns><see cref="IChangeToken"/> that is notified when a file matching <paramref name="filter"/> is added, modified or deleted.</returns>
    /// <remarks>
    /// The filter is ignored because this class does not support change tracking.
    /// </remarks>
    [NotNull]
    public IChangeToken Watch([CanBeNull] string filter)
    {
        // Changes in the store are not observed; the token never signals.
        return NullChangeToken.Singleton;
    }

    /// <summary>
    /// Gets the isolated storage file, representing the file system the file provider is based upon.
    /// </summary>
    [NotNull]
    protected internal IsolatedStorageFile IsolatedStorageFile { get; }
}
}
