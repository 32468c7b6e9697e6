/*
 * Exposes a physical directory as writable contents. Enumeration takes the read-only infos from
 * the base class and rewraps them as writable file infos. Child lookups combine a subpath with
 * this directory through LegacySafeCombine and return an invalid placeholder instead of throwing
 * when that yields null. Create, Delete and MoveTo act on the disk through DirectoryInfo. Every
 * child object receives the same provider root, so destinations that start with a directory
 * separator resolve against that root at every level of the tree.
 */
using Microsoft.Extensions.FileProviders.Physical;
using BriviNex.BaseLib.Collections.Generic.Internal;
using BriviNex.BaseLib.Extensions.FileProviders.Internal;
using BriviNex.BaseLib.IO.Utilities;

namespace BriviNex.BaseLib.Extensions.FileProviders.Implementation
{

/// <summary>
/// Represents a read-write contents of a physical directory.
/// </summary>
[SurfacesPublicly(typeof(IWritableDirectoryContents))]
internal class PhysicalWritableDirectoryContents : PhysicalDirectoryContents2, IWritableDirectoryContents
{
    #region Private fields

    /// <summary>
    /// Path of this directory, already including the provider root. FullName returns it, and child
    /// paths are built from it.
    /// </summary>
    [NotNull]
    private readonly string _directory;

    /// <summary>
    /// Root of the owning provider. It is passed to each child and used to resolve destinations
    /// that start with a separator.
    /// </summary>
    [NotNull]
    private readonly string _fileProviderRoot;

    #endregion

    #region Construction

    /// <summary>
    /// Class constructor.
    /// </summary>
    public PhysicalWritableDirectoryContents([NotNull] string fileProviderRoot, [NotNull] string directory)
        : this(Check.PassThroughNonNull(fileProviderRoot), Check.PassThroughNonNull(directory), ExclusionFilters.Sensitive)
    {
    }

    /// <summary>
    /// Class constructor.
    /// </summary>
    /// <param name="directory"></param>
    /// <param name="filters"></param>
    public PhysicalWritableDirectoryContents([NotNull] string fileProviderRoot, [NotNull] string directory, ExclusionFilters filters)
        : base(Check.PassThroughNonNull(directory), filters)
    {
        // The base constructor has already checked directory for null. fileProviderRoot is stored
        // as received.
        this._directory = directory;
        this._fileProviderRoot = fileProviderRoot;
    }

    #endregion

    #region Implementing IDirectory Members

    /// <inheritdoc />
    [CanBeNull]
    public string FullName
    {
        // Returns the stored path unchanged, with no normalization.
        get { return this._directory; }
    }

    #endregion

    #region Overridden methods

    /// <inheritdoc />
    [MustUseReturnValue]
    public override string ToString()
    {
        // Only the type name is returned, so the path never shows up in this text.
        return GetType().Name;
    }

    /// <inheritdoc />
    public override IEnumerator<IFileInfo> GetEnumerator()
    {
        // The base enumerator yields read-only infos. Each one is rewrapped as writable, with the
        // path rebuilt as directory + name, since _directory already carries the root.
        return new SelectingEnumerator<IFileInfo, IFileInfo>(base.GetEnumerator(), info => new PhysicalWritableFileInfo(this._fileProviderRoot, Path.Combine(this._directory, info.Name ?? "")));
    }

    #endregion

    #region Implementing IWritableDirectory Members

    /// <inheritdoc />
    public void Create()
    {
        // The path is validated first, so a malformed path raises this tagged IOException rather
        // than an exception from DirectoryInfo.
        if (!PathUtilities.IsValidPath(this._directory))
            throw new IOException($"Cannot create a physical directory, the path is not valid: {this._directory}.")
                .SetErrorId("BriviNex.{7379D21F}");

        var directoryInfo = new DirectoryInfo(this._directory);
        // DirectoryInfo.Create also creates any missing parent directories, and it does nothing if
        // the directory already exists.
        directoryInfo.Create();
    }

    /// <inheritdoc />
    public IWritableDirectoryContents GetWritableDirectoryContents(string subpath)
    {
        // A null subpath is treated as an empty string here. GetWritableFileInfo rejects null
        // instead.
        var path = PathUtilities.LegacySafeCombine(this._directory, subpath ?? "");

        // When the combine returns null, the result is a placeholder anchored at this directory
        // and no exception is thrown.
        if (path != null)
            return new PhysicalWritableDirectoryContents(this._fileProviderRoot, path);
        else
            return new InvalidWritableDirectoryContents(this._directory);
    }

    /// <inheritdoc />
    public IWritableFileInfo GetWritableFileInfo(string subpath)
    {
        // A file always needs a name, so null is rejected before any path is combined.
        Always.RequiresNotNull(subpath, nameof(subpath));

        var path = PathUtilities.LegacySafeCombine(this._directory, subpath);

        // When the combine returns null, the result is an invalid file info anchored at this
        // directory, not a thrown error.
        if (path != null)
            return new PhysicalWritableFileInfo(this._fileProviderRoot, path);
        else
            return new InvalidWritableFileInfo(this._directory);
    }

    /// <inheritdoc />
    public void Delete(bool recursive)
    {
        var directoryInfo = new DirectoryInfo(this._directory);
        // With recursive false, DirectoryInfo.Delete throws IOException if the directory is not
        // empty.
        directoryInfo.Delete(recursive);
    }

    /// <inheritdoc />
    public void MoveTo(string destinationDirectoryPath)
    {
        Always.RequiresNotNull(destinationDirectoryPath, nameof(destinationDirectoryPath));
        // Null and empty destinations are rejected by separate checks.
        Always.Requires(!String.IsNullOrEmpty(destinationDirectoryPath), nameof(destinationDirectoryPath));

        // The DirectoryInfo instance needs to resemble real path in the file system.
        var directoryInfo = new DirectoryInfo(this._directory);
        // A leading separator makes the destination relative to the provider root. For example,
        // root "/srv" with "/arch" resolves "arch" under "/srv". Any other destination resolves
        // against this directory's FullName.
        var destinationFullName = PathUtilities.StartsWithDirectorySeparator(destinationDirectoryPath)
            ? PathUtilities.SafeGetFullPath(this._fileProviderRoot, PathUtilities.TrimStartingDirectorySeparator(destinationDirectoryPath))
            : PathUtilities.SafeGetFullPath(this.FullName ?? "", destinationDirectoryPath);
        // A null resolution becomes "", and DirectoryInfo.MoveTo rejects an empty path with
        // ArgumentException.
        directoryInfo.MoveTo(destinationFullName ?? "");
    }
    #endregion
}

}
