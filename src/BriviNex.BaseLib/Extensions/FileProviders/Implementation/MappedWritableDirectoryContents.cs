// ReSharper disable CheckNamespace
namespace BriviNex.BaseLib.Extensions.FileProviders.Implementation;

// ReSharper restore CheckNamespace

#region Using directives

using JetBrains.Annotations;
using BriviNex.BaseLib.Annotations;
using BriviNex.BaseLib.Diagnostics;
using BriviNex.BaseLib.Extensions.Internal;

#endregion

// NOTE: Not externalized.
[ExceptionContractVerification(true)]
[ExceptionContractAnnotation(true)]
[SurfacesPublicly(typeof(IWritableDirectoryContents))]
internal class MappedWritableDirectoryContents : MappedDirectoryContents, IWritableDirectoryContents
{
    #region Constructors and destructor

    /// <summary>
    /// Requiring the writable provider here is what makes the downcast in
    /// MappedWritableFileProvider succeed.
    /// </summary>
    [ThrowsNothing]
    public MappedWritableDirectoryContents([NotNull] MappedWritableFileProvider mappedWritableFileProvider)
        : base(Check.PassThroughNonNull(mappedWritableFileProvider))
    {
    }

    #endregion

    #region Protected properties

    [NotNull]
    [ThrowsNothing]
    protected MappedWritableFileProvider MappedWritableFileProvider
    {
        // The stored reference is the MappedWritableFileProvider passed to the constructor, so
        // this cast holds.
        get { return (MappedWritableFileProvider)this.MappedFileProvider; }
    }

    #endregion

    #region Implementation of interfaces

    // IDirectory2

    [CanBeNull]
    [ThrowsNothing]
    public string FullName
    {
        // Returns an empty string, never null, despite the CanBeNull annotation.
        get { return string.Empty; }
    }

    // IWritableDirectory

    [ThrowsNothing]
    public void Create()
    {
    }

    [ThrowsNothing]
    public IWritableDirectoryContents GetWritableDirectoryContents(string subpath)
    {
        // The sub-path goes to the provider unchecked, unlike GetWritableFileInfo below, which
        // rejects null first.
        return this.MappedWritableFileProvider.GetWritableDirectoryContents(subpath);
    }

    [Throws(typeof(ArgumentNullException))]
    public IWritableFileInfo GetWritableFileInfo(string subpath)
    {
        // A null sub-path is rejected with ArgumentNullException before the provider is called.
        return this.MappedWritableFileProvider.GetWritableFileInfo(Always.PassThroughNonNull(subpath));
    }

    // IWritableDirectory

    [Throws(typeof(NotSupportedException))]
    public void Delete(bool recursive)
    {
        // Throws on every call, whatever the value of recursive; the error id tags this case.
        throw new NotSupportedException("The writable mapped directory contents cannot delete its directory.")
            .SetErrorId("BriviNex.{09F8C391}");
    }

    [Throws(typeof(ArgumentException))]
    [Throws(typeof(ArgumentNullException))]
    [Throws(typeof(NotSupportedException))]
    public void MoveTo(string destinationDirectoryPath)
    {
        // Arguments are checked first, so bad input gives an argument exception rather than
        // NotSupportedException. For example, MoveTo(null) fails here, MoveTo("") fails on the
        // next line, and MoveTo("x") reaches the NotSupportedException.
        Always.RequiresNotNull(destinationDirectoryPath);
        Always.Requires(!string.IsNullOrEmpty(destinationDirectoryPath), nameof(destinationDirectoryPath));

        throw new NotSupportedException("The writable mapped directory contents cannot be moved to a new path.")
            .SetErrorId("BriviNex.{7220445F}");
    }

    #endregion
}
