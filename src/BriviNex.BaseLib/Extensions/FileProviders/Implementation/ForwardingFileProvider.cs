// ReSharper disable CheckNamespace
namespace BriviNex.BaseLib.Extensions.FileProviders.Implementation;

// ReSharper restore CheckNamespace

#region Using directives

using JetBrains.Annotations;
using Microsoft.Extensions.FileProviders;
using Microsoft.Extensions.Primitives;
using BriviNex.BaseLib.Annotations;
using BriviNex.BaseLib.Diagnostics;

#endregion

// NOTE: Not externalized. If ever needed, mapping to _external interface should become "volatile", so it can be set on the fly.
[ExceptionContractVerification(true)]
[Designable(false)]
[SurfacesPublicly(typeof(IFileProvider))]
internal class ForwardingFileProvider : Object2, IFileProvider
{
    #region Private state

    /// <summary>
    /// The provider that every call below delegates to; it is assigned once in the constructor.
    /// </summary>
    [NotNull]
    private readonly IFileProvider _innerFileProvider;

    #endregion

    #region Constructors and destructor

    /// <summary>
    /// The argument is stored without a null check; ForwardingFileProvider2 checks before calling
    /// this constructor.
    /// </summary>
    [ThrowsNothing]
    public ForwardingFileProvider([NotNull] IFileProvider innerFileProvider)
    {
        this._innerFileProvider = innerFileProvider;
    }

    #endregion

    #region Object2 overrides

    [ThrowsNothing]
    public override string ToString()
    {
        // With a null inner provider this gives "Forwarding -> " alone, because the ?. operator
        // yields null and concatenation adds nothing.
        return "Forwarding -> " + this._innerFileProvider?.ToString();
    }

    #endregion

    #region Implementation of interfaces

    // IFileProvider

    [NotNull]
    [ThrowsNothing]
    public IFileInfo GetFileInfo([CanBeNull] string subpath)
    {
        // The sub-path, including null, reaches the inner provider unchanged, and the result is
        // not wrapped.
        return this._innerFileProvider.GetFileInfo(subpath);
    }

    [NotNull]
    [ThrowsNothing]
    public IDirectoryContents GetDirectoryContents([CanBeNull] string subpath)
    {
        // Directory contents come straight from the inner provider, so their entries are its own
        // objects.
        return this._innerFileProvider.GetDirectoryContents(subpath);
    }

    [NotNull]
    [ThrowsNothing]
    public IChangeToken Watch([CanBeNull] string filter)
    {
        // The change token is the inner provider's own token; the wrapper adds no watching of its
        // own.
        return this._innerFileProvider.Watch(filter);
    }

    #endregion
}
