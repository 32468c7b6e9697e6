using System;
using System.Diagnostics;
using System.Runtime.InteropServices;

using JetBrains.Annotations;

using BriviNex.BaseLib.Annotations;

using Microsoft.Extensions.FileProviders;
using Microsoft.Extensions.FileProviders.Physical;
using Microsoft.Extensions.Primitives;

// ReSharper disable once CheckNamespace
namespace BriviNex.BaseLib.Extensions.FileProviders.Internal
{

/// <summary>
///   Looks up files using the on-disk file system.
/// </summary>
[ComVisible(false)]
[Designable(false)]
public class PhysicalFileProvider2 : Object2, IFileProvider2, IDirectory2
{
	/// <summary>
	///   Constructor.
	/// </summary>
	/// <param name="root">
	///   The root directory. This should be an absolute path.
	/// </param>
	public PhysicalFileProvider2([CanBeNull] string root)
		: this(root, ExclusionFilters.Sensitive)
	{
	}

	/// <summary>
	///   Constructor.
	/// </summary>
	/// <param name="root">
	///   The root directory. This should be an absolute path.
	/// </param>
	/// <param name="filters">
	///   Filters to specify files/directories that cannot be read. These filters are combined to create a mask.
	///   The default value is ExclusionFilters.Sensitive which combines DotPrefixed, Hidden, and System.
	///   'Hidden' only has an effect on Windows. To remove all filters pass the value
	///   ExclusionFilters.None, and a NotFoundFileInfo will be returned instead of a filtered PhysicalFileInfo.
	/// </param>
	public PhysicalFileProvider2([CanBeNull] string root, ExclusionFilters filters)
		: this(new PhysicalFileProvider(root, filters), root, filters)
	{
	}

	/// <summary>
	/// Returns null in place of throwing when the root is rejected, and so loses the reason for the
	/// failure.
	/// </summary>
	[CanBeNull]
	internal static PhysicalFileProvider2 SafeNew([CanBeNull] string root)
	{
		Exception exception = TryNew(root, out PhysicalFileProvider2 physicalFileProvider);
		if (exception != null)
			return null;
		return physicalFileProvider;
	}

	[CanBeNull]
	internal static Exception TryNew([CanBeNull] string root, [CanBeNull] out PhysicalFileProvider2 physicalFileProvider)
	{
		// The out value is set first so that it is null on every failure path.
		physicalFileProvider = null;

		// Only argument and I/O errors are turned into a return value; any other exception still
		// propagates.
		try
		{
			physicalFileProvider = new PhysicalFileProvider2(root);
		}
		catch (ArgumentException exception)
		{
			return exception;
		}
		catch (System.IO.IOException ioException)
		{
			return ioException;
		}

		return null;
	}

	/// <summary>
	/// Keeps the root and filters alongside the inner provider because the inner provider does not
	/// expose the filters it was given.
	/// </summary>
	private PhysicalFileProvider2([NotNull] PhysicalFileProvider innerPhysicalFileProvider, [CanBeNull] string root,
		ExclusionFilters filters)
	{
		_filters = filters;
		_innerPhysicalFileProvider = innerPhysicalFileProvider;
		Root = root;
	}

	#region Public Methods

	public override string ToString()
	{
		return "Physical: " + Root;
	}

	/// <summary>
	///   Locate a file at the given path by directly mapping path segments to physical directories.
	/// </summary>
	/// <param name="subpath"> A path under the root directory </param>
	/// <returns> The file information. Caller must check Exists property. </returns>
	[NotNull]
	public IFileInfo GetFileInfo([CanBeNull] string subpath)
	{
		// Goes through the extended lookup so callers of the plain interface also get the extended
		// file info.
		return GetFileInfo2(subpath);
	}

	/// <summary>
	///   Directory contents enumerator
	/// </summary>
	/// <param name="subpath"> A path under the root directory</param>
	/// <returns> Enumerator to traverse the directory structure</returns>
	[NotNull]
	public IDirectoryContents GetDirectoryContents([CanBeNull] string subpath)
	{
		return GetDirectoryContents2(subpath);
	}

	/// <summary>
	///   Creates a <see cref="T:Microsoft.Extensions.Primitives.IChangeToken" /> for the specified
	///   <paramref>
	///     <name>
	///       filter
	///     </name>
	///   </paramref>
	///   .
	///   Includes support for monitoring multiple directory hierarchies and file paths.
	/// </summary>
	/// <param name="filter"></param>
	/// <returns> An <see cref="T:Microsoft.Extensions.Primitives.IChangeToken" /> for the specified <paramref name="filter" />.</returns>
	[NotNull]
	public IChangeToken Watch([CanBeNull] string filter)
	{
		return _innerPhysicalFileProvider.Watch(filter);
	}

	#endregion

	#region IDirectory2 Members

	/// <summary>
	///   Directory contents enumerator
	/// </summary>
	/// <param name="subpath"> A path under the root directory</param>
	/// <returns> Directory contents interface to traverse the directory structure</returns>
	public IDirectoryContents2 GetDirectoryContents2(string subpath)
	{
		// The listing comes from the inner provider, so its path checks and exclusion filters
		// apply; the full path is only used for later sub-lookups.
		var innerDirectoryContents = _innerPhysicalFileProvider.GetDirectoryContents(subpath);
		var fullPath = BaseLib.IO.Utilities.PathUtilities.LegacySafeCombine(Root ?? "", subpath ?? "");
		return new PhysicalDirectoryContents2(innerDirectoryContents, fullPath, _filters);
	}

	#endregion

	#region IFileProvider2 Members

	/// <summary>
	///   Locate a file at the given path by directly mapping path segments to physical directories.
	/// </summary>
	/// <param name="subpath"> A path under the root directory </param>
	/// <returns> The file information. Caller must check Exists property. </returns>
	public IFileInfo2 GetFileInfo2(string subpath)
	{
		// Anything other than a physical file info, such as a filtered or out-of-root path, is
		// reported as not found for the given subpath.
		if (_innerPhysicalFileProvider.GetFileInfo(subpath) is PhysicalFileInfo physicalFileInfo)
			return new PhysicalFileInfo2(physicalFileInfo);
		return new NotFoundFileInfo2(subpath);
	}

	#endregion

	/// <summary>
	/// May be null when the provider was created with a null root.
	/// </summary>
	[CanBeNull]
	public string Root { get; }

	#region Private Methods

	[DebuggerBrowsable(DebuggerBrowsableState.Never)]
	private readonly ExclusionFilters _filters;

	[DebuggerBrowsable(DebuggerBrowsableState.Never)]
	[NotNull]
	private readonly PhysicalFileProvider _innerPhysicalFileProvider;

	#endregion
}

} // namespace BriviNex.BaseLib.Extensions.FileProviders.Internal
