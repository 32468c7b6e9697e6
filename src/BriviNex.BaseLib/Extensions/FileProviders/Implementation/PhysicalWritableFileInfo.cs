/*
 * Adds write operations to a physical file on top of the read-only base class: opening a write
 * stream, copying, moving and deleting. Each instance carries its own FileInfo and the provider
 * root. Destination paths for copy and move go through MakeTargetPath. A leading directory
 * separator anchors the destination at the root. Any other path is resolved from this file's
 * PhysicalPath through SafeChangeFileName. Each operation that changes the file on disk ends with
 * Refresh. The constructor that takes only a FileInfo uses the file's own folder as the root.
 */
using BriviNex.BaseLib.Extensions.FileProviders.Internal;
using BriviNex.BaseLib.IO.Utilities;
using Microsoft.Extensions.FileProviders.Physical;

namespace BriviNex.BaseLib.Extensions.FileProviders.Implementation
{

/// <summary>
/// Represents a read-write file in a physical file system.
/// </summary>
[ExceptionContractAnnotation(true)]
[ExceptionContractVerification(true)]
[SurfacesPublicly(typeof(IWritableFileInfo))]
internal class PhysicalWritableFileInfo : PhysicalFileInfo2, IWritableFileInfo
{
    #region Private fields

    /// <summary>
    /// The FileInfo used for IsReadOnly and CopyTo. The other operations use PhysicalPath instead.
    /// </summary>
    [NotNull]
    private readonly FileInfo _fileInfo;

    /// <summary>
    /// Used only by MakeTargetPath, and passed on to the info returned by CopyTo.
    /// </summary>
    [NotNull]
    private readonly string _fileProviderRoot;

    #endregion

    #region Construction

    /// <summary>
    /// Class constructor.
    /// </summary>
    /// <param name="fileInfo"></param>
    [ThrowsNothing]
    public PhysicalWritableFileInfo([NotNull] FileInfo fileInfo)
        : this(Check.PassThroughNonNull(fileInfo).DirectoryName ?? "",
            Check.PassThroughNonNull(fileInfo))
    {
    }

    /// <summary>
    /// Class constructor.
    /// </summary>
    /// <param name="fileName">Name of the file, including its operating-system-specific path.
    /// </param>
    [ThrowsNothing]
    public PhysicalWritableFileInfo([NotNull] string fileName)
        : this(new FileInfo(Check.PassThroughNonNull(fileName)))
    {
    }

    /// <summary>
    /// Class constructor.
    /// </summary>
    /// <param name="fileInfo"></param>
    /// <param name="fileProviderRoot"></param>
    [ThrowsNothing]
    public PhysicalWritableFileInfo([NotNull] string fileProviderRoot, [NotNull] FileInfo fileInfo)
        : base(new PhysicalFileInfo(Check.PassThroughNonNull(fileInfo)))
    {
        // The base class receives a PhysicalFileInfo built from this same FileInfo. The reference
        // is also kept here for write access.
        this._fileInfo = fileInfo;
        this._fileProviderRoot = fileProviderRoot;
    }

    /// <summary>
    /// Class constructor.
    /// </summary>

    [ThrowsNothing]
    public PhysicalWritableFileInfo([NotNull] string fileProviderRoot, [NotNull] string fileName)
        : this(Check.PassThroughNonNull(fileProviderRoot), new FileInfo(Check.PassThroughNonNull(fileName)))
    {
    }
    #endregion

    #region Overridden methods

    /// <inheritdoc />
    [MustUseReturnValue]
    [ThrowsNothing]
    public override string ToString()
    {
        // Only the type name is returned, not the file path.
        return GetType().Name;
    }
    #endregion

    #region Implementing IWritableFileInfo Members

    /// <inheritdoc />
    [Throws(typeof(FileNotFoundException))]
    [Throws(typeof(IOException))]
    [Throws(typeof(UnauthorizedAccessException))]
    public bool IsReadOnly
    {
        // Read from the wrapped FileInfo rather than from the base class.
        get { return this._fileInfo.IsReadOnly; }
    }

    /// <inheritdoc />
    [Throws(typeof(ArgumentException))]
    [Throws(typeof(ArgumentNullException))]
    [Throws(typeof(NotSupportedException))]
    public IWritableFileInfo CopyTo(string destinationFilePathAndName, bool overwrite)
    {
        // Null is rejected before MakeTargetPath runs.
        Always.RequiresNotNull(destinationFilePathAndName, nameof(destinationFilePathAndName));

        var targetPath = MakeTargetPath(destinationFilePathAndName);

        // The copy is wrapped with the same root, so leading-separator paths on the new info
        // resolve the same way as on this one.
        var fileInfo = this._fileInfo.CopyTo(targetPath, overwrite);
        return new PhysicalWritableFileInfo(this._fileProviderRoot, fileInfo);
    }

    /// <inheritdoc />
    [Throws(typeof(ArgumentException))]
    [Throws(typeof(ArgumentNullException))]
    [Throws(typeof(ArgumentOutOfRangeException))]
    [Throws(typeof(DirectoryNotFoundException))]
    [Throws(typeof(FileNotFoundException))]
    [Throws(typeof(IOException))]
    [Throws(typeof(NotSupportedException))]
    [Throws(typeof(PathTooLongException))]
    [Throws(typeof(System.Security.SecurityException))]
    [Throws(typeof(UnauthorizedAccessException))]
    public Stream CreateWriteStream(FileMode fileMode, FileAccess fileAccess)
    {
        // The file is opened with FileShare.Read, so other readers may open it while it is being
        // written, but other writers may not.
        var fileStream = new FileStream(PhysicalPath, fileMode, fileAccess, FileShare.Read);
        Refresh();
        return fileStream;
    }

    /// <inheritdoc />
    [Throws(typeof(ArgumentException))]
    [Throws(typeof(ArgumentNullException))]
    [Throws(typeof(DirectoryNotFoundException))]
    [Throws(typeof(IOException))]
    [Throws(typeof(NotSupportedException))]
    [Throws(typeof(PathTooLongException))]
    [Throws(typeof(System.Security.SecurityException))]
    [Throws(typeof(UnauthorizedAccessException))]
    public void Delete()
    {
        // File.Delete does not throw when the file is already absent.
        File.Delete(PhysicalPath);
        Refresh();
    }

    /// <inheritdoc />
    [Throws(typeof(ArgumentException))]
    [Throws(typeof(ArgumentNullException))]
    [Throws(typeof(IOException))]
    [Throws(typeof(NotSupportedException))]
    [Throws(typeof(PathTooLongException))]
    [Throws(typeof(System.Security.SecurityException))]
    [Throws(typeof(UnauthorizedAccessException))]
    public void MoveTo(string destinationFilePathAndName, bool overwrite)
    {
        Always.RequiresNotNull(destinationFilePathAndName, nameof(destinationFilePathAndName));

        var targetPath = MakeTargetPath(destinationFilePathAndName);

        // Without overwrite, File.Move throws IOException if the target already exists.
        if (!overwrite)
        {
            File.Move(PhysicalPath, targetPath);
            Refresh();
        }
        else
        {
            // Overwriting is done in two steps: a copy that may replace the target, then a
            // deletion of the source.
            File.Copy(PhysicalPath, targetPath, true);
            File.Delete(PhysicalPath);
            Refresh();
        }
    }

    #endregion

    #region Private methods

    /// <summary>
    /// Resolves a destination for copy or move. For example, with root "/srv/files", the path
    /// "/out/y.txt" is trimmed to "out/y.txt" and made full under the root. A path without a
    /// leading separator goes to SafeChangeFileName together with PhysicalPath. A null at any step
    /// becomes "".
    /// </summary>
    [NotNull]
    [Throws(typeof(ArgumentException))]
    [Throws(typeof(NotSupportedException))]
    private string MakeTargetPath([NotNull] string path)
    {
        return PathUtilities.StartsWithDirectorySeparator(path)
            ? PathUtilities.SafeGetFullPath(this._fileProviderRoot, PathUtilities.TrimStartingDirectorySeparator(path)) ?? ""
            : PathUtilities.SafeGetFullPath(PathUtilities.SafeChangeFileName(this.PhysicalPath ?? "", path) ?? "") ?? "";
    }

    #endregion
}

}
