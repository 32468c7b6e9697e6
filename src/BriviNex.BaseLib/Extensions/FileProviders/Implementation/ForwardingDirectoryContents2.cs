// ReSharper disable CheckNamespace
namespace BriviNex.BaseLib.Extensions.FileProviders.Implementation;

// ReSharper restore CheckNamespace

#region Using directives

using JetBrains.Annotations;
using BriviNex.BaseLib.Annotations;
using BriviNex.BaseLib.Diagnostics;

#endregion

// NOTE: Not externalized.
[ExceptionContractVerification(true)]
[ExceptionContractAnnotation(true)]
[SurfacesPublicly(typeof(IDirectoryContents2))]
internal class ForwardingDirectoryContents2 : ForwardingDirectoryContents, IDirectoryContents2
{
    #region Private state

    /// <summary>
    /// The same object the base class stores, but typed as IDirectoryContents2 so that the extended
    /// members can be forwarded without a cast.
    /// </summary>
    [NotNull]
    private readonly IDirectoryContents2 _innerDirectoryContents2;

    #endregion

    #region Constructors and destructor

    /// <summary>
    /// The null check runs before the base constructor stores the reference, so both fields hold
    /// the same non-null object.
    /// </summary>
    [ThrowsNothing]
    public ForwardingDirectoryContents2([NotNull] IDirectoryContents2 innerDirectoryContents2)
        : base(Check.PassThroughNonNull(innerDirectoryContents2))
    {
        this._innerDirectoryContents2 = innerDirectoryContents2;
    }
    #endregion

    #region Implementation of interfaces

    // IDirectory2

    [ThrowsNothing]
    public IDirectoryContents2 GetDirectoryContents2(string subpath)
    {
        // The result is returned as the inner object produced it, not wrapped in a forwarding
        // object.
        return this._innerDirectoryContents2.GetDirectoryContents2(subpath);
    }

    [ThrowsNothing]
    public IFileInfo2 GetFileInfo2(string subpath)
    {
        // As with GetDirectoryContents2, the file info comes back from the inner object unwrapped.
        return this._innerDirectoryContents2.GetFileInfo2(subpath);
    }

    #endregion
}
