using System;
using System.Runtime.InteropServices;

namespace BriviNex.BaseLib.Extensions.FileProviders;

/// <summary>
/// A file provider whose directories and files can also be created, changed, moved and deleted.
/// </summary>
[ComVisible(false)]
[CLSCompliant(true)]
public interface IWritableFileProvider : IFileProvider2, IWritableDirectory
{
}
