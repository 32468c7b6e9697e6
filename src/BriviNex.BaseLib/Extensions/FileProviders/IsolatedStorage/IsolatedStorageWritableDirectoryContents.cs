using System;
using System.IO;
using JetBrains.Annotations;
using BriviNex.BaseLib.Annotations;
using BriviNex.BaseLib.Diagnostics;
using BriviNex.BaseLib.Extensions.Internal;
using BriviNex.BaseLib.IO.IsolatedStorage;
using System.IO.IsolatedStorage;
using System.Security;

namespace BriviNex.BaseLib.Extensions.FileProviders.IsolatedStorage
{
#pragma warning disable SA1649 // File name must match first type name

/// <summary>
/// An implementation of the <see cref="IWritableDirectoryContents" /> interface for <see cref="IsolatedStorageFileProvider" />.
/// </summary>
[ExceptionContractAnnotation(true)]
[ExceptionContractVerification(true)]
[SurfacesPublicly(typeof(IWritableDirectoryContents))]
#pragma warning restore SA1649 // File name must match first type name
internal class IsolatedStorageWritableDirectoryContents : IsolatedStorageDirectoryContents, IWritableDirectoryContents
{
    /// <summary>
    /// Initializes a new instance of the <see cref="IsolatedStorageWritableDirectoryContents" /> class.
    /// </summary>
    /// <param name="isolatedStorageFile">The isolated storage file, representing the file system the file provider is based upon.</param>
    /// <param name="path">The path within the file provider.</param>
    /// <exception cref="System.ArgumentNullException"><paramref name="isolatedStorageFile"/> or path was <see langword="null" />. </exception>
    [ThrowsNothing]
    public IsolatedStorageWritableDirectoryContents([NotNull] IsolatedStorageFile isolatedStorageFile, [NotNull] string path)
        : base(Check.PassThroughNonNull(isolatedStorageFile, "isolatedStorageFile"), Check.PassThroughNonNull(path, "path"))
    {
    }

    /// <summary>
    /// Full name of the directory.
    /// </summary>
    [CanBeNull]
    [ThrowsNothing]
    public string FullName
    {
        // Returns the combined path within the store, not an operating system path.
        get { return Path; }
    }

    /// <summary>
    ///  Creates a new directory using the path provided during the initialization.
    /// </summary>
    [Throws(typeof(IOException))]
    [Throws(typeof(NotSupportedException))]
    [Throws(typeof(SecurityException))]
    [Throws(typeof(UnauthorizedAccessException))]
    public void Create()
    {
        // Per the helper's summary an existing directory is left as is, so calling Create twice is
        // harmless.
        InternalCreateDirectory(Path);
    }

    /// <summary>
    /// Deletes this directory based on the settings provided during the initialization.
    /// </summary>
    /// <param name="recursive">True if deletion should be recursive. Not supported by all directory implementations.</param>
    [Throws(typeof(IOException))]
    public void Delete(bool recursive)
    {
        if (recursive)
        {
            // Recursive deletion throws before the store is touched, so nothing is removed partly.
            throw new IOException("Not implemented.", new NotImplementedException().SetErrorId("BriviNex.{FB7EC328}")).SetErrorId("BriviNex.{96E68B78}");
        }

        try
        {
            // Non-recursive delete relies on the store, which fails on a directory that is not
            // empty.
            IsolatedStorageFile.DeleteDirectory(Path);
        }
        catch (IsolatedStorageException e)
        {
            throw new IOException("Cannot delete directory due to isolated storage failure.", e).SetErrorId("BriviNex.{8E5E53D7}");
        }
    }

    /// <summary>
    /// Returns a new <see cref="IWritableDirectoryContents" /> that is a combination of the current directory name
    /// and the subpath.
    /// </summary>
    /// <param name="subpath">The subpath within the file provider.</param>
    /// <returns>Always returns the <see cref="IWritableDirectoryContents" /> object.</returns>
    [ThrowsNothing]
    public IWritableDirectoryContents GetWritableDirectoryContents(string subpath)
    {
        // Not checking subpath parameter against null; ?? will catch that
        string path = System.IO.Path.Combine(Path, subpath ?? "");
        // Path.Combine is used here, unlike LegacySafeCombine in the base class; an absolute
        // subpath replaces Path entirely, e.g. Combine("a", "/b") gives "/b".
        return new IsolatedStorageWritableDirectoryContents(IsolatedStorageFile, path);
    }

    /// <summary>
    /// Returns a new <see cref="IWritableFileInfo" /> that is a combination of the current directory name
    /// and the subpath.
    /// </summary>
    /// <param name="subpath">The subpath within the file provider.</param>
    /// <returns>Always returns the <see cref="IWritableFileInfo" /> object.</returns>
    /// <exception cref="ArgumentNullException"><paramref name="subpath" /> is <see langword="null" />.</exception>
    [Throws(typeof(ArgumentNullException))]
    public IWritableFileInfo GetWritableFileInfo(string subpath)
    {
        Always.RequiresNotNull(subpath, nameof(subpath));

        // Same Combine rule as above: a rooted subpath discards the current directory.
        string path = System.IO.Path.Combine(Path, subpath);
        return new IsolatedStorageWritableFileInfo(IsolatedStorageFile, path);
    }

    /// <summary>
    /// Moves the directory to a specified destination directory.
    /// </summary>
    /// <param name="destinationDirectoryPath">The destination directory, the directory is moved to.</param>
    /// <exception cref="System.ArgumentException"><paramref name="destinationDirectoryPath"/> is empty
    ///  or a directory with the same name already exists.</exception>
    /// <exception cref="System.ArgumentNullException"><paramref name="destinationDirectoryPath"/> is <see langword="null"/>.</exception>
    /// <exception cref="System.IO.IOException">An I/O error occurred. </exception>
    [Throws(typeof(ArgumentNullException))]
    [Throws(typeof(ArgumentException))]
    [Throws(typeof(IOException))]
    public void MoveTo(string destinationDirectoryPath)
    {
        Always.RequiresNotNull(destinationDirectoryPath, nameof(destinationDirectoryPath));
        // Arguments are validated before throwing so bad input is reported as an argument error
        // rather than as not implemented.
        Always.Requires(!string.IsNullOrEmpty(destinationDirectoryPath), nameof(destinationDirectoryPath));

        // Moving is never performed; every valid call ends in IOException.
        throw new IOException("Not implemented.", new NotImplementedException().SetErrorId("BriviNex.{48E68946}")).SetErrorId("BriviNex.{998464B4}");
    }

    /// <summary>
    /// Creates a directory with the specified path in isolated storage. If it already exists, nothing happens.
    /// </summary>
    /// <param name="directory">The path of the new directory.</param>
    [Throws(typeof(IOException))]
    [Throws(typeof(NotSupportedException))]
    [Throws(typeof(SecurityException))]
    [Throws(typeof(UnauthorizedAccessException))]
    private void InternalCreateDirectory([NotNull] string directory)
    {
        try
        {
            IsolatedStorageFile.CreateDirectory(directory);
        }
        catch (IsolatedStorageException e)
        {
            // Store failures are wrapped as IOException; the other declared exceptions pass
            // through unchanged.
            throw new IOException("Cannot create directory due to isolated storage failure.", e).SetErrorId("BriviNex.{BF5F6AAB}");
        }
    }
}
}
