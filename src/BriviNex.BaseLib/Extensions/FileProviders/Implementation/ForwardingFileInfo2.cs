// ReSharper disable CheckNamespace
namespace BriviNex.BaseLib.Extensions.FileProviders.Implementation;

// ReSharper restore CheckNamespace

#region Using directives

using System.Security;
using JetBrains.Annotations;
using BriviNex.BaseLib.Annotations;
using BriviNex.BaseLib.Diagnostics;

#endregion

// NOTE: Not externalized.
[ExceptionContractVerification(true)]
[SurfacesPublicly(typeof(IFileInfo2))]
internal class ForwardingFileInfo2 : ForwardingFileInfo, IFileInfo2
{
    #region Private state

    /// <summary>
    /// The same object as the base class's inner file info, typed as IFileInfo2 so that Refresh can
    /// be forwarded without a cast.
    /// </summary>
    [NotNull]
    private readonly IFileInfo2 _innerFileInfo2;

    #endregion

    #region Constructors and destructor

    /// <summary>
    /// The null check happens before the base constructor stores the reference, so both fields are
    /// the same non-null object.
    /// </summary>
    [ThrowsNothing]
    public ForwardingFileInfo2([NotNull] IFileInfo2 innerFileInfo2)
        : base(Check.PassThroughNonNull(innerFileInfo2))
    {
        this._innerFileInfo2 = innerFileInfo2;
    }

    #endregion

    #region Implementation of interfaces

    // IFileInfo2

    [Throws(typeof(ArgumentException))]
    [Throws(typeof(IOException))]
    [Throws(typeof(NotSupportedException))]
    [Throws(typeof(PathTooLongException))]
    [Throws(typeof(SecurityException))]
    [Throws(typeof(UnauthorizedAccessException))]
    public void Refresh()
    {
        // Only the inner object is refreshed; the wrapper keeps no copies, so later property reads
        // see the refreshed values.
        this._innerFileInfo2.Refresh();
    }
    #endregion
}
