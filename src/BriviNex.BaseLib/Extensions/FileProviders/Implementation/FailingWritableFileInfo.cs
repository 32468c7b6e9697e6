// ReSharper disable CheckNamespace
namespace BriviNex.BaseLib.Extensions.FileProviders.Implementation;

// ReSharper restore CheckNamespace

#region Using directives

using JetBrains.Annotations;
using BriviNex.BaseLib.Diagnostics;

#endregion

// NOTE: Not externalized. If ever needed, mapping to _external interface should become "volatile", so it can be set on the fly.
internal class FailingWritableFileInfo : FailingFileInfo2, IWritableFileInfo
{
    #region Constructors and destructor

    /// <summary>
    /// Every writable member throws; even IsReadOnly throws rather than answering, so no call can
    /// report success.
    /// </summary>
    public FailingWritableFileInfo([NotNull] Func<Exception> createExceptionFunction) :
        base(Check.PassThroughNonNull(createExceptionFunction))
    {
    }

    #endregion

    #region Implementation of interfaces

    // IFileInfo2

    // IWritableFileInfo

    public bool IsReadOnly
    {
        // The getter throws instead of returning true, because a failing file cannot vouch for
        // either answer.
        get { throw this.CreateException(); }
    }

    public IWritableFileInfo CopyTo(string destinationFilePathAndName, bool overwrite)
    {
        throw this.CreateException();
    }

    /// <summary>
    /// Never opens a stream, so there is nothing for the caller to dispose.
    /// </summary>
    public Stream CreateWriteStream(FileMode fileMode, FileAccess fileAccess)
    {
        throw this.CreateException();
    }

    public void Delete()
    {
        throw this.CreateException();
    }

    public void MoveTo(string destinationFilePathAndName, bool overwrite)
    {
        throw this.CreateException();
    }

    #endregion
}
