using System;
using System.IO;
using System.IO.IsolatedStorage;
using JetBrains.Annotations;
using Microsoft.Extensions.FileProviders;
using BriviNex.BaseLib.Annotations;
using BriviNex.BaseLib.Extensions.Internal;
using BriviNex.BaseLib.IO.Utilities;

namespace BriviNex.BaseLib.Extensions.FileProviders.IsolatedStorage
{
#pragma warning disable SA1649 // File name must match first type name

/// <summary>
/// An implementation of the <see cref="IFileInfo2"/> interface for <see cref="IsolatedStorageFileProvider" />.
/// </summary>
[ExceptionContractAnnotation(true)]
[ExceptionContractVerification(true)]
#pragma warning restore SA1649 // File name must match first type name
internal class IsolatedStorageFileInfo : IFileInfo2
{
    [NotNull]
    private readonly IsolatedStorageFile _isolatedStorageFile;

    [NotNull]
    private readonly string _path;

    /// <summary>
    /// Initializes a new instance of the <see cref="IsolatedStorageFileInfo" /> class.
    /// </summary>
    /// <param name="isolatedStorageFile">The isolated storage file, representing the file system the file provider is based upon.</param>
    /// <param name="path">The path within the file provider.</param>
    [ThrowsNothing]
    public IsolatedStorageFileInfo([NotNull] IsolatedStorageFile isolatedStorageFile, [NotNull] string path)
    {
        _isolatedStorageFile = isolatedStorageFile;
        _path = path;
    }

    /// <summary>
    /// Gets a value indicating whether a file or a directory exists.
    /// </summary>
    /// <value>
    /// True if a file or a directory exists.
    /// </value>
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
                // True for either a file or a directory at the path; store failures count as not
                // existing.
                return IsolatedStorageFile.FileExists(Path) || IsolatedStorageFile.DirectoryExists(Path);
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
    /// Gets a value indicating the length of the file in bytes.
    /// </summary>
    /// <value>
    /// The length of the file in bytes.
    /// </value>
    /// <remarks>
    /// The length of a directory is always zero - unless an exception is thrown!
    /// </remarks>
    [Throws(typeof(IOException))]
    public long Length
    {
        get
        {
            // Opening a stream is the only way the length is read here, so a directory or missing
            // file surfaces as IOException.
            using (Stream stream = CreateReadStream())
            {
                return stream.Length;
            }
        }
    }

    /// <summary>
    /// When the file or directory was last modified.
    /// </summary>
    /// <value>
    /// When the file or directory was last modified, or <see cref="DateTimeOffset.MinValue" />
    /// if the file or directory does not exist or cannot be accessed.
    /// </value>
    [ThrowsNothing]
    public DateTimeOffset LastModified
    {
        get
        {
            try
            {
                // Store failures give MinValue instead of throwing, as documented.
                return IsolatedStorageFile.GetLastWriteTime(Path);
            }
            catch (InvalidOperationException)
            {
                return DateTimeOffset.MinValue;
            }
            catch (IsolatedStorageException)
            {
                return DateTimeOffset.MinValue;
            }
        }
    }

    /// <summary>
    /// The name of the file or directory, or null if the caller does not have sufficient permissions to read the path.
    /// </summary>
    /// <value>
    /// The name of the file or directory.
    /// </value>
    /// <remarks>
    /// This is the path with which the <see cref="IFileInfo" /> was created.
    /// </remarks>
    [CanBeNull]
    [ThrowsNothing]
    public string Name
    {
        get
        {
            // May be null, matching the CanBeNull contract of Name.
            return PathUtilities.SafeGetFileName(Path);
        }
    }

    /// <summary>
    /// Indicates if this is a directory.
    /// </summary>
    /// <returns>True if  a directory.</returns>
    [ThrowsNothing]
    public bool IsDirectory
    {
        get
        {
            try
            {
                // Store failures count as not a directory, so a failing path looks like a plain
                // file.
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
    /// Refresh the cache.
    /// </summary>
    [ThrowsNothing]
    public void Refresh()
    {
        // do nothing
    }

    /// <summary>
    /// The path to the file, or directory that underlies this file or directory, if available.
    /// Isolated storage provides no such path, so this is always <c>null</c>.
    /// </summary>
    [CanBeNull]
    [ThrowsNothing]
    public string PhysicalPath
    {
        // Isolated storage exposes no physical location, so callers cannot bypass it through a
        // file system path.
        get { return null; }
    }

    /// <summary>
    /// Returns a read-only <see cref="Stream"/> to the file.
    /// </summary>
    /// <returns>
    /// A read-only <see cref="Stream"/> to the file.
    /// </returns>
    [NotNull]
    [Throws(typeof(IOException))]
    public Stream CreateReadStream()
    {
        try
        {
            // Opened read-only with FileMode.Open, so a missing file fails instead of being
            // created.
            return IsolatedStorageFile.OpenFile(Path, FileMode.Open, FileAccess.Read);
        }
        catch (InvalidOperationException e)
        {
            // Both store failures are wrapped as IOException so callers only handle the one
            // documented exception type.
            throw new IOException("Cannot create read stream due to invalid operation on isolated storage.", e).SetErrorId("BriviNex.{5F3067C1}");
        }
        catch (IsolatedStorageException e)
        {
            throw new IOException("Cannot create read stream due to isolated storage failure.", e).SetErrorId("BriviNex.{FA092F3D}");
        }
    }

    /// <summary>
    /// The instance of <see cref="IsolatedStorageFile"/> that was used to generate this object.
    /// </summary>
    [NotNull]
    [ThrowsNothing]
    protected IsolatedStorageFile IsolatedStorageFile
    {
        get { return _isolatedStorageFile; }
    }

    /// <summary>
    /// A path under the root directory.
    /// </summary>
    [NotNull]
    [ThrowsNothing]
    protected string Path
    {
        get { return _path; }
    }
}
}
