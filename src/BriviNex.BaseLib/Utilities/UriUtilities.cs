using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Runtime.InteropServices;
using System.Text;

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
	/// Determines whether an URI can be created from the string, with the given kind.
	/// </summary>
	[Pure]
	public static bool CanCreate([CanBeNull] string? uriString, UriKind uriKind) =>
		uriString != null && Uri.TryCreate(uriString, uriKind, out _);

	/// <summary>
	/// Brings the URI scheme into its canonical (lowercase) form. A <see langword="null"/> scheme gives an empty string.
	/// </summary>
	[NotNull]
	[Pure]
	public static string CanonicalizeScheme([CanBeNull] this string? scheme) => (scheme ?? "").ToLowerInvariant();

	/// <summary>
	/// Determines whether two URI strings are considered equal: as URIs if both are absolute URIs, and as strings
	/// (case-insensitively) if neither is.
	/// </summary>
	[Pure]
	public static bool ConsiderEqual([CanBeNull] string? uriString1, [CanBeNull] string? uriString2) =>
		UriStringEqualityComparer.Equals(uriString1, uriString2);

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
	/// Determines whether the string is an absolute URI with the "file" scheme.
	/// </summary>
	[Pure]
	public static bool IsFile([CanBeNull] string? uriString)
	{
		Uri? uri = SafeCreate(uriString);
		return uri != null && uri.IsFile;
	}

	/// <summary>
	/// Determines whether the URI scheme looks like a common typo (one character removed, doubled, swapped,
	/// added or substituted) of the correct scheme. A scheme equal to the correct one is not a typo.
	/// </summary>
	[Pure]
	public static bool IsSchemeCommonTypoOf([NotNull] string scheme, [NotNull] string correctScheme)
	{
		Always.RequiresNotNull(scheme, nameof(scheme));
		Always.RequiresNotNull(correctScheme, nameof(correctScheme));

		string canonicalizedScheme = scheme.CanonicalizeScheme();
		string canonicalizedCorrectScheme = correctScheme.CanonicalizeScheme();
		return canonicalizedScheme != canonicalizedCorrectScheme && canonicalizedScheme.IsCommonTypoOf(canonicalizedCorrectScheme);
	}

	/// <summary>
	/// Determines whether the string is a valid absolute URI.
	/// </summary>
	[Pure]
	public static bool IsValid([CanBeNull] string? uriString) => SafeCreate(uriString) != null;

	/// <summary>
	/// Determines whether the string is a valid host name (a DNS name, or an IPv4 or IPv6 address).
	/// </summary>
	[Pure]
	public static bool IsValidHostName([CanBeNull] string? hostName) =>
		!string.IsNullOrEmpty(hostName) && Uri.CheckHostName(hostName) != UriHostNameType.Unknown;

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
	/// Makes a file URI string from a file path. A relative path is taken relative to the current directory.
	/// </summary>
	[NotNull]
	public static string MakeFileUriString([NotNull] string filePath) => MakeFileUri(filePath).AbsoluteUri;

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
	/// Extracts the scheme from the beginning of a URI string: the part before the first colon, whether or not it
	/// is a valid scheme, and whether or not the rest is a valid URI.
	/// </summary>
	/// <returns>The scheme, or an empty string if the string has no colon.</returns>
	[NotNull]
	[Pure]
	public static string RelaxedExtractScheme([CanBeNull] this string? uriString)
	{
		if (uriString == null)
			return "";
		int colonIndex = uriString.IndexOf(':');
		return colonIndex < 0 ? "" : uriString.Substring(0, colonIndex).Trim();
	}

	/// <summary>
	/// Determines whether the URI string starts with the given scheme (compared case-insensitively), whether or not
	/// the rest is a valid URI.
	/// </summary>
	[Pure]
	public static bool RelaxedHasScheme([CanBeNull] string? uriString, [NotNull] string scheme)
	{
		Always.RequiresNotNull(scheme, nameof(scheme));
		return SchemesEqual(RelaxedExtractScheme(uriString), scheme);
	}

	/// <summary>
	/// Replaces the host in an absolute URI string.
	/// </summary>
	/// <returns>
	/// The URI string with the new host, or <see langword="null"/> if the string is not an absolute URI or the host
	/// does not fit.
	/// </returns>
	[CanBeNull]
	[Pure]
	public static string? ReplaceHost([CanBeNull] string? uriString, [NotNull] string host)
	{
		Always.RequiresNotNull(host, nameof(host));
		Uri? uri = SafeCreate(uriString);
		if (uri == null)
			return null;
		try
		{
			return new UriBuilder(uri) {Host = host}.Uri.AbsoluteUri;
		}
		catch (UriFormatException)
		{
			return null;
		}
	}

	/// <summary>
	/// Creates an absolute URI from a string, or returns <see langword="null"/> if the string is not one.
	/// </summary>
	[CanBeNull]
	[Pure]
	public static Uri? SafeCreate([CanBeNull] string? uriString) =>
		uriString != null && Uri.TryCreate(uriString, UriKind.Absolute, out Uri? uri) ? uri : null;

	/// <summary>
	/// Escapes a string for use as URI data, like <see cref="Uri.EscapeDataString"/>, but also for strings longer
	/// than that method accepts. A <see langword="null"/> string gives an empty string.
	/// </summary>
	[NotNull]
	[Pure]
	public static string SafeEscapeDataString([CanBeNull] string? stringToEscape)
	{
		if (string.IsNullOrEmpty(stringToEscape))
			return "";

		const int chunkLength = 32000;
		var builder = new StringBuilder();
		for (int index = 0; index < stringToEscape!.Length;)
		{
			int length = Math.Min(chunkLength, stringToEscape.Length - index);
			// A surrogate pair must not be split between two chunks.
			if (index + length < stringToEscape.Length && char.IsHighSurrogate(stringToEscape[index + length - 1]))
				length--;
			builder.Append(Uri.EscapeDataString(stringToEscape.Substring(index, length)));
			index += length;
		}
		return builder.ToString();
	}

	/// <summary>
	/// Extracts the host from an absolute URI string, or returns <see langword="null"/> if the string is not one.
	/// </summary>
	[CanBeNull]
	[Pure]
	public static string? SafeExtractHost([CanBeNull] string? uriString) => SafeCreate(uriString)?.Host;

	/// <summary>
	/// Extracts the port from an absolute URI string.
	/// </summary>
	/// <returns>
	/// The port (the default port of the scheme if none is given), or -1 if there is none or the string is not an
	/// absolute URI.
	/// </returns>
	[Pure]
	public static int SafeExtractPort([CanBeNull] string? uriString) => SafeCreate(uriString)?.Port ?? -1;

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
	/// Wrapper for the <see cref="Uri(string)"/> constructor that returns <see langword="null"/> instead of throwing.
	/// </summary>
	[CanBeNull]
	[Pure]
	public static Uri? SafeNew([CanBeNull] string? uriString)
	{
		TryNew(uriString, out Uri? uri);
		return uri;
	}

	/// <summary>
	/// Replaces the scheme of an absolute URI string if it is the old scheme; see
	/// <see cref="UriExtension.SafeReplaceScheme"/>.
	/// </summary>
	/// <returns>
	/// The resulting URI string, or <see langword="null"/> if the string is not an absolute URI or the new scheme
	/// does not fit.
	/// </returns>
	[CanBeNull]
	[Pure]
	public static string? SafeReplaceScheme([CanBeNull] string? uriString, [NotNull] string oldScheme, [NotNull] string newScheme)
	{
		Uri? uri = SafeCreate(uriString);
		if (uri == null)
			return null;
		try
		{
			return uri.SafeReplaceScheme(oldScheme, newScheme).AbsoluteUri;
		}
		catch (UriFormatException)
		{
			return null;
		}
	}

	/// <summary>
	/// Determines whether two URI schemes are equal. Schemes are case-insensitive.
	/// </summary>
	[Pure]
	public static bool SchemesEqual([CanBeNull] this string? scheme1, [CanBeNull] string? scheme2) =>
		string.Equals(scheme1, scheme2, StringComparison.OrdinalIgnoreCase);

	/// <summary>
	/// Determines whether the URI scheme equals any of the given schemes. Schemes are case-insensitive.
	/// </summary>
	[Pure]
	public static bool SchemeEqualsAnyOf([CanBeNull] this string? scheme, [NotNull] [ItemCanBeNull] params string?[] schemes)
	{
		Always.RequiresNotNull(schemes, nameof(schemes));
		return schemes.Any(s => SchemesEqual(scheme, s));
	}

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

	/// <summary>
	/// An equality comparer of URI strings: absolute URIs are compared as URIs, other strings case-insensitively.
	/// </summary>
	[NotNull]
	public static IEqualityComparer<string?> UriStringEqualityComparer { get; } = new UriStringEqualityComparerImpl();

	private sealed class UriStringEqualityComparerImpl : IEqualityComparer<string?>
	{
		public bool Equals(string? x, string? y)
		{
			if (x == null || y == null)
				return x == null && y == null;
			Uri? uriX = SafeCreate(x);
			Uri? uriY = SafeCreate(y);
			if (uriX != null && uriY != null)
				return uriX.Equals(uriY);
			return uriX == null && uriY == null && string.Equals(x, y, StringComparison.OrdinalIgnoreCase);
		}

		public int GetHashCode(string? obj)
		{
			if (obj == null)
				return 0;
			Uri? uri = SafeCreate(obj);
			return uri?.GetHashCode() ?? StringComparer.OrdinalIgnoreCase.GetHashCode(obj);
		}
	}

	[NotNull]
	private static readonly ConcurrentDictionary<string, int> DefaultPorts =
		new ConcurrentDictionary<string, int>(StringComparer.OrdinalIgnoreCase);
}
