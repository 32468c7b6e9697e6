using System;
using System.IO;
using System.Runtime.InteropServices;
using BriviNex.BaseLib.Annotations;
using BriviNex.BaseLib.Diagnostics;
using BriviNex.BaseLib.Extensions.Internal;
using BriviNex.BaseLib.IO.Utilities;
using BriviNex.BaseLib.OperationModel;
using BriviNex.BaseLib.OperationModel.Generic;
using BriviNex.BaseLib.Testing;

namespace BriviNex.BaseLib.InformationResources;

/// <summary>
/// <see cref="Stream"/> resource handler for a file accessible via the local file system.
/// </summary>
[ComVisible(false)]
[ExceptionContractVerification(true)]
[ExceptionContractAnnotation(true)]
[Tester(
    "BriviNex.UnitTestLib.Testers.DefaultCtorTester, BriviNex.UnitTestLib, Version=5.84.374.1" +
    ", Culture=neutral, PublicKeyToken=c45dd07c296c13ff")]
public class FileStreamResourceHandler : IInformationResourceHandler<Stream>
{
    /// <summary>
    /// Determines whether this resource can handle the specified URI.
    /// </summary>
    /// <param name="uri">The absolute URI to a potential resource.</param>
    /// <returns>
    /// True if this resource can handle the specified URI; otherwise false.
    /// </returns>
    [Throws(typeof(ArgumentNullException))]
    public bool CanHandle(Uri uri)
    {
        Always.RequiresNotNull(uri);

        // A URI that is not a file URI is reported as not handled instead of failing, which leaves
        // it to the other handlers in a compositor.
        return uri.SafeIsFile();
    }

    /// <summary>
    /// Gets the resource at a specified URI.
    /// </summary>
    /// <param name="uri">The absolute URI to a resource.</param>
    /// <returns>
    /// A <see cref="ValueResult&lt;TValue&gt;" /> object that represents the operation result.
    /// </returns>
    [Throws(typeof(ArgumentNullException))]
    [Throws(typeof(InvalidOperationException))]
    public ValueResult<Stream> GetResource(Uri uri)
    {
        Always.RequiresNotNull(uri);
        // Callers must check CanHandle first. Calling this with a non-file URI throws
        // InvalidOperationException rather than returning a failed result.
        Always.RequiresState(CanHandle(uri));

        // The file is opened read-only and shared for reading, so other readers can open it at the
        // same time, but writers cannot while the stream is open. Open failures come back as an
        // exception value rather than being thrown, and turn into a failed result.
        var exception = FileStreamUtilities.TryNew(uri.LocalPath, FileMode.Open, FileAccess.Read, FileShare.Read,
            out var fileStream);
        if (exception != null)
            return ValueResult.Failure<Stream>(exception);

        // On success the caller owns the stream and must dispose it.
        return ValueResult.Success<Stream>(fileStream);
    }

    /// <summary>
    /// Checks whether a resource located at a specified URI exists.
    /// </summary>
    /// <param name="uri">The absolute URI to a resource.</param>
    /// <returns>
    /// A <see cref="ValueResult&lt;TValue&gt;" /> object that represents the operation result.
    /// </returns>
    [Throws(typeof(ArgumentNullException))]
    [Throws(typeof(InvalidOperationException))]
    public ValueResult<bool> ResourceExists(Uri uri)
    {
        Always.RequiresNotNull(uri);
        Always.RequiresState(CanHandle(uri));

        // File.Exists returns false for a missing file and also when the path cannot be checked,
        // so false does not mean the file was proven absent.
        return ValueResult.Success(File.Exists(uri.LocalPath));
    }
}
