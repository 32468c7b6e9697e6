using System;
using System.Diagnostics;
using System.IO;
using System.Runtime.InteropServices;
using System.Runtime.Versioning;

using JetBrains.Annotations;

using BriviNex.BaseLib.Annotations;
using BriviNex.BaseLib.Diagnostics;

using Microsoft.Extensions.FileProviders;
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
public class PhysicalFileInfo2 : IFileInfo2
{
	#region Construction

	/// <summary>
	///   Constructor.
	/// </summary>
	/// <param name="innerPhysicalFileInfo">
	///   Inner physical file info.
	/// </param>
	[Throws(typeof(ArgumentNullException))]
	public PhysicalFileInfo2([NotNull] PhysicalFileInfo innerPhysicalFileInfo)
	{
		// Do parameter validation of public constructors
		Always.RequiresNotNull(innerPhysicalFileInfo, nameof(innerPhysicalFileInfo));

		// The inner info is replaced on Refresh, so this field cannot be readonly.
		_innerPhysicalFileInfo = innerPhysicalFileInfo;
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
	[Throws(typeof(ArgumentException))]
	[Throws(typeof(ArgumentNullException))]
	[Throws(typeof(ArgumentOutOfRangeException))]
	[Throws(typeof(DirectoryNotFoundException))]
	[Throws(typeof(FileNotFoundException))]
	[Throws(typeof(InvalidOperationException))]
	[Throws(typeof(System.IO.IOException))]
	[Throws(typeof(NotSupportedException))]
	[Throws(typeof(PathTooLongException))]
	[Throws(typeof(System.Security.SecurityException))]
	[Throws(typeof(UnauthorizedAccessException))]
	public Stream CreateReadStream()
	{
		return _innerPhysicalFileInfo.CreateReadStream();
	}

	#endregion

	#region Public Properties

	/// <summary>
	///   Returns True if the resource represented by the file info exists in the underlying file system; otherwise false.
	/// </summary>
	[Throws(typeof(System.IO.IOException))]
	public bool Exists
	{
		get
		{
			// The file check is made first; only when no file exists does this look for a
			// directory at the same path, so a path naming a directory also counts as existing.
			if (_innerPhysicalFileInfo.Exists)
				return true;
			// A null or empty path makes the directory check return false rather than throw.
			return Directory.Exists(_innerPhysicalFileInfo.PhysicalPath);
		}
	}

	/// <summary>
	///   Returns the size of the resource or -1 if it doesn't exist.
	/// </summary>
	[Throws(typeof(FileNotFoundException))]
	[Throws(typeof(System.IO.IOException))]
	public long Length => _innerPhysicalFileInfo.Length;

	/// <summary>
	///   File info's full physical path.
	/// </summary>
	[CanBeNull]
	[Throws(typeof(ArgumentException))]
	[Throws(typeof(NotSupportedException))]
	public string PhysicalPath => _innerPhysicalFileInfo.PhysicalPath;

	/// <summary>
	///   The name of the address resource.
	/// </summary>
	[NotNull]
	[ThrowsNothing]
	public string Name => _innerPhysicalFileInfo.Name;

	/// <summary>
	///   Time when the resource was last modified.
	/// </summary>
	[Throws(typeof(System.IO.IOException))]
	[Throws(typeof(PlatformNotSupportedException))]
	public DateTimeOffset LastModified => _innerPhysicalFileInfo.LastModified;

	/// <summary>
	///   Returns True if the resource represented by the file info is a directory; otherwise false.
	/// </summary>
	[Throws(typeof(ArgumentException))]
	[Throws(typeof(NotSupportedException))]
	public bool IsDirectory
	{
		get
		{
			// A file info created for a path that is really a directory reports true here, because
			// the directory check runs on disk.
			if (_innerPhysicalFileInfo.IsDirectory)
				return true;
			return Directory.Exists(_innerPhysicalFileInfo.PhysicalPath);
		}
	}

	#endregion

	#region Public Methods

	/// <summary>
	///   Refreshes state so that information presented is up to date
	/// </summary>
	[Throws(typeof(ArgumentException))]
	[Throws(typeof(NotSupportedException))]
	[Throws(typeof(PathTooLongException))]
	[Throws(typeof(System.Security.SecurityException))]
	[Throws(typeof(UnauthorizedAccessException))]
	public void Refresh()
	{
		// The old info caches its state, so a new one is built from the path; a null path becomes
		// empty so the constructor does not get null.
		var fileInfo = new FileInfo(_innerPhysicalFileInfo.PhysicalPath ?? "");
		_innerPhysicalFileInfo = new PhysicalFileInfo(fileInfo);
	}

	#endregion

	#region Private Methods

	[DebuggerBrowsable(DebuggerBrowsableState.Never)]
	[NotNull]
	private PhysicalFileInfo _innerPhysicalFileInfo;

	[ThrowsNothing]
	private void ObjectInvariant()
	{
	}

	#endregion
}

} // namespace BriviNex.BaseLib.Extensions.FileProviders.Internal
