using System;
using System.Collections;
using System.Collections.Generic;
using System.IO.IsolatedStorage;
using System.Linq;
using JetBrains.Annotations;
using Microsoft.Extensions.FileProviders;
using BriviNex.BaseLib.Annotations;
using BriviNex.BaseLib.IO.IsolatedStorage;
using BriviNex.BaseLib.IO.Utilities;

namespace BriviNex.BaseLib.Extensions.FileProviders.IsolatedStorage
{
#pragma warning disable SA1649 // File name must match first type name

/// <summary>
/// An implementation of the <see cref="IDirectoryContents2"/> interface for <see cref="IsolatedStorageFileProvider" />.
/// </summary>
[ExceptionContractAnnotation(true)]
[ExceptionContractVerification(true)]
#pragma warning restore SA1649 // File name must match first type name
internal class IsolatedStorageDirectoryContents : IDirectoryContents2
{
    /// <summary>
    /// backing field of the <see cref="IsolatedStorageFile"/> property
    /// </summary>
    private readonly IsolatedStorageFile _isolatedStorageFile;

    /// <summary>
    /// backing field of the <see cref="Path"/> property
    /// </summary>
    private readonly string _path;

    /// <summary>
    /// Initializes a new instance of the <see cref="IsolatedStorageDirectoryContents" /> class.
    /// </summary>
    /// <param name="isolatedStorageFile">The isolated storage file, representing the file system the file provider is based upon.</param>
    /// <param name="path">The path within the file provider.</param>
    [ThrowsNothing]
    public IsolatedStorageDirectoryContents([NotNull] IsolatedStorageFile isolatedStorageFile, [NotNull] string path)
    {
        _isolatedStorageFile = isolatedStorageFile;
        _path = path;
    }

    /// <summary>
    /// Returns an enumerator that iterates through the collection.
    /// </summary>
    /// <returns>
    /// A <see cref="IEnumerator" /> that can be used to iterate through the collection.
    /// </returns>
    [ThrowsNothing]
    public IEnumerator<IFileInfo> GetEnumerator()
    {
        // Names are listed from Path, and each result is combined with Path;
        // entries whose combination yields null are dropped.
        var searchPattern = PathUtilities.LegacySafeCombine(Path, "*");
        if (searchPattern == null)
        {
            return Enumerable.Empty<IFileInfo>().GetEnumerator();
        }

        return
            IsolatedStorageFile.GetDirectoryNames(searchPattern).Concat(IsolatedStorageFile.GetFileNames(searchPattern))
                .Select(name => PathUtilities.LegacySafeCombine(Path, name))
                .Where(path => path != null)
                .Select(path => new IsolatedStorageFileInfo(IsolatedStorageFile, path))
                .GetEnumerator();
    }

    /// <summary>
    /// Returns an enumerator that iterates through the collection.
    /// </summary>
    /// <returns>
    /// A <see cref="IEnumerator" /> that can be used to iterate through the collection.
    /// </returns>
    [ThrowsNothing]
    IEnumerator IEnumerable.GetEnumerator()
    {
        return GetEnumerator();
    }

    /// <summary>
    /// Gets a value indicating whether the directory exists.
    /// </summary>
    /// <remarks>
    /// Due to the way isolated storage is handled, this is basically always true.
    /// However, let's play it safe and catch the exceptions.
    /// </remarks>
    [ThrowsNothing]
    public bool Exists
    {
        get
        {
            try
            {
                // Failures from a closed or removed store are reported as a missing directory so
                // this getter never throws.
                return IsolatedStorageFile.DirectoryExists(Path);
            }
            catch (InvalidOperationException)
            {
                return false;
            }
            catch (IsolatedStorageException)
            {
                return false;
            }
        }
    }

    /// <summary>
    /// Returns a new <see cref="IDirectoryContents2"/> that is a combination of the current directory name
    /// and the subpath.
    /// </summary>
    /// <param name="subpath">The subpath within the file provider.</param>
    /// <returns>
    /// Always returns the <see cref="IDirectoryContents2"/> object.
    /// </returns>
    [ThrowsNothing]
    public IDirectoryContents2 GetDirectoryContents2(string subpath)
    {
        // Not checking subpath parameter against null; ?? will catch that
        return IsolatedStorageFile.GetDirectoryContents2(PathUtilities.LegacySafeCombine(Path, subpath ?? ""));
    }

    /// <summary>
    /// Returns a new <see cref="IFileInfo2"/> that is a combination of the current directory name
    /// and the subpath.
    /// </summary>
    /// <param name="subpath">The subpath within the file provider.</param>
    /// <returns>
    /// Always returns the <see cref="IFileInfo2"/> object.
    /// </returns>
    [ThrowsNothing]
    public IFileInfo2 GetFileInfo2(string subpath)
    {
        // Not checking subpath parameter against null; ?? will catch that
        return IsolatedStorageFile.GetFileInfo2(PathUtilities.LegacySafeCombine(Path, subpath ?? ""));
    }

    /// <summary>
    /// Isolated storage file object, representing the file system the file provider is based upon.
    /// </summary>
    [NotNull]
    [ThrowsNothing]
    protected IsolatedStorageFile IsolatedStorageFile
    {
        get { return _isolatedStorageFile; }
    }

    /// <summary>
    /// The path within the file provider.
    /// </summary>
    [NotNull]
    [ThrowsNothing]
    protected string Path
    {
        get { return _path; }
    }
}
}
