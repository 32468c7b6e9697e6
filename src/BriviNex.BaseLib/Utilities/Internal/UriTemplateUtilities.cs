using System;
using System.Globalization;
using System.Runtime.InteropServices;
using JetBrains.Annotations;

using BriviNex.BaseLib.Annotations;
using BriviNex.BaseLib.Diagnostics;
using BriviNex.BaseLib.ValueDomains;

namespace BriviNex.BaseLib.Utilities.Internal;

/// <summary>
/// Specialized utility methods with URI templates.
/// </summary>
[ComVisible(false)]
public static class UriTemplateUtilities
{
    /// <summary>
    /// Formats a URI template string, having a single argument of host name.
    /// </summary>
    /// <param name="scheme">The scheme.</param>
    /// <param name="port">The port, or -1 for no port.</param>
    /// <param name="path">The path.</param>
    /// <returns>The host-name-based URL template.</returns>
    /// <exception cref="System.ArgumentNullException">Thrown when any of the parameters is <c>null</c>.</exception>
    /// <exception cref="System.ArgumentOutOfRangeException">Thrown when <paramref name="port"/> is outside -1 to 65535 range.</exception>
    [PublicAPI]
    [NotNull]
    public static string FormatUriTemplateString([NotNull] [ValueDomain(typeof(UriSchemeValueDomain))] string scheme,
        int port, [NotNull] string path)
    {
        Always.RequiresNotNull(scheme);
        Always.Requires(UriUtilities.IsValidScheme(scheme), nameof(scheme));
        Always.Requires<ArgumentOutOfRangeException>(port is >= -1 and <= 65535, nameof(port));
        Always.RequiresNotNull(path);

        var format = port == -1 ? "{0}://{{host}}/{2}" : "{0}://{{host}}:{1}/{2}";
        return string.Format(CultureInfo.InvariantCulture, format, scheme, port, path);
    }
}
