using System;
using System.Diagnostics;
using System.IO;
using System.Runtime.InteropServices;

using JetBrains.Annotations;

using BriviNex.BaseLib.Annotations;
using BriviNex.BaseLib.Diagnostics;

using Microsoft.Extensions.FileProviders.Internal;
using Microsoft.Extensions.FileProviders.Physical;

// ReSharper disable once CheckNamespace
namespace BriviNex.BaseLib.Extensions.FileProviders.Internal
{

/// <summary>
///   Represents a file info on a physical file system.
/// </summary>
[ComVisible(false)]
[ExceptionContractAnnotation(true), ExceptionContractVerification(true)]
public class PhysicalDirectoryInfo2 : IFileInfo2
{
	#region Construction

	/// <summary>
	///   Constructor.
	/// </summary>
	/// <param name="innerDirectoryFileInfo">
	///   Inner directory file info.
	/// </param>
	[Throws(typeof(ArgumentNullException))]
	public PhysicalDirectoryInfo2([NotNull] PhysicalDirectoryInfo innerDirectoryFileInfo)
	{
		// Do parameter validation of public constructors
		Always.RequiresNotNull(innerDirectoryFileInfo, nameof(innerDirectoryFileInfo));

		// The inner info is replaced on Refresh, so this field cannot be readonly.
		_innerDirectoryFileInfo = innerDirectoryFileInfo;
	}

	#endregion

	#region Public Methods

	/// <summary>
	///   Opens the file for reading.
	/// </summary>
	/// <returns>
	///   Stream allowing reading the content of the file.
	/// </returns>
	[NotNull]
	[Throws(typeof(InvalidOperationException))]
	public Stream CreateReadStream()
	{
		// Reading a directory as a stream is left to the inner info, which throws an invalid
		// operation error for directories.
		return _innerDirectoryFileInfo.CreateReadStream();
	}

	#endregion

	#region Public Properties

	/// <summary>
	///   Returns True if the resource represented by the file info exists in the underlying file system; otherwise false.
	/// </summary>
	[Throws(typeof(System.IO.IOException))]
	public bool Exists => _innerDirectoryFileInfo.Exists;

	/// <summary>
	///   Returns the size of the resource or -1 if it doesn't exist.
	/// </summary>
	[Throws(typeof(FileNotFoundException))]
	[Throws(typeof(System.IO.IOException))]
	public long Length => _innerDirectoryFileInfo.Length;

	/// <summary>
	///   File info's full physical path.
	/// </summary>
	[CanBeNull]
	[ThrowsNothing]
	public string PhysicalPath => _innerDirectoryFileInfo.PhysicalPath;

	/// <summary>
	///   The name of the address resource.
	/// </summary>
	[NotNull]
	[ThrowsNothing]
	public string Name => _innerDirectoryFileInfo.Name;

	/// <summary>
	///   Time when the resource was last modified.
	/// </summary>
	[Throws(typeof(System.IO.IOException))]
	[Throws(typeof(PlatformNotSupportedException))]
	public DateTimeOffset LastModified => _innerDirectoryFileInfo.LastModified;

	/// <summary>
	///   Returns True if the resource represented by the file info is a directory; otherwise false.
	/// </summary>
	[Throws(typeof(ArgumentException))]
	[Throws(typeof(NotSupportedException))]
	public bool IsDirectory => _innerDirectoryFileInfo.IsDirectory;

	#endregion

	#region Public Methods

	/// <summary>
	///   Refreshes state so that information presented is up to date
	/// </summary>
	[Throws(typeof(ArgumentException))]
	[Throws(typeof(PathTooLongException))]
	[Throws(typeof(System.Security.SecurityException))]
	public void Refresh()
	{
		// Builds a new inner info because the library info caches its state; a null path becomes
		// empty so the directory info constructor does not throw on null.
		_innerDirectoryFileInfo = new PhysicalDirectoryInfo(new DirectoryInfo(_innerDirectoryFileInfo.PhysicalPath ?? ""));
	}

	#endregion

	#region Private Methods

	[DebuggerBrowsable(DebuggerBrowsableState.Never)]
	[NotNull]
	private PhysicalDirectoryInfo _innerDirectoryFileInfo;

	[ThrowsNothing]
	private void ObjectInvariant()
	{
	}

	#endregion
}

} // namespace BriviNex.BaseLib.Extensions.FileProviders.Internal
