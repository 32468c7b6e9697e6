// ReSharper disable CheckNamespace
namespace BriviNex.BaseLib.Extensions.FileProviders.Implementation;

// ReSharper restore CheckNamespace

#region Using directives

using System.Collections;
using JetBrains.Annotations;
using Microsoft.Extensions.FileProviders;
using BriviNex.BaseLib.Annotations;
using BriviNex.BaseLib.Diagnostics;

#endregion

// NOTE: Not externalized. If ever needed, mapping to _external interface should become "volatile", so it can be set on the fly.
[ExceptionContractVerification(true)]
[ExceptionContractAnnotation(true)]
[Designable(false)]
[SurfacesPublicly(typeof(IDirectoryContents))]
internal class ForwardingDirectoryContents : Object2, IDirectoryContents
{
    #region Private state

    /// <summary>
    /// The wrapped contents that every member below delegates to; it is set once in the constructor
    /// and never replaced.
    /// </summary>
    [NotNull]
    private readonly IDirectoryContents _innerDirectoryContents;

    #endregion

    #region Constructors and destructor

    /// <summary>
    /// The argument is stored without a check here; ForwardingDirectoryContents2 runs
    /// Check.PassThroughNonNull on it before calling this constructor.
    /// </summary>
    [ThrowsNothing]
    public ForwardingDirectoryContents([NotNull] IDirectoryContents innerDirectoryContents)
    {
        this._innerDirectoryContents = innerDirectoryContents;
    }

    #endregion

    #region Object2 overrides

    [ThrowsNothing]
    public override string ToString()
    {
        // Because of the ?. operator, a null inner object gives "Forwarding -> " with nothing
        // after it, since concatenating a null string adds nothing.
        return "Forwarding -> " + this._innerDirectoryContents?.ToString();
    }

    #endregion

    #region Implementation of interfaces

    // IEnumerable<IFileInfo>, IEnumerable

    [ThrowsNothing]
    public IEnumerator<IFileInfo> GetEnumerator()
    {
        // Enumeration returns the inner entries themselves, not wrapped in ForwardingFileInfo.
        return this._innerDirectoryContents.GetEnumerator();
    }

    [ThrowsNothing]
    IEnumerator IEnumerable.GetEnumerator()
    {
        // The cast to IEnumerable makes the non-generic path use the inner object's own
        // non-generic implementation.
        return ((IEnumerable)this._innerDirectoryContents).GetEnumerator();
    }

    // IDirectoryContents

    [ThrowsNothing]
    public bool Exists
    {
        // Read from the inner contents on each access, never cached.
        get { return this._innerDirectoryContents.Exists; }
    }

    #endregion
}
