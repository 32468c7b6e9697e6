using System;
using System.IO;
using System.IO.IsolatedStorage;
using JetBrains.Annotations;
using BriviNex.BaseLib.Annotations;
using BriviNex.BaseLib.Diagnostics;
using BriviNex.BaseLib.Extensions.Internal;

namespace BriviNex.BaseLib.Extensions.FileProviders.IsolatedStorage;

/// <summary>
/// Represents a writable file in an isolated storage.
/// </summary>
[ExceptionContractAnnotation(true)]
[ExceptionContractVerification(true)]
[SurfacesPublicly(typeof(IWritableFileInfo))]
internal class IsolatedStorageWritableFileInfo : IsolatedStorageFileInfo, IWritableFileInfo
{
    /// <summary>
    /// Creates a new instance of the <see cref="IsolatedStorageWritableFileInfo"/> class using the specified
    /// <see cref="IsolatedStorageFile"/> and path.
    /// </summary>
    [ThrowsNothing]
    public IsolatedStorageWritableFileInfo([NotNull] IsolatedStorageFile isolatedStorageFile, [NotNull] string path) :
        base(Check.PassThroughNonNull(isolatedStorageFile, nameof(isolatedStorageFile)),
            Check.PassThroughNonNull(path, nameof(path))
        )
    {
    }

    /// <summary>
    /// Always returns false. (Write files in isolated storage cannot be made read-only at this time.)
    /// </summary>
    [ThrowsNothing]
    public bool IsReadOnly
    {
        // Fixed at false for every instance, so callers never see a write-protected isolated
        // storage file through this property.
        get { return false; }
    }

    // ------ Methods ------

    /// <summary>
    /// Copies the file to the specified destination file path and name.
    /// </summary>
    /// <param name="destinationFilePathAndName">
    /// The destination file (relative to the provider root, it includes the directory path)
    /// to which the file should be copied.
    /// </param>
    /// <param name="overwrite">
    /// True to overwrite an existing file; false to throw an exception when an existing file is found.
    /// </param>
    /// <exception cref="IOException">
    /// Always thrown, copying is not implemented for isolated storage.
    /// </exception>
    [Throws(typeof(ArgumentNullException))]
    [Throws(typeof(IOException))]
    public IWritableFileInfo CopyTo(string destinationFilePathAndName, bool overwrite)
    {
        // The null check runs before the throw, so a null destination surfaces as
        // ArgumentNullException rather than the IOException every other call gets.
        Always.RequiresNotNull(destinationFilePathAndName);
        // The outer IOException keeps callers on the documented exception type, while the inner
        // NotImplementedException records the real cause; each carries its own error id.
        throw ExceptionExtension.SetErrorId(
            new IOException("Not implemented.",
                ExceptionExtension.SetErrorId(new NotImplementedException(), "BriviNex.{66E5E7E3}")),
            "BriviNex.{B3E552EB}");
    }

    /// <summary>
    /// Creates a new stream that allows writing to the file.
    /// </summary>
    [Throws(typeof(IOException))]
    public Stream CreateWriteStream(FileMode fileMode, FileAccess fileAccess)
    {
        // Only InvalidOperationException and IsolatedStorageException are translated; anything
        // else OpenFile throws passes through unchanged.
        try
        {
            return IsolatedStorageFile.OpenFile(Path, fileMode, fileAccess);
        }
        catch (InvalidOperationException exception)
        {
            // Translating to IOException keeps the method within its declared Throws contract; the
            // original exception stays available as InnerException.
            throw ExceptionExtension.SetErrorId(new IOException(
                "Cannot create write stream due to invalid operation on isolated storage.", exception),
                "BriviNex.{9CB4BAC6}");
        }
        catch (IsolatedStorageException exception)
        {
            throw ExceptionExtension.SetErrorId(new IOException(
                "Cannot create write stream due to isolated storage failure.", exception),
                "BriviNex.{1E4AAA8B}");
        }
    }

    /// <summary>
    /// Deletes the file.
    /// </summary>
    /// <exception cref="IOException">
    /// If the file could not be deleted.
    /// </exception>
    [Throws(typeof(IOException))]
    public void Delete()
    {
        // Deleting a missing file is a quiet no-op, so repeated Delete calls succeed.
        if (!Exists)
            return;

        // Exists is checked before this call, so the file may still vanish in between; that case
        // then reaches the handlers below.
        try
        {
            IsolatedStorageFile.DeleteFile(Path);
        }
        catch (InvalidOperationException exception)
        {
            throw ExceptionExtension.SetErrorId(new IOException(
                "Cannot delete file due to invalid operation on isolated storage.", exception),
                "BriviNex.{11652A03}");
        }
        catch (IsolatedStorageException exception)
        {
            throw ExceptionExtension.SetErrorId(new IOException(
                "Cannot delete file due to isolated storage failure.", exception),
                "BriviNex.{A8A4C34E}");
        }
    }

    /// <summary>
    /// Moves a file to a new location in the file provider.
    /// </summary>
    /// <param name="destinationFilePathAndName">
    /// The relative path to the provider root at which to place the file. The path includes the file name.
    /// </param>
    /// <param name="overwrite">
    /// True to overwrite an existing file; false to throw an exception when an existing file is found.
    /// </param>
    /// <exception cref="IOException">
    /// Always thrown, moving is not implemented for isolated storage.
    /// </exception>
    [Throws(typeof(ArgumentNullException))]
    [Throws(typeof(IOException))]
    public void MoveTo(string destinationFilePathAndName, bool overwrite)
    {
        // Same order as CopyTo: argument validation comes first, then the unconditional
        // not-implemented failure.
        Always.RequiresNotNull(destinationFilePathAndName);
        throw ExceptionExtension.SetErrorId(
            new IOException("Not implemented.",
                ExceptionExtension.SetErrorId(new NotImplementedException(), "BriviNex.{DFACB57D}")),
            "BriviNex.{6346BC38}");
    }
}
