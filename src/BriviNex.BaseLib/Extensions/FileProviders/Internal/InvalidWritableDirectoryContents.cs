using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Runtime.InteropServices;
using JetBrains.Annotations;
using Microsoft.Extensions.FileProviders;
using BriviNex.BaseLib.Annotations;
using BriviNex.BaseLib.Diagnostics;
using BriviNex.BaseLib.Extensions.Internal;
using BriviNex.BaseLib.IO.Utilities;

namespace BriviNex.BaseLib.Extensions.FileProviders.Internal;

/// <summary>
/// Represents a directory that is never found because its path is invalid.
/// </summary>
[ComVisible(false)]
[Designable(false)]
public class InvalidWritableDirectoryContents : Object2, IWritableDirectoryContents
{
    /// <summary>
    /// Initializes a new instance of the <see cref="InvalidWritableDirectoryContents"/> class using the specified <paramref name="fullName"/>.
    /// </summary>
    public InvalidWritableDirectoryContents([CanBeNull] string fullName)
    {
        // The path is kept so that children derived from it and error messages can show where the
        // invalid path came from.
        FullName = fullName;
    }

    /// <summary>
    /// Gets the full name (path) to the directory (when known).
    /// </summary>
    [CanBeNull]
    public string? FullName { get; }

    /// <summary>
    /// Returns the class name.
    /// </summary>
    public override string ToString()
    {
        return GetType().Name;
    }

    /// <summary>
    /// Always returns False.
    /// </summary>
    public bool Exists
    {
        get { return false; }
    }

    /// <summary>
    /// Always throws <see cref="IOException"/>.
    /// </summary>
    public void Create()
    {
        // Creation, deletion, enumeration and moves all throw, while Exists simply reports false.
        throw ExceptionExtension.SetErrorId(
            new IOException("Cannot create directory,"
                            + $" the full directory name \"{FullName}\" is invalid."),
            "BriviNex.{6E5F32F4}");
    }

    /// <summary>
    /// Always throws <see cref="IOException"/>.
    /// </summary>
    /// <param name="recursive">
    /// Indicates whether to delete subdirectories and files in the subdirectories.
    /// </param>
    public void Delete(bool recursive)
    {
        throw ExceptionExtension.SetErrorId(
            new IOException("Cannot delete directory,"
                            + $" the full directory name \"{FullName}\" is invalid."),
            "BriviNex.{AE32D183}");
    }

    /// <summary>
    /// Always throws <see cref="IOException"/>.
    /// </summary>
    [NotNull]
    public IEnumerator<IFileInfo> GetEnumerator()
    {
        throw ExceptionExtension.SetErrorId(
            new IOException("Cannot enumerate directory contents,"
                            + $" the full directory name \"{FullName}\" is invalid."),
            "BriviNex.{D86CE11D}");
    }

    /// <summary>
    /// The non-generic enumerator forwards to the generic one, so it throws the same IOException.
    /// </summary>
    IEnumerator IEnumerable.GetEnumerator()
    {
        return GetEnumerator();
    }

    /// <summary>
    /// Always throws <see cref="IOException"/>.
    /// </summary>
    public void MoveTo(string destinationDirectoryPath)
    {
        Always.RequiresNotNull(destinationDirectoryPath);
        // The argument is validated before the unconditional throw, so a null or empty destination
        // reports an argument error instead of the invalid-path IOException.
        Always.Requires(!string.IsNullOrEmpty(destinationDirectoryPath), nameof(destinationDirectoryPath));
        throw ExceptionExtension.SetErrorId(
            new IOException("Cannot move directory contents,"
                            + $" the full directory name \"{FullName}\" is invalid."),
            "BriviNex.{1EC54E99}");
    }

    /// <summary>
    /// Gets a <see cref="IDirectoryContents2" /> object.
    /// </summary>
    public IDirectoryContents2 GetDirectoryContents2(string? subpath)
    {
        // Navigation never throws; a subpath under an invalid directory stays invalid.
        return GetWritableDirectoryContents(subpath);
    }

    /// <summary>
    /// Gets a <see cref="IFileInfo2" /> object describing a file that is in this directory.
    /// </summary>
    public IFileInfo2 GetFileInfo2(string? subpath)
    {
        // A null subpath becomes empty, so the file takes the directory's own path.
        return GetWritableFileInfo(subpath ?? "");
    }

    /// <summary>
    /// Returns the <see cref="IWritableDirectoryContents" /> for the folder containing the file.
    /// </summary>
    /// <seealso cref="IWritableFileProvider.GetWritableDirectoryContents" />
    public IWritableDirectoryContents GetWritableDirectoryContents(string? subpath)
    {
        // FullName and subpath default to empty before combining; LegacySafeCombine may still
        // return null, which the constructor accepts.
        return new InvalidWritableDirectoryContents(PathUtilities.LegacySafeCombine(FullName ?? "", subpath ?? ""));
    }

    /// <summary>
    /// Gets a file that is in this directory.
    /// </summary>
    public IWritableFileInfo GetWritableFileInfo(string subpath)
    {
        // Unlike GetFileInfo2, this method rejects a null subpath.
        return new InvalidWritableFileInfo(PathUtilities.LegacySafeCombine(FullName ?? "",
            Always.PassThroughNonNull(subpath, nameof(subpath)))
        );
    }
}
