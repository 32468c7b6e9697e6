// ReSharper disable CheckNamespace
namespace BriviNex.BaseLib.Extensions.FileProviders.Implementation;

// ReSharper restore CheckNamespace

#region Using directives

using JetBrains.Annotations;
using BriviNex.BaseLib.Diagnostics;
using BriviNex.BaseLib.Extensions.Internal;

#endregion

// NOTE: Not exposed. There is no use case for deriving from FailingWritableFileProvider (zero overhead), as opposed to
// object implementing IWritableFileProvider, or using some of the wrappers like (e.g.) ForwardingWritableFileProvider.
internal class FailingWritableFileProvider : FailingFileProvider2, IWritableFileProvider
{
    #region Constructors and destructor

    /// <summary>
    /// Main constructor: the exception factory is checked for null, and the physical path is passed
    /// up to FailingFileProvider2 as is, so it may be null.
    /// </summary>
    public FailingWritableFileProvider([NotNull] Func<Exception> createExceptionFunction, [CanBeNull] string? physicalPath) :
        base(Check.PassThroughNonNull(createExceptionFunction), physicalPath)
    {
    }

    /// <summary>
    /// Overload for a provider with no physical path; it passes null on to the main constructor.
    /// </summary>
    public FailingWritableFileProvider([NotNull] Func<Exception> createExceptionFunction) :
        this(Check.PassThroughNonNull(createExceptionFunction), physicalPath: null)
    {
    }

    /// <summary>
    /// Builds a writable failing provider from an existing FailingFileProvider2 by taking its
    /// exception factory and physical path, so both fail the same way.
    /// </summary>
    public FailingWritableFileProvider([NotNull] FailingFileProvider2 failingFileProvider2)
        : this(Check.PassThroughNonNull(failingFileProvider2).CreateExceptionFunction,
            Check.PassThroughNonNull(failingFileProvider2).PhysicalPath)
    {
    }

    #endregion

    #region Implementation of interfaces

    // IFileProvider2

    public IWritableDirectoryContents GetWritableDirectoryContents(string subpath)
    {
        // Wraps the provider's factory so that an exception raised through the returned contents
        // also names the requested directory sub-path. The lambda captures subpath and runs only
        // when an exception is needed. FailingWritableDirectoryContents hands this same wrapped
        // factory to any nested contents or file info it returns, so they report this sub-path
        // rather than their own.
        Func<Exception> createExceptionFunction = () =>
        {
            Exception exception = this.CreateExceptionFunction();
            // The detail is added to whatever exception the outer factory returned, before it is
            // thrown by the caller.
            exception.AddDetail($"Directory sub-path: \"{subpath}\".");
            return exception;
        };
        return new FailingWritableDirectoryContents(createExceptionFunction);
    }

    /// <summary>
    /// Same pattern as GetWritableDirectoryContents, except the detail labels the path as a file
    /// sub-path.
    /// </summary>
    public IWritableFileInfo GetWritableFileInfo(string subpath)
    {
        Func<Exception> createExceptionFunction = () =>
        {
            Exception exception = this.CreateExceptionFunction();
            exception.AddDetail($"File sub-path: \"{subpath}\".");
            return exception;
        };
        return new FailingWritableFileInfo(createExceptionFunction);
    }

    #endregion
}
