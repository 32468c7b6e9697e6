// ReSharper disable CheckNamespace
namespace BriviNex.BaseLib.Extensions.FileProviders.Implementation;

// ReSharper restore CheckNamespace

#region Using directives

using System.Security;
using JetBrains.Annotations;
using Microsoft.Extensions.FileProviders;
using BriviNex.BaseLib.Annotations;
using BriviNex.BaseLib.Diagnostics;

#endregion

// NOTE: Not externalized. If ever needed, mapping to _external interface should become "volatile", so it can be set on the fly.
[ExceptionContractVerification(true)]
[ExceptionContractAnnotation(true)]
[Designable(false)]
[SurfacesPublicly(typeof(IFileInfo))]
internal class ForwardingFileInfo : Object2, IFileInfo
{
    #region Private state

    /// <summary>
    /// The wrapped file info that every member delegates to; it is assigned once.
    /// </summary>
    [NotNull]
    private readonly IFileInfo _innerFileInfo;

    #endregion

    #region Constructors and destructor

    /// <summary>
    /// The argument is stored unchecked; ForwardingFileInfo2 checks it for null before calling this
    /// constructor.
    /// </summary>
    [ThrowsNothing]
    public ForwardingFileInfo([NotNull] IFileInfo innerFileInfo)
    {
        this._innerFileInfo = innerFileInfo;
    }

    #endregion

    #region Object2 overrides

    [ThrowsNothing]
    public override string ToString()
    {
        // A null inner object yields just "Forwarding -> ", because the ?. operator makes the
        // appended part null and concatenation skips it.
        return "Forwarding -> " + this._innerFileInfo?.ToString();
    }

    #endregion

    #region Implementation of interfaces

    // IFileInfo

    [NotNull]
    [Throws(typeof(ArgumentException))]
    [Throws(typeof(ArgumentNullException))]
    [Throws(typeof(ArgumentOutOfRangeException))]
    [Throws(typeof(DirectoryNotFoundException))]
    [Throws(typeof(FileNotFoundException))]
    [Throws(typeof(InvalidOperationException))]
    [Throws(typeof(IOException))]
    [Throws(typeof(NotSupportedException))]
    [Throws(typeof(PathTooLongException))]
    [Throws(typeof(SecurityException))]
    [Throws(typeof(UnauthorizedAccessException))]
    public Stream CreateReadStream()
    {
        // Returns the inner stream directly, so the caller owns and disposes it. The Throws list
        // documents exceptions that pass through from the inner file info.
        return this._innerFileInfo.CreateReadStream();
    }

    [ThrowsNothing]
    public bool Exists
    {
        get { return this._innerFileInfo.Exists; }
    }

    /// <summary>
    /// Unlike the other properties, Length is declared to throw, so callers should check Exists or
    /// handle FileNotFoundException and IOException.
    /// </summary>
    [Throws(typeof(FileNotFoundException))]
    [Throws(typeof(IOException))]
    public long Length
    {
        // Not cached; each read asks the inner object again.
        get { return this._innerFileInfo.Length; }
    }

    [CanBeNull]
    [ThrowsNothing]
    public string? PhysicalPath
    {
        // Null when the inner file info has no physical location.
        get { return this._innerFileInfo.PhysicalPath; }
    }

    [CanBeNull]
    [ThrowsNothing]
    public string? Name
    {
        // Passed through unchanged; the wrapper never renames entries.
        get { return this._innerFileInfo.Name; }
    }

    [ThrowsNothing]
    public DateTimeOffset LastModified
    {
        // Read from the inner object on each access, so it reflects the inner object's current
        // value.
        get { return this._innerFileInfo.LastModified; }
    }

    [ThrowsNothing]
    public bool IsDirectory
    {
        get { return this._innerFileInfo.IsDirectory; }
    }
    #endregion
}
