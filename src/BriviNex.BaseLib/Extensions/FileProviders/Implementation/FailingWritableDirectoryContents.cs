// ReSharper disable CheckNamespace
namespace BriviNex.BaseLib.Extensions.FileProviders.Implementation;

// ReSharper restore CheckNamespace

#region Using directives

using JetBrains.Annotations;
using BriviNex.BaseLib.Diagnostics;

#endregion

// NOTE: Not externalized. If ever needed, mapping to _external interface should become "volatile", so it can be set on the fly.
internal class FailingWritableDirectoryContents : FailingDirectoryContents2, IWritableDirectoryContents
{
    #region Constructors and destructor

    public FailingWritableDirectoryContents([NotNull] Func<Exception> createExceptionFunction) :
        base(Check.PassThroughNonNull(createExceptionFunction))
    {
    }

    #endregion

    #region Implementation of interfaces

    // IDirectory2

    // IWritableDirectoryContents

    public IWritableDirectoryContents GetWritableDirectoryContents(string subpath)
    {
        // The sub-path is ignored; the child shares this instance's factory, so it throws the same
        // kind of error.
        return new FailingWritableDirectoryContents(this.CreateExceptionFunction);
    }

    /// <summary>
    /// Returns a failing file rather than throwing, so a caller can walk the tree and fail only on
    /// first real access.
    /// </summary>
    public IWritableFileInfo GetWritableFileInfo(string subpath)
    {
        return new FailingWritableFileInfo(this.CreateExceptionFunction);
    }

    // IWritableDirectory

    public void Create()
    {
        // A fresh exception is built per call, so repeated failures never share one thrown
        // instance.
        throw this.CreateException();
    }

    public void Delete(bool recursive)
    {
        throw this.CreateException();
    }

    public void MoveTo(string destinationDirectoryPath)
    {
        throw this.CreateException();
    }

    #endregion
}
