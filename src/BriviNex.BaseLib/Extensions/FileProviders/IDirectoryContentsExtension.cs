using System.Collections.Generic;
using System.Runtime.InteropServices;
using JetBrains.Annotations;
using Microsoft.Extensions.FileProviders;
using BriviNex.BaseLib.Diagnostics;
using BriviNex.BaseLib.Extensions.FileProviders.Internal;

namespace BriviNex.BaseLib.Extensions.FileProviders;

/// <summary>
/// Enables extension methods for the <see cref="IDirectoryContents" /> type.
/// </summary>
[ComVisible(false)]
public static class IDirectoryContentsExtension
{
    /// <summary>
    /// Browses the specified directory contents, returning the corresponding file system nodes.
    /// </summary>
    /// <param name="directoryContents">
    /// The directory contents.
    /// </param>
    [ItemNotNull]
    [NotNull]
    public static IEnumerable<FileSystemNodeTreePosition> Browse([NotNull] this IDirectoryContents directoryContents)
    {
        Always.RequiresNotNull(directoryContents);

        // The position starts as a parentless root with an empty path, so enumerated children
        // carry paths relative to these contents. Only the immediate entries are produced, with no
        // recursion.
        FileSystemNodeTreePosition root = new FileSystemNodeTreePosition(null, null, null, directoryContents, "");
        return root.Enumerate();
    }
}
