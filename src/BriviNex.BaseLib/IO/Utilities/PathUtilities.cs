using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Runtime.InteropServices;

using JetBrains.Annotations;

namespace BriviNex.BaseLib.IO.Utilities;

/// <summary>
/// Path-related utilities.
/// </summary>
/// <remarks>
/// The "Safe" methods never throw for malformed paths; they return <see langword="null"/> instead. The "Try"
/// methods return the exception, or <see langword="null"/> if no exception occurred.
/// </remarks>
[ComVisible(false)]
public static class PathUtilities
{
	/// <summary>
	/// The characters that separate the elements of a path on the current platform.
	/// </summary>
	[NotNull]
	public static IReadOnlyList<char> PathSeparators { get; } =
		new[] { Path.DirectorySeparatorChar, Path.AltDirectorySeparatorChar }.Distinct().ToArray();

	/// <summary>
	/// Determines whether the given string can be used as a name of a file or directory (a single path element).
	/// </summary>
	[Pure]
	public static bool CanBeFileOrDirectoryName([CanBeNull] string? name)
	{
		if (string.IsNullOrWhiteSpace(name))
			return false;
		// "." and ".." denote the current and parent directory, not a name.
		if (name == "." || name == "..")
			return false;
		return name!.IndexOfAny(Path.GetInvalidFileNameChars()) < 0 && name.IndexOfAny(AllSeparators) < 0;
	}

	/// <summary>
	/// Determines whether the given string is a valid path, i.e. it is not empty and can be converted to a full path.
	/// </summary>
	[Pure]
	public static bool IsValidPath([CanBeNull] string? path)
	{
		if (string.IsNullOrWhiteSpace(path))
			return false;
		if (path!.IndexOfAny(Path.GetInvalidPathChars()) >= 0)
			return false;
		return TryGetFullPath(path, out _) == null;
	}

	/// <summary>
	/// Combines two paths the way <see cref="Path.Combine(string,string)"/> does (a rooted second path replaces the
	/// first one), but returns <see langword="null"/> instead of throwing when the paths are invalid.
	/// </summary>
	[CanBeNull]
	[Pure]
	public static string? LegacySafeCombine([CanBeNull] string? path1, [CanBeNull] string? path2)
	{
		if (path1 == null || path2 == null)
			return null;
		try
		{
			return Path.Combine(path1, path2);
		}
		catch (ArgumentException)
		{
			return null;
		}
	}

	/// <summary>
	/// Resolves the "." and ".." elements of a path textually, without accessing the file system. Empty elements
	/// are dropped, and the elements are joined with the first separator used in the path.
	/// </summary>
	/// <returns>
	/// The resolved path, or <see langword="null"/> if a rooted path climbs above its root.
	/// </returns>
	[CanBeNull]
	[Pure]
	public static string? ResolvePurePath([NotNull] this string path)
	{
		Always.RequiresNotNull(path, nameof(path));

		int separatorIndex = path.IndexOfAny(AllSeparators);
		char separator = separatorIndex >= 0 ? path[separatorIndex] : '/';
		bool rooted = StartsWithDirectorySeparator(path);

		var elements = new List<string>();
		foreach (string element in path.Split(AllSeparators, StringSplitOptions.RemoveEmptyEntries))
		{
			if (element == ".")
				continue;
			if (element == "..")
			{
				if (elements.Count > 0 && elements[elements.Count - 1] != "..")
					elements.RemoveAt(elements.Count - 1);
				else if (rooted)
					return null;
				else
					// A relative path may legitimately start by going up; such elements stay.
					elements.Add(element);
				continue;
			}
			elements.Add(element);
		}

		string joined = string.Join(separator.ToString(), elements);
		return rooted ? separator + joined : joined;
	}

	/// <summary>
	/// Splits a relative path into its elements. A leading separator is allowed and ignored.
	/// </summary>
	/// <returns>
	/// The path elements (empty for a <see langword="null"/> or empty path), or <see langword="null"/> if the path
	/// cannot be split into valid names (e.g. it goes above its start with "..").
	/// </returns>
	[CanBeNull]
	[Pure]
	public static IReadOnlyList<string>? GetRelativePathElements([CanBeNull] string? path)
	{
		if (string.IsNullOrEmpty(path))
			return Array.Empty<string>();
		var elements = new List<string>();
		foreach (string element in path!.Split(AllSeparators, StringSplitOptions.RemoveEmptyEntries))
		{
			if (element == ".")
				continue;
			if (element == "..")
			{
				if (elements.Count == 0)
					return null;
				elements.RemoveAt(elements.Count - 1);
				continue;
			}
			if (!CanBeFileOrDirectoryName(element))
				return null;
			elements.Add(element);
		}
		return elements;
	}

	/// <summary>
	/// Splits an absolute path (one that starts with a directory separator) into its elements.
	/// </summary>
	/// <returns>
	/// The path elements (empty for the root itself), or <see langword="null"/> if the path is not absolute or
	/// cannot be split into valid names.
	/// </returns>
	[CanBeNull]
	[Pure]
	public static IReadOnlyList<string>? GetAbsolutePathElements([CanBeNull] string? path)
	{
		if (path == null || !StartsWithDirectorySeparator(path))
			return null;
		return GetRelativePathElements(path);
	}

	/// <summary>
	/// Determines whether the path starts with a directory separator character.
	/// </summary>
	[Pure]
	public static bool StartsWithDirectorySeparator([NotNull] string path)
	{
		Always.RequiresNotNull(path, nameof(path));
		return path.Length > 0 && AllSeparators.Contains(path[0]);
	}

	/// <summary>
	/// Removes all directory separator characters from the start of the path.
	/// </summary>
	[NotNull]
	[Pure]
	public static string TrimStartingDirectorySeparator([NotNull] string path)
	{
		Always.RequiresNotNull(path, nameof(path));
		return path.TrimStart(AllSeparators);
	}

	/// <summary>
	/// Sets the extension of the path, but only if the path has no extension yet.
	/// </summary>
	[NotNull]
	[Pure]
	public static string WeakChangeExtension([NotNull] string path, [CanBeNull] string? extension)
	{
		Always.RequiresNotNull(path, nameof(path));
		return Path.HasExtension(path) ? path : Path.ChangeExtension(path, extension);
	}

	/// <summary>
	/// Replaces the file name part of a path with another (relative) path.
	/// </summary>
	/// <returns>
	/// The new path, or <see langword="null"/> if the paths are invalid.
	/// </returns>
	[CanBeNull]
	[Pure]
	public static string? SafeChangeFileName([NotNull] string path, [NotNull] string fileName)
	{
		Always.RequiresNotNull(path, nameof(path));
		Always.RequiresNotNull(fileName, nameof(fileName));
		string? directoryName = SafeGetDirectoryName(path);
		return directoryName == null ? null : LegacySafeCombine(directoryName, fileName);
	}

	/// <summary>
	/// Prefixes a fully qualified Windows path so that it can exceed the legacy maximum path length. On other
	/// platforms, and for paths that are relative or already prefixed, the path is returned unchanged.
	/// </summary>
	[NotNull]
	[Pure]
	public static string WithExtendedLength([NotNull] string path)
	{
		Always.RequiresNotNull(path, nameof(path));
		if (Path.DirectorySeparatorChar != '\\' || path.StartsWith(ExtendedLengthPrefix, StringComparison.Ordinal))
			return path;
		if (path.StartsWith(@"\\", StringComparison.Ordinal))
			return ExtendedLengthPrefix + @"UNC\" + path.Substring(2);
		bool driveQualified = path.Length >= 3 && char.IsLetter(path[0]) && path[1] == ':' &&
		                      (path[2] == '\\' || path[2] == '/');
		return driveQualified ? ExtendedLengthPrefix + path.Replace('/', '\\') : path;
	}

	/// <summary>
	/// Wrapper for <see cref="Path.GetFullPath"/> that returns the exception instead of throwing it.
	/// </summary>
	/// <returns>
	/// The exception, or <see langword="null"/> if no exception occurred.
	/// </returns>
	[CanBeNull]
	public static Exception? TryGetFullPath([CanBeNull] string? path, [CanBeNull] out string? fullPath)
	{
		fullPath = null;
		try
		{
			fullPath = Path.GetFullPath(path!);
			return null;
		}
		catch (Exception exception) when (IsPathException(exception))
		{
			return exception;
		}
	}

	/// <summary>
	/// Wrapper for <see cref="Path.GetDirectoryName"/> that returns the exception instead of throwing it.
	/// </summary>
	/// <returns>
	/// The exception, or <see langword="null"/> if no exception occurred.
	/// </returns>
	[CanBeNull]
	public static Exception? TryGetDirectoryName([CanBeNull] string? path, [CanBeNull] out string? directoryName)
	{
		directoryName = null;
		try
		{
			directoryName = Path.GetDirectoryName(path);
			return null;
		}
		catch (Exception exception) when (IsPathException(exception))
		{
			return exception;
		}
	}

	/// <summary>
	/// Gets the directory name of a path, or <see langword="null"/> if there is none or the path is invalid.
	/// </summary>
	[CanBeNull]
	[Pure]
	public static string? SafeGetDirectoryName([CanBeNull] string? path) =>
		TryGetDirectoryName(path, out string? directoryName) == null ? directoryName : null;

	/// <summary>
	/// Gets the extension of a path (including the period), or <see langword="null"/> if the path is invalid.
	/// </summary>
	[CanBeNull]
	[Pure]
	public static string? SafeGetExtension([CanBeNull] string? path) => Safe(path, Path.GetExtension);

	/// <summary>
	/// Gets the file name and extension of a path, or <see langword="null"/> if the path is invalid.
	/// </summary>
	[CanBeNull]
	[Pure]
	public static string? SafeGetFileName([CanBeNull] string? path) => Safe(path, Path.GetFileName);

	/// <summary>
	/// Gets the file name of a path without its (last) extension, or <see langword="null"/> if the path is invalid.
	/// </summary>
	[CanBeNull]
	[Pure]
	public static string? SafeGetFileNameWithoutExtension([CanBeNull] string? path) =>
		Safe(path, Path.GetFileNameWithoutExtension);

	/// <summary>
	/// Gets the file name of a path without any of its extensions (e.g. "a" for "dir/a.b.c"), or
	/// <see langword="null"/> if the path is invalid.
	/// </summary>
	[CanBeNull]
	[Pure]
	public static string? SafeGetFileNameWithoutAnyExtension([CanBeNull] string? path)
	{
		string? fileName = SafeGetFileName(path);
		if (fileName == null)
			return null;
		int periodIndex = fileName.IndexOf('.');
		return periodIndex < 0 ? fileName : fileName.Substring(0, periodIndex);
	}

	/// <summary>
	/// Gets the full path, or <see langword="null"/> if the path is invalid.
	/// </summary>
	[CanBeNull]
	[Pure]
	public static string? SafeGetFullPath([CanBeNull] string? path) =>
		TryGetFullPath(path, out string? fullPath) == null ? fullPath : null;

	/// <summary>
	/// Gets the full path of a path relative to a base path, or <see langword="null"/> if the paths are invalid.
	/// </summary>
	/// <param name="basePath">The base path.</param>
	/// <param name="path">The path relative to <paramref name="basePath"/>; a rooted path replaces it.</param>
	/// <param name="allowOutsideBasePath">
	/// When <see langword="false"/>, a result that does not lie in or under <paramref name="basePath"/> (e.g. because
	/// of ".." elements) gives <see langword="null"/>.
	/// </param>
	[CanBeNull]
	[Pure]
	public static string? SafeGetFullPath([CanBeNull] string? basePath, [CanBeNull] string? path,
		bool allowOutsideBasePath = true)
	{
		string? fullPath = SafeGetFullPath(LegacySafeCombine(basePath, path));
		if (fullPath == null || allowOutsideBasePath)
			return fullPath;

		string? fullBasePath = SafeGetFullPath(basePath);
		if (fullBasePath == null)
			return null;
		fullBasePath = fullBasePath.TrimEnd(AllSeparators);
		StringComparison comparison = Path.DirectorySeparatorChar == '\\'
			? StringComparison.OrdinalIgnoreCase
			: StringComparison.Ordinal;
		if (string.Equals(fullPath.TrimEnd(AllSeparators), fullBasePath, comparison))
			return fullPath;
		bool isUnder = fullPath.StartsWith(fullBasePath, comparison) && fullPath.Length > fullBasePath.Length &&
		               AllSeparators.Contains(fullPath[fullBasePath.Length]);
		return isUnder ? fullPath : null;
	}

	/// <summary>
	/// Gets the path of the temporary folder, or <see langword="null"/> if it cannot be determined.
	/// </summary>
	[CanBeNull]
	public static string? SafeGetTempPath()
	{
		try
		{
			return Path.GetTempPath();
		}
		catch (SecurityException)
		{
			return null;
		}
	}

	#region Private

	private const string ExtendedLengthPrefix = @"\\?\";

	/// <summary>
	/// Both separator characters are recognized in pure (textual) path operations, whatever the platform.
	/// </summary>
	[NotNull]
	private static readonly char[] AllSeparators = { '/', '\\' };

	private static bool IsPathException([NotNull] Exception exception) =>
		exception is ArgumentException || exception is NotSupportedException || exception is PathTooLongException ||
		exception is SecurityException;

	[CanBeNull]
	private static string? Safe([CanBeNull] string? path, [NotNull] Func<string, string> func)
	{
		if (path == null)
			return null;
		try
		{
			return func(path);
		}
		catch (Exception exception) when (IsPathException(exception))
		{
			return null;
		}
	}

	#endregion
}
