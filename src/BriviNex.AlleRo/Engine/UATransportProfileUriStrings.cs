using System;
using System.Collections.Generic;
using BriviNex.BaseLib.Collections.Generic.Internal.Extensions;
using BriviNex.BaseLib.Diagnostics;
using BriviNex.BaseLib.Extensions.Internal;

namespace BriviNex.EasyOpc.UA.Engine;

/// <summary>
/// Provides URI string values of the OPC UA standard Transport Profiles.
/// </summary>
[System.Runtime.InteropServices.ComVisible(false)]
public static class UATransportProfileUriStrings
{
    /// <summary>
    /// The UATcp transport profile.
    /// </summary>
    public const string UATcp = "http://opcfoundation.org/UA-Profile/Transport/uatcp-uasc-uabinary";

    /// <summary>
    /// The WSHttpXml transport profile.
    /// </summary>
    public const string WSHttpXml = "http://opcfoundation.org/UA-Profile/Transport/soaphttp-wssc-uaxml";

    /// <summary>
    /// The WSHttpXmlBinary transport profile.
    /// </summary>
    public const string WSHttpXmlOrBinary =
        "http://opcfoundation.org/UA-Profile/Transport/soaphttp-wssc-uaxml-uabinary";

    /// <summary>
    /// The HttpsXmlBinary transport profile.
    /// </summary>
    public const string HttpsXmlOrBinary = "http://opcfoundation.org/UA-Profile/Transport/https-uasoapxml-uabinary";

    /// <summary>
    /// The HttpsXml transport profile.
    /// </summary>
    public const string HttpsXml = "http://opcfoundation.org/UA-Profile/Transport/https-uasoapxml";

    /// <summary>
    /// The HttpsBinary transport profile.
    /// </summary>
    public const string HttpsBinary = "http://opcfoundation.org/UA-Profile/Transport/https-uabinary";

    // Some deployed servers currently incorrectly use this URI strings. Although not standard, we should accept them.
    internal const string UATcp_DoesNotMatchSpec = "http://opcfoundation.org/UA/profiles/transport/uatcp";
    /// <summary>
    /// These non-standard forms appear only in the encoding and protocol lookups below; IsObsolete
    /// and UriToDisplayName do not know them.
    /// </summary>
    internal const string WSHttpXml_DoesNotMatchSpec = "http://opcfoundation.org/UA/profiles/transport/wsxml";
    internal const string WSHttpXmlOrBinary_DoesNotMatchSpec = "http://opcfoundation.org/UA/profiles/transport/wsxmlorbinary";
    internal const string WSHttpBinary_DoesNotMatchSpec = "http://opcfoundation.org/UA/profiles/transport/wsbinary";

    /// <summary>
    /// Gets the data encoding names for the specified transport profile URI string.
    /// </summary>
    /// <param name="transportProfileUriString">The transport profile URI.</param>
    /// <returns></returns>
    [JetBrains.Annotations.NotNull]
    public static IEnumerable<string> GetDataEncodingNames(
        [JetBrains.Annotations.NotNull] string transportProfileUriString)
    {
        Always.RequiresNotNull(transportProfileUriString, nameof(transportProfileUriString));

        // Exact, case-sensitive string compare. A URI can give both encodings, for example
        // HttpsXmlOrBinary yields "Binary" then "XML"; an unknown URI yields nothing.
        if (transportProfileUriString == HttpsBinary ||
            transportProfileUriString == HttpsXmlOrBinary ||
            transportProfileUriString == UATcp ||
            transportProfileUriString == UATcp_DoesNotMatchSpec ||
            transportProfileUriString == WSHttpBinary_DoesNotMatchSpec ||
            transportProfileUriString == WSHttpXmlOrBinary ||
            transportProfileUriString == WSHttpXmlOrBinary_DoesNotMatchSpec)
        {
            yield return "Binary";
        } // if

        if (transportProfileUriString == HttpsXml ||
            transportProfileUriString == HttpsXmlOrBinary ||
            transportProfileUriString == WSHttpXml ||
            transportProfileUriString == WSHttpXmlOrBinary ||
            transportProfileUriString == WSHttpXmlOrBinary_DoesNotMatchSpec ||
            transportProfileUriString == WSHttpXml_DoesNotMatchSpec)
        {
            yield return "XML";
        } // if
    } // GetDataEncodingNames

    /// <summary>
    /// Gets the data encoding names for the specified transport profile URI.
    /// </summary>
    /// <param name="transportProfileUri">The transport profile URI.</param>
    /// <returns></returns>
    [JetBrains.Annotations.NotNull]
    public static IEnumerable<string> GetDataEncodingNames(
        [JetBrains.Annotations.NotNull] Uri transportProfileUri)
    {
        // OriginalString keeps the text exactly as the Uri was created, so the exact compare still
        // works.
        return GetDataEncodingNames(Always.PassThroughNonNull(transportProfileUri, nameof(transportProfileUri)).OriginalString);
    } // GetDataEncodingNames

    /// <summary>
    /// Gets the protocol names for the specified transport profile URI string.
    /// </summary>
    /// <param name="transportProfileUriString">The transport profile URI.</param>
    /// <returns></returns>
    [JetBrains.Annotations.NotNull]
    public static IEnumerable<string> GetProtocolNames(
        [JetBrains.Annotations.NotNull] string transportProfileUriString)
    {
        // Runs lazily: because this is an iterator, the null check only fires when the first item
        // is requested, not when the method is called.
        Always.RequiresNotNull(transportProfileUriString, nameof(transportProfileUriString));

        // Each known URI matches only one of these groups, so at most one name comes back.
        if (transportProfileUriString == WSHttpBinary_DoesNotMatchSpec ||
            transportProfileUriString == WSHttpXml ||
            transportProfileUriString == WSHttpXmlOrBinary ||
            transportProfileUriString == WSHttpXmlOrBinary_DoesNotMatchSpec ||
            transportProfileUriString == WSHttpXml_DoesNotMatchSpec)
        {
            yield return "HTTP";
        } // if

        if (transportProfileUriString == HttpsBinary ||
            transportProfileUriString == HttpsXml ||
            transportProfileUriString == HttpsXmlOrBinary)
        {
            yield return "HTTPS";
        } // if

        if (transportProfileUriString == UATcp ||
            transportProfileUriString == UATcp_DoesNotMatchSpec)
        {
            yield return "TCP";
        } // if
    } // GetProtocolNames

    /// <summary>
    /// Gets the protocol names for the specified transport profile URI.
    /// </summary>
    /// <param name="transportProfileUri">The transport profile URI.</param>
    /// <returns></returns>
    [JetBrains.Annotations.NotNull]
    public static IEnumerable<string> GetProtocolNames(
        [JetBrains.Annotations.NotNull] Uri transportProfileUri)
    {
        return GetProtocolNames(Always.PassThroughNonNull(transportProfileUri, nameof(transportProfileUri)).OriginalString);
    } // GetProtocolNames

    /// <summary>
    /// Gets the single data encoding name for the specified transport profile URI string.
    /// </summary>
    /// <param name="transportProfileUriString">The transport profile URI.</param>
    /// <returns>
    /// The data encoding name from 'XML' or 'Binary' or empty string if there is not exactly one possible name.
    /// </returns>
    [JetBrains.Annotations.NotNull]
    public static string GetSingleDataEncodingName(
        [JetBrains.Annotations.NotNull] string transportProfileUriString)
    {
        Always.RequiresNotNull(transportProfileUriString, nameof(transportProfileUriString));
        // Empty when there is not exactly one name, for example for HttpsXmlOrBinary, which gives
        // two.
        return GetDataEncodingNames(transportProfileUriString).SoloElementOrDefault() ?? "";
    } // GetSingleDataEncodingName

    /// <summary>
    /// Gets the single data encoding name for the specified transport profile URI.
    /// </summary>
    /// <param name="transportProfileUri">The transport profile URI.</param>
    /// <returns>
    /// The data encoding name from 'XML' or 'Binary' or empty string if there is not exactly one possible name.
    /// </returns>
    [JetBrains.Annotations.NotNull]
    public static string GetSingleDataEncodingName(
        [JetBrains.Annotations.NotNull] Uri transportProfileUri)
    {
        return GetSingleDataEncodingName(Always.PassThroughNonNull(transportProfileUri, nameof(transportProfileUri)).OriginalString);
    } // GetSingleDataEncodingName

    /// <summary>
    /// Gets the single protocol name for the specified transport profile URI string.
    /// </summary>
    /// <param name="transportProfileUriString">The transport profile URI.</param>
    /// <returns>
    /// The protocol name from 'HTTP', 'HTTPS' or 'TCP' or empty string if there is not exactly one possible name.
    /// </returns>
    [JetBrains.Annotations.NotNull]
    public static string GetSingleProtocolName(
        [JetBrains.Annotations.NotNull] string transportProfileUriString)
    {
        // Unknown URIs give no names, so the result is the empty string.
        return GetProtocolNames(Always.PassThroughNonNull(transportProfileUriString, nameof(transportProfileUriString))).SoloElementOrDefault() ?? "";
    } // GetSingleProtocolName

    /// <summary>
    /// Gets the single protocol name for the specified transport profile URI.
    /// </summary>
    /// <param name="transportProfileUri">The transport profile URI.</param>
    /// <returns>
    /// The protocol name from 'HTTP', 'HTTPS' or 'TCP' or empty string if there is not exactly one possible name.
    /// </returns>
    [JetBrains.Annotations.NotNull]
    public static string GetSingleProtocolName(
        [JetBrains.Annotations.NotNull] Uri transportProfileUri)
    {
        return GetSingleProtocolName(Always.PassThroughNonNull(transportProfileUri, nameof(transportProfileUri)).OriginalString);
    } // GetSingleProtocolName

    /// <summary>
    /// Determines whether the specified transport profile is obsolete.
    /// </summary>
    /// <param name="transportProfileUriString">The transport profile URI string.</param>
    /// <returns>
    /// <c>true</c> if the specified transport profile is obsolete; otherwise, <c>false</c>.
    /// </returns>
    public static bool IsObsolete([JetBrains.Annotations.NotNull] string transportProfileUriString)
    {
        Always.RequiresNotNull(transportProfileUriString, nameof(transportProfileUriString));

        // Case-insensitive, unlike the encoding and protocol lookups; the non-standard variants
        // are never reported as obsolete.
        return
            string.Compare(transportProfileUriString, WSHttpXml, StringComparison.OrdinalIgnoreCase) == 0 ||
            string.Compare(transportProfileUriString, WSHttpXmlOrBinary, StringComparison.OrdinalIgnoreCase) == 0 ||
            string.Compare(transportProfileUriString, HttpsXmlOrBinary, StringComparison.OrdinalIgnoreCase) == 0;
    } // IsObsolete

    /// <summary>
    /// Determines whether the specified transport profile is obsolete.
    /// </summary>
    /// <param name="transportProfileUri">The transport profile URI.</param>
    /// <returns>
    /// <c>true</c> if the specified transport profile is obsolete; otherwise, <c>false</c>.
    /// </returns>
    public static bool IsObsolete([JetBrains.Annotations.NotNull] Uri transportProfileUri)
    {
        return IsObsolete(Always.PassThroughNonNull(transportProfileUri, nameof(transportProfileUri)).OriginalString);
    } // IsObsolete

    /// <summary>
    /// Converts the transport profile display name to a <see cref="string"/> containing URI.
    /// </summary>
    /// <param name="displayName">The display name.</param>
    /// <remarks>
    /// The caller is responsible for validating the parameters.
    /// </remarks>
    [JetBrains.Annotations.NotNull]
    public static string DisplayNameToUriString([JetBrains.Annotations.NotNull] string displayName)
    {
        Always.RequiresNotNull(displayName, nameof(displayName));

        // An empty display name maps to an empty string, not to the bare prefix.
        if (displayName.Length > 0)
        {
            // No check is made, so any text is appended, e.g. "uatcp-uasc-uabinary" rebuilds
            // UATcp.
            return "http://opcfoundation.org/UA-Profile/Transport/" + displayName;
        } // if

        return string.Empty;
    } // DisplayNameToUriString

    /// <summary>
    /// Converts the transport profile URI (in <see cref="string"/> format) to a display name.
    /// </summary>
    /// <param name="transportProfileUriString">The transport profile URI.</param>
    /// <remarks>
    /// The caller is responsible for validating the parameters.
    /// </remarks>
    [JetBrains.Annotations.NotNull]
    public static string UriToDisplayName([JetBrains.Annotations.NotNull] string transportProfileUriString)
    {
        Always.RequiresNotNull(transportProfileUriString, nameof(transportProfileUriString));

        // The prefix test ignores case, so a URI with a different-case prefix still gives its
        // suffix; anything else gives an empty string.
        if (!transportProfileUriString.StartsWith("http://opcfoundation.org/UA-Profile/Transport/", StringComparison.OrdinalIgnoreCase))
            return string.Empty;

        return
            transportProfileUriString.Mid("http://opcfoundation.org/UA-Profile/Transport/".Length);
    } // UriToDisplayName

    /// <summary>
    /// Converts the transport profile URI (in <see cref="Uri"/> format) to a display name.
    /// </summary>
    /// <param name="transportProfileUri">The transport profile URI.</param>
    /// <remarks>
    /// The caller is responsible for validating the parameters.
    /// </remarks>
    [JetBrains.Annotations.NotNull]
    public static string UriToDisplayName([JetBrains.Annotations.NotNull] Uri transportProfileUri)
    {
        return UriToDisplayName(Always.PassThroughNonNull(transportProfileUri, nameof(transportProfileUri)).OriginalString);
    } // UriToDisplayName
} // UATransportProfileUriStrings
