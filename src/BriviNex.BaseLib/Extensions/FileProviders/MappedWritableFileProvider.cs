using System;
using System.Runtime.InteropServices;
using BriviNex.BaseLib.Annotations;
using BriviNex.BaseLib.Diagnostics;
using BriviNex.BaseLib.Extensions.FileProviders.Implementation;
using BriviNex.BaseLib.Extensions.FileProviders.Internal;
using BriviNex.BaseLib.Testing;

namespace BriviNex.BaseLib.Extensions.FileProviders
{
#pragma warning disable SA1649 // File name must match first type name

/// <summary>
/// Implements the <see cref="IFileProvider"/>, <see cref="IWritableFileProvider"/> interfaces,
/// mapping one or multiple files to their instances of <see cref="IFileInfo"/> or its extensions.
/// </summary>
[ExceptionContractAnnotation(true)]
[ExceptionContractVerification(true)]
[Tester("BriviNex.UnitTestLib.Testers.DefaultCtorTester, BriviNex.UnitTestLib, Version=5.84.374.1, Culture=neutral, PublicKeyToken=c45dd07c296c13ff")]
#pragma warning restore SA1649 // File name must match first type name
[ComVisible(false)]
public class MappedWritableFileProvider : MappedFileProvider, IWritableFileProvider
{
    /// <summary>
    /// Initializes a new instance of the <see cref="MappedWritableFileProvider"/> class.
    /// </summary>
    [ThrowsNothing]
    public MappedWritableFileProvider()
    {
    }

    /// <summary>
    /// Returns the content directory.
    /// </summary>
    /// <param name="subpath">A relative path from FileProvider root that identifies directory for which we are requesting contents.</param>
    /// <returns><see cref="IWritableDirectoryContents"/> object representing writable contents of the directory.</returns>
    /// <remarks>
    /// Since this is a flat list of mapped files, there are no directories - except for the root directory.
    /// Root directory is identified by the <paramref name="subpath"/> being either <c>null</c> or an empty string.
    /// </remarks>
    [ThrowsNothing]
    public IWritableDirectoryContents GetWritableDirectoryContents(string subpath)
    {
        // Unlike the read-only GetDirectoryContents2, null is treated as the root here as well as
        // the empty string.
        return string.IsNullOrEmpty(subpath)
            ? (IWritableDirectoryContents)new MappedWritableDirectoryContents(this)
            : new InvalidWritableDirectoryContents(subpath);
    }

    /// <summary>
    /// Returns a <see cref="IWritableFileInfo"/> for the specified writable file or directory.
    /// </summary>
    /// <param name="subpath"> A path under the root directory</param>
    /// <returns>The <see cref="IWritableFileInfo"/> for the specified file or directory.
    /// If the file was not found or mapped as writable, it returns an instance of <see cref="InvalidWritableFileInfo"/>.
    /// </returns>
    [Throws(typeof(ArgumentNullException))]
    public IWritableFileInfo GetWritableFileInfo(string subpath)
    {
        // Null throws here, so the empty check below only ever sees an empty string.
        Always.RequiresNotNull(subpath, nameof(subpath));

        if (string.IsNullOrEmpty(subpath))
        {
            return new InvalidWritableFileInfo(subpath);
        }
        // Locks the same dictionary as the base class so lookups never overlap MapFile or
        // UnmapFile.
        lock (InternalMappedFileInfoDictionary)
        {
            if (InternalMappedFileInfoDictionary.TryGetValue(subpath, out var fileInfo))
            {
                // A name mapped to an entry that is not writable is reported as invalid rather
                // than returned read-only.
                if (fileInfo is IWritableFileInfo writableFileInfo)
                {
                    return writableFileInfo;
                }
            }
            return new InvalidWritableFileInfo(subpath);
        }
    }
}
}
