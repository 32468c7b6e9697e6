using System;
using System.Diagnostics;
using System.Linq;
using System.Runtime.InteropServices;

using JetBrains.Annotations;

using BriviNex.BaseLib.Diagnostics;
using BriviNex.BaseLib.Extensions.FileProviders.Implementation;
using BriviNex.BaseLib.IO.Utilities;

using Microsoft.Extensions.FileProviders;
using Microsoft.Extensions.FileProviders.Physical;

// ReSharper disable once CheckNamespace
namespace BriviNex.BaseLib.Extensions.FileProviders.Internal
{

/// <summary>
///   Looks up files using the on-disk file system.
/// </summary>
[ComVisible(false)]
public class PhysicalWritableFileProvider : PhysicalFileProvider2, IWritableFileProvider
{
	#region Construction

	/// <summary>
	///   Constructor.
	/// </summary>
	/// <param name="physicalFileProvider">
	///   The physical file provider using which the file provider will be constructed.
	/// </param>
	public PhysicalWritableFileProvider([NotNull] PhysicalFileProvider physicalFileProvider)
		: this(Always.PassThroughNonNull(physicalFileProvider, nameof(physicalFileProvider)).Root, ExclusionFilters.Sensitive)
	{
	}

	/// <summary>
	///   Constructor.
	/// </summary>
	/// <param name="physicalFileProvider2">
	///   The physical file provider using which the file provider will be constructed.
	/// </param>
	public PhysicalWritableFileProvider([NotNull] PhysicalFileProvider2 physicalFileProvider2)
		: this(Always.PassThroughNonNull(physicalFileProvider2, nameof(physicalFileProvider2)).Root, ExclusionFilters.Sensitive)
	{
	}

	/// <summary>
	///   Constructor.
	/// </summary>
	/// <param name="root">
	///   The root directory which will base the file provider. This should be an absolute path.
	/// </param>
	public PhysicalWritableFileProvider([CanBeNull] string root)
		: this(root, ExclusionFilters.Sensitive)
	{
		// nothing else
	}

	/// <summary>
	///   Constructor.
	/// </summary>
	/// <param name="root">
	///   The root directory which will base the file provider. This should be an absolute path.
	/// </param>
	/// <param name="filters">
	///   Filters to specify files/directories that cannot be read. These filters are combined to create a mask.
	///   The default value is ExclusionFilters.Sensitive which combines DotPrefixed, Hidden, and System.
	///   'Hidden' only has an effect on Windows. To remove all filters pass the value
	///   ExclusionFilters.None, and a NotFoundFileInfo will be returned instead of a filtered PhysicalFileInfo.
	/// </param>
	public PhysicalWritableFileProvider([CanBeNull] string root, ExclusionFilters filters)
		: base(root, filters)
	{
		// A separate copy is kept because the base class field is private.
		_filters = filters;
	}

	#endregion

	#region IWritableFileProvider Members

	public IWritableDirectoryContents GetWritableDirectoryContents(string subpath)
	{
		// Leading separators are removed so that, for example, "/logs" resolves under the root
		// instead of at the drive root.
		subpath = subpath?.TrimStart(PathUtilities.PathSeparators.ToArray());
		// A subpath that is still rooted, such as one starting with a drive letter, is discarded
		// and the root itself is used.
		if (System.IO.Path.IsPathRooted(subpath))
			subpath = null;
		// With no root the subpath is used as given; otherwise it is resolved against the root.
		var fullPath = Root == null
			? (subpath ?? "")
			: PathUtilities.SafeGetFullPath(Root, subpath ?? "", false);
		return new PhysicalWritableDirectoryContents(Root ?? "", fullPath ?? "", _filters);
	}

	public IWritableFileInfo GetWritableFileInfo(string subpath)
	{
		// Unlike the directory lookup, a null subpath is rejected here.
		Always.RequiresNotNull(subpath, nameof(subpath));
		subpath = subpath.TrimStart(PathUtilities.PathSeparators.ToArray());
		// A subpath that is still rooted is dropped, so the result points at the root folder
		// rather than at a file outside it.
		if (System.IO.Path.IsPathRooted(subpath))
			subpath = null;
		var fullPath = Root == null
			? (subpath ?? "")
			: PathUtilities.SafeGetFullPath(Root, subpath ?? "", false);
		// An empty path is passed when resolution yields null, because the file info constructor
		// rejects null.
		var fileInfo = new System.IO.FileInfo(fullPath ?? "");
		return new PhysicalWritableFileInfo(Root ?? "", fileInfo);
	}

	public override string ToString()
	{
		return "PhysicalWritable: " + Root;
	}

	#endregion

	#region Private Methods

	[DebuggerBrowsable(DebuggerBrowsableState.Never)]
	private readonly ExclusionFilters _filters;

	#endregion
}

} // namespace BriviNex.BaseLib.Extensions.FileProviders.Internal
