using System;
using System.Globalization;

using JetBrains.Annotations;
using BriviNex.BaseLib.ValueDomains;

namespace BriviNex.BaseLib.Utilities
{
    /// <summary>
    /// Provides <b>UriTemplate</b> utilities and extensions methods.
    /// </summary>
    [System.Runtime.InteropServices.ComVisible(false)]
    public static class UriTemplateUtilities
    {
        /// <summary>
        /// Formats the specified value as <b>UriTemplate string</b> (URL with template).
        /// </summary>
        /// <param name="scheme">The scheme.</param>
        /// <param name="port">The port number or <c>-1</c> to omit the port number from the result.</param>
        /// <param name="path">The path.</param>
        /// <returns>
        /// The 'UriTemplate string' formatted value of the <b>UriScheme</b> contained in <paramref name="path"/>.
        /// </returns>
        [NotNull]
        public static string FormatUriTemplateString([NotNull, Annotations.ValueDomain(typeof(UriSchemeValueDomain))] string scheme, int port, [NotNull] string path)
        {
            #region Argument Validation

            Diagnostics.Always.RequiresNotNull(scheme, nameof(scheme));
            Diagnostics.Always.Requires(UriUtilities.IsValidScheme(scheme), nameof(scheme));
            // Only -1 through 65535 are accepted; -1 is the marker that omits the port.
            Diagnostics.Always.Requires<ArgumentOutOfRangeException>(-1 <= port && port <= 65535, nameof(port));
            Diagnostics.Always.RequiresNotNull(path, nameof(path));

            #endregion

            var formatString = (port == -1 ? "{0}://{{host}}/{2}" : "{0}://{{host}}:{1}/{2}");
            // Invariant culture keeps the port digits free of culture-specific formatting.
            return String.Format(CultureInfo.InvariantCulture, formatString, scheme, port, path);
        }
    }
}
