using System;
using System.Linq;
using System.Net;
using System.Runtime.InteropServices;
using JetBrains.Annotations;

using BriviNex.BaseLib.Annotations;
using BriviNex.BaseLib.Diagnostics;
using BriviNex.BaseLib.IO.Utilities;
using BriviNex.BaseLib.Net.Internal;
using BriviNex.BaseLib.Runtime.InteropServices.Utilities;
using BriviNex.BaseLib.Utilities;

namespace BriviNex.BaseLib.Extensions.Internal;

/// <summary>
/// Provides consistent treatment of <see cref="System.Uri"/> instance in case of either relative or absolute one.
/// </summary>
[ComVisible(false)]
public static class UriExtension
{
    #region Public Methods

    /// <summary>
    /// Gets file extension part of the last slash-separated item in the URI.
    /// </summary>
    /// <param name="uri">
    /// The URI to use.
    /// </param>
    /// <returns>
    /// Value as specified. The result includes the dot (<c>.</c>). For a relative URI, an empty string is returned.
    /// </returns>
    [CanBeNull]
    public static string GetExtension([NotNull] this Uri uri)
    {
        Always.RequiresNotNull(uri, nameof(uri));

        // Relative URIs throw on AbsolutePath, so they are answered with an empty string before
        // access.
        if (!uri.IsAbsoluteUri)
            return "";

        return PathUtilities.SafeGetExtension(uri.AbsolutePath);
    }

    /// <summary>
    /// Get the scheme along with authority portion of the URI as a URI-escaped string. For file URIs, authority may be null.
    /// </summary>
    /// <param name="uri">
    /// The URI to use.
    /// </param>
    /// <returns>
    /// The combination of scheme and authority values of the URI, formatted as a string.
    /// </returns>
    [NotNull]
    public static string GetSchemeAndAuthority([NotNull] this Uri uri)
    {
        Always.RequiresNotNull(uri, nameof(uri));

        // Scheme and Authority both throw on a relative URI, so unlike the other members this
        // expects an absolute URI.
        return UriUtilities.FormatSchemeAndAuthority(uri.Scheme, uri.Authority);
    }

    /// <summary>
    /// Returns last slash-separated item in the URI.
    /// </summary>
    /// <param name="uri">
    /// The URI to use.
    /// </param>
    /// <returns>
    /// Value as specified.
    /// </returns>
    [CanBeNull]
    public static string GetSlug([NotNull] this Uri uri)
    {
        // Segments throws on a relative URI; null is returned instead.
        return Always.PassThroughNonNull(uri, nameof(uri)).IsAbsoluteUri ? uri.Segments.LastOrDefault() : null;
    }

    /// <summary>
    /// Indicates whether the URI is an absolute URI with the right scheme.
    /// </summary>
    /// <param name="uri">
    /// The URI to use.
    /// </param>
    /// <param name="scheme">
    /// The scheme.
    /// </param>
    /// <returns>
    /// Value as specified.
    /// </returns>
    [Throws(typeof(ArgumentNullException))]
    public static bool HasScheme([NotNull] this Uri uri, [NotNull] string scheme)
    {
        Always.RequiresNotNull(uri, nameof(uri));
        Always.RequiresNotNull(scheme, nameof(scheme));

        // IsAbsoluteUri is tested first because Scheme throws on a relative URI.
        return uri.IsAbsoluteUri && UriUtilities.SchemesEqual(uri.Scheme, scheme);
    }

    /// <summary>
    /// Indicates whether the URI is a managed resource URI.
    /// </summary>
    /// <param name="uri">
    /// The URI to use.
    /// </param>
    /// <returns>
    /// Value as specified.
    /// </returns>
    public static bool IsManagedResource([NotNull] this Uri uri)
    {
        Always.RequiresNotNull(uri, nameof(uri));

        return uri.HasScheme("net.res");
    }

    /// <summary>
    /// Gets the local path of the URI.
    /// Returns null if the URI is not an absolute URI, instead of throwing an an exception.
    /// </summary>
    /// <param name="uri">
    /// The URI to use.
    /// </param>
    /// <returns>
    /// The absolute path to the file, otherwise null.
    /// </returns>
    [CanBeNull]
    public static string SafeGetLocalPath([NotNull] this Uri uri)
    {
        Always.RequiresNotNull(uri, nameof(uri));

        // LocalPath throws on a relative URI; null is returned instead.
        if (!uri.IsAbsoluteUri)
            return null;

        return uri.LocalPath;
    }

    /// <summary>
    /// Gets the local path of the URI.
    /// Returns null if the URI is not an absolute URI, instead of throwing an an exception.
    /// </summary>
    /// <param name="uri">
    /// The URI to use.
    /// </param>
    /// <returns>
    /// The absolute path to the file, otherwise null.
    /// </returns>
    [CanBeNull]
    public static string SafeGetLocalExtendedLengthPath([NotNull] this Uri uri)
    {
        return Always.PassThroughNonNull(uri, nameof(uri)).SafeGetLocalExtendedLengthPath(RuntimeInformationUtilities.OSPlatformIsWindows);
    }

    /// <summary>
    /// Gets the local path of the URI.
    /// Returns null if the URI is not an absolute URI, instead of throwing an an exception.
    /// </summary>
    /// <param name="uri">
    /// The URI to use.
    /// </param>
    /// <param name="forWindows">
    /// Specifies whether the resulting path is intended for use on Windows.
    /// </param>
    /// <returns>
    /// The absolute path to the file, otherwise null.
    /// </returns>
    [CanBeNull]
    public static string SafeGetLocalExtendedLengthPath([NotNull] this Uri uri, bool forWindows)
    {
        Always.RequiresNotNull(uri, nameof(uri));

        // The forWindows argument does not change the result: it is the same as SafeGetLocalPath.
        return uri.SafeGetLocalPath();
    }

    /// <summary>
    /// Gets the value that can safely be used as the port portion for the URI.
    /// Returns -1 if the URI is not an absolute URI, instead of throwing an an exception.
    /// </summary>
    /// <param name="uri">
    /// The URI to use.
    /// </param>
    /// <returns>
    /// The port number for this URI.
    /// </returns>
    [Throws(typeof(ArgumentNullException))]
    public static int SafeGetPort([NotNull] this Uri uri)
    {
        Always.RequiresNotNull(uri, nameof(uri));

        // -1 here is the same marker Uri.Port uses when there is no port for a scheme, so both
        // cases look alike to callers.
        if (!uri.IsAbsoluteUri)
            return -1;

        return uri.Port;
    }

    /// <summary>
    /// Gets the value that can safely be used as the port portion for the URI. Returns -1 if the URI is not an absolute
    /// URI, instead of throwing an an exception. If the port is not in the URI, then it gets the default port for the scheme.
    /// </summary>
    /// <param name="uri">
    /// The URI to use.
    /// </param>
    /// <returns>
    /// The port number for this URI.
    /// </returns>
    [Throws(typeof(ArgumentNullException))]
    public static int SafeGetPortOrDefaultPortForScheme([NotNull] this Uri uri)
    {
        Always.RequiresNotNull(uri, nameof(uri));

        int port = uri.SafeGetPort();
        // An explicit or scheme-known port wins; the scheme default is looked up only when Port
        // gave -1.
        if (port != -1)
            return port;

        string scheme = uri.SafeGetScheme();
        // Scheme is null only for a relative URI, and in that case the result stays -1.
        if (scheme != null)
            return UriUtilities.FindDefaultPort(scheme);

        return -1;
    }

    /// <summary>
    /// Gets the value that can safely be used as the scheme portion for the URI. Returns null if the URI is not an absolute
    /// URI, instead of throwing an an exception.
    /// </summary>
    /// <param name="uri">
    /// The URI to use.
    /// </param>
    /// <returns>
    /// The scheme for the URI.
    /// </returns>
    [CanBeNull]
    [Throws(typeof(ArgumentNullException))]
    public static string SafeGetScheme([NotNull] this Uri uri)
    {
        Always.RequiresNotNull(uri, nameof(uri));

        if (!uri.IsAbsoluteUri)
            return null;

        return uri.Scheme;
    }

    /// <summary>
    /// Gets the value that can safely be used as the user-info portion for the URI. Returns null if the URI is not an absolute
    /// URI, instead of throwing an an exception.
    /// </summary>
    /// <param name="uri">
    /// The URI to use.
    /// </param>
    /// <returns>
    /// The <see cref="Uri.UserInfo"/> portion of the URI.
    /// </returns>
    [CanBeNull]
    [Throws(typeof(ArgumentNullException))]
    public static string SafeGetUserInfo([NotNull] this Uri uri)
    {
        Always.RequiresNotNull(uri, nameof(uri));

        if (!uri.IsAbsoluteUri)
            return null;

        return uri.UserInfo;
    }

    /// <summary>
    /// Gets the user name and password that are safe to get for a URI, taken from its user-info portion.
    /// </summary>
    /// <param name="uri">
    /// The URI to use.
    /// </param>
    /// <returns>
    /// The user name and password.
    /// </returns>
    [Throws(typeof(ArgumentNullException))]
    public static (string userName, string password) SafeGetUserNameAndPassword([NotNull] this Uri uri)
    {
        Always.RequiresNotNull(uri, nameof(uri));

        // A relative URI or empty user info yields two empty strings, never nulls.
        string userName = "";
        string password = "";

        string userInfo = uri.SafeGetUserInfo();
        // Without a colon the whole user info becomes the user name. Example: "bob:pa:ss" gives
        // user "bob" and password "pa:ss", split at the first colon.
        if (!String.IsNullOrEmpty(userInfo))
        {
            int index = userInfo.IndexOf(':');
            if (index >= 0)
            {
                userName = userInfo.Left(index);
                password = userInfo.Mid(index + 1);
            }
            else
            {
                userName = userInfo;
                password = "";
            }
        }

        return (userName, password);
    }

    /// <summary>
    /// Replaces scheme with a new one.
    /// </summary>
    /// <param name="uri">
    /// The URI to use.
    /// </param>
    /// <param name="oldScheme">
    /// The old scheme to find.
    /// </param>
    /// <param name="newScheme">
    /// The new scheme to be replacing every occurence of the <paramref name="oldScheme" /> with.
    /// </param>
    /// <returns>
    /// The result.
    /// </returns>
    /// <exception cref="ArgumentException">
    /// Invalid characters for a scheme are present in the <paramref name="oldScheme" /> parameter or in the <paramref
    /// name="newScheme" /> parameter.
    /// </exception>
    /// <exception cref="ArgumentNullException">
    /// The <paramref name="oldScheme" /> parameter or the <paramref name="newScheme" /> parameter is null.
    /// </exception>
    [NotNull]
    [Throws(typeof(ArgumentException))]
    [Throws(typeof(ArgumentNullException))]
    public static Uri SafeReplaceScheme([NotNull] this Uri uri, [NotNull] string oldScheme, [NotNull] string newScheme)
    {
        Always.RequiresNotNull(uri, nameof(uri));
        Always.RequiresNotNull(oldScheme, nameof(oldScheme));
        Always.Requires(UriUtilities.IsValidScheme(oldScheme), nameof(oldScheme));
        Always.RequiresNotNull(newScheme, nameof(newScheme));
        Always.Requires(UriUtilities.IsValidScheme(newScheme), nameof(newScheme));

        // An absolute URI with another scheme, or a relative URI, comes back as the same instance,
        // unchanged.
        if (!uri.HasScheme(oldScheme))
            return uri;

        // UriBuilder keeps the host, path and query; building can still throw UriFormatException
        // if the new scheme does not fit the rest.
        return new UriBuilder(uri) {Scheme = newScheme}.Uri;
    }

    /// <summary>
    /// Returns a <see cref="bool"/> indicating if the specified <see cref="Uri" /> represents the file type. Returns false
    /// instead of raising an exception when the URI is not absolute.
    /// </summary>
    /// <param name="uri">
    /// The URI to use.
    /// </param>
    /// <returns>
    /// True if it represents the file type; otherwise, false.
    /// </returns>
    public static bool SafeIsFile([NotNull] this Uri uri)
    {
        Always.RequiresNotNull(uri, nameof(uri));

        // IsFile throws on a relative URI, so IsAbsoluteUri must be tested first.
        return uri.IsAbsoluteUri && uri.IsFile;
    }

    /// <summary>
    /// Resolves an IP address that would be the result of successful hostname resolution of the host component from the URI,
    /// if the host component is a DNS name; or returns an IP address literal from the host component, if the host component
    /// is an IP address literal.
    /// </summary>
    /// <param name="uri">
    /// The URI to use.
    /// </param>
    /// <param name="preferIPv6">
    /// If DNS name is resolved, specifies whether to prefer an IPv6 address over an IPv4 one.
    /// </param>
    /// <param name="ipAddress">
    /// If successful, receives the result; otherwise, it receives null.
    /// </param>
    /// <returns>
    /// If successful, null; else the exception that describes the reason of the error.
    /// </returns>
    [CanBeNull]
    public static Exception TryResolveIPAddress([NotNull] this Uri uri, bool preferIPv6, [CanBeNull] out IPAddress ipAddress)
    {
        Always.RequiresNotNull(uri, nameof(uri));

        // DnsSafeHost and HostNameType throw on a relative URI, so only absolute URIs are accepted
        // here despite the Try name.
        return IPAddressUtilities.TryResolve(uri.DnsSafeHost, uri.HostNameType, preferIPv6, out ipAddress);
    }

    #endregion
}
