using System.Runtime.InteropServices;
using Microsoft.Extensions.FileProviders;
using BriviNex.BaseLib.Annotations;
using BriviNex.BaseLib.Testing;

namespace BriviNex.BaseLib.Extensions.FileProviders.Internal;

/// <summary>
/// An empty <see cref="IDirectoryContents" /> used when no directory is found.
/// This instance will always return a <see cref="NotFoundDirectoryContents.Exists" /> of false.
/// </summary>
[ComVisible(false)]
[SurfacesPublicly(typeof(IDirectoryContents2))]
[Tester("BriviNex.UnitTestLib.Testers.DefaultCtorTester, BriviNex.UnitTestLib, Version=5.84.374.1, Culture=neutral, PublicKeyToken=c45dd07c296c13ff")]
public class NotFoundDirectoryContents2 : NotFoundDirectoryContents, IDirectoryContents2
{
    /// <summary>
    /// Gets a <see cref="IDirectoryContents2" /> object representing the contents of a subdirectory.
    /// </summary>
    /// <param name="subpath">The path to the subdirectory.</param>
    public IDirectoryContents2 GetDirectoryContents2(string? subpath)
    {
        // Every subdirectory of a missing directory is also reported as missing, however deep.
        return new NotFoundDirectoryContents2();
    }

    /// <summary>
    /// Gets a file located in this directory.
    /// </summary>
    /// <param name="subpath">The relative path to the file within this directory.</param>
    /// <returns>An <see cref="IFileInfo2" /> instance.</returns>
    public IFileInfo2 GetFileInfo2(string? subpath)
    {
        // The subpath becomes the file's name, and it may be null.
        return new NotFoundFileInfo2(subpath);
    }
}
