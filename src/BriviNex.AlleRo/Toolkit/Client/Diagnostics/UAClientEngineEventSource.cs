/*
 * Builds client-side OPC-UA log messages. Calling code detects a situation in discovery, endpoint
 * selection, session setup, publishing, subscriptions or monitored items, and passes the values
 * that describe it. Values that need special rendering, such as nonces, certificate details,
 * reports and start times, arrive already converted to strings. Each method composes English text
 * from those values using the current culture, then passes the text, a LogEntryType and an event
 * code up to the inherited RaiseLogEntry. The class declares no fields, so the methods share
 * nothing between calls and may be called in any order once the object has been constructed.
 */
using System;
using System.Globalization;
using JetBrains.Annotations;
using BriviNex.BaseLib.Diagnostics;
using BriviNex.BaseLib.Extensions.Internal;
using BriviNex.BaseLib.Instrumentation;
using BriviNex.EasyOpc.UA.Toolkit.ClientServer.Diagnostics;

namespace BriviNex.EasyOpc.UA.Toolkit.Client.Diagnostics;

/// <summary>
/// Each method formats one fixed message, attaches a severity and a numeric event code, and hands
/// it to RaiseLogEntry. No method here checks or suppresses anything. The "Further such ... will
/// not be logged" wording in many messages is never enforced in this class: every call raises an
/// entry, so any once-per-session limit has to be kept by the caller. Event codes are grouped by
/// area: 2000s for discovery, 4000s for endpoint selection and sessions, 6000s for subscriptions
/// and publishing, 8000s for monitored items. Each code appears only once in this class.
/// </summary>
internal class UAClientEngineEventSource : UAClientServerEngineEventSource
{
    #region Construction and Destruction

    /// <summary>
    /// The name check is made inside the argument to the base constructor, so it runs before the
    /// base class sees the name. The condition passed requires a name that is neither null nor
    /// empty.
    /// </summary>
    public UAClientEngineEventSource([NotNull] string sourceName)
        : base(Check.PassThrough(sourceName, !(string.IsNullOrEmpty(sourceName)), nameof(sourceName)))
    {
    }

    #endregion

    #region Internal methods

    /// <summary>
    /// Raised as Warning 2006 when a description in a discovery reply has no usable application
    /// name. The discovery endpoint URL is quoted at {0} and the description position follows "#"
    /// at {1}.
    /// </summary>
    internal void ApplicationDescriptionApplicationNameNullOrEmpty([NotNull] string discoveryEndpoint,
        int index)
    {
        // The index is printed exactly as passed, after "#", with no adjustment. Whether "#0" or
        // "#1" names the first description is decided by the caller. Unlike the "will be ignored"
        // messages, this text says the description stays valid.
        RaiseLogEntry(string.Format(CultureInfo.CurrentCulture, "The OPC-UA discovery server on endpoint URL \"{0}\" has returned a null or empty application name in application description #{1}. " +
          "This does not make the application description invalid, but the application is unavailable.",
          discoveryEndpoint, index), LogEntryType.Warning, 2006);
    }

    /// <summary>
    /// Warning 2009 covers a description whose application type is Client. The text says such a
    /// description is left out of server discovery unless an application type filter lets it in.
    /// </summary>
    internal void ApplicationDescriptionApplicationTypeClient([NotNull] string discoveryEndpoint,
        int index)
    {
        // Client and DiscoveryServer descriptions get separate codes, 2009 and 2010, with the same
        // wording apart from the type name.
        RaiseLogEntry(string.Format(CultureInfo.CurrentCulture, "The OPC-UA discovery server on endpoint URL \"{0}\" has returned an application type 'Client' in application description #{1}. " +
          "This application description is not eligible in server discovery unless specifically allowed by an application type filter.",
          discoveryEndpoint, index), LogEntryType.Warning, 2009);
    }

    /// <summary>
    /// Warning 2010 covers a description whose application type is DiscoveryServer. Its arguments
    /// are the same two as 2009: the discovery endpoint URL at {0} and the description index at
    /// {1}.
    /// </summary>
    internal void ApplicationDescriptionApplicationTypeDiscoveryServer([NotNull] string discoveryEndpoint,
        int index)
    {
        RaiseLogEntry(string.Format(CultureInfo.CurrentCulture, "The OPC-UA discovery server on endpoint URL \"{0}\" has returned an application type 'DiscoveryServer' in application description #{1}. " +
          "This application description is not eligible in server discovery unless specifically allowed by an application type filter.",
          discoveryEndpoint, index), LogEntryType.Warning, 2010);
    }

    /// <summary>
    /// Warning 2003 reports an application URI whose host name part is invalid. The host name
    /// arrives already separated from the URI, so this method prints exactly the text it is given
    /// and does not parse anything.
    /// </summary>
    internal void ApplicationDescriptionApplicationUriHostNameInvalid([NotNull] string discoveryEndpoint,
        int index, [NotNull] string hostName)
    {
        // The placeholders are not in argument order: {2} (the host name) comes before {1} (the
        // index) in the text. When editing the wording, keep each index matched to its argument
        // rather than to its position.
        RaiseLogEntry(string.Format(CultureInfo.CurrentCulture, "The OPC-UA discovery server on endpoint URL \"{0}\" has returned an invalid host name \"{2}\" in application URI of application description #{1}. " +
          "This application description will be ignored.", discoveryEndpoint, index, hostName),
          LogEntryType.Warning, 2003);
    }

    /// <summary>
    /// Warning 2002 reports a whole application URI that is invalid. The full URI is quoted,
    /// whereas 2003 and 2004 quote only a part of it.
    /// </summary>
    internal void ApplicationDescriptionApplicationUriInvalid([NotNull] string discoveryEndpoint,
        int index, [NotNull] string applicationUri)
    {
        // As in 2003, placeholder {2} appears in the text before {1}. The argument order must stay
        // endpoint, index, URI, because string.Format binds by index and not by position.
        RaiseLogEntry(string.Format(CultureInfo.CurrentCulture, "The OPC-UA discovery server on endpoint URL \"{0}\" has returned an invalid application URI \"{2}\" in application description #{1}. " +
          "This application description will be ignored.", discoveryEndpoint, index, applicationUri),
          LogEntryType.Warning, 2002);
    }

    /// <summary>
    /// Warning 2004 is the IP-address variant of 2003. The address text is whatever the caller
    /// extracted from the application URI, and it is printed in double quotes at {2}.
    /// </summary>
    internal void ApplicationDescriptionApplicationUriIPAddressInvalid([NotNull] string discoveryEndpoint,
        int index, [NotNull] string ipAddress)
    {
        RaiseLogEntry(string.Format(CultureInfo.CurrentCulture, "The OPC-UA discovery server on endpoint URL \"{0}\" has returned an invalid IP address \"{2}\" in application URI of application description #{1}. " +
          "This application description will be ignored.", discoveryEndpoint, index, ipAddress),
          LogEntryType.Warning, 2004);
    }

    /// <summary>
    /// Warning 2001 carries the lowest code in the 2000 discovery group. It covers an application
    /// URI that is null or empty, so unlike 2002 to 2004 there is no value to quote, and it takes
    /// only two arguments.
    /// </summary>
    internal void ApplicationDescriptionApplicationUriNullOrEmpty([NotNull] string discoveryEndpoint,
        int index)
    {
        RaiseLogEntry(string.Format(CultureInfo.CurrentCulture, "The OPC-UA discovery server on endpoint URL \"{0}\" has returned a null or empty application URI in application description #{1}. " +
          "This application description will be ignored.", discoveryEndpoint, index),
          LogEntryType.Warning, 2001);
    }

    /// <summary>
    /// Warning 2008 reports a description whose discovery URL list exists but has no entries. Like
    /// 2006, its text keeps the description but calls the application unavailable.
    /// </summary>
    internal void ApplicationDescriptionDiscoveryUrlsEmpty([NotNull] string discoveryEndpoint,
        int index)
    {
        // An empty list (2008) keeps the description, while a null list (2007) drops it. The two
        // cases have different codes and different outcomes in their text.
        RaiseLogEntry(string.Format(CultureInfo.CurrentCulture, "The OPC-UA discovery server on endpoint URL \"{0}\" has returned an empty list of discovery URLs in application description #{1}. " +
          "This does not make the application description invalid, but the application is unavailable.",
          discoveryEndpoint, index), LogEntryType.Warning, 2008);
    }

    /// <summary>
    /// Warning 2007 reports a discovery URL list that is absent rather than empty. It takes the
    /// same two arguments as 2008, the endpoint URL and the description index.
    /// </summary>
    internal void ApplicationDescriptionDiscoveryUrlsNull([NotNull] string discoveryEndpoint,
        int index)
    {
        // This is the null counterpart of 2008. Its text says the description will be ignored
        // rather than only unavailable.
        RaiseLogEntry(string.Format(CultureInfo.CurrentCulture, "The OPC-UA discovery server on endpoint URL \"{0}\" has returned a null list of discovery URLs in application description #{1}. " +
          "This application description will be ignored.", discoveryEndpoint, index),
          LogEntryType.Warning, 2007);
    }

    /// <summary>
    /// Warning 2005 reports a missing product URI. Its text says the description is ignored, which
    /// groups it with the application URI checks 2001 to 2004 rather than with the "unavailable"
    /// cases 2006 and 2008.
    /// </summary>
    internal void ApplicationDescriptionProductUriNullOrEmpty([NotNull] string discoveryEndpoint,
        int index)
    {
        RaiseLogEntry(string.Format(CultureInfo.CurrentCulture, "The OPC-UA discovery server on endpoint URL \"{0}\" has returned a null or empty product URI in application description #{1}. " +
          "This application description will be ignored.", discoveryEndpoint, index),
          LogEntryType.Warning, 2005);
    }

    /// <summary>
    /// Warning 4131 quotes the server's authentication token Id in single quotes. Whether the token
    /// duplicates another open session is decided by the caller; this method only receives the
    /// token as text.
    /// </summary>
    internal void AuthenticationTokenDuplicate([NotNull] string endpoint, [NotNull] string authenticationToken)
    {
        // The token is shown in single quotes, while endpoint URLs use double quotes. Session IDs
        // in 4121 use the same single-quote style as this message.
        RaiseLogEntry(string.Format(CultureInfo.CurrentCulture, "The OPC-UA server on endpoint URL \"{0}\" returned an authentication token Id '{1}', which is a duplicate of another already-open session.",
          endpoint, authenticationToken), LogEntryType.Warning,
          4131);
    }

    /// <summary>
    /// Warning 4132 is the null counterpart of 4131. It takes only the endpoint, because there is
    /// no token to display.
    /// </summary>
    internal void AuthenticationTokenNull([NotNull] string endpoint)
    {
        RaiseLogEntry(string.Format(CultureInfo.CurrentCulture, "The OPC-UA server on endpoint URL \"{0}\" returned a null authentication token.", endpoint),
          LogEntryType.Warning, 4132);
    }

    /// <summary>
    /// Warning 4052 reports a publish response that lists no available sequence numbers while
    /// notification messages are waiting to be acknowledged. The pending sequence number is
    /// appended at the end of the text.
    /// </summary>
    internal void AvailableSequenceNumbersEmpty([NotNull] string endpoint, uint notificationSequenceNumber)
    {
        // The sequence number is a uint and prints in decimal.
        RaiseLogEntry(string.Format(CultureInfo.CurrentCulture, "The OPC-UA client session on endpoint URL \"{0}\" has received a publish response with no available sequence numbers, although there are notification messages to acknowledge. " +
          "Further such errors on this session will not be logged. Notification sequence number: {1}.", endpoint, notificationSequenceNumber),
          LogEntryType.Warning, 4052);
    }

    /// <summary>
    /// Information 4034 reports a failed attempt to close a session. The connect sequence number at
    /// {0} identifies which session attempt failed, and the endpoint URL is quoted at {1}.
    /// </summary>
    internal void SessionCloseFailure(int connectSequenceNumber, [NotNull] string endpoint, [NotNull] string error)
    {
        // The "\r\n" puts the error text on its own line below the summary. The severity is
        // Information, not Warning, in line with "generally ignored".
        RaiseLogEntry(string.Format(CultureInfo.CurrentCulture, "Failed to close the OPC-UA client session (with connect sequence number {0}) to endpoint URL \"{1}\". This error is generally ignored.\r\n{2}",
          connectSequenceNumber, endpoint, error), LogEntryType.Information, 4034);
    }

    /// <summary>
    /// Warning 4022 reports a failed connect attempt. As with 4034, the error text is placed on its
    /// own line after the summary, so a multi-line error keeps its layout.
    /// </summary>
    internal void ClientSessionConnectFailure(int connectSequenceNumber, [NotNull] string endpoint, [NotNull] string error)
    {
        RaiseLogEntry(string.Format(CultureInfo.CurrentCulture, "The OPC-UA client session with connect sequence number {0} failed to connect to endpoint URL \"{1}\".\r\n{2}",
          connectSequenceNumber, endpoint, error), LogEntryType.Warning, 4022);
    }

    /// <summary>
    /// Information 4021 marks the start of a connect attempt. The connect sequence number printed
    /// here can be matched with the 4022 failure or 4023 success entries that carry the same
    /// number.
    /// </summary>
    internal void ClientSessionConnecting(int connectSequenceNumber, [NotNull] string endpoint)
    {
        RaiseLogEntry(string.Format(CultureInfo.CurrentCulture, "The OPC-UA client session with connect sequence number {0} is connecting to endpoint URL \"{1}\".",
          connectSequenceNumber, endpoint), LogEntryType.Information,  4021);
    }

    /// <summary>
    /// Information 4023 reports a successful connection. The session Id assigned by the server is
    /// passed as a string and printed in double quotes after the connect sequence number and the
    /// endpoint URL.
    /// </summary>
    internal void ClientSessionConnectSuccess(int connectSequenceNumber, [NotNull] string endpoint,
        [NotNull] string sessionId)
    {
        RaiseLogEntry(string.Format(CultureInfo.CurrentCulture, "The OPC-UA client session with connect sequence number {0} has successfully connected to endpoint URL \"{1}\". The server-assigned session Id is \"{2}\".",
          connectSequenceNumber, endpoint, sessionId), LogEntryType.Information, 4023);
    }

    /// <summary>
    /// Information 4025 reports a finished disconnect, while 4024 reports the start of one. Both
    /// take the connect sequence number first, so they can be paired in the log.
    /// </summary>
    internal void ClientSessionDisconnected(int connectSequenceNumber, [NotNull] string endpoint)
    {
        RaiseLogEntry(string.Format(CultureInfo.CurrentCulture, "The OPC-UA client session with connect sequence number {0} has disconnected from endpoint URL \"{1}\".",
          connectSequenceNumber, endpoint), LogEntryType.Information, 4025);
    }

    /// <summary>
    /// Information 4024 is the only disconnect message that carries an extra flag. The
    /// affectSdkEngine value is printed at {2}, after the endpoint URL.
    /// </summary>
    internal void ClientSessionDisconnecting(int connectSequenceNumber, [NotNull] string endpoint, bool affectSdkEngine)
    {
        // The bool is turned into text by ToYesOrNoString, not by the default True/False
        // formatting.
        RaiseLogEntry(string.Format(CultureInfo.CurrentCulture, "The OPC-UA client session with connect sequence number {0} is disconnecting from endpoint URL \"{1}\". Affect SDK engine: {2}.",
          connectSequenceNumber, endpoint, affectSdkEngine.ToYesOrNoString()), LogEntryType.Information, 4024);
    }

    /// <summary>
    /// Warning 4201 is raised when the number of validation results for client software
    /// certificates does not fit the number of certificates supplied. For example, counts of 1 and
    /// 2 print as "returned 1 validation result(s)" and "provided 2 certificate(s)".
    /// </summary>
    internal void ClientSoftwareCertificateIncorrectResultCount([NotNull] string endpoint, int resultCount,
        int certificateCount)
    {
        // Both counts are printed as passed. This message reports a mismatch; it does not compare
        // the counts itself.
        RaiseLogEntry(string.Format(CultureInfo.CurrentCulture, "The OPC-UA server on endpoint URL \"{0}\" has returned {1} validation result(s) for OPC-UA client software certificates, but the client has provided {2} certificate(s).",
          endpoint, resultCount, certificateCount), LogEntryType.Warning, 4201);
    }

    /// <summary>
    /// Warning 4202 reports one rejected client software certificate. The certificate is identified
    /// by its index in the list the client supplied, and the server's error text comes after it.
    /// </summary>
    internal void ClientSoftwareCertificateRejectedByServer([NotNull] string endpoint, [NotNull] string error,
        int index)
    {
        // The placeholders are reordered: the index {2} appears first, and the error {1} follows
        // on a new line.
        RaiseLogEntry(string.Format(CultureInfo.CurrentCulture, "The OPC-UA client software certificate #{2} has been rejected by the OPC-UA server on endpoint URL \"{0}\"." + "\r\n" +
            "{1}", endpoint, error, index),
          LogEntryType.Warning, 4202);
    }

    /// <summary>
    /// Warning 4109 drops an endpoint description whose application type is Client from endpoint
    /// selection. It is the endpoint-level counterpart of the application description check 2009,
    /// but the type name here is written without quotes.
    /// </summary>
    internal void EndpointDescriptionApplicationTypeClient([NotNull] string discoveryEndpoint, int index)
    {
        RaiseLogEntry(string.Format(CultureInfo.CurrentCulture, "The OPC-UA discovery server on endpoint URL \"{0}\" has returned an application of type Client in endpoint description #{1}. This endpoint description will not be considered for selection.",
          discoveryEndpoint, index), LogEntryType.Warning, 4109);
    }

    /// <summary>
    /// Warning 4106 reports an endpoint description with a null or empty application (server) URI.
    /// Its text says the description is excluded from endpoint selection.
    /// </summary>
    internal void EndpointDescriptionApplicationUriNullOrEmpty([NotNull] string discoveryEndpoint, int index)
    {
        RaiseLogEntry(string.Format(CultureInfo.CurrentCulture, "The OPC-UA discovery server on endpoint URL \"{0}\" has returned a null or empty application (server) URI in endpoint description #{1}. This endpoint description will not be considered for selection.",
          discoveryEndpoint, index), LogEntryType.Warning, 4106);
    }

    /// <summary>
    /// Warning 4108 uses the same endpoint URL and index pair as the other 4100-series checks. The
    /// extra line about the configurable setting is separated from the main text by "\r\n".
    /// </summary>
    internal void EndpointDescriptionDiscoveryUrlsEmpty([NotNull] string discoveryEndpoint, int index)
    {
        // Empty (4108) and null (4107) discovery URL lists have distinct codes. Both texts mention
        // the configurable setting that switches this check off.
        RaiseLogEntry(string.Format(CultureInfo.CurrentCulture, "The OPC-UA discovery server on endpoint URL \"{0}\" has returned an empty list of discovery URLs in endpoint description #{1}. This endpoint description will not be considered for selection.\r\n" +
          "It is possible to turn this check off by a configurable setting.",
          discoveryEndpoint, index), LogEntryType.Warning, 4108);
    }

    /// <summary>
    /// Warning 4107 reports a discovery URL list that is null rather than empty. Apart from that
    /// word and the code, its wording matches 4108.
    /// </summary>
    internal void EndpointDescriptionDiscoveryUrlsNull([NotNull] string discoveryEndpoint, int index)
    {
        RaiseLogEntry(string.Format(CultureInfo.CurrentCulture, "The OPC-UA discovery server on endpoint URL \"{0}\" has returned a null list of discovery URLs in endpoint description #{1}. This endpoint description will not be considered for selection.\r\n" +
          "It is possible to turn this check off by a configurable setting.",
          discoveryEndpoint, index), LogEntryType.Warning, 4107);
    }

    /// <summary>
    /// Warning 4102 reports an endpoint URL that is present but empty, while 4101 covers a null
    /// URL. Neither message mentions the configurable setting that 4103 and 4104 offer.
    /// </summary>
    internal void EndpointDescriptionEndpointUrlEmpty([NotNull] string discoveryEndpoint, int index)
    {
        RaiseLogEntry(string.Format(CultureInfo.CurrentCulture, "The OPC-UA discovery server on endpoint URL \"{0}\" has returned an empty endpoint URL in endpoint description #{1}. This endpoint description will not be considered for selection.",
          discoveryEndpoint, index), LogEntryType.Warning, 4102);
    }

    /// <summary>
    /// Warning 4104 reports a host name that does not match any domain name in the server
    /// certificate. The local DNS host name is passed as localName and printed at {5}, so the entry
    /// shows which name the local computer used for resolution.
    /// </summary>
    internal void EndpointDescriptionEndpointUrlHostNotInCertificate([NotNull] string discoveryEndpoint,
        int index, [NotNull] string endpointUrl, [NotNull] string hostName, [NotNull] string domains, [NotNull] string localName)
    {
        // Six values go into this message. {4} is placed inside square brackets, so the caller
        // passes the domain list already joined into a single string.
        RaiseLogEntry(string.Format(CultureInfo.CurrentCulture, "The OPC-UA discovery server on endpoint URL \"{0}\" has returned an endpoint URL \"{2}\" (in endpoint description #{1}) with host name \"{3}\" that does not match any of the domain names in the server certificate. " +
          "The domain names in the server certificate are: [{4}]. The DNS host name of the local computer, used for name resolution, is \"{5}\". This endpoint description will not be considered for selection.\r\n" +
          "It is possible to turn this check off by a configurable setting.",
          discoveryEndpoint, index, endpointUrl, hostName, domains, localName), LogEntryType.Warning, 4104);
    }

    /// <summary>
    /// Warning 4103 reports an endpoint URL that could not be parsed. The raw URL is quoted at {2},
    /// in the same slot that 4104 uses for it.
    /// </summary>
    internal void EndpointDescriptionEndpointUrlInvalid([NotNull] string discoveryEndpoint, int index,
        [NotNull] string endpointUrl)
    {
        // The text explains that the URL must parse before its host can be compared with the
        // certificate domains, which ties this check to 4104.
        RaiseLogEntry(string.Format(CultureInfo.CurrentCulture, "The OPC-UA discovery server on endpoint URL \"{0}\" has returned an invalid endpoint URL \"{2}\" in endpoint description #{1}. " +
          "The endpoint URL has to be valid in order to compare its host name with the server certificate domain names. This endpoint description will not be considered for selection.\r\n" +
          "It is possible to turn this check off by a configurable setting.",
            discoveryEndpoint, index, endpointUrl), LogEntryType.Warning, 4103);
    }

    /// <summary>
    /// Warning 4101 is the lowest code among the endpoint description checks. It takes only the
    /// discovery endpoint and the index, because there is no URL to show.
    /// </summary>
    internal void EndpointDescriptionEndpointUrlNull([NotNull] string discoveryEndpoint, int index)
    {
        RaiseLogEntry(string.Format(CultureInfo.CurrentCulture, "The OPC-UA discovery server on endpoint URL \"{0}\" has returned a null endpoint URL in endpoint description #{1}. This endpoint description will not be considered for selection.",
          discoveryEndpoint, index), LogEntryType.Warning, 4101);
    }

    /// <summary>
    /// Warning 4113 uses two indexes: {1} locates the endpoint description and {2} locates the user
    /// identity token inside it. For example, endpointIndex 3 and tokenIndex 0 print as "endpoint
    /// description #3 and user identity token #0".
    /// </summary>
    internal void EndpointDescriptionIssuedTokenTypeEmpty([NotNull] string discoveryEndpoint,
        int endpointIndex, int tokenIndex)
    {
        RaiseLogEntry(string.Format(CultureInfo.CurrentCulture, "The OPC-UA discovery server on endpoint URL \"{0}\" has returned an empty issued token type for 'IssuedToken' in endpoint description #{1} and user identity token #{2}. " +
          "This endpoint description will not be considered for selection.",
          discoveryEndpoint, endpointIndex, tokenIndex), LogEntryType.Warning, 4113);
    }

    /// <summary>
    /// Warning 4110 reports an endpoint description whose security mode is 'Invalid'. The mode name
    /// is written into the text, so no argument carries it.
    /// </summary>
    internal void EndpointDescriptionSecurityModeInvalid([NotNull] string discoveryEndpoint, int index)
    {
        RaiseLogEntry(string.Format(CultureInfo.CurrentCulture, "The OPC-UA discovery server on endpoint URL \"{0}\" has returned a security mode 'Invalid' in endpoint description #{1}. " +
          "This endpoint description will not be considered for selection.",
          discoveryEndpoint, index), LogEntryType.Warning, 4110);
    }

    /// <summary>
    /// Warning 4111 covers an empty security policy URI, and 4112 covers one that is present but
    /// invalid. Only 4112 has a value to quote.
    /// </summary>
    internal void EndpointDescriptionSecurityPolicyUriEmpty([NotNull] string discoveryEndpoint, int index)
    {
        RaiseLogEntry(string.Format(CultureInfo.CurrentCulture, "The OPC-UA discovery server on endpoint URL \"{0}\" has returned an empty security policy URI in endpoint description #{1}. " +
          "This endpoint description will not be considered for selection.",
          discoveryEndpoint, index), LogEntryType.Warning, 4111);
    }

    /// <summary>
    /// Warning 4112 quotes the rejected security policy URI at {2}, after the endpoint description
    /// index {1} has appeared in the text.
    /// </summary>
    internal void EndpointDescriptionSecurityPolicyUriInvalid([NotNull] string discoveryEndpoint, int index,
        [NotNull] string policyUri)
    {
        RaiseLogEntry(string.Format(CultureInfo.CurrentCulture, "The OPC-UA discovery server on endpoint URL \"{0}\" has returned an invalid security policy URI \"{2}\" in endpoint description #{1}. " +
            "This endpoint description will not be considered for selection.",
            discoveryEndpoint, index, policyUri), LogEntryType.Warning, 4112);
    }

    /// <summary>
    /// Warning 4116 reports a server certificate in an endpoint description that is not valid. Only
    /// the byte count is passed in, so the entry gives the size of the certificate data without its
    /// contents.
    /// </summary>
    internal void EndpointDescriptionServerCertificateInvalid([NotNull] string discoveryEndpoint, int index,
        int length)
    {
        // The length is reported in bytes, and 0 prints as "0 bytes". The certificate contents are
        // not included.
        RaiseLogEntry(string.Format(CultureInfo.CurrentCulture, "The OPC-UA discovery server on endpoint URL \"{0}\" has returned an invalid server certificate in endpoint description #{1}. " +
          "The certificate data length is {2} bytes. This endpoint description will not be considered for selection.",
          discoveryEndpoint, index, length), LogEntryType.Warning, 4116);
    }

    /// <summary>
    /// Warning 4105 reports a null or empty server (application) description inside an endpoint
    /// description. It has the same two arguments as the neighbouring checks.
    /// </summary>
    internal void EndpointDescriptionServerNullOrEmpty([NotNull] string discoveryEndpoint, int index)
    {
        RaiseLogEntry(string.Format(CultureInfo.CurrentCulture, "The OPC-UA discovery server on endpoint URL \"{0}\" has returned a null or empty server (application) description in endpoint description #{1}. This endpoint description will not be considered for selection.",
          discoveryEndpoint, index), LogEntryType.Warning, 4105);
    }

    /// <summary>
    /// Warning 4114 reports an empty transport profile URI, and 4115 reports an invalid one. This
    /// matches the split used for security policy URIs in 4111 and 4112.
    /// </summary>
    internal void EndpointDescriptionTransportProfileUriEmpty([NotNull] string discoveryEndpoint, int index)
    {
        RaiseLogEntry(string.Format(CultureInfo.CurrentCulture, "The OPC-UA discovery server on endpoint URL \"{0}\" has returned an empty transport profile URI in endpoint description #{1}. " +
          "This endpoint description will not be considered for selection.",
          discoveryEndpoint, index), LogEntryType.Warning, 4114);
    }

    /// <summary>
    /// Warning 4115 quotes the value received as policyUri at {2}. The text labels that value a
    /// transport profile URI.
    /// </summary>
    internal void EndpointDescriptionTransportProfileUriInvalid([NotNull] string discoveryEndpoint, int index,
        [NotNull] string policyUri)
    {
        RaiseLogEntry(string.Format(CultureInfo.CurrentCulture, "The OPC-UA discovery server on endpoint URL \"{0}\" has returned an invalid transport profile URI \"{2}\" in endpoint description #{1}. " +
            "This endpoint description will not be considered for selection.",
            discoveryEndpoint, index, policyUri), LogEntryType.Warning, 4115);
    }

    /// <summary>
    /// Information 4001 writes a header line for endpoint selection on the discovery URL, then
    /// places the caller's preformatted report after "\r\n" without changing it.
    /// </summary>
    internal void EndpointSelectionCandidateReport([NotNull] string discoveryEndpoint, int count,
        [NotNull] string report)
    {
        // The count in parentheses is passed separately from the report text, so it is not worked
        // out from the report here.
        RaiseLogEntry(string.Format(CultureInfo.CurrentCulture, "OPC-UA endpoint selection on discovery URL \"{0}\" candidate report ({1} entries) follows.\r\n{2}",
          discoveryEndpoint, count, report), LogEntryType.Information, 4001);
    }

    /// <summary>
    /// Information 4071 reports that the keep-alive queue of one session has passed its limit. The
    /// session is identified by its connect sequence number at {0} and its endpoint URL at {1}.
    /// </summary>
    internal void KeepAliveQueueOverflow(int connectSequenceNumber, [NotNull] string endpoint, int limit)
    {
        // The limit is printed as the entry count passed in; no limit is enforced here.
        RaiseLogEntry(string.Format(CultureInfo.CurrentCulture, "The keep-alive queue for the OPC-UA client session with connect sequence number {0} to endpoint URL \"{1}\" has overflown its limit of {2} entries. Further such warning on this session will not be logged.",
          connectSequenceNumber, endpoint, limit), LogEntryType.Information, 4071);
    }

    /// <summary>
    /// Information 4192 prints the maximum request message size decided by the server. The value is
    /// a uint printed in decimal, with no unit in the text.
    /// </summary>
    internal void MaxRequestMessageSizeDeterminedByServer([NotNull] string endpoint, uint maxRequestMessageSize)
    {
        RaiseLogEntry(string.Format(CultureInfo.CurrentCulture, "The OPC-UA server on endpoint URL \"{0}\" has determined the maximum request message size to be {1}.",
          endpoint, maxRequestMessageSize), LogEntryType.Information, 4192);
    }

    /// <summary>
    /// Information 4191 places the request size at {1} and the response size at {2}. The endpoint
    /// URL at {0} is quoted later in the sentence, after both sizes.
    /// </summary>
    internal void MaxRequestMessageSizeUnusuallyLargeRelative([NotNull] string endpoint,
        uint maxRequestMessageSize, uint maxResponseMessageSize)
    {
        // Both sizes are uint and print in decimal. The word "unusually" is a judgement made by
        // the caller.
        RaiseLogEntry(string.Format(CultureInfo.CurrentCulture, "The maximum request message size {1} returned by the OPC-UA server on endpoint URL \"{0}\" appears unusually long relatively to maximum response message size of {2}.",
          endpoint, maxRequestMessageSize, maxResponseMessageSize), LogEntryType.Information, 4191);
    }

    /// <summary>
    /// Information 8003 reports a monitored item that could not be deleted. Besides the hex code,
    /// the readable status text is appended at {4}, so the entry shows both forms of the same
    /// result.
    /// </summary>
    internal void MonitoredItemDeleteError([NotNull] string endpoint, uint resultCode, uint monitoredItemId,
        [NotNull] string node, [NotNull] string resultText)
    {
        // {1:X8} prints the uint result code as eight upper-case hex digits, padded with zeros.
        // For example, 2147483648 prints as "80000000", giving "0x80000000". Leading zeros are
        // kept, so 255 prints as "000000FF".
        RaiseLogEntry(string.Format(CultureInfo.CurrentCulture, "Could not delete monitored item with ID {2} for node \"{3}\" due to error with code 0x{1:X8} on OPC-UA client session to endpoint URL \"{0}\". This error is generally ignored. Further such warnings on this session will not be logged. Status code: {4}.",
          endpoint, resultCode, monitoredItemId, node, resultText), LogEntryType.Information, 8003);
    }

    /// <summary>
    /// Warning 8101 prints in decimal the monitored item ID that the server returned. What makes an
    /// ID invalid is decided by the caller; this method only reports it.
    /// </summary>
    internal void MonitoredItemIdInvalid([NotNull] string endpoint, uint monitoredItemId)
    {
        RaiseLogEntry(string.Format(CultureInfo.CurrentCulture, "When creating a monitored item, the OPC-UA server on endpoint URL \"{0}\" has returned an invalid monitored item ID, {1}. " +
          "The monitored item will not be used. Further such errors on this session will not be logged.",
          endpoint, monitoredItemId), LogEntryType.Warning, 8101);
    }

    /// <summary>
    /// Warning 6062 reports a server timestamp that is too far ahead of the current time. The
    /// client handle at {1} identifies the monitored item, and both DateTime values are printed
    /// after it.
    /// </summary>
    internal void MonitoredItemNotificationServerTimestampAhead([NotNull] string endpoint, uint clientHandle,
        DateTime timestamp, DateTime current)
    {
        // The DateTime values are formatted with CurrentCulture, so their text depends on the
        // locale. The text says the status code has been set to BadInvalidTimestamp, but that
        // setting happens outside this method.
        RaiseLogEntry(string.Format(CultureInfo.CurrentCulture, "The OPC-UA client monitored item with handle {1} in a client session on endpoint URL \"{0}\" has received a notification with server timestamp too much ahead. " +
            "The timestamp is {2} and the current UTC date and time is {3}. The status code in the data value has been set to 'BadInvalidTimestamp'. " +
            "This behavior is a requirement of UA client certification. Further such errors on this session will not be logged.",
            endpoint, clientHandle, timestamp, current), LogEntryType.Warning, 6062);
    }

    /// <summary>
    /// This method takes the same arguments as 6062, in the same order: endpoint URL, client
    /// handle, the source timestamp, and the current UTC time.
    /// </summary>
    internal void MonitoredItemNotificationSourceTimestampAhead([NotNull] string endpoint, uint clientHandle,
        DateTime timestamp, DateTime current)
    {
        // This is the source-timestamp twin of 6062 and differs only in the word "source" and the
        // code 6063.
        RaiseLogEntry(string.Format(CultureInfo.CurrentCulture, "The OPC-UA client monitored item with handle {1} in a client session on endpoint URL \"{0}\" has received a notification with source timestamp too much ahead. " +
          "The timestamp is {2} and the current UTC date and time is {3}. The status code in the data value has been set to 'BadInvalidTimestamp'. " +
          "This behavior is a requirement of UA client certification. Further such errors on this session will not be logged.",
          endpoint, clientHandle, timestamp, current), LogEntryType.Warning, 6063);
    }

    /// <summary>
    /// Warning 4058 reports an empty notification message from either Publish or Republish. The
    /// subscription Id is appended at the end, in the same position 4052 uses for its sequence
    /// number.
    /// </summary>
    internal void NotificationMessageEmpty([NotNull] string endpoint, uint subscriptionId)
    {
        RaiseLogEntry(string.Format(CultureInfo.CurrentCulture, "The OPC-UA client session on endpoint URL \"{0}\" has received an empty notification message (from Publish or Republish). " +
          "Further such errors on this session will not be logged. Subscription Id: {1}.",
          endpoint, subscriptionId), LogEntryType.Warning, 4058);
    }

    /// <summary>
    /// Warning 6023 reports that publishing on a subscription has halted. It takes seven values and
    /// identifies the subscription by its ID at {2}, together with the connect sequence number and
    /// the endpoint.
    /// </summary>
    internal void PublishingHalted(int connectSequenceNumber, [NotNull] string endpoint, uint subscriptionId,
        double approximateCurrentDuration, uint keepAliveCount, double publishingInterval, int probationaryPeriod)
    {
        // {3:0} rounds the duration to a whole number of milliseconds, so 1234.6 prints as "1235".
        // The publishing interval {5} has no format specifier, so it keeps its fraction, for
        // example "250.5".
        RaiseLogEntry(string.Format(CultureInfo.CurrentCulture, "The OPC-UA subscription ID {2} publishing has halted on the client session with connect sequence number {0} to endpoint URL \"{1}\" for " +
          "approximate current duration of {3:0} milliseconds. The current keep-alive count is {4}, the current publishing interval is {5} milliseconds, and the probationary period was {6} milliseconds. Further such errors on this session will not be logged.",
          connectSequenceNumber, endpoint, subscriptionId, approximateCurrentDuration,
          keepAliveCount, publishingInterval, probationaryPeriod), LogEntryType.Warning, 6023);
    }

    /// <summary>
    /// Information 6022 reports that publishing has recovered. The stopped duration is a long
    /// printed as a whole number of milliseconds, so no rounding step is needed, unlike the {3:0}
    /// used by 6021 and 6023.
    /// </summary>
    internal void PublishingRecovered(int connectSequenceNumber, [NotNull] string endpoint, uint subscriptionId,
        long stoppedDuration)
    {
        RaiseLogEntry(string.Format(CultureInfo.CurrentCulture, "The OPC-UA subscription ID {2} publishing has recovered on the client session with connect sequence number {0} to endpoint URL \"{1}\". " +
          "It has been stopped for {3} milliseconds. Further such warnings on this session will not be logged.",
          connectSequenceNumber, endpoint, subscriptionId, stoppedDuration), LogEntryType.Information, 6022);
    }

    /// <summary>
    /// Warning 6021 reports that publishing on a subscription has stopped. It takes the same seven
    /// arguments in the same order as 6023, and adds a note line after "\r\n" about pauses caused
    /// by a debugger.
    /// </summary>
    internal void PublishingStopped(int connectSequenceNumber, [NotNull] string endpoint, uint subscriptionId,
        double approximateCurrentDuration, uint keepAliveCount, double publishingInterval, int probationaryPeriod)
    {
        // Like the halted message, the duration is rounded by {3:0}. The probationary period here
        // is in the future tense ("will be"), whereas the halted message uses the past tense
        // ("was").
        RaiseLogEntry(string.Format(CultureInfo.CurrentCulture, "The OPC-UA subscription ID {2} publishing has stopped on the client session with connect sequence number {0} to endpoint URL \"{1}\" for " +
          "approximate current duration of {3:0} milliseconds. The current keep-alive count is {4}, the current publishing interval is {5} milliseconds, and the probationary period will be {6} milliseconds. Further such errors on this session will not be logged." + "\r\n" +
          "Note: Under some conditions, this error can be caused when the program is externally paused, such as when using a debugger and stopping at breakpoints.",
          connectSequenceNumber, endpoint, subscriptionId, approximateCurrentDuration,
          keepAliveCount, publishingInterval, probationaryPeriod), LogEntryType.Warning, 6021);
    }

    /// <summary>
    /// Information 6071 reports an overflow of the publish status changed queue. It parallels 4071
    /// and reports the limit it is given without enforcing it.
    /// </summary>
    internal void PublishStatusChangedQueueOverflow(int connectSequenceNumber, [NotNull] string endpoint, int limit)
    {
        RaiseLogEntry(string.Format(CultureInfo.CurrentCulture, "The publish status changed queue on the client session with connect sequence number {0} to endpoint URL \"{1}\" has overflown its limit of {2} entries. Further such warning on this session will not be logged.",
          connectSequenceNumber, endpoint, limit), LogEntryType.Information, 6071);
    }

    /// <summary>
    /// Information 6042 reports a notification message whose publish time is too old. The sequence
    /// number {2} is moved to the end of the text, after the two times {3} and {4}.
    /// </summary>
    internal void PublishTimeStale([NotNull] string endpoint, uint subscriptionId, uint sequenceNumber, DateTime publishTime, DateTime utcNow)
    {
        // The publish time and the current time are both formatted with the current culture, so
        // their layout differs between locales.
        RaiseLogEntry(string.Format(CultureInfo.CurrentCulture, "The OPC-UA subscription ID {1} in a client session on endpoint URL \"{0}\" has received a notification message with publish time {3} that is too much stale. " +
          "The current UTC date and time is {4}. The notification message may or may not be used, depending on a controlling parameter. " +
          "Further such warnings on this session will not be logged. Sequence number: {2}.",
          endpoint, subscriptionId, sequenceNumber, publishTime, utcNow), LogEntryType.Information, 6042);
    }

    /// <summary>
    /// Information 4141 reports the session timeout the client is about to request, before the
    /// server revises it. The value is a uint in milliseconds; with the default format, 3600000
    /// prints as "3600000" with no group separators.
    /// </summary>
    internal void RequestedSessionTimeoutUnusuallyLong([NotNull] string endpoint, uint millisecondsRequestedSessionTimeout)
    {
        RaiseLogEntry(string.Format(CultureInfo.CurrentCulture, "Requesting an unusually long session timeout of {1} milliseconds from the OPC-UA server on endpoint URL \"{0}\".",
          endpoint, millisecondsRequestedSessionTimeout), LogEntryType.Information, 4141);
    }

    /// <summary>
    /// Information 4142 is the short counterpart of 4141. It has the same two arguments and the
    /// same placeholder order, with {1} appearing before {0}.
    /// </summary>
    internal void RequestedSessionTimeoutUnusuallyShort([NotNull] string endpoint, uint millisecondsRequestedSessionTimeout)
    {
        RaiseLogEntry(string.Format(CultureInfo.CurrentCulture, "Requesting an unusually short session timeout of {1} milliseconds from the OPC-UA server on endpoint URL \"{0}\".",
          endpoint, millisecondsRequestedSessionTimeout), LogEntryType.Information, 4142);
    }

    /// <summary>
    /// Information 6133 reports a revised lifetime count above the tolerance range. The requested
    /// count is printed first, at {3}, and the revised count after it, at {2}.
    /// </summary>
    internal void RevisedLifetimeCountAboveToleranceRange([NotNull] string endpoint, uint subscriptionId,
        uint revisedLifetimeCount, uint requestedLifetimeCount)
    {
        // Above range (6133) and below range (6134) are Information; below the minimum (6132) is
        // Warning.
        RaiseLogEntry(string.Format(CultureInfo.CurrentCulture, "The requested lifetime count of {3} has been revised by the OPC-UA server subscription ID {1} on endpoint URL \"{0}\" to {2}, which is above the tolerance range. "
          + "The subscription will still be used. Further such warnings on this session will not be logged.",
          endpoint, subscriptionId, revisedLifetimeCount, requestedLifetimeCount),
          LogEntryType.Information, 6133);
    }

    /// <summary>
    /// Warning 6132 reports a revised lifetime count that is too low. For example, if the caller
    /// passes revisedMaxKeepAliveCount 10, the text names a minimum of three times 10, which is 30,
    /// but prints only the 10.
    /// </summary>
    internal void RevisedLifetimeCountBelowMinimum([NotNull] string endpoint, uint subscriptionId,
        uint revisedLifetimeCount, uint requestedLifetimeCount, uint revisedMaxKeepAliveCount)
    {
        // The "three times the maximum keep-alive count" rule is stated only in the text. This
        // method receives the value it is compared with as {4} and does not compute anything.
        RaiseLogEntry(string.Format(CultureInfo.CurrentCulture, "The requested lifetime count of {3} has been revised by the OPC-UA server subscription ID {1} on endpoint URL \"{0}\" to {2}, which is below the minimum of three times the maximum keep-alive count {4} negotiated by the server. " +
          "Further such errors on this session will not be logged.",
          endpoint, subscriptionId, revisedLifetimeCount, requestedLifetimeCount, revisedMaxKeepAliveCount),
          LogEntryType.Warning, 6132);
    }

    /// <summary>
    /// Information 6134 is the below-range twin of 6133. It has the same arguments in the same
    /// order, and its text also says the subscription will still be used.
    /// </summary>
    internal void RevisedLifetimeCountBelowToleranceRange([NotNull] string endpoint, uint subscriptionId,
        uint revisedLifetimeCount, uint requestedLifetimeCount)
    {
        RaiseLogEntry(string.Format(CultureInfo.CurrentCulture, "The requested lifetime count of {3} has been revised by the OPC-UA server subscription ID {1} on endpoint URL \"{0}\" to {2}, which is below the tolerance range. "
          + "The subscription will still be used. Further such warnings on this session will not be logged.",
          endpoint, subscriptionId, revisedLifetimeCount, requestedLifetimeCount),
          LogEntryType.Information, 6134);
    }

    /// <summary>
    /// Information 6131 reports any difference between the requested and revised lifetime count. It
    /// does not say whether the revision falls inside the tolerance range; those cases have their
    /// own codes, 6133 and 6134.
    /// </summary>
    internal void RevisedLifetimeCountDifferent([NotNull] string endpoint, uint subscriptionId,
        uint revisedLifetimeCount, uint requestedLifetimeCount)
    {
        RaiseLogEntry(string.Format(CultureInfo.CurrentCulture, "The requested lifetime count of {3} has been revised by the OPC-UA server subscription ID {1} on endpoint URL \"{0}\" to a different value, {2}. " +
          "Further such warnings on this session will not be logged.",
          endpoint, subscriptionId, revisedLifetimeCount, requestedLifetimeCount),
          LogEntryType.Information, 6131);
    }

    /// <summary>
    /// Information 6122 reports a revised maximum keep-alive count above the tolerance range. The
    /// keep-alive codes 6121 to 6123 follow the same pattern as the lifetime codes 6131, 6133 and
    /// 6134.
    /// </summary>
    internal void RevisedMaxKeepAliveCountAboveToleranceRange([NotNull] string endpoint, uint subscriptionId,
        uint revisedMaxKeepAliveCount, uint requestedMaxKeepAliveCount)
    {
        RaiseLogEntry(string.Format(CultureInfo.CurrentCulture, "The requested maximum keep-alive count of {3} has been revised by the OPC-UA server subscription ID {1} on endpoint URL \"{0}\" to {2}, which is above the tolerance range. "
          + "The subscription will still be used. Further such warnings on this session will not be logged.",
          endpoint, subscriptionId, revisedMaxKeepAliveCount, requestedMaxKeepAliveCount),
          LogEntryType.Information, 6122);
    }

    /// <summary>
    /// Information 6123 reports a revised keep-alive count below the tolerance range. The
    /// keep-alive group has no below-minimum Warning to match the lifetime check 6132.
    /// </summary>
    internal void RevisedMaxKeepAliveCountBelowToleranceRange([NotNull] string endpoint, uint subscriptionId,
        uint revisedMaxKeepAliveCount, uint requestedMaxKeepAliveCount)
    {
        RaiseLogEntry(string.Format(CultureInfo.CurrentCulture, "The requested maximum keep-alive count of {3} has been revised by the OPC-UA server subscription ID {1} on endpoint URL \"{0}\" to {2}, which is below the tolerance range. "
          + "The subscription will still be used. Further such warnings on this session will not be logged.",
          endpoint, subscriptionId, revisedMaxKeepAliveCount, requestedMaxKeepAliveCount),
          LogEntryType.Information, 6123);
    }

    /// <summary>
    /// Information 6121 reports that the keep-alive count was revised to a different value. It
    /// takes the same four arguments, in the same order, as 6122 and 6123.
    /// </summary>
    internal void RevisedMaxKeepAliveCountDifferent([NotNull] string endpoint, uint subscriptionId,
        uint revisedMaxKeepAliveCount, uint requestedMaxKeepAliveCount)
    {
        RaiseLogEntry(string.Format(CultureInfo.CurrentCulture, "The requested maximum keep-alive count of {3} has been revised by the OPC-UA server subscription ID {1} on endpoint URL \"{0}\" to a different value, {2}. " +
          "Further such warnings on this session will not be logged.",
          endpoint, subscriptionId, revisedMaxKeepAliveCount, requestedMaxKeepAliveCount),
          LogEntryType.Information, 6121);
    }

    /// <summary>
    /// Information 6112 reports a revised publishing interval above the tolerance range. The
    /// publishing interval codes 6111 to 6113 follow the same different, above and below pattern
    /// used for the keep-alive and lifetime counts.
    /// </summary>
    internal void RevisedPublishingIntervalAboveToleranceRange([NotNull] string endpoint, uint subscriptionId,
        double revisedPublishingInterval, int requestedPublishingInterval)
    {
        // The revised interval is a double and the requested one an int. A revision such as 1000
        // to 1000.5 therefore prints as "1000" and "1000.5", and the decimal separator depends on
        // the culture.
        RaiseLogEntry(string.Format(CultureInfo.CurrentCulture, "The requested subscription publishing interval of {3} milliseconds has been revised by the OPC-UA server subscription ID {1} on endpoint URL \"{0}\" to {2} milliseconds, which is above the tolerance range. "
            + "The subscription will still be used. Further such warnings on this session will not be logged.",
            endpoint, subscriptionId, revisedPublishingInterval, requestedPublishingInterval),
            LogEntryType.Information, 6112);
    }

    /// <summary>
    /// Information 6113 is the below-range counterpart of 6112. It takes the same double revised
    /// interval and int requested interval.
    /// </summary>
    internal void RevisedPublishingIntervalBelowToleranceRange([NotNull] string endpoint, uint subscriptionId,
        double revisedPublishingInterval, int requestedPublishingInterval)
    {
        RaiseLogEntry(string.Format(CultureInfo.CurrentCulture, "The requested subscription publishing interval of {3} milliseconds has been revised by the OPC-UA server subscription ID {1} on endpoint URL \"{0}\" to {2} milliseconds, which is below the tolerance range. "
          + "The subscription will still be used. Further such warnings on this session will not be logged.",
          endpoint, subscriptionId, revisedPublishingInterval, requestedPublishingInterval),
          LogEntryType.Information, 6113);
    }

    /// <summary>
    /// Information 6111 reports any change to the publishing interval. The revised interval is a
    /// double printed without a format specifier, so a fractional value keeps its decimals.
    /// </summary>
    internal void RevisedPublishingIntervalDifferent([NotNull] string endpoint, uint subscriptionId,
        double revisedPublishingInterval, int requestedPublishingInterval)
    {
        RaiseLogEntry(string.Format(CultureInfo.CurrentCulture, "The requested subscription publishing interval of {3} milliseconds has been revised by the OPC-UA server subscription ID {1} on endpoint URL \"{0}\" to a different value, {2} milliseconds. "
          + "Further such warnings on this session will not be logged.",
          endpoint, subscriptionId, revisedPublishingInterval, requestedPublishingInterval),
          LogEntryType.Information, 6111);
    }

    /// <summary>
    /// Warning 8111 reports a revised sampling interval that is invalid. It takes only the endpoint
    /// and the interval, so the entry does not say which monitored item was affected.
    /// </summary>
    internal void RevisedSamplingIntervalInvalid([NotNull] string endpoint, double revisedSamplingInterval)
    {
        // A double is printed without a format specifier, so values such as -1 or NaN appear as
        // the culture renders them.
        RaiseLogEntry(string.Format(CultureInfo.CurrentCulture, "When creating or modifying a monitored item, the OPC-UA server on endpoint URL \"{0}\" has returned an invalid revised sampling interval {1} milliseconds. " +
          "The monitored item will not be used. Further such errors on this session will not be logged.", endpoint, revisedSamplingInterval),
          LogEntryType.Warning, 8111);
    }

    /// <summary>
    /// Warning 4151 reports a revised session timeout below the allowed minimum. With a culture
    /// that uses a comma as the decimal separator, a revised timeout of 1500.5 prints as "1500,5
    /// milliseconds".
    /// </summary>
    internal void RevisedSessionTimeoutBelowMinimum([NotNull] string endpoint, double millisecondsRevisedSessionTimeout, double shortestAllowed)
    {
        // Both values are doubles in milliseconds, and the minimum comes from the caller.
        RaiseLogEntry(string.Format(CultureInfo.CurrentCulture, "The session timeout revised by the OPC-UA server on endpoint URL \"{0}\" to {1} milliseconds is below the minimal allowed value ({2} milliseconds).",
          endpoint, millisecondsRevisedSessionTimeout, shortestAllowed), LogEntryType.Warning, 4151);
    }

    /// <summary>
    /// Information 4152 reports that the server revised the session timeout. The revised value is
    /// printed at {1} before the requested value at {2}, which is the order of the parameters.
    /// </summary>
    internal void RevisedSessionTimeoutDifferent([NotNull] string endpoint, double millisecondsRevisedSessionTimeout, uint millisecondsRequestedSessionTimeout)
    {
        // The revised timeout is a double and the requested one a uint, so the same timeout can
        // print as "60000" against "60000.5".
        RaiseLogEntry(string.Format(CultureInfo.CurrentCulture, "When creating a session, the OPC-UA server on endpoint URL \"{0}\" has revised the session timeout to {1} milliseconds; the requested session timeout was {2} milliseconds.",
          endpoint, millisecondsRevisedSessionTimeout, millisecondsRequestedSessionTimeout), LogEntryType.Information, 4152);
    }

    /// <summary>
    /// Information 4153 reports an unusually large extension of the session timeout. In the text
    /// the requested timeout {2} comes before the revised {1}, which is the reverse of how 4152
    /// orders them.
    /// </summary>
    internal void RevisedSessionTimeoutUnusuallyExtended([NotNull] string endpoint,
        double millisecondsRevisedSessionTimeout, uint millisecondsRequestedSessionTimeout)
    {
        RaiseLogEntry(string.Format(CultureInfo.CurrentCulture, "The requested session timeout of {2} milliseconds has been revised by the OPC-UA server on endpoint URL \"{0}\" to {1} milliseconds, which appears to be an unusually large extension.",
          endpoint, millisecondsRevisedSessionTimeout, millisecondsRequestedSessionTimeout),
          LogEntryType.Information, 4153);
    }

    /// <summary>
    /// Unlike the request-side 4141, the revised-side 4154 is a Warning. It takes only the endpoint
    /// and the revised value.
    /// </summary>
    internal void RevisedSessionTimeoutUnusuallyLong([NotNull] string endpoint, double millisecondsRevisedSessionTimeout)
    {
        RaiseLogEntry(string.Format(CultureInfo.CurrentCulture, "The session timeout revised by the OPC-UA server on endpoint URL \"{0}\" to {1} milliseconds appears unusually long.",
          endpoint, millisecondsRevisedSessionTimeout), LogEntryType.Warning, 4154);
    }

    /// <summary>
    /// Warning 4155 is the short counterpart of 4154 and has the same two arguments.
    /// </summary>
    internal void RevisedSessionTimeoutUnusuallyShort([NotNull] string endpoint, double millisecondsRevisedSessionTimeout)
    {
        RaiseLogEntry(string.Format(CultureInfo.CurrentCulture, "The session timeout revised by the OPC-UA server on endpoint URL \"{0}\" to {1} milliseconds appears unusually short.",
          endpoint, millisecondsRevisedSessionTimeout), LogEntryType.Warning, 4155);
    }

    /// <summary>
    /// Warning 4003 reports a selected endpoint that does not use security. The security mode
    /// arrives as a string and is printed in single quotes at {2}, after the selected endpoint URL
    /// at {1}.
    /// </summary>
    internal void SelectedEndpointDoesNotUseSecurity([NotNull] string discoveryEndpoint, [NotNull] string selectedEndpoint, [NotNull] string securityMode)
    {
        // 4003 and 4004 mirror each other: one applies when security was preferred, the other when
        // it was not.
        RaiseLogEntry(string.Format(CultureInfo.CurrentCulture, "The preference for endpoint selection was to use security, but the OPC-UA server endpoint URL \"{1}\", selected using discovery on endpoint URL \"{0}\", " +
          "has message security mode '{2}'. This happens when no secured endpoints are available and eligible for selection.",
          discoveryEndpoint, selectedEndpoint, securityMode), LogEntryType.Warning, 4003);
    }

    /// <summary>
    /// Warning 4006 quotes only the endpoint URL as the server returned it. No replacement is
    /// passed in, because the URL is kept.
    /// </summary>
    internal void SelectedEndpointSiteAndPortNotOverriden([NotNull] string discoveryEndpoint, [NotNull] string original)
    {
        // The text says the URL is kept as is (4006). Its counterpart 4005 reports a replacement.
        RaiseLogEntry(string.Format(CultureInfo.CurrentCulture, "The preliminary OPC-UA server endpoint URL selected using discovery on endpoint URL \"{0}\" differs in host name or port number from the discovery endpoint. " +
          "The server endpoint URL returned is \"{1}\" and will still be used as is.",
          discoveryEndpoint, original), LogEntryType.Warning, 4006);
    }

    /// <summary>
    /// Warning 4005 quotes the original endpoint URL at {1} and the replacement at {2}. The caller
    /// decides the replacement; this method does not build it.
    /// </summary>
    internal void SelectedEndpointSiteOrPortOverriden([NotNull] string discoveryEndpoint, [NotNull] string original, [NotNull] string replacement)
    {
        RaiseLogEntry(string.Format(CultureInfo.CurrentCulture, "The preliminary OPC-UA server endpoint URL selected using discovery on endpoint URL \"{0}\" differs in host name or port number from the discovery endpoint. " +
          "The original endpoint URL \"{1}\" has been replaced by \"{2}\".",
          discoveryEndpoint, original, replacement), LogEntryType.Warning, 4005);
    }

    /// <summary>
    /// Warning 4004 reports a selected endpoint that does use security. It takes the same three
    /// strings in the same order as 4003, and its text differs by the word "not" and the reason
    /// given.
    /// </summary>
    internal void SelectedEndpointUsesSecurity([NotNull] string discoveryEndpoint, [NotNull] string selectedEndpoint, [NotNull] string securityMode)
    {
        RaiseLogEntry(string.Format(CultureInfo.CurrentCulture, "The preference for endpoint selection was not to use security, but the OPC-UA server endpoint URL \"{1}\", selected using discovery on endpoint URL \"{0}\", " +
          "has message security mode '{2}'. This happens when no unsecured endpoints are available and eligible for selection.",
          discoveryEndpoint, selectedEndpoint, securityMode), LogEntryType.Warning, 4004);
    }

    /// <summary>
    /// Warning 4002 takes four strings. The selected endpoint URL at {1} is placed before the
    /// discovery endpoint at {0} in the text, and the transport profile is quoted under the label
    /// "transport policy URI".
    /// </summary>
    internal void SelectedEndpointWithZeroSecurityLevel([NotNull] string discoveryEndpoint, [NotNull] string selectedEndpoint, [NotNull] string securityPolicyUri, [NotNull] string transportProfileUri)
    {
        // Code 4002 is the lowest-numbered selection outcome code that is a warning.
        RaiseLogEntry(string.Format(CultureInfo.CurrentCulture, "The OPC-UA server endpoint URL \"{1}\" with security policy URI \"{2}\" and transport policy URI \"{3}\", " +
          "selected using discovery on endpoint URL \"{0}\", has zero security level. " +
          "Using this endpoint is not recommended and is only supported for backward compatibility. " +
          "This happens when no other endpoints are available and eligible for selection.",
          discoveryEndpoint, selectedEndpoint, securityPolicyUri, transportProfileUri), LogEntryType.Warning, 4002);
    }

    /// <summary>
    /// Information 4007 records the final endpoint after selection and normalization. It carries no
    /// discovery URL, so the endpoint URL is the first placeholder.
    /// </summary>
    internal void SelectedNormalizedEndpointInformation([NotNull] string endpointUrl, [NotNull] string securityMode, [NotNull] string securityPolicyUri,
        [NotNull] string transportProfileUri)
    {
        RaiseLogEntry(string.Format(CultureInfo.CurrentCulture, "An OPC UA endpoint has been selected and normalized. " +
          "Endpoint URL: \"{0}\", security mode: '{1}', security policy URI: \"{2}\", transport profile URI: \"{3}\"",
          endpointUrl, securityMode, securityPolicyUri, transportProfileUri), LogEntryType.Information, 4007);
    }

    /// <summary>
    /// Warning 4055 reports a republish response with an unexpected sequence number. The
    /// subscription Id is appended at the end, as in the other 4050-series publish messages.
    /// </summary>
    internal void SequenceNumberNotAsRequested([NotNull] string endpoint, uint sequenceNumber,
        uint retransmitSequenceNumber, uint subscriptionId)
    {
        // {1} is the sequence number received and {2} the one requested, which is the reverse of
        // the order they are named in the parameter list.
        RaiseLogEntry(string.Format(CultureInfo.CurrentCulture, "The OPC-UA client session on endpoint URL \"{0}\" has received a republish response with a sequence number {1}, but the requested number to be republished was {2}. " +
          "Further such errors on this session will not be logged. Subscription Id: {3}.",
          endpoint, sequenceNumber, retransmitSequenceNumber, subscriptionId),
          LogEntryType.Warning, 4055);
    }

    /// <summary>
    /// Warning 4211 takes only the server endpoint URL. Neither endpoint list is included in the
    /// text, so the entry does not show where the two lists differ.
    /// </summary>
    internal void ServerEndpointsDoNotMatchDiscovery([NotNull] string endpoint)
    {
        RaiseLogEntry(string.Format(CultureInfo.CurrentCulture, "The OPC-UA server on endpoint URL \"{0}\" returned a list of endpoints that does not match the list from the discovery endpoint.",
          endpoint), LogEntryType.Warning, 4211);
    }
    
    /// <summary>
    /// Warning 2030 reports a server base URL that duplicates another one, and quotes that URL at
    /// {1}. The description of how a base URL is derived is fixed text, not worked out here.
    /// </summary>
    internal void ServerFoundBaseUrlDuplicate([NotNull] string discoveryEndpoint,
        [NotNull] string url)
    {
        // The text states that only the first description with a given base URL is kept. The
        // deduplication itself is done by the caller.
        RaiseLogEntry(string.Format(CultureInfo.CurrentCulture, "The OPC-UA discovery server on endpoint URL \"{0}\" has encountered a server base URL \"{1}\" which is a duplicate of another base URL either in the same, or in a different application description. " +
          "Only the first application description with this base URL will be returned. The server base URL is derived from the discovery URL, typically by removing the \"/discovery\" suffix, if present.",
          discoveryEndpoint, url), LogEntryType.Warning, 2030);
    }

    /// <summary>
    /// SuccessAudit 4043 appends the caller's certificate text on a new line after "Certificate
    /// information:". The same layout is used by 4042 and 4044.
    /// </summary>
    internal void ServerInstanceCertificateFallbackAccepted([NotNull] string endpoint, [NotNull] string certificate)
    {
        // An accepted fallback is logged as SuccessAudit and a rejected one as FailureAudit
        // (4042), so these entries carry audit severities rather than Warning.
        RaiseLogEntry(string.Format(CultureInfo.CurrentCulture, "The server instance certificate has been accepted for the OPC-UA client session to endpoint URL \"{0}\" by a fallback method. Certificate information:\r\n{1}",
          endpoint, certificate), LogEntryType.SuccessAudit, 4043);
    }

    /// <summary>
    /// Information 4044 sits between the audit outcomes 4043 and 4042. An inconclusive fallback
    /// check is logged with neither success nor failure audit severity.
    /// </summary>
    internal void ServerInstanceCertificateFallbackInconclusive([NotNull] string endpoint, [NotNull] string certificate)
    {
        RaiseLogEntry(string.Format(CultureInfo.CurrentCulture, "The server instance certificate validation by a fallback method for the OPC-UA client session to endpoint URL \"{0}\" gave inconclusive result. Certificate information:\r\n{1}",
          endpoint, certificate), LogEntryType.Information, 4044);
    }

    /// <summary>
    /// FailureAudit 4042 reports a server instance certificate rejected by a fallback method. It
    /// takes the same endpoint and certificate text as the accepted and inconclusive variants.
    /// </summary>
    internal void ServerInstanceCertificateFallbackRejected([NotNull] string endpoint, [NotNull] string certificate)
    {
        RaiseLogEntry(string.Format(CultureInfo.CurrentCulture, "The server instance certificate has been rejected for the OPC-UA client session to endpoint URL \"{0}\" by a fallback method. Certificate information:\r\n{1}",
          endpoint, certificate), LogEntryType.FailureAudit, 4042);
    }

    /// <summary>
    /// Warning 4041 reports a failed server instance certificate validation. The readable error
    /// text is placed on its own line after the hex code, joined by a separate "\r\n" literal.
    /// </summary>
    internal void ServerInstanceCertificateValidationError([NotNull] string endpoint, uint code, [NotNull] string error)
    {
        // The code uses the same eight-digit hex form as the other result codes, so 1 prints as
        // "0x00000001".
        RaiseLogEntry(string.Format(CultureInfo.CurrentCulture, "The server instance certificate failed validation with error code 0x{1:X8} while establishing OPC-UA client session to endpoint URL \"{0}\". " + "\r\n" +
          "{2}", endpoint, code, error),
          LogEntryType.Warning, 4041);
    }

    /// <summary>
    /// Warning 4161 reports a server nonce already used by another open session. The nonce is
    /// printed at {1} without quotes, unlike the quoted session and token IDs in 4121 and 4131.
    /// </summary>
    internal void ServerNonceDuplicate([NotNull] string endpoint, [NotNull] string serverNonce)
    {
        // The nonce is received already turned into a string, and its encoding is chosen by the
        // caller.
        RaiseLogEntry(string.Format(CultureInfo.CurrentCulture, "The OPC-UA server on endpoint URL \"{0}\" returned a server nonce {1}, which is already used by another open session.",
          endpoint, serverNonce),
          LogEntryType.Warning, 4161);
    }

    /// <summary>
    /// Warning 4162 is the null case of the nonce checks 4161 to 4163, so it takes only the
    /// endpoint.
    /// </summary>
    internal void ServerNonceNull([NotNull] string endpoint)
    {
        RaiseLogEntry(string.Format(CultureInfo.CurrentCulture, "The OPC-UA server on endpoint URL \"{0}\" returned a null server nonce.",
          endpoint),
          LogEntryType.Warning, 4162);
    }

    /// <summary>
    /// Warning 4163 reports a nonce that is too short. For example, a length of 16 prints as "16
    /// bytes long, shorter than the minimum of 32 bytes".
    /// </summary>
    internal void ServerNonceTooShort([NotNull] string endpoint, int length)
    {
        // The 32-byte minimum is fixed in this text. No value in this class ties it to the check
        // that raises the message.
        RaiseLogEntry(string.Format(CultureInfo.CurrentCulture, "The OPC-UA server on endpoint URL \"{0}\" returned a server nonce that is {1} bytes long, shorter than the minimum of 32 bytes.",
          endpoint, length),
          LogEntryType.Warning, 4163);
    }

    /// <summary>
    /// Warning 2031 reports a duplicate base URL among server records. It takes the same discovery
    /// endpoint and URL pair as 2030.
    /// </summary>
    internal void ServerOnNetworkFoundBaseUrlDuplicate([NotNull] string discoveryEndpoint,
        [NotNull] string url)
    {
        // This is the server-record counterpart of 2030 and uses code 2031.
        RaiseLogEntry(string.Format(CultureInfo.CurrentCulture, "The OPC-UA discovery server on endpoint URL \"{0}\" has encountered a server base URL \"{1}\" which is a duplicate of another base URL either in another server record. " +
          "Only the first server record with this base URL will be returned. The server base URL is derived from the discovery URL, typically by removing the \"/discovery\" suffix, if present.",
          discoveryEndpoint, url), LogEntryType.Warning, 2031);
    }

    /// <summary>
    /// Warning 2020 reports a server record with a null or empty server name. Its text does not say
    /// whether the record is kept or dropped.
    /// </summary>
    internal void ServerOnNetworkServerNameNullOrEmpty([NotNull] string discoveryEndpoint, int index)
    {
        RaiseLogEntry(string.Format(CultureInfo.CurrentCulture, "The OPC-UA discovery server on endpoint URL \"{0}\" has returned a null or empty server name in server record #{1}.",
          discoveryEndpoint, index), LogEntryType.Warning, 2020);
    }

    /// <summary>
    /// Warning 4181 reports an empty server signature. It takes only the endpoint URL, so the entry
    /// does not include the signature data.
    /// </summary>
    internal void ServerSignatureEmpty([NotNull] string endpoint)
    {
        RaiseLogEntry(string.Format(CultureInfo.CurrentCulture, "The OPC-UA server on endpoint URL \"{0}\" returned an empty server signature.",
          endpoint),
          LogEntryType.Warning, 4181);
    }

    /// <summary>
    /// Unlike the other server-response checks around it, 4171 is Information rather than Warning.
    /// It reports that the server returned no software certificates.
    /// </summary>
    internal void ServerSoftwareCertificatesEmpty([NotNull] string endpoint)
    {
        RaiseLogEntry(string.Format(CultureInfo.CurrentCulture, "The OPC-UA server on endpoint URL \"{0}\" has not returned any software certificates.",
          endpoint),
          LogEntryType.Information, 4171);
    }

    /// <summary>
    /// Information 4301 receives the start time and build info as strings that the caller has
    /// already formatted. The current culture therefore only affects how the caller rendered them.
    /// </summary>
    internal void ServerStartTimeAndBuildInfo([NotNull] string endpoint, [NotNull] string startTime, [NotNull] string buildInfo)
    {
        // An interpolated string is used here instead of string.Format. It formats with the
        // current culture, the same as the CultureInfo.CurrentCulture calls elsewhere.
        RaiseLogEntry($"The client session on endpoint URL \"{endpoint}\" has read server start time {startTime} and build info {buildInfo}.",
          LogEntryType.Information, 4301);
    }

    /// <summary>
    /// Information 4032 records the endpoint preselected for a connect attempt. The discovery URL
    /// is at {1}, and the endpoint parameters follow on a new line from {2} to {6}.
    /// </summary>
    internal void SessionEndpointPreselected(int connectSequenceNumber, [NotNull] string discoveryEndpoint, [NotNull] string endpointUrl, [NotNull] string messageSecurity,
        [NotNull] string securityPolicy, [NotNull] string transportProfile, bool useBinaryEncoding)
    {
        // Seven arguments go in, with {6} produced by ToYesOrNoString.
        RaiseLogEntry(string.Format(CultureInfo.CurrentCulture, "The OPC-UA client session with connect sequence number {0} has preselected an OPC-UA endpoint for discovery URL \"{1}\" with following parameters:\r\n" +
          "Endpoint URL \"{2}\", message security mode '{3}', security policy URI \"{4}\", transport profile URI \"{5}, use binary encoding: {6}.",
          connectSequenceNumber, discoveryEndpoint, endpointUrl, messageSecurity, securityPolicy, transportProfile, useBinaryEncoding.ToYesOrNoString()),
          LogEntryType.Information, 4032);
    }

    /// <summary>
    /// Information 4031 places the policy warnings text on its own line after the header. The text
    /// is passed through unchanged from the caller.
    /// </summary>
    internal void SessionEndpointSelectionPolicyWarnings(int connectSequenceNumber, [NotNull] string discoveryEndpoint, [NotNull] string warnings)
    {
        RaiseLogEntry(string.Format(CultureInfo.CurrentCulture, "The OPC-UA client session with connect sequence number {0} for discovery URL \"{1}\" will use an endpoint selection policy that has warnings. The policy warnings are:\r\n" +
          "{2}", connectSequenceNumber, discoveryEndpoint, warnings),
          LogEntryType.Information, 4031);
    }

    /// <summary>
    /// Information 4033 is the synthesized counterpart of 4032 and takes eight arguments. It has no
    /// discovery URL, but it adds the server certificate flag and the user token security policy.
    /// </summary>
    internal void SessionEndpointSynthesized(int connectSequenceNumber, [NotNull] string endpointUrl, [NotNull] string messageSecurity,
        [NotNull] string securityPolicy, [NotNull] string transportProfile, bool serverCertificatePresented, [NotNull] string userTokenSecurityPolicy,
        bool useBinaryEncoding)
    {
        // Two of the bools pass through ToYesOrNoString, at {5} and {7}.
        RaiseLogEntry(string.Format(CultureInfo.CurrentCulture, "The OPC-UA client session with connect sequence number {0} has synthesized an OPC-UA endpoint (without preselection) with following parameters:\r\n" +
          "Endpoint URL \"{1}\", message security mode '{2}', security policy URI \"{3}\", transport profile URI \"{4}, server certificate presented: {5}, user token security policy URI \"{6}\", use binary encoding: {7}.",
          connectSequenceNumber, endpointUrl, messageSecurity, securityPolicy, transportProfile,
          serverCertificatePresented.ToYesOrNoString(), userTokenSecurityPolicy, useBinaryEncoding.ToYesOrNoString()),
          LogEntryType.Information, 4033);
    }

    /// <summary>
    /// Warning 4121 quotes the session ID in single quotes. The check for a duplicate among open
    /// sessions is made by the caller.
    /// </summary>
    internal void SessionIdDuplicate([NotNull] string endpoint, [NotNull] string sessionId)
    {
        RaiseLogEntry(string.Format(CultureInfo.CurrentCulture, "The OPC-UA server on endpoint URL \"{0}\" returned a session ID '{1}', " +
          "which is a duplicate of another already-open session.",
          endpoint, sessionId), LogEntryType.Warning, 4121);
    }

    /// <summary>
    /// Warning 4122 reports a null session ID. It takes only the endpoint URL, as 4132 and 4162 do
    /// for their null cases.
    /// </summary>
    internal void SessionIdNull([NotNull] string endpoint)
    {
        RaiseLogEntry(string.Format(CultureInfo.CurrentCulture, "The OPC-UA server on endpoint URL \"{0}\" returned a null session ID.",
          endpoint), LogEntryType.Warning, 4122);
    }

    /// <summary>
    /// Warning 4123 reports a session ID that is a string NodeId with empty text. This is a
    /// separate case from the null ID of 4122.
    /// </summary>
    internal void SessionIdStringEmpty([NotNull] string endpoint)
    {
        RaiseLogEntry(string.Format(CultureInfo.CurrentCulture, "The OPC-UA server on endpoint URL \"{0}\" returned a session ID using a string NodeId that is empty.",
          endpoint), LogEntryType.Warning, 4123);
    }

    /// <summary>
    /// Warning 4035 inserts the caller's examination brief with string interpolation. The brief is
    /// followed by a final period.
    /// </summary>
    internal void SessionOpeningWithCertificateErrors([NotNull] string endpoint, [NotNull] string brief)
    {
        // Errors are raised as Warning (4035) and warnings as Information (4036).
        RaiseLogEntry($"Opening OPC-UA session to endpoint URL \"{endpoint}\" with application certificate errors. Examination brief: {brief}.",
            LogEntryType.Warning, 4035);
    }

    /// <summary>
    /// Information 4036 has the same layout as 4035, with "warnings" in place of "errors".
    /// </summary>
    internal void SessionOpeningWithCertificateWarnings([NotNull] string endpoint, [NotNull] string brief)
    {
        RaiseLogEntry($"Opening OPC-UA session to endpoint URL \"{endpoint}\" with application certificate warnings. Examination brief: {brief}.",
            LogEntryType.Information, 4036);
    }

    /// <summary>
    /// Warning 4051 reports a publish error. Its text limits further logging per error code rather
    /// than per kind of message, and it ends with "\r\n" after the service result.
    /// </summary>
    internal void SessionPublishError(int connectSequenceNumber, [NotNull] string endpoint, uint resultCode, [NotNull] string resultText, uint subscriptionId, uint sequenceNumber)
    {
        // {2:X8} formats the result code in hex, while {3} carries the readable service result
        // text. Both describe the same failure.
        RaiseLogEntry(string.Format(CultureInfo.CurrentCulture, "The OPC-UA client session with connect sequence number {0} on endpoint URL \"{1}\" has encountered a publish error with code 0x{2:X8} for subscription ID {4} and sequence number {5}. The error might be from the Publish or the Republish service. " +
          "Further publish errors with this code on this session will not be logged. \r\n\r\nService result: {3}.\r\n",
          connectSequenceNumber, endpoint, resultCode, resultText, subscriptionId, sequenceNumber), LogEntryType.Warning, 4051);
    }

    /// <summary>
    /// Information 4026 reports a planned reconnection. For example, failureTick 123456 and
    /// retrialDelay 5000 print as "failed at tick 123456 and will retry in 5000 milliseconds".
    /// </summary>
    internal void SessionReconnectionPlan([NotNull] string endpoint, long failureTick, int retrialDelay)
    {
        // The failure tick is printed as a raw long. The retry delay is in milliseconds.
        RaiseLogEntry(string.Format(CultureInfo.CurrentCulture, "The OPC-UA client session on endpoint URL \"{0}\" failed at tick {1} and will retry in {2} milliseconds.",
          endpoint, failureTick, retrialDelay), LogEntryType.Information, 4026);
    }

    /// <summary>
    /// Warning 6201 appends the caller's message on a new line after the text about logging only
    /// once per session.
    /// </summary>
    internal void StatusSubscriptionFailure([NotNull] string endpoint, [NotNull] string message)
    {
        RaiseLogEntry(string.Format(CultureInfo.CurrentCulture, "The status subscription for an OPC-UA session on endpoint URL \"{0}\" is in failure. Further such warnings on this session will not be logged." + "\r\n" +
            "{1}", endpoint, message), LogEntryType.Warning, 6201);
    }

    /// <summary>
    /// Information 6012 takes only a removal count, whereas 6011 also takes modification and
    /// addition counts.
    /// </summary>
    internal void SubscriptionCompensateChangesFailure(int connectSequenceNumber, [NotNull] string endpoint, uint subscriptionId, [NotNull] string error, int removeCount)
    {
        // {3} is the error text and comes at the very end of the message, after the removal count
        // {4}.
        RaiseLogEntry(string.Format(CultureInfo.CurrentCulture, "Failed to compensate subscription ID {2} changes on the OPC-UA client session with connect sequence number {0} to endpoint URL \"{1}\". " +
          "There were {4} removal(s) to apply. This error is generally ignored. Further such warnings on this session will not be logged. {3}",
          connectSequenceNumber, endpoint, subscriptionId, error, removeCount), LogEntryType.Information, 6012);
    }

    /// <summary>
    /// Information 6002 reports a subscription that was created and checked. The revised publishing
    /// interval {3} is a double with no unit in the text, followed by the keep-alive and lifetime
    /// counts.
    /// </summary>
    internal void SubscriptionCreatedAndChecked(int connectSequenceNumber, [NotNull] string endpoint, uint subscriptionId,
        double revisedPublishingInterval, uint keepAliveCount, uint lifetimeCount)
    {
        RaiseLogEntry(string.Format(CultureInfo.CurrentCulture, "The OPC-UA subscription on client session with connect sequence number {0} to endpoint URL \"{1}\" has been successfully created and checked, and given subscription ID {2}. Revised publishing interval is {3}, keep-alive count is {4} and lifetime count is {5}.",
          connectSequenceNumber, endpoint, subscriptionId, revisedPublishingInterval, keepAliveCount, lifetimeCount), LogEntryType.Information, 6002);
    }

    /// <summary>
    /// Warning 6101 reports a subscription ID that duplicates another subscription on the same
    /// client session. The duplicate check is done by the caller.
    /// </summary>
    internal void SubscriptionIdDuplicate([NotNull] string endpoint, uint subscriptionId)
    {
        RaiseLogEntry(string.Format(CultureInfo.CurrentCulture, "The OPC-UA server on endpoint URL \"{0}\" returned a subscription ID {1}, which is a duplicate of another existing subscription on the same client session. Further such errors on this session will not be logged.",
          endpoint, subscriptionId), LogEntryType.Warning, 6101);
    }

    /// <summary>
    /// Warning 6011 reports that subscription changes could not be applied. Zero counts print as "0
    /// removal(s)" and so on, because the "(s)" wording covers both singular and plural.
    /// </summary>
    internal void SubscriptionPerformChangesFailure(int connectSequenceNumber, [NotNull] string endpoint, [NotNull] string error, int removeCount, int modifyCount, int addCount)
    {
        // The error {2} is appended after the three counts.
        RaiseLogEntry(string.Format(CultureInfo.CurrentCulture, "Failed to perform subscription changes on the OPC-UA client session with connect sequence number {0} to endpoint URL \"{1}\". " +
          "There were {3} removal(s), {4} modification(s) and {5} addition(s) to apply. Further such errors on this session will not be logged. {2}",
          connectSequenceNumber, endpoint, error, removeCount, modifyCount, addCount), LogEntryType.Warning, 6011);
    }

    /// <summary>
    /// Information 6001 reports that one or both publishing counts had to be adjusted. It takes
    /// eight values, all identifying the session and the three counts for keep-alive and lifetime.
    /// </summary>
    internal void SubscriptionPublishingCountsAdjusted(int connectSequenceNumber, [NotNull] string endpoint, uint newKeepAliveCount, uint newLifetimeCount,
        uint oldKeepAliveCount, uint oldLifetimeCount, uint maxKeepAliveCount, uint maxLifetimeCount)
    {
        // The argument list is ordered new, new, old, old, max, max, while the text reads each
        // triple through {4}/{2}/{6} and {5}/{3}/{7}. Reordering either the placeholders or the
        // arguments changes which number appears under which label. For example, with new
        // keep-alive 10, old 5 and max 20, the text shows "5/10/20".
        RaiseLogEntry(string.Format(CultureInfo.CurrentCulture, "The OPC-UA publishing counts (either the keep-alive count, or the lifetime count, or both) had to be adjusted on the client session with connect sequence number {0} to endpoint URL \"{1}\". " +
          "Old/new/maximum keep-alive count: {4}/{2}/{6}. Old/new/maximum lifetime count: {5}/{3}/{7}.",
          connectSequenceNumber, endpoint, newKeepAliveCount, newLifetimeCount, oldKeepAliveCount, oldLifetimeCount,
          maxKeepAliveCount, maxLifetimeCount), LogEntryType.Information, 6001);
    }

    /// <summary>
    /// Warning 6013 reports a failed subscription removal and calls the error generally ignored,
    /// while 4034 and 6012 use Information for similarly ignored errors.
    /// </summary>
    internal void SubscriptionRemoveFailure(int connectSequenceNumber, [NotNull] string endpoint, [NotNull] string error)
    {
        RaiseLogEntry(string.Format(CultureInfo.CurrentCulture, "Failed to remove subscription on the OPC-UA client session with connect sequence number {0} to endpoint URL \"{1}\". " +
          "This error is generally ignored. Further such warnings on this session will not be logged. {2}",
          connectSequenceNumber, endpoint, error), LogEntryType.Warning, 6013);
    }

    /// <summary>
    /// Information 4014 reports the user identity token type and display name associated with a
    /// session. Both are strings supplied by the caller.
    /// </summary>
    internal void UserIdentityAssociated(int connectSequenceNumber, [NotNull] string endpoint,
        [NotNull] string tokenTypeString, [NotNull] string displayName)
    {
        RaiseLogEntry(string.Format(CultureInfo.CurrentCulture, "The OPC-UA client session with connect sequence number {0} on endpoint URL \"{1}\" has been associated with user identity token type '{2}', display name \"{3}\".",
          connectSequenceNumber, endpoint, tokenTypeString, displayName), LogEntryType.Information, 4014);
    }

    /// <summary>
    /// Information 4012 reports that a session has no user identity token. The fallback case is
    /// reported separately as 4013.
    /// </summary>
    internal void UserIdentityNotAssociated(int connectSequenceNumber, [NotNull] string endpoint)
    {
        RaiseLogEntry(string.Format(CultureInfo.CurrentCulture, "The OPC-UA client session with connect sequence number {0} on endpoint URL \"{1}\" has not been associated with user identity token.",
          connectSequenceNumber, endpoint), LogEntryType.Information, 4012);
    }

    /// <summary>
    /// Information 4013 takes the same two arguments as 4012, and its text adds that anonymous
    /// identity was not enabled.
    /// </summary>
    internal void UserIdentityNotAssociatedFallback(int connectSequenceNumber, [NotNull] string endpoint)
    {
        // The message ends with "\r\n" followed by two spaces, so that whitespace becomes part of
        // the entry text.
        RaiseLogEntry(string.Format(CultureInfo.CurrentCulture, "The OPC-UA client session with connect sequence number {0} on endpoint URL \"{1}\" has not been associated with user identity token, although the anonymous user identity has not been enabled. This is a fallback behavior.\r\n  ",
          connectSequenceNumber, endpoint), LogEntryType.Information, 4013);
    }

    /// <summary>
    /// Information 4011 starts with a header line that includes the entry count at {2}, then places
    /// the caller's report after "\r\n".
    /// </summary>
    internal void UserTokenSelectionCandidateReport(int connectSequenceNumber, [NotNull] string endpoint, int count, [NotNull] string report)
    {
        // This works like 4001 but is scoped to a connect sequence number and covers user tokens
        // instead of endpoints.
        RaiseLogEntry(string.Format(CultureInfo.CurrentCulture, "The OPC-UA client session with connect sequence number {0} user token selection on endpoint URL \"{1}\" candidate report ({2} entries) follows.\r\n{3}",
          connectSequenceNumber, endpoint, count, report), LogEntryType.Information, 4011);
    }

    #endregion
}
