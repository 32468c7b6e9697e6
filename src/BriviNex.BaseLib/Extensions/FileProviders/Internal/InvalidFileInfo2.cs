using System;
using System.IO;
using System.Runtime.InteropServices;
using JetBrains.Annotations;
using BriviNex.BaseLib.Annotations;
using BriviNex.BaseLib.Extensions.Internal;

namespace BriviNex.BaseLib.Extensions.FileProviders.Internal;

/// <summary>
/// Represents a file that is never found because its path is invalid.
/// </summary>
[ComVisible(false)]
[Designable(false)]
public class InvalidFileInfo2 : Object2, IFileInfo2
{
    /// <summary>
    /// Initializes a new instance of the <see cref="InvalidFileInfo2"/> class using the specified <paramref name="fullName"/>.
    /// </summary>
    public InvalidFileInfo2([CanBeNull] string fullName)
    {
        // FullName is used only in exception messages; null is allowed and prints as empty.
        FullName = fullName;
    }

    /// <summary>
    /// Gets the full name (path) to the file (when known).
    /// </summary>
    [CanBeNull]
    public string? FullName { get; }

    /// <summary>
    /// Returns the class name.
    /// </summary>
    public override string ToString()
    {
        // The class name only, without FullName, so the path never appears in ToString output.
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
    /// Always returns <see cref="DateTimeOffset.MinValue"/>, invalid file paths do not have last modified times.
    /// </summary>
    [ThrowsNothing]
    public DateTimeOffset LastModified
    {
        // Matches what SafeGetLastModified reports on failure.
        get { return DateTimeOffset.MinValue; }
    }

    /// <summary>
    /// Always returns -1, as the file does not exist.
    /// </summary>
    public long Length
    {
        get { return -1; }
    }

    /// <summary>
    /// Returns null.
    /// </summary>
    [CanBeNull]
    public string? Name
    {
        // Name is null, not empty, so callers that combine paths must handle null.
        get { return null; }
    }

    /// <summary>
    /// Returns null.
    /// </summary>
    [CanBeNull]
    public string? PhysicalPath
    {
        get { return null; }
    }

    /// <summary>
    /// A value indicating whether the <see cref="InvalidFileInfo2"/>
    /// represents a directory.
    /// </summary>
    public bool IsDirectory { get; }

    /// <summary>
    /// Always succeeds (formally).
    /// </summary>
    public void Refresh()
    {
    }

    /// <summary>
    /// Always throws <see cref="IOException"/>.
    /// </summary>
    [NotNull]
    public Stream CreateReadStream()
    {
        // Reading fails loudly while Exists, Length and LastModified stay silent, so callers can
        // probe the file without catching exceptions.
        throw ExceptionExtension.SetErrorId(
            new IOException("Cannot create read stream,"
                            + $" the full file name \"{FullName}\" is invalid."),
            "BriviNex.{E3DFB2AD}");
    }
}
