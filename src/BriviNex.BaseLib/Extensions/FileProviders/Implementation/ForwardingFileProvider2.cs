// ReSharper disable CheckNamespace
namespace BriviNex.BaseLib.Extensions.FileProviders.Implementation;

// ReSharper restore CheckNamespace

#region Using directives

using JetBrains.Annotations;
using BriviNex.BaseLib.Annotations;
using BriviNex.BaseLib.Diagnostics;

#endregion

// NOTE: Not externalized. If ever needed, mapping to _external interface should become "volatile", so it can be set on the fly.
[ExceptionContractVerification(true)]
[ExceptionContractAnnotation(true)]
[SurfacesPublicly(typeof(IFileProvider))]
internal class ForwardingFileProvider2 : ForwardingFileProvider, IFileProvider2
{
    #region Private state

    [NotNull]
    private readonly IFileProvider2 _innerFileProvider2;

    #endregion

    #region Constructors and destructor

    /// <summary>
    /// The base receives the checked argument, so a null fails before either field is set.
    /// </summary>
    [ThrowsNothing]
    public ForwardingFileProvider2([NotNull] IFileProvider2 innerFileProvider2)
        : base(Check.PassThroughNonNull(innerFileProvider2))
    {
        this._innerFileProvider2 = innerFileProvider2;
    }

    #endregion

    #region Implementation of interfaces

    // IFileProvider2

    [ThrowsNothing]
    public IDirectoryContents2 GetDirectoryContents2(string subpath)
    {
        // Results are not wrapped, so children come straight from the inner provider.
        return this._innerFileProvider2.GetDirectoryContents2(subpath);
    }

    [ThrowsNothing]
    public IFileInfo2 GetFileInfo2(string subpath)
    {
        return this._innerFileProvider2.GetFileInfo2(subpath);
    }

    #endregion
}
