using System;
using System.Runtime.InteropServices;

using Microsoft.Extensions.FileProviders;

namespace BriviNex.BaseLib.Extensions.FileProviders;

/// <summary>
/// Represents the contents of a file system directory, from which its subdirectories and files can be reached.
/// </summary>
[ComVisible(false)]
[CLSCompliant(true)]
public interface IDirectoryContents2 : IDirectoryContents, IDirectory2
{
}
