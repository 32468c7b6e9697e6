using System;
using System.Collections.Concurrent;
using System.IO;
using System.Runtime.InteropServices;

using JetBrains.Annotations;

using BriviNex.BaseLib.Extensions.Internal;

namespace BriviNex.BaseLib.Utilities;

/// <summary>
/// URI-related utilities.
/// </summary>
/// <remarks>
/// The "Safe" methods never throw for malformed input; they return <see langword="null"/> instead. The "Try"
/// methods return the exception, or <see langword="null"/> if no exception occurred.
/// </remarks>
[ComVisible(false)]
public static class UriUtilities
{
	/// <summary>
	/// The URI scheme of managed (manifest) resources.
	/// </summary>
	private const string NetResourceScheme = "net.res";

	/// <summary>
	/// Registers the default port of a URI scheme, returned by <see cref="FindDefaultPort"/>. A later registration
	/// of the same scheme replaces the earlier one.
	/// </summary>
	public static void RegisterDefaultPort([NotNull] string scheme, int port)
	{
		Always.RequiresNotNull(scheme, nameof(scheme));
		Always.Requires(IsValidScheme(scheme), nameof(scheme));
		DefaultPorts[scheme] = port;
	}

	/// <summary>
	/// Finds the default port of a URI scheme: the registered one (see <see cref="RegisterDefaultPort"/>), or the
	/// one the framework knows for the scheme.
	/// </summary>
	/// <returns>The default port, or -1 if the scheme has none.</returns>
	public static int FindDefaultPort([NotNull] string scheme)
	{
		Always.RequiresNotNull(scheme, nameof(scheme));

		if (DefaultPorts.TryGetValue(scheme, out int port))
			return port;
		if (!IsValidScheme(scheme) || !UriParser.IsKnownScheme(scheme))
			return -1;
		// A URI without an explicit port reports the default port of its scheme (or -1).
		return Uri.TryCreate(scheme + "://localhost", UriKind.Absolute, out Uri? uri) ? uri.Port : -1;
	}

	/// <summary>
	/// Formats the scheme and authority part of a URI string, e.g. "opc.tcp://host:4840".
	/// </summary>
	[NotNull]
	[Pure]
	public static string FormatSchemeAndAuthority([NotNull] string scheme, [NotNull] string authority)
	{
		Always.RequiresNotNull(scheme, nameof(scheme));
		Always.RequiresNotNull(authority, nameof(authority));
		return scheme + Uri.SchemeDelimiter + authority;
	}

	/// <summary>
	/// Determines whether the string starts with a syntactically valid URI scheme followed by a colon.
	/// </summary>
	/// <remarks>A single letter before the colon is taken for a drive letter, not a scheme.</remarks>
	[Pure]
	public static bool HasAnyScheme([CanBeNull] string? uriString) => SafeExtractScheme(uriString) != null;

	/// <summary>
	/// Determines whether the string is an absolute URI with the given scheme (compared case-insensitively).
	/// </summary>
	[Pure]
	public static bool HasScheme([CanBeNull] string? uriString, [NotNull] string scheme)
	{
		Always.RequiresNotNull(scheme, nameof(scheme));
		Uri? uri = SafeCreate(uriString);
		return uri != null && uri.HasScheme(scheme);
	}

	/// <summary>
	/// Determines whether the string is syntactically a valid URI scheme name.
	/// </summary>
	[Pure]
	public static bool IsValidScheme([CanBeNull] string? scheme) => !string.IsNullOrEmpty(scheme) && Uri.CheckSchemeName(scheme);

	/// <summary>
	/// Makes a file URI from a file path. A relative path is taken relative to the current directory.
	/// </summary>
	[NotNull]
	public static Uri MakeFileUri([NotNull] string filePath)
	{
		Always.RequiresNotNull(filePath, nameof(filePath));
		return new Uri(Path.GetFullPath(filePath), UriKind.Absolute);
	}

	/// <summary>
	/// Makes a URI of a managed resource, in the form "net.res://localhost/{assemblyName}/{resourceNameOrPattern}".
	/// </summary>
	[NotNull]
	public static Uri MakeNetResourceUri([NotNull] string assemblyName, [NotNull] string resourceNameOrPattern)
	{
		Always.RequiresNotNull(assemblyName, nameof(assemblyName));
		Always.RequiresNotNull(resourceNameOrPattern, nameof(resourceNameOrPattern));
		// The assembly name (with its spaces and commas) is escaped as a single path segment; the resource part
		// takes the rest of the path.
		return new Uri(NetResourceScheme + Uri.SchemeDelimiter + "localhost/" + Uri.EscapeDataString(assemblyName) + "/" +
		               Uri.EscapeDataString(resourceNameOrPattern), UriKind.Absolute);
	}

	/// <summary>
	/// Creates an absolute URI from a string, or returns <see langword="null"/> if the string is not one.
	/// </summary>
	[CanBeNull]
	[Pure]
	public static Uri? SafeCreate([CanBeNull] string? uriString) =>
		uriString != null && Uri.TryCreate(uriString, UriKind.Absolute, out Uri? uri) ? uri : null;

	/// <summary>
	/// Extracts the scheme from the beginning of a URI string (the part before the first colon).
	/// </summary>
	/// <returns>
	/// The scheme, or <see langword="null"/> if the string does not start with a valid scheme followed by a colon.
	/// </returns>
	[CanBeNull]
	[Pure]
	public static string? SafeExtractScheme([CanBeNull] string? uriString)
	{
		if (uriString == null)
			return null;
		int colonIndex = uriString.IndexOf(':');
		if (colonIndex < 2)
			return null;
		string scheme = uriString.Substring(0, colonIndex);
		return IsValidScheme(scheme) ? scheme : null;
	}

	/// <summary>
	/// Gets the local file path of a file URI string, or <see langword="null"/> if the string is not a file URI.
	/// </summary>
	[CanBeNull]
	[Pure]
	public static string? SafeGetFileLocalPath([CanBeNull] string? uriString)
	{
		Uri? uri = SafeCreate(uriString);
		return uri != null && uri.IsFile ? uri.LocalPath : null;
	}

	/// <summary>
	/// Determines whether two URI schemes are equal. Schemes are case-insensitive.
	/// </summary>
	[Pure]
	public static bool SchemesEqual([CanBeNull] string? scheme1, [CanBeNull] string? scheme2) =>
		string.Equals(scheme1, scheme2, StringComparison.OrdinalIgnoreCase);

	/// <summary>
	/// Wrapper for the <see cref="Uri(string)"/> constructor that returns the exception instead of throwing it.
	/// </summary>
	/// <returns>
	/// The exception, or <see langword="null"/> if no exception occurred.
	/// </returns>
	[CanBeNull]
	public static Exception? TryNew([CanBeNull] string? uriString, [CanBeNull] out Uri? uri)
	{
		uri = null;
		try
		{
			uri = new Uri(uriString!);
			return null;
		}
		catch (ArgumentNullException exception)
		{
			return exception;
		}
		catch (UriFormatException exception)
		{
			return exception;
		}
	}

	[NotNull]
	private static readonly ConcurrentDictionary<string, int> DefaultPorts =
		new ConcurrentDictionary<string, int>(StringComparer.OrdinalIgnoreCase);
}
