using System;
using BriviNex.BaseLib.Utilities;
using JetBrains.Annotations;
using BriviNex.BaseLib.Diagnostics;

namespace BriviNex.EasyOpc.UA.Discovery
{
    /// <summary>
    /// Contains string constants for UA discovery URL schemes.
    /// </summary>
    [System.Runtime.InteropServices.ComVisible(false)]
    public static class UASchemes
    {
        #region Internal messages

        internal const string HttpObsoleteMessage =
            "The HTTP protocol is not currently supported."
            + " Also, there is no standard OPC UA profile with the HTTP protocol. HTTPS is supported, though.";

        internal const string NetPipeObsoleteMessage =
            "The 'net.pipe' scheme is not currently supported.";

        internal const string NetTcpObsoleteMessage =
            "The 'net.tcp' scheme is not currently supported.";

        internal const string NoSecurityHttpObsoleteMessage =
            "The 'nosecurityhttp' scheme is not currently supported.";

        internal const string OpcWssObsoleteMessage =
            "The 'opc.wss' scheme is not currently supported.";

        #endregion

        #region Constants

        /// <summary>
        /// http URL scheme.
        /// </summary>
        [Obsolete(HttpObsoleteMessage)]
        public const string Http = "http";

        /// <summary>
        /// https URL scheme.
        /// </summary>
        public const string Https = "https";

        /// <summary>
        /// net.pipe URL scheme.
        /// </summary>
        [Obsolete(NetPipeObsoleteMessage)]
        public const string NetPipe = "net.pipe";

        /// <summary>
        /// net.tcp URL scheme.
        /// </summary>
        [Obsolete(NetTcpObsoleteMessage)]
        public const string NetTcp = "net.tcp";

        /// <summary>
        /// nosecurityhttp URL scheme.
        /// </summary>
        /// <seealso cref="Http"/>
        [Obsolete(NoSecurityHttpObsoleteMessage)]
        public const string NoSecurityHttp = "nosecurityhttp";

        /// <summary>
        /// opc.http URL scheme.
        /// </summary>
        public const string OpcHttp = "opc.http";

        /// <summary>
        /// opc.https URL scheme.
        /// </summary>
        public const string OpcHttps = "opc.https";

        /// <summary>
        /// opc.tcp URL scheme.
        /// </summary>
        public const string OpcTcp = "opc.tcp";

        /// <summary>
        /// opc.wss URL scheme.
        /// </summary>
        [Obsolete(OpcWssObsoleteMessage)]
        public const string OpcWss = "opc.wss";

        #endregion

        /// <summary>
        /// Returns a string describing why the scheme is considered obsolete; else empty string.
        /// </summary>
        /// <param name="scheme">Scheme to check.</param>
        /// <returns>Obsolescence message.</returns>
        [NotNull]
        public static string GetObsolescenceMessage([NotNull] string scheme)
        {
            // A null scheme is rejected here, before canonicalization, so callers get an argument
            // exception rather than a failure inside the extension method.
            Always.RequiresNotNull(scheme, nameof(scheme));

            // Matching is done on the canonical form, so differently written spellings of the same
            // scheme map to the same message.
            switch (scheme.CanonicalizeScheme())
            {
// ReSharper disable DeprecatedElementType
                case Http:
                    return HttpObsoleteMessage;
                case NetPipe:
                    return NetPipeObsoleteMessage;
                case NetTcp:
                    return NetTcpObsoleteMessage;
                case NoSecurityHttp:
                    return NoSecurityHttpObsoleteMessage;
                // This label is a literal rather than the OpcWss constant, but it holds the same
                // text, so the mapping is unchanged.
                case "opc.wss":
                    return OpcWssObsoleteMessage;
// ReSharper restore DeprecatedElementType
                default:
                    // Returning an empty string instead of null keeps the NotNull contract, so
                    // callers can test the result for emptiness.
                    return "";
            }
        }

        /// <summary>
        /// Returns <c>true</c> if the scheme is considered obsolete; otherwise <c>false</c>.
        /// </summary>
        /// <param name="scheme">Scheme to check.</param>
        /// <returns>Value indicating whether the scheme is considered obsolete.</returns>
        public static bool IsObsolete([NotNull] string scheme)
        {
            // Same null rule as GetObsolescenceMessage, so the two methods agree on which inputs
            // are accepted.
            Always.RequiresNotNull(scheme, nameof(scheme));

#pragma warning disable 618
            // The scheme is canonicalized once and reused for every comparison below. This list
            // must stay in step with the switch in GetObsolescenceMessage, or a scheme could be
            // reported obsolete with an empty message.
            var canonicalizedScheme = scheme.CanonicalizeScheme();
            return canonicalizedScheme.SchemesEqual(Http)
                   || canonicalizedScheme.SchemesEqual(NetPipe)
                   || canonicalizedScheme.SchemesEqual(NetTcp)
                   || canonicalizedScheme.SchemesEqual(NoSecurityHttp)
                   || canonicalizedScheme.SchemesEqual(OpcWss);
#pragma warning restore 618
        }
    }
}
