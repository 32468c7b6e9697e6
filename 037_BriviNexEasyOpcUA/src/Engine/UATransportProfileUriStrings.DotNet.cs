using System;
using System.Collections.Generic;
using System.Runtime.InteropServices;
using BriviNex.BaseLib.Collections.Generic.Internal.Extensions;
using BriviNex.BaseLib.Diagnostics;
using JetBrains.Annotations;
using BriviNex.BaseLib.Extensions.Internal;

namespace BriviNex.EasyOpc.UA.Engine
{
    /// <summary>
    /// String constants which allows to return correct data encodings and protocol types.
    /// </summary>
    [ComVisible(false)]
    public static class UATransportProfileUriStrings
    {
        #region Public Constants
        /// <summary>
        /// TransportProfile URI of the UATCP transport profile.
        /// </summary>
        public const string UATcp = @"http://opcfoundation.org/UA-Profile/Transport/uatcp-uasc-uabinary";

        /// <summary>
        /// TransportProfile URI of the HTTP WS-CSR XML transport profile.
        /// </summary>
        public const string WSHttpXml = @"http://opcfoundation.org/UA-Profile/Transport/soaphttp-wssc-uaxml";

        /// <summary>
        /// TransportProfile URI of the HTTP WS-CSR XML or Binary transport profile.
        /// </summary>
        public const string WSHttpXmlOrBinary = @"http://opcfoundation.org/UA-Profile/Transport/soaphttp-wssc-uaxml-uabinary";

        /// <summary>
        /// TransportProfile URI of the HTTPS UA SOAP XML or UA Binary transport profile.
        /// </summary>
        public const string HttpsXmlOrBinary = @"http://opcfoundation.org/UA-Profile/Transport/https-uasoapxml-uabinary";

        /// <summary>
        /// TransportProfile URI of the HTTPS UA SOAP XML transport profile.
        /// </summary>
        public const string HttpsXml = @"http://opcfoundation.org/UA-Profile/Transport/https-uasoapxml";

        /// <summary>
        /// TransportProfile URI of the HTTPS-UABinary transport profile.
        /// </summary>
        public const string HttpsBinary = @"http://opcfoundation.org/UA-Profile/Transport/https-uabinary";
        #endregion

        #region Internal Constants
        // These variables are only used for comparison, as old versions of the software/servers may still use them.
        /// <summary>
        /// Internal representation of the incorrect UATCP transport profile URI.
        /// </summary>
        internal const string UATcp_DoesNotMatchSpec = @"http://opcfoundation.org/UA/profiles/transport/uatcp";

        /// <summary>
        /// Internal representation of the incorrect HTTP WS-CSR XML transport profile URI.
        /// </summary>
        internal const string WSHttpXml_DoesNotMatchSpec = @"http://opcfoundation.org/UA/profiles/transport/wsxml";

        /// <summary>
        /// Internal representation of the incorrect HTTP WS-CSR XML or Binary transport profile URI.
        /// </summary>
        internal const string WSHttpXmlOrBinary_DoesNotMatchSpec = @"http://opcfoundation.org/UA/profiles/transport/wsxmlorbinary";

        /// <summary>
        /// Internal representation of the incorrect HTTP WS-CSR Binary transport profile URI.
        /// </summary>
        internal const string WSHttpBinary_DoesNotMatchSpec = @"http://opcfoundation.org/UA/profiles/transport/wsbinary";
        #endregion

        #region Public Methods

        /// <summary>
        /// Returns the names of the data encoding(s) supported by the specified transport profile.
        /// </summary>
        /// <param name="transportProfileUriString">The URI string identifier of a transport protocol.</param>
        /// <returns>The enumeration of names of data encodings supported by the specified transport profile.</returns>
        [NotNull]
        public static IEnumerable<string> GetDataEncodingNames([NotNull] string transportProfileUriString)
        {
            // This is an iterator method, so the null check runs only when enumeration starts, not
            // when the method is called.
            Always.RequiresNotNull(transportProfileUriString, nameof(transportProfileUriString));

            // The two checks are separate, not else-if, so a profile can yield both "Binary" and
            // "XML"; for example, HttpsXmlOrBinary yields both. Matching is exact and
            // case-sensitive, unlike IsObsolete. An unknown URI yields an empty sequence.
            if (transportProfileUriString == HttpsBinary
                || transportProfileUriString == HttpsXmlOrBinary
                || transportProfileUriString == UATcp
                || transportProfileUriString == UATcp_DoesNotMatchSpec
                || transportProfileUriString == WSHttpBinary_DoesNotMatchSpec
                || transportProfileUriString == WSHttpXmlOrBinary
                || transportProfileUriString == WSHttpXmlOrBinary_DoesNotMatchSpec)
            {
                yield return "Binary";
            }

            // Reached even after "Binary" was yielded. This is how profiles with a choice of
            // encoding report both.
            if (transportProfileUriString == HttpsXml
                || transportProfileUriString == HttpsXmlOrBinary
                || transportProfileUriString == WSHttpXml
                || transportProfileUriString == WSHttpXmlOrBinary
                || transportProfileUriString == WSHttpXmlOrBinary_DoesNotMatchSpec
                || transportProfileUriString == WSHttpXml_DoesNotMatchSpec)
            {
                yield return "XML";
            }
        }

        /// <summary>
        /// Returns the names of the data encoding(s) supported by the specified transport profile.
        /// </summary>
        /// <param name="transportProfileUri">The URI identifier of a transport protocol.</param>
        /// <returns>The enumeration of names of data encodings supported by the specified transport profile.</returns>
        [NotNull]
        public static IEnumerable<string> GetDataEncodingNames([NotNull] Uri transportProfileUri)
        {
            // OriginalString keeps the text exactly as it was given. A canonicalized form of the
            // Uri could differ in case or escaping and then fail the exact string comparisons.
            return GetDataEncodingNames(Always.PassThroughNonNull(transportProfileUri, nameof(transportProfileUri)).OriginalString);
        }

        /// <summary>
        /// Returns the names of the protocol support by the specified transport profile.
        /// </summary>
        /// <param name="transportProfileUriString">The URI string identifier of a transport protocol.</param>
        /// <returns>The enumeration of names of protocols supported by the specified transport profile.</returns>
        [NotNull]
        public static IEnumerable<string> GetProtocolNames([NotNull] string transportProfileUriString)
        {
            // As an iterator, this method also delays the null check until the sequence is
            // enumerated.
            Always.RequiresNotNull(transportProfileUriString, nameof(transportProfileUriString));

            // Unlike the encoding check, this is an else-if chain, so at most one protocol name is
            // produced. An unknown URI yields nothing.
            if (transportProfileUriString == HttpsBinary
                || transportProfileUriString == HttpsXml
                || transportProfileUriString == HttpsXmlOrBinary)
            {
                yield return "HTTPS";
            }
            else if (transportProfileUriString == UATcp || transportProfileUriString == UATcp_DoesNotMatchSpec)
            {
                yield return "TCP";
            }
            else if (transportProfileUriString == WSHttpBinary_DoesNotMatchSpec
                || transportProfileUriString == WSHttpXml
                || transportProfileUriString == WSHttpXml_DoesNotMatchSpec
                || transportProfileUriString == WSHttpXmlOrBinary
                || transportProfileUriString == WSHttpXmlOrBinary_DoesNotMatchSpec)
            {
                yield return "HTTP";
            }
        }

        /// <summary>
        /// Returns the names of the protocol supported by the specified transport profile.
        /// </summary>
        /// <param name="transportProfileUri">The URI identifier of a transport protocol.</param>
        /// <returns>The enumeration of names of protocols supported by the specified transport profile.</returns>
        [NotNull]
        public static IEnumerable<string> GetProtocolNames([NotNull] Uri transportProfileUri)
        {
            return GetProtocolNames(Always.PassThroughNonNull(transportProfileUri, nameof(transportProfileUri)).OriginalString);
        }

        /// <summary>
        /// Returns the only name of the data encoding supported by the specified transport profile.
        /// </summary>
        /// <param name="transportProfileUriString">The URI string identifier of a transport protocol.</param>
        /// <returns>The name of the only data encoding supported by the specified transport profile,
        /// or the empty string if more than one or no name of data encoding is supported.</returns>
        [NotNull]
        public static string GetSingleDataEncodingName([NotNull] string transportProfileUriString)
        {
            // The check is repeated here so that a null argument fails at the call itself, before
            // the iterator is enumerated.
            Always.RequiresNotNull(transportProfileUriString, nameof(transportProfileUriString));

            // This is empty both when no encoding matches and when two do. For example,
            // HttpsXmlOrBinary gives "" because it yields both "Binary" and "XML".
            return GetDataEncodingNames(transportProfileUriString).SoloElementOrDefault() ?? @"";
        }

        /// <summary>
        /// Returns the only name of the data encoding supported by the specified transport profile.
        /// </summary>
        /// <param name="transportProfileUri">The URI identifier of a transport protocol.</param>
        /// <returns>The name of the only data encoding supported by the specified transport profile,
        /// or the empty string if more than one or no name of data encoding is supported.</returns>
        [NotNull]
        public static string GetSingleDataEncodingName([NotNull] Uri transportProfileUri)
        {
            return GetSingleDataEncodingName(Always.PassThroughNonNull(transportProfileUri, nameof(transportProfileUri)).OriginalString);
        }

        /// <summary>
        /// Returns the only name of the protocol support by the specified transport profile.
        /// </summary>
        /// <param name="transportProfileUriString">The URI string identifier of a transport protocol.</param>
        /// <returns>The name of the only protocol supported by the specified transport profile,
        /// or the empty string if more than one or no name of protocol is supported.</returns>
        [NotNull]
        public static string GetSingleProtocolName([NotNull] string transportProfileUriString)
        {
            // The null check is done eagerly through PassThroughNonNull, not left to the iterator.
            // The protocol list never has more than one entry, so "" here means only that the
            // profile is unknown.
            return GetProtocolNames(Always.PassThroughNonNull(transportProfileUriString, nameof(transportProfileUriString))).SoloElementOrDefault() ?? @"";
        }

        /// <summary>
        /// Returns the only name of the protocol support by the specified transport profile.
        /// </summary>
        /// <param name="transportProfileUri">The URI identifier of a transport protocol.</param>
        /// <returns>The name of the only protocol supported by the specified transport profile,
        /// or the empty string if more than one or no name of protocol is supported.</returns>
        [NotNull]
        public static string GetSingleProtocolName([NotNull] Uri transportProfileUri)
        {
            return GetSingleProtocolName(Always.PassThroughNonNull(transportProfileUri, nameof(transportProfileUri)).OriginalString);
        }

        /// <summary>
        /// Indicates whether the specified transport profile URI is the URI of obsolete transport profile.
        /// </summary>
        /// <param name="transportProfileUriString">The URI string identifier of a transport protocol.</param>
        /// <returns>True if the specified transport profile URI string is an obsolete protocol URI string, false otherwise.</returns>
        public static bool IsObsolete([NotNull] string transportProfileUriString)
        {
            Always.RequiresNotNull(transportProfileUriString, nameof(transportProfileUriString));

            // Only these three profile URIs count as obsolete, and the comparison ignores case.
            // The older URIs that do not match the spec are not listed, so they report false.
            return
                string.Compare(transportProfileUriString, WSHttpXml, StringComparison.OrdinalIgnoreCase) == 0 ||
                string.Compare(transportProfileUriString, WSHttpXmlOrBinary, StringComparison.OrdinalIgnoreCase) == 0 ||
                string.Compare(transportProfileUriString, HttpsXmlOrBinary, StringComparison.OrdinalIgnoreCase) == 0;
        }

        /// <summary>
        /// Determines whether the specified transport profile URI is the URI of obsolete transport profile.
        /// </summary>
        /// <param name="transportProfileUri">The URI identifier of a transport protocol.</param>
        /// <returns>True if the specified transport profile URI is an obsolete protocol URI, false otherwise.</returns>
        public static bool IsObsolete([NotNull] Uri transportProfileUri)
        {
            return IsObsolete(Always.PassThroughNonNull(transportProfileUri, nameof(transportProfileUri)).OriginalString);
        }

        /// <summary>
        /// Converts display name string (e.g. 'UATcp-UaSC-UaBinary') of the transport protocol to the
        /// total URI (e.g. http://opcfoundation.org/UA-Profile/Transport/UATcp-UaSC-UaBinary).
        /// </summary>
        /// <param name="displayName">
        /// The display name of the transport protocol.
        /// </param>
        /// <returns>
        /// The string containing total URI of the URI transport protocol;
        /// can be empty string if the parameter string does not correspond to a known transport protocol name.
        /// </returns>
        [NotNull]
        public static string DisplayNameToUriString([NotNull] string displayName)
        {
            Always.RequiresNotNull(displayName, nameof(displayName));

            // This check comes after the null check, so an empty string returns empty rather than
            // the bare prefix. Unlike the security-policy conversion, no characters are replaced.
            return string.IsNullOrEmpty(displayName)
                ? string.Empty
                : @"http://opcfoundation.org/UA-Profile/Transport/" + displayName;
        }

        /// <summary>
        /// Determines the display name of the transport protocol with the specified string from
        /// it's URI string.
        /// </summary>
        /// <param name="transportProfileUriString">The string representing total URI of the security policy.</param>
        /// <returns>
        /// The transport protocol name found in parameter string (e.g. 'UATcp-UaSC-UaBinary');
        /// can be empty string if the parameter string does not correspond to a known transport protocol.
        /// </returns>
        [NotNull]
        public static string UriToDisplayName([NotNull] string transportProfileUriString)
        {
            Always.RequiresNotNull(transportProfileUriString, nameof(transportProfileUriString));

            const string prefix = "http://opcfoundation.org/UA-Profile/Transport/";

            // The prefix match ignores case and the remainder is returned as it is. The older
            // "UA/profiles/transport" URIs do not have this prefix, so they give an empty string.
            return transportProfileUriString.StartsWith(prefix, StringComparison.OrdinalIgnoreCase)
                ? transportProfileUriString.Mid(prefix.Length)
                : string.Empty;
        }

        /// <summary>
        /// Determines the display name of the transport protocol with the specified string from
        /// it's URI.
        /// </summary>
        /// <param name="transportProfileUri">The URI identifier of a transport protocol.</param>
        /// <returns>
        /// The transport protocol name found in parameter string (e.g. 'UATcp-UaSC-UaBinary');
        /// can be empty string if the parameter string does not correspond to a known transport protocol.
        /// </returns>
        [NotNull]
        public static string UriToDisplayName([NotNull] Uri transportProfileUri)
        {
            return UriToDisplayName(Always.PassThroughNonNull(transportProfileUri, nameof(transportProfileUri)).OriginalString);
        }

        #endregion
    }
}
