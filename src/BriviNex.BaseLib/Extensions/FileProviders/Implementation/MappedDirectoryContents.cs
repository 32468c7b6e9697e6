// ReSharper disable CheckNamespace
namespace BriviNex.BaseLib.Extensions.FileProviders.Implementation;

// ReSharper restore CheckNamespace

#region Using directives

using System.Collections;
using JetBrains.Annotations;
using Microsoft.Extensions.FileProviders;
using BriviNex.BaseLib.Annotations;

#endregion

// NOTE: Not externalized.
[ExceptionContractVerification(true)]
[ExceptionContractAnnotation(true)]
[SurfacesPublicly(typeof(IDirectoryContents))]
internal class MappedDirectoryContents : IDirectoryContents2
{
    #region Private state

    /// <summary>
    /// The provider that owns the mapping; this object holds no entries itself and queries the
    /// provider on every call.
    /// </summary>
    private readonly MappedFileProvider _mappedFileProvider;

    #endregion

    #region Constructors and destructor

    /// <summary>
    /// The provider is stored unchecked; MappedWritableDirectoryContents checks it for null before
    /// this runs.
    /// </summary>
    [ThrowsNothing]
    public MappedDirectoryContents([NotNull] MappedFileProvider mappedFileProvider)
    {
        this._mappedFileProvider = mappedFileProvider;
    }

    #endregion

    #region Protected properties

    [NotNull]
    [ThrowsNothing]
    protected MappedFileProvider MappedFileProvider
    {
        get { return this._mappedFileProvider; }
    }

    #endregion

    #region Implementation of interfaces

    // IEnumerable<IFileInfo>, IEnumerable

    [ThrowsNothing]
    public IEnumerator<IFileInfo> GetEnumerator()
    {
        // Yields the values of the provider's mapped file-info dictionary as it stands when
        // enumeration starts, in that dictionary's order; the keys are not exposed.
        return this.MappedFileProvider.GetMappedFileInfoDictionary().Values.GetEnumerator();
    }

    [ThrowsNothing]
    IEnumerator IEnumerable.GetEnumerator()
    {
        // The non-generic path reuses the generic enumerator, so both give the same entries.
        return this.GetEnumerator();
    }

    // IDirectoryContents

    [ThrowsNothing]
    public bool Exists
    {
        // Reports true even when the mapped dictionary is empty.
        get { return true; }
    }

    // IDirectoryContents2

    [ThrowsNothing]
    public IDirectoryContents2 GetDirectoryContents2(string subpath)
    {
        // The sub-path is resolved by the provider itself, so it is looked up just as a direct
        // call on the provider would.
        return this.MappedFileProvider.GetDirectoryContents2(subpath);
    }

    [ThrowsNothing]
    public IFileInfo2 GetFileInfo2(string subpath)
    {
        // Delegates to the provider in the same way as GetDirectoryContents2.
        return this.MappedFileProvider.GetFileInfo2(subpath);
    }

    #endregion
}
