using System;
using System.Runtime.InteropServices;

using Microsoft.Extensions.FileProviders;

namespace BriviNex.BaseLib.Extensions.FileProviders;

/// <summary>
/// A file provider that also gives the extended directory contents and file information.
/// </summary>
[ComVisible(false)]
[CLSCompliant(true)]
public interface IFileProvider2 : IFileProvider, IDirectory2
{
}
