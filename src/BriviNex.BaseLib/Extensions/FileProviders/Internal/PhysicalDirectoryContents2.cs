/*
 * Wraps a physical directory listing so that its entries come out as the "2" file info types. It
 * also adds lookups relative to a stored directory path. Enumeration delegates to the inner
 * listing and maps each entry through TransformFileInfo. Lookups combine the stored directory with
 * the subpath, apply the exclusion filters in this class, and build fresh wrappers. Each child
 * contents object receives the same filters, so nested lookups keep the same exclusion rules.
 */
using System.Collections;
using System.Collections.Generic;

using JetBrains.Annotations;

using BriviNex.BaseLib.Collections.Generic.Internal;
using BriviNex.BaseLib.IO.Utilities;

using Microsoft.Extensions.FileProviders;
using Microsoft.Extensions.FileProviders.Internal;
using Microsoft.Extensions.FileProviders.Physical;

// ReSharper disable once CheckNamespace
namespace BriviNex.BaseLib.Extensions.FileProviders.Internal
{
internal class PhysicalDirectoryContents2 : IDirectoryContents2, IDirectory2
{
	[CanBeNull]
	private readonly string _directory;

	[NotNull]
	private readonly IDirectoryContents _innerDirectoryContents;

	private readonly ExclusionFilters _filters;

	public PhysicalDirectoryContents2([CanBeNull] string directory) :
		this(directory, ExclusionFilters.Sensitive)
	{
		_directory = directory;
	}

	/// <summary>
	/// The library's own PhysicalDirectoryContents supplies the listing, and it applies the filters
	/// during enumeration.
	/// </summary>
	public PhysicalDirectoryContents2([CanBeNull] string directory, ExclusionFilters filters) :
		this(new PhysicalDirectoryContents(directory, filters), directory, filters)
	{
		// nothing else
	}

	/// <summary>
	/// Lets a provider hand over an inner listing it has already obtained, together with the full
	/// path used for later lookups.
	/// </summary>
	internal PhysicalDirectoryContents2([NotNull] IDirectoryContents innerDirectoryContents, [CanBeNull] string directory,
		ExclusionFilters filters)
	{
		_directory = directory;
		_filters = filters;
		_innerDirectoryContents = innerDirectoryContents;
	}

	public virtual IEnumerator<IFileInfo> GetEnumerator()
	{
		// Entries are wrapped one at a time as the enumeration advances. Each call starts a new
		// enumeration of the inner listing.
		return new SelectingEnumerator<IFileInfo, IFileInfo>(_innerDirectoryContents.GetEnumerator(), TransformFileInfo);
	}

	IEnumerator IEnumerable.GetEnumerator()
	{
		return GetEnumerator();
	}

	public bool Exists => _innerDirectoryContents.Exists;

	#region IDirectory2 Members

	public IDirectoryContents2 GetDirectoryContents2(string subpath)
	{
		// A null directory or subpath is treated as empty before combining. The child reads its
		// own listing from disk using the same filters.
		return new PhysicalDirectoryContents2(PathUtilities.LegacySafeCombine(_directory ?? "", subpath ?? ""),
			_filters);
	}

	public IFileInfo2 GetFileInfo2(string subpath)
	{
		string path = PathUtilities.LegacySafeCombine(_directory ?? "", subpath ?? "");
		// A null combined path skips the exclusion check.
		if (path != null && IsExcluded(path))
		{
			// An excluded entry is reported as not found under the subpath the caller gave, not
			// under the combined path.
			return new NotFoundFileInfo2(subpath ?? "");
		}

		return
			new PhysicalFileInfo2(
				new PhysicalFileInfo(new System.IO.FileInfo(path ??
				                                            "")));
	}

	#endregion

	#region Private Methods

	private bool IsExcluded([NotNull] string path)
	{
		var info = new System.IO.FileInfo(path);
		// This check uses only the name, so it applies even when nothing exists at the path. For
		// example, ".env" is excluded whenever DotPrefixed is set.
		if ((_filters & ExclusionFilters.DotPrefixed) != 0 && info.Name.StartsWith("."))
		{
			return true;
		}

		// The Hidden and System checks need real attributes, so they apply only to paths that
		// exist.
		if (info.Exists)
		{
			if ((_filters & ExclusionFilters.Hidden) != 0 &&
			    (info.Attributes & System.IO.FileAttributes.Hidden) != 0)
			{
				return true;
			}

			if ((_filters & ExclusionFilters.System) != 0 &&
			    (info.Attributes & System.IO.FileAttributes.System) != 0)
			{
				return true;
			}
		}

		return false;
	}

	[NotNull]
	private IFileInfo TransformFileInfo([NotNull] IFileInfo fileInfo)
	{
		// PhysicalFileInfo maps to PhysicalFileInfo2 and PhysicalDirectoryInfo maps to
		// PhysicalDirectoryInfo2. Any other entry becomes a not-found info keyed by its physical
		// path.
		switch (fileInfo)
		{
			case PhysicalFileInfo physicalFileInfo:
				return new PhysicalFileInfo2(physicalFileInfo);
			case PhysicalDirectoryInfo physicalDirectoryInfo:
				return new PhysicalDirectoryInfo2(physicalDirectoryInfo);
			default:
				return new NotFoundFileInfo2(fileInfo.PhysicalPath);
		}
	}

	#endregion
}

} // namespace BriviNex.BaseLib.Extensions.FileProviders.Internal
