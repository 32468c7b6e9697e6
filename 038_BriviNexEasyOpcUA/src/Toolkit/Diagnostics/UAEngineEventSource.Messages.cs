/*
 * Turns engine diagnostics into log entries on the UAEngineEventSource partial class. Each method
 * checks its arguments, fills a Resource1 template with them through string.Format under
 * CultureInfo.CurrentCulture, and passes the text, a LogEntryType severity and a fixed integer to
 * RaiseLogEntry. The methods share no state and need no call order. The one coupling is between
 * each template's placeholders and the argument order used here, because string.Format throws
 * FormatException when a template names an index beyond the arguments supplied. The text is
 * formatted before RaiseLogEntry sees it, so the culture in effect at the call decides how numbers
 * and times are written.
 */
using System;
using System.Globalization;
using JetBrains.Annotations;
using BriviNex.BaseLib;
using BriviNex.BaseLib.Diagnostics.Contracts;
using BriviNex.BaseLib.Instrumentation;

namespace BriviNex.EasyOpc.UA.Toolkit.Diagnostics
{
    partial class UAEngineEventSource
    {
        /// <summary>
        /// Raises an Error entry in which template slot {0} gets applicationName and {1} gets
        /// length. For a name "Plant" and a length of 5 the slots render "Plant" and "5". Because
        /// CurrentCulture is used rather than InvariantCulture, numbers in this and every other
        /// entry can differ between machines with different regional settings. Anything that parses
        /// these logs should not assume one fixed number layout.
        /// </summary>
        internal void ApplicationConfigurationApplicationNameNotAX520CommonName([NotNull] string applicationName, int length)
        {
            // This check runs before string.Format because string.Format itself accepts a null
            // argument and prints it as empty text, which would hide the missing value. The
            // [NotNull] attribute is only a JetBrains analysis hint and does nothing at run time.
            ContractUtils.RequiresNotNull(applicationName, "applicationName");
            // Contract.Requires without a type argument is conditional on CONTRACTS_FULL. In
            // builds that do not define that symbol, this length check is compiled away, and a
            // negative length is formatted and logged like any other int.
            System.Diagnostics.Contracts.Contract.Requires(length >= 0);
            // Depends on: Source\AlleRo\AlleRoToolkit\Resource1.resx#UAEngineEventSource_ApplicationConfigurationApplicationNameNotAX520CommonName
            RaiseLogEntry(string.Format(CultureInfo.CurrentCulture, Resource1.UAEngineEventSource_ApplicationConfigurationApplicationNameNotAX520CommonName, applicationName, length), LogEntryType.Error, 219);
        }

        /// <summary>
        /// Raises a Warning with two string slots: {0} applicationName and {1} certificateSubject.
        /// Both are checked for null, so a caller without a subject must still pass some text and
        /// cannot pass null.
        /// </summary>
        internal void ApplicationConfigurationApplicationNameNotEqualToCertificateSubject([NotNull] string applicationName, [NotNull] string certificateSubject)
        {
            ContractUtils.RequiresNotNull(applicationName, "applicationName");
            ContractUtils.RequiresNotNull(certificateSubject, "certificateSubject");
            // Depends on: Source\AlleRo\AlleRoToolkit\Resource1.resx#UAEngineEventSource_ApplicationConfigurationApplicationNameNotEqualToCertificateSubject
            RaiseLogEntry(string.Format(CultureInfo.CurrentCulture, Resource1.UAEngineEventSource_ApplicationConfigurationApplicationNameNotEqualToCertificateSubject, applicationName, certificateSubject), LogEntryType.Warning, 218);
        }

        /// <summary>
        /// Raises an Information entry with the single slot {0} productUri. Unlike most methods
        /// here it takes no endpoint, index or sequence number, so nothing else in the entry's text
        /// ties it to a connection.
        /// </summary>
        internal void ApplicationConfigurationParameters([NotNull] string productUri)
        {
            ContractUtils.RequiresNotNull(productUri, "productUri");
            // Depends on: Source\AlleRo\AlleRoToolkit\Resource1.resx#UAEngineEventSource_ApplicationConfigurationParameters
            RaiseLogEntry(string.Format(CultureInfo.CurrentCulture, Resource1.UAEngineEventSource_ApplicationConfigurationParameters, productUri), LogEntryType.Information, 200);
        }

        /// <summary>
        /// Raises an Error for one item of a list, with {0} discoveryEndpoint and {1} index. The
        /// index is the only positional detail in the entry. Callers pass a non-negative position,
        /// as the contract below states.
        /// </summary>
        internal void ApplicationDescriptionApplicationNameNullOrEmpty([NotNull] string discoveryEndpoint, int index)
        {
            ContractUtils.RequiresNotNull(discoveryEndpoint, "discoveryEndpoint");
            // Index 0 is accepted and -1 fails, but only where CONTRACTS_FULL is defined.
            // Elsewhere any int reaches the template unchanged.
            System.Diagnostics.Contracts.Contract.Requires(index >= 0);
            // Depends on: Source\AlleRo\AlleRoToolkit\Resource1.resx#UAEngineEventSource_ApplicationDescriptionApplicationNameNullOrEmpty
            RaiseLogEntry(string.Format(CultureInfo.CurrentCulture, Resource1.UAEngineEventSource_ApplicationDescriptionApplicationNameNullOrEmpty, discoveryEndpoint, index), LogEntryType.Error, 209);
        }

        /// <summary>
        /// Raises a Verbose entry with {0} discoveryEndpoint and {1} index. It has the same
        /// argument shape as its ApplicationDescription neighbours, so a template written for one
        /// of them fits the slot order of the others.
        /// </summary>
        internal void ApplicationDescriptionApplicationTypeClient([NotNull] string discoveryEndpoint, int index)
        {
            ContractUtils.RequiresNotNull(discoveryEndpoint, "discoveryEndpoint");
            // This is the same conditional non-negative check used throughout the
            // discovery-related methods. It never alters the value that gets formatted.
            System.Diagnostics.Contracts.Contract.Requires(index >= 0);
            // Depends on: Source\AlleRo\AlleRoToolkit\Resource1.resx#UAEngineEventSource_ApplicationDescriptionApplicationTypeClient
            RaiseLogEntry(string.Format(CultureInfo.CurrentCulture, Resource1.UAEngineEventSource_ApplicationDescriptionApplicationTypeClient, discoveryEndpoint, index), LogEntryType.Verbose, 215);
        }

        /// <summary>
        /// Raises a Verbose entry with the same two slots as
        /// ApplicationDescriptionApplicationTypeClient. Only the template text and the integer, 216
        /// here against 215 there, tell the two entries apart.
        /// </summary>
        internal void ApplicationDescriptionApplicationTypeDiscoveryServer([NotNull] string discoveryEndpoint, int index)
        {
            ContractUtils.RequiresNotNull(discoveryEndpoint, "discoveryEndpoint");
            System.Diagnostics.Contracts.Contract.Requires(index >= 0);
            // Depends on: Source\AlleRo\AlleRoToolkit\Resource1.resx#UAEngineEventSource_ApplicationDescriptionApplicationTypeDiscoveryServer
            RaiseLogEntry(string.Format(CultureInfo.CurrentCulture, Resource1.UAEngineEventSource_ApplicationDescriptionApplicationTypeDiscoveryServer, discoveryEndpoint, index), LogEntryType.Verbose, 216);
        }

        /// <summary>
        /// Raises a Warning with three slots: {0} discoveryEndpoint, {1} index and {2} hostName.
        /// The string hostName comes after the int. A template that put the host name in {1} would
        /// still format without error but would print the index instead.
        /// </summary>
        internal void ApplicationDescriptionApplicationUriHostNameInvalid([NotNull] string discoveryEndpoint, int index, [NotNull] string hostName)
        {
            ContractUtils.RequiresNotNull(discoveryEndpoint, "discoveryEndpoint");
            ContractUtils.RequiresNotNull(hostName, "hostName");
            System.Diagnostics.Contracts.Contract.Requires(index >= 0);
            // Depends on: Source\AlleRo\AlleRoToolkit\Resource1.resx#UAEngineEventSource_ApplicationDescriptionApplicationUriHostNameInvalid
            RaiseLogEntry(string.Format(CultureInfo.CurrentCulture, Resource1.UAEngineEventSource_ApplicationDescriptionApplicationUriHostNameInvalid, discoveryEndpoint, index, hostName), LogEntryType.Warning, 202);
        }

        /// <summary>
        /// Raises a Warning with {0} discoveryEndpoint, {1} index and {2} applicationUri. The URI
        /// is an argument, not template text, so any braces inside it are printed literally and
        /// never taken as placeholders.
        /// </summary>
        internal void ApplicationDescriptionApplicationUriInvalid([NotNull] string discoveryEndpoint, int index, [NotNull] string applicationUri)
        {
            ContractUtils.RequiresNotNull(discoveryEndpoint, "discoveryEndpoint");
            ContractUtils.RequiresNotNull(applicationUri, "applicationUri");
            System.Diagnostics.Contracts.Contract.Requires(index >= 0);
            // Depends on: Source\AlleRo\AlleRoToolkit\Resource1.resx#UAEngineEventSource_ApplicationDescriptionApplicationUriInvalid
            RaiseLogEntry(string.Format(CultureInfo.CurrentCulture, Resource1.UAEngineEventSource_ApplicationDescriptionApplicationUriInvalid, discoveryEndpoint, index, applicationUri), LogEntryType.Warning, 210);
        }

        /// <summary>
        /// Raises a Warning with slots {0} discoveryEndpoint, {1} index and {2} ipAddress. The
        /// address arrives as a string, so it appears exactly as the caller wrote it, with no
        /// parsing or normalising here.
        /// </summary>
        internal void ApplicationDescriptionApplicationUriIPAddressInvalid([NotNull] string discoveryEndpoint, int index, [NotNull] string ipAddress)
        {
            ContractUtils.RequiresNotNull(discoveryEndpoint, "discoveryEndpoint");
            ContractUtils.RequiresNotNull(ipAddress, "ipAddress");
            System.Diagnostics.Contracts.Contract.Requires(index >= 0);
            // Depends on: Source\AlleRo\AlleRoToolkit\Resource1.resx#UAEngineEventSource_ApplicationDescriptionApplicationUriIPAddressInvalid
            RaiseLogEntry(string.Format(CultureInfo.CurrentCulture, Resource1.UAEngineEventSource_ApplicationDescriptionApplicationUriIPAddressInvalid, discoveryEndpoint, index, ipAddress), LogEntryType.Warning, 203);
        }

        /// <summary>
        /// Raises an Error with {0} discoveryEndpoint and {1} index. It is one of two Error-level
        /// ApplicationDescription entries; the other is
        /// ApplicationDescriptionApplicationNameNullOrEmpty. The rest of that family logs at
        /// Warning or Verbose.
        /// </summary>
        internal void ApplicationDescriptionApplicationUriNullOrEmpty([NotNull] string discoveryEndpoint, int index)
        {
            ContractUtils.RequiresNotNull(discoveryEndpoint, "discoveryEndpoint");
            System.Diagnostics.Contracts.Contract.Requires(index >= 0);
            // Depends on: Source\AlleRo\AlleRoToolkit\Resource1.resx#UAEngineEventSource_ApplicationDescriptionApplicationUriNullOrEmpty
            RaiseLogEntry(string.Format(CultureInfo.CurrentCulture, Resource1.UAEngineEventSource_ApplicationDescriptionApplicationUriNullOrEmpty, discoveryEndpoint, index), LogEntryType.Error, 208);
        }

        /// <summary>
        /// Raises a Warning with {0} discoveryEndpoint and {1} index.
        /// ApplicationDescriptionDiscoveryUrlsNull takes identical arguments at the same severity.
        /// Only the template text and the integers 211 and 212 separate the two entries.
        /// </summary>
        internal void ApplicationDescriptionDiscoveryUrlsEmpty([NotNull] string discoveryEndpoint, int index)
        {
            ContractUtils.RequiresNotNull(discoveryEndpoint, "discoveryEndpoint");
            System.Diagnostics.Contracts.Contract.Requires(index >= 0);
            // Depends on: Source\AlleRo\AlleRoToolkit\Resource1.resx#UAEngineEventSource_ApplicationDescriptionDiscoveryUrlsEmpty
            RaiseLogEntry(string.Format(CultureInfo.CurrentCulture, Resource1.UAEngineEventSource_ApplicationDescriptionDiscoveryUrlsEmpty, discoveryEndpoint, index), LogEntryType.Warning, 211);
        }

        /// <summary>
        /// Twin of ApplicationDescriptionDiscoveryUrlsEmpty, with the same slots and the same
        /// Warning level. Callers signal the null case by calling this method, since no argument
        /// carries that distinction.
        /// </summary>
        internal void ApplicationDescriptionDiscoveryUrlsNull([NotNull] string discoveryEndpoint, int index)
        {
            ContractUtils.RequiresNotNull(discoveryEndpoint, "discoveryEndpoint");
            System.Diagnostics.Contracts.Contract.Requires(index >= 0);
            // Depends on: Source\AlleRo\AlleRoToolkit\Resource1.resx#UAEngineEventSource_ApplicationDescriptionDiscoveryUrlsNull
            RaiseLogEntry(string.Format(CultureInfo.CurrentCulture, Resource1.UAEngineEventSource_ApplicationDescriptionDiscoveryUrlsNull, discoveryEndpoint, index), LogEntryType.Warning, 212);
        }

        /// <summary>
        /// Raises a Warning with {0} discoveryEndpoint and {1} index. The product URI itself is not
        /// passed, so the entry can report only where the problem sits, not what the value was.
        /// </summary>
        internal void ApplicationDescriptionProductUriNullOrEmpty([NotNull] string discoveryEndpoint, int index)
        {
            ContractUtils.RequiresNotNull(discoveryEndpoint, "discoveryEndpoint");
            System.Diagnostics.Contracts.Contract.Requires(index >= 0);
            // Depends on: Source\AlleRo\AlleRoToolkit\Resource1.resx#UAEngineEventSource_ApplicationDescriptionProductUriNullOrEmpty
            RaiseLogEntry(string.Format(CultureInfo.CurrentCulture, Resource1.UAEngineEventSource_ApplicationDescriptionProductUriNullOrEmpty, discoveryEndpoint, index), LogEntryType.Warning, 201);
        }

        /// <summary>
        /// Raises a Warning with {0} endpoint and {1} authenticationToken. The token is taken as a
        /// string, so callers convert it first and the entry shows that converted text in full.
        /// </summary>
        internal void AuthenticationTokenDuplicate([NotNull] string endpoint, [NotNull] string authenticationToken)
        {
            ContractUtils.RequiresNotNull(endpoint, "endpoint");
            ContractUtils.RequiresNotNull(authenticationToken, "authenticationToken");
            // Depends on: Source\AlleRo\AlleRoToolkit\Resource1.resx#UAEngineEventSource_AuthenticationTokenDuplicate
            RaiseLogEntry(string.Format(CultureInfo.CurrentCulture, Resource1.UAEngineEventSource_AuthenticationTokenDuplicate, endpoint, authenticationToken), LogEntryType.Warning, 321);
        }

        /// <summary>
        /// Raises a Warning with the single slot {0} endpoint. It is the companion of
        /// AuthenticationTokenDuplicate, which also carries the token text.
        /// </summary>
        internal void AuthenticationTokenNull([NotNull] string endpoint)
        {
            ContractUtils.RequiresNotNull(endpoint, "endpoint");
            // Depends on: Source\AlleRo\AlleRoToolkit\Resource1.resx#UAEngineEventSource_AuthenticationTokenNull
            RaiseLogEntry(string.Format(CultureInfo.CurrentCulture, Resource1.UAEngineEventSource_AuthenticationTokenNull, endpoint), LogEntryType.Warning, 320);
        }

        /// <summary>
        /// Raises a Warning with {0} endpoint and {1} notificationSequenceNumber. A uint prints as
        /// a plain decimal: 4294967295 stays "4294967295" rather than becoming a negative number,
        /// unless the template adds a format specifier.
        /// </summary>
        internal void AvailableSequenceNumbersEmpty([NotNull] string endpoint, uint notificationSequenceNumber)
        {
            ContractUtils.RequiresNotNull(endpoint, "endpoint");
            // Depends on: Source\AlleRo\AlleRoToolkit\Resource1.resx#UAEngineEventSource_AvailableSequenceNumbersEmpty
            RaiseLogEntry(string.Format(CultureInfo.CurrentCulture, Resource1.UAEngineEventSource_AvailableSequenceNumbersEmpty, endpoint, notificationSequenceNumber), LogEntryType.Warning, 373);
        }

        /// <summary>
        /// Raises an Information entry with five slots in this order: {0} endpoint, {1}
        /// availableSequenceNumber, {2} subscriptionId, {3} notificationSequenceNumber, {4}
        /// acknowledgedMessagesLimit. A template that swaps the three uint slots would still format
        /// without error but would print the wrong numbers in the wrong places.
        /// </summary>
        internal void AvailableSequenceNumberAlreadyAcknowledged([NotNull] string endpoint, uint availableSequenceNumber, uint subscriptionId, uint notificationSequenceNumber, int acknowledgedMessagesLimit)
        {
            ContractUtils.RequiresNotNull(endpoint, "endpoint");
            ContractUtils.RequiresNotNull(acknowledgedMessagesLimit, "acknowledgedMessagesLimit");
            // Depends on: Source\AlleRo\AlleRoToolkit\Resource1.resx#UAEngineEventSource_AvailableSequenceNumberAlreadyAcknowledged
            RaiseLogEntry(string.Format(CultureInfo.CurrentCulture, Resource1.UAEngineEventSource_AvailableSequenceNumberAlreadyAcknowledged, endpoint, availableSequenceNumber, subscriptionId, notificationSequenceNumber, acknowledgedMessagesLimit), LogEntryType.Information, 371);
        }

        /// <summary>
        /// Raises a Warning with {0} endpoint, {1} availableSequenceNumber, {2} subscriptionId and
        /// {3} notificationSequenceNumber. These are the same first four slots as
        /// AvailableSequenceNumberAlreadyAcknowledged, without the limit.
        /// </summary>
        internal void AvailableSequenceNumberUnknown([NotNull] string endpoint, uint availableSequenceNumber, uint subscriptionId, uint notificationSequenceNumber)
        {
            ContractUtils.RequiresNotNull(endpoint, "endpoint");
            // Depends on: Source\AlleRo\AlleRoToolkit\Resource1.resx#UAEngineEventSource_AvailableSequenceNumberUnknown
            RaiseLogEntry(string.Format(CultureInfo.CurrentCulture, Resource1.UAEngineEventSource_AvailableSequenceNumberUnknown, endpoint, availableSequenceNumber, subscriptionId, notificationSequenceNumber), LogEntryType.Warning, 370);
        }

        /// <summary>
        /// Raises an Information entry with {0} subjectName, {1} applicationName and {2}
        /// applicationUri. All three must be non-null. No endpoint or index is included.
        /// </summary>
        internal void ClientCertificateParameters([NotNull] string subjectName, [NotNull] string applicationName, [NotNull] string applicationUri)
        {
            ContractUtils.RequiresNotNull(subjectName, "subjectName");
            ContractUtils.RequiresNotNull(applicationName, "applicationName");
            ContractUtils.RequiresNotNull(applicationUri, "applicationUri");
            // Depends on: Source\AlleRo\AlleRoToolkit\Resource1.resx#UAEngineEventSource_ClientCertificateParameters
            RaiseLogEntry(string.Format(CultureInfo.CurrentCulture, Resource1.UAEngineEventSource_ClientCertificateParameters, subjectName, applicationName, applicationUri), LogEntryType.Information, 220);
        }

        /// <summary>
        /// Raises a Warning with {0} endpoint, {1} resultCount and {2} certificateCount. Neither
        /// count has a sign check here, so a negative value is simply formatted, for example "-1".
        /// </summary>
        internal void ClientSoftwareCertificateIncorrectResultCount([NotNull] string endpoint, int resultCount, int certificateCount)
        {
            ContractUtils.RequiresNotNull(endpoint, "endpoint");
            // Depends on: Source\AlleRo\AlleRoToolkit\Resource1.resx#UAEngineEventSource_ClientSoftwareCertificateIncorrectResultCount
            RaiseLogEntry(string.Format(CultureInfo.CurrentCulture, Resource1.UAEngineEventSource_ClientSoftwareCertificateIncorrectResultCount, endpoint, resultCount, certificateCount), LogEntryType.Warning, 345);
        }

        /// <summary>
        /// Raises an Error with {0} endpoint, {1} error and {2} index. Unlike the discovery
        /// methods, index has no non-negative contract here, so any int, including a negative one,
        /// is passed through to the text.
        /// </summary>
        internal void ClientSoftwareCertificateRejectedByServer([NotNull] string endpoint, [NotNull] string error, int index)
        {
            ContractUtils.RequiresNotNull(endpoint, "endpoint");
            ContractUtils.RequiresNotNull(error, "error");
            // Depends on: Source\AlleRo\AlleRoToolkit\Resource1.resx#UAEngineEventSource_ClientSoftwareCertificateRejectedByServer
            RaiseLogEntry(string.Format(CultureInfo.CurrentCulture, Resource1.UAEngineEventSource_ClientSoftwareCertificateRejectedByServer, endpoint, error, index), LogEntryType.Error, 344);
        }

        /// <summary>
        /// Raises an Error with {0} section and {1} type. Both are strings, so the entry shows
        /// whatever text the caller produced for the type.
        /// </summary>
        internal void ConfigurationCastFailure([NotNull] string section, [NotNull] string type)
        {
            ContractUtils.RequiresNotNull(section, "section");
            ContractUtils.RequiresNotNull(type, "type");
            // Depends on: Source\AlleRo\AlleRoToolkit\Resource1.resx#UAEngineEventSource_ConfigurationCastFailure
            RaiseLogEntry(string.Format(CultureInfo.CurrentCulture, Resource1.UAEngineEventSource_ConfigurationCastFailure, section, type), LogEntryType.Error, 261);
        }

        /// <summary>
        /// Raises an Error with {0} section and {1} error. The error text is inserted verbatim, so
        /// if it contains line breaks the entry spans several lines.
        /// </summary>
        internal void ConfigurationSectionErrors([NotNull] string section, [NotNull] string error)
        {
            ContractUtils.RequiresNotNull(section, "section");
            ContractUtils.RequiresNotNull(error, "error");
            // Depends on: Source\AlleRo\AlleRoToolkit\Resource1.resx#UAEngineEventSource_ConfigurationSectionErrors
            RaiseLogEntry(string.Format(CultureInfo.CurrentCulture, Resource1.UAEngineEventSource_ConfigurationSectionErrors, section, error), LogEntryType.Error, 262);
        }

        /// <summary>
        /// Raises a Warning with {0} endpoint, {1} subscriptionId, {2} notificationDataIndex and
        /// {3} sequenceNumber. notificationDataIndex is an int while the other numbers are uint,
        /// and it carries no sign contract.
        /// </summary>
        internal void DataChangeNotificationMonitoredItemsEmpty([NotNull] string endpoint, uint subscriptionId, int notificationDataIndex, uint sequenceNumber)
        {
            ContractUtils.RequiresNotNull(endpoint, "endpoint");
            // Depends on: Source\AlleRo\AlleRoToolkit\Resource1.resx#UAEngineEventSource_DataChangeNotificationMonitoredItemsEmpty
            RaiseLogEntry(string.Format(CultureInfo.CurrentCulture, Resource1.UAEngineEventSource_DataChangeNotificationMonitoredItemsEmpty, endpoint, subscriptionId, notificationDataIndex, sequenceNumber), LogEntryType.Warning, 313);
        }

        /// <summary>
        /// Raises a Warning with {0} discoveryEndpoint and {1} index.
        /// ApplicationDescriptionApplicationTypeClient has the same argument shape but logs at
        /// Verbose, so severity is chosen by which method the caller uses.
        /// </summary>
        internal void EndpointDescriptionApplicationTypeClient([NotNull] string discoveryEndpoint, int index)
        {
            ContractUtils.RequiresNotNull(discoveryEndpoint, "discoveryEndpoint");
            System.Diagnostics.Contracts.Contract.Requires(index >= 0);
            // Depends on: Source\AlleRo\AlleRoToolkit\Resource1.resx#UAEngineEventSource_EndpointDescriptionApplicationTypeClient
            RaiseLogEntry(string.Format(CultureInfo.CurrentCulture, Resource1.UAEngineEventSource_EndpointDescriptionApplicationTypeClient, discoveryEndpoint, index), LogEntryType.Warning, 225);
        }

        /// <summary>
        /// Raises an Error with {0} discoveryEndpoint and {1} index. Among the EndpointDescription
        /// methods, only this one, EndpointDescriptionEndpointUrlNull and
        /// EndpointDescriptionSecurityPolicyUriInvalid log at Error. All the others use Warning.
        /// </summary>
        internal void EndpointDescriptionApplicationUriNullOrEmpty([NotNull] string discoveryEndpoint, int index)
        {
            ContractUtils.RequiresNotNull(discoveryEndpoint, "discoveryEndpoint");
            System.Diagnostics.Contracts.Contract.Requires(index >= 0);
            // Depends on: Source\AlleRo\AlleRoToolkit\Resource1.resx#UAEngineEventSource_EndpointDescriptionApplicationUriNullOrEmpty
            RaiseLogEntry(string.Format(CultureInfo.CurrentCulture, Resource1.UAEngineEventSource_EndpointDescriptionApplicationUriNullOrEmpty, discoveryEndpoint, index), LogEntryType.Error, 228);
        }

        /// <summary>
        /// Raises a Warning with {0} discoveryEndpoint and {1} index. It differs from
        /// EndpointDescriptionDiscoveryUrlsNull only by its template and its integer.
        /// </summary>
        internal void EndpointDescriptionDiscoveryUrlsEmpty([NotNull] string discoveryEndpoint, int index)
        {
            ContractUtils.RequiresNotNull(discoveryEndpoint, "discoveryEndpoint");
            System.Diagnostics.Contracts.Contract.Requires(index >= 0);
            // Depends on: Source\AlleRo\AlleRoToolkit\Resource1.resx#UAEngineEventSource_EndpointDescriptionDiscoveryUrlsEmpty
            RaiseLogEntry(string.Format(CultureInfo.CurrentCulture, Resource1.UAEngineEventSource_EndpointDescriptionDiscoveryUrlsEmpty, discoveryEndpoint, index), LogEntryType.Warning, 231);
        }

        /// <summary>
        /// Raises a Warning with {0} discoveryEndpoint and {1} index. It is the null-list sibling
        /// of EndpointDescriptionDiscoveryUrlsEmpty and has the same slots and severity.
        /// </summary>
        internal void EndpointDescriptionDiscoveryUrlsNull([NotNull] string discoveryEndpoint, int index)
        {
            ContractUtils.RequiresNotNull(discoveryEndpoint, "discoveryEndpoint");
            System.Diagnostics.Contracts.Contract.Requires(index >= 0);
            // Depends on: Source\AlleRo\AlleRoToolkit\Resource1.resx#UAEngineEventSource_EndpointDescriptionDiscoveryUrlsNull
            RaiseLogEntry(string.Format(CultureInfo.CurrentCulture, Resource1.UAEngineEventSource_EndpointDescriptionDiscoveryUrlsNull, discoveryEndpoint, index), LogEntryType.Warning, 232);
        }

        /// <summary>
        /// Raises a Warning with {0} discoveryEndpoint and {1} index. The null case,
        /// EndpointDescriptionEndpointUrlNull, logs at Error, so a caller chooses the severity by
        /// choosing between the two methods.
        /// </summary>
        internal void EndpointDescriptionEndpointUrlEmpty([NotNull] string discoveryEndpoint, int index)
        {
            ContractUtils.RequiresNotNull(discoveryEndpoint, "discoveryEndpoint");
            System.Diagnostics.Contracts.Contract.Requires(index >= 0);
            // Depends on: Source\AlleRo\AlleRoToolkit\Resource1.resx#UAEngineEventSource_EndpointDescriptionEndpointUrlEmpty
            RaiseLogEntry(string.Format(CultureInfo.CurrentCulture, Resource1.UAEngineEventSource_EndpointDescriptionEndpointUrlEmpty, discoveryEndpoint, index), LogEntryType.Warning, 218);
        }

        /// <summary>
        /// Raises a Warning with six slots: {0} discoveryEndpoint, {1} index, {2} endpointUrl, {3}
        /// hostName, {4} domains and {5} localName. domains is a single string, so a caller holding
        /// several names must join them before the call. Every string argument is checked for null.
        /// </summary>
        internal void EndpointDescriptionEndpointUrlHostNotInCertificate([NotNull] string discoveryEndpoint, int index, [NotNull] string endpointUrl, [NotNull] string hostName, [NotNull] string domains, [NotNull] string localName)
        {
            ContractUtils.RequiresNotNull(discoveryEndpoint, "discoveryEndpoint");
            System.Diagnostics.Contracts.Contract.Requires(index >= 0);
            ContractUtils.RequiresNotNull(endpointUrl, "endpointUrl");
            ContractUtils.RequiresNotNull(hostName, "hostName");
            ContractUtils.RequiresNotNull(domains, "domains");
            ContractUtils.RequiresNotNull(localName, "localName");
            // Depends on: Source\AlleRo\AlleRoToolkit\Resource1.resx#UAEngineEventSource_EndpointDescriptionEndpointUrlHostNotInCertificate
            RaiseLogEntry(string.Format(CultureInfo.CurrentCulture, Resource1.UAEngineEventSource_EndpointDescriptionEndpointUrlHostNotInCertificate, discoveryEndpoint, index, endpointUrl, hostName, domains, localName), LogEntryType.Warning, 223);
        }

        /// <summary>
        /// Raises a Warning with {0} discoveryEndpoint, {1} index and {2} endpointUrl. The URL is
        /// logged as the raw text the caller passes, without parsing.
        /// </summary>
        internal void EndpointDescriptionEndpointUrlInvalid([NotNull] string discoveryEndpoint, int index, [NotNull] string endpointUrl)
        {
            ContractUtils.RequiresNotNull(discoveryEndpoint, "discoveryEndpoint");
            System.Diagnostics.Contracts.Contract.Requires(index >= 0);
            ContractUtils.RequiresNotNull(endpointUrl, "endpointUrl");
            // Depends on: Source\AlleRo\AlleRoToolkit\Resource1.resx#UAEngineEventSource_EndpointDescriptionEndpointUrlInvalid
            RaiseLogEntry(string.Format(CultureInfo.CurrentCulture, Resource1.UAEngineEventSource_EndpointDescriptionEndpointUrlInvalid, discoveryEndpoint, index, endpointUrl), LogEntryType.Warning, 219);
        }

        /// <summary>
        /// Raises an Error with {0} discoveryEndpoint and {1} index.
        /// EndpointDescriptionEndpointUrlEmpty covers the Warning-level empty case with the same
        /// slots.
        /// </summary>
        internal void EndpointDescriptionEndpointUrlNull([NotNull] string discoveryEndpoint, int index)
        {
            ContractUtils.RequiresNotNull(discoveryEndpoint, "discoveryEndpoint");
            System.Diagnostics.Contracts.Contract.Requires(index >= 0);
            // Depends on: Source\AlleRo\AlleRoToolkit\Resource1.resx#UAEngineEventSource_EndpointDescriptionEndpointUrlNull
            RaiseLogEntry(string.Format(CultureInfo.CurrentCulture, Resource1.UAEngineEventSource_EndpointDescriptionEndpointUrlNull, discoveryEndpoint, index), LogEntryType.Error, 217);
        }

        /// <summary>
        /// Raises a Warning that carries two positions: {0} discoveryEndpoint, {1} endpointIndex
        /// and {2} tokenIndex. For example, endpointIndex 2 and tokenIndex 0 render "2" and "0", so
        /// both positions appear in the text.
        /// </summary>
        internal void EndpointDescriptionIssuedTokenTypeEmpty([NotNull] string discoveryEndpoint, int endpointIndex, int tokenIndex)
        {
            ContractUtils.RequiresNotNull(discoveryEndpoint, "discoveryEndpoint");
            // Each index is checked on its own. As with every plain Contract.Requires here, these
            // checks exist only when CONTRACTS_FULL is defined.
            System.Diagnostics.Contracts.Contract.Requires(endpointIndex >= 0);
            System.Diagnostics.Contracts.Contract.Requires(tokenIndex >= 0);
            // Depends on: Source\AlleRo\AlleRoToolkit\Resource1.resx#UAEngineEventSource_EndpointDescriptionIssuedTokenTypeEmpty
            RaiseLogEntry(string.Format(CultureInfo.CurrentCulture, Resource1.UAEngineEventSource_EndpointDescriptionIssuedTokenTypeEmpty, discoveryEndpoint, endpointIndex, tokenIndex), LogEntryType.Warning, 239);
        }

        /// <summary>
        /// Raises a Warning with {0} discoveryEndpoint and {1} index. No value other than the
        /// position is passed, so the entry cannot show the mode itself.
        /// </summary>
        internal void EndpointDescriptionSecurityModeInvalid([NotNull] string discoveryEndpoint, int index)
        {
            ContractUtils.RequiresNotNull(discoveryEndpoint, "discoveryEndpoint");
            System.Diagnostics.Contracts.Contract.Requires(index >= 0);
            // Depends on: Source\AlleRo\AlleRoToolkit\Resource1.resx#UAEngineEventSource_EndpointDescriptionSecurityModeInvalid
            RaiseLogEntry(string.Format(CultureInfo.CurrentCulture, Resource1.UAEngineEventSource_EndpointDescriptionSecurityModeInvalid, discoveryEndpoint, index), LogEntryType.Warning, 221);
        }

        /// <summary>
        /// Raises a Warning with {0} discoveryEndpoint and {1} index. It is the empty-URI
        /// counterpart of EndpointDescriptionSecurityPolicyUriInvalid, which logs at Error and adds
        /// the URI text.
        /// </summary>
        internal void EndpointDescriptionSecurityPolicyUriEmpty([NotNull] string discoveryEndpoint, int index)
        {
            ContractUtils.RequiresNotNull(discoveryEndpoint, "discoveryEndpoint");
            System.Diagnostics.Contracts.Contract.Requires(index >= 0);
            // Depends on: Source\AlleRo\AlleRoToolkit\Resource1.resx#UAEngineEventSource_EndpointDescriptionSecurityPolicyUriEmpty
            RaiseLogEntry(string.Format(CultureInfo.CurrentCulture, Resource1.UAEngineEventSource_EndpointDescriptionSecurityPolicyUriEmpty, discoveryEndpoint, index), LogEntryType.Warning, 222);
        }

        /// <summary>
        /// Raises an Error with {0} discoveryEndpoint, {1} index and {2} policyUri. The URI is
        /// checked for null after the index, but all checks finish before any formatting.
        /// </summary>
        internal void EndpointDescriptionSecurityPolicyUriInvalid([NotNull] string discoveryEndpoint, int index, [NotNull] string policyUri)
        {
            ContractUtils.RequiresNotNull(discoveryEndpoint, "discoveryEndpoint");
            System.Diagnostics.Contracts.Contract.Requires(index >= 0);
            ContractUtils.RequiresNotNull(policyUri, "policyUri");
            // Depends on: Source\AlleRo\AlleRoToolkit\Resource1.resx#UAEngineEventSource_EndpointDescriptionSecurityPolicyUriInvalid
            RaiseLogEntry(string.Format(CultureInfo.CurrentCulture, Resource1.UAEngineEventSource_EndpointDescriptionSecurityPolicyUriInvalid, discoveryEndpoint, index, policyUri), LogEntryType.Error, 237);
        }

        /// <summary>
        /// Raises a Warning with {0} discoveryEndpoint, {1} index and {2} length. Both ints are
        /// required to be non-negative, so a length of 0 is accepted and logged as "0".
        /// </summary>
        internal void EndpointDescriptionServerCertificateInvalid([NotNull] string discoveryEndpoint, int index, int length)
        {
            ContractUtils.RequiresNotNull(discoveryEndpoint, "discoveryEndpoint");
            System.Diagnostics.Contracts.Contract.Requires(index >= 0);
            // Like the index check, this length check disappears in builds without CONTRACTS_FULL.
            System.Diagnostics.Contracts.Contract.Requires(length >= 0);
            // Depends on: Source\AlleRo\AlleRoToolkit\Resource1.resx#UAEngineEventSource_EndpointDescriptionServerCertificateInvalid
            RaiseLogEntry(string.Format(CultureInfo.CurrentCulture, Resource1.UAEngineEventSource_EndpointDescriptionServerCertificateInvalid, discoveryEndpoint, index, length), LogEntryType.Warning, 238);
        }

        /// <summary>
        /// Raises a Warning with {0} discoveryEndpoint and {1} index. Only the position is logged,
        /// not the server value.
        /// </summary>
        internal void EndpointDescriptionServerNullOrEmpty([NotNull] string discoveryEndpoint, int index)
        {
            ContractUtils.RequiresNotNull(discoveryEndpoint, "discoveryEndpoint");
            System.Diagnostics.Contracts.Contract.Requires(index >= 0);
            // Depends on: Source\AlleRo\AlleRoToolkit\Resource1.resx#UAEngineEventSource_EndpointDescriptionServerNullOrEmpty
            RaiseLogEntry(string.Format(CultureInfo.CurrentCulture, Resource1.UAEngineEventSource_EndpointDescriptionServerNullOrEmpty, discoveryEndpoint, index), LogEntryType.Warning, 235);
        }

        /// <summary>
        /// Raises a Warning with {0} discoveryEndpoint and {1} index.
        /// EndpointDescriptionTransportProfileUriInvalid has these slots and adds the URI text in
        /// {2}.
        /// </summary>
        internal void EndpointDescriptionTransportProfileUriEmpty([NotNull] string discoveryEndpoint, int index)
        {
            ContractUtils.RequiresNotNull(discoveryEndpoint, "discoveryEndpoint");
            System.Diagnostics.Contracts.Contract.Requires(index >= 0);
            // Depends on: Source\AlleRo\AlleRoToolkit\Resource1.resx#UAEngineEventSource_EndpointDescriptionTransportProfileUriEmpty
            RaiseLogEntry(string.Format(CultureInfo.CurrentCulture, Resource1.UAEngineEventSource_EndpointDescriptionTransportProfileUriEmpty, discoveryEndpoint, index), LogEntryType.Warning, 236);
        }

        /// <summary>
        /// Raises a Warning with {0} discoveryEndpoint, {1} index and {2} policyUri. The string is
        /// checked for null like the others and is printed verbatim.
        /// </summary>
        internal void EndpointDescriptionTransportProfileUriInvalid([NotNull] string discoveryEndpoint, int index, [NotNull] string policyUri)
        {
            ContractUtils.RequiresNotNull(discoveryEndpoint, "discoveryEndpoint");
            System.Diagnostics.Contracts.Contract.Requires(index >= 0);
            ContractUtils.RequiresNotNull(policyUri, "policyUri");
            // Depends on: Source\AlleRo\AlleRoToolkit\Resource1.resx#UAEngineEventSource_EndpointDescriptionTransportProfileUriInvalid
            RaiseLogEntry(string.Format(CultureInfo.CurrentCulture, Resource1.UAEngineEventSource_EndpointDescriptionTransportProfileUriInvalid, discoveryEndpoint, index, policyUri), LogEntryType.Warning, 240);
        }

        /// <summary>
        /// Raises a Verbose entry with {0} discoveryEndpoint, {1} count and {2} report. report is a
        /// prebuilt string, so its layout is decided entirely by the caller. count is formatted
        /// separately, for example "3".
        /// </summary>
        internal void EndpointSelectionCandidateReport([NotNull] string discoveryEndpoint, int count, [NotNull] string report)
        {
            ContractUtils.RequiresNotNull(discoveryEndpoint, "discoveryEndpoint");
            // Zero passes this check, so a report with no candidates can still be logged.
            System.Diagnostics.Contracts.Contract.Requires(count >= 0);
            ContractUtils.RequiresNotNull(report, "report");
            // Depends on: Source\AlleRo\AlleRoToolkit\Resource1.resx#UAEngineEventSource_EndpointSelectionCandidateReport
            RaiseLogEntry(string.Format(CultureInfo.CurrentCulture, Resource1.UAEngineEventSource_EndpointSelectionCandidateReport, discoveryEndpoint, count, report), LogEntryType.Verbose, 230);
        }

        /// <summary>
        /// Raises an Information entry with {0} name and {1} data, both free text inserted
        /// verbatim.
        /// </summary>
        internal void EngineApplicationInfo([NotNull] string name, [NotNull] string data)
        {
            ContractUtils.RequiresNotNull(name, "name");
            ContractUtils.RequiresNotNull(data, "data");
            // Depends on: Source\AlleRo\AlleRoToolkit\Resource1.resx#UAEngineEventSource_EngineApplicationInfo
            RaiseLogEntry(string.Format(CultureInfo.CurrentCulture, Resource1.UAEngineEventSource_EngineApplicationInfo, name, data), LogEntryType.Information, 100);
        }

        /// <summary>
        /// Raises an Error with the single slot {0} error.
        /// </summary>
        internal void EngineConnectFailure([NotNull] string error)
        {
            ContractUtils.RequiresNotNull(error, "error");
            // Depends on: Source\AlleRo\AlleRoToolkit\Resource1.resx#UAEngineEventSource_EngineConnectFailure
            RaiseLogEntry(string.Format(CultureInfo.CurrentCulture, Resource1.UAEngineEventSource_EngineConnectFailure, error), LogEntryType.Error, 102);
        }

        /// <summary>
        /// Passes the resource string straight to RaiseLogEntry without string.Format, so the
        /// template is logged literally. A "{0}" in it would appear as typed, and an escaped "{{"
        /// would stay doubled instead of collapsing to one brace.
        /// </summary>
        internal void EngineConnecting()
        {
            // Depends on: Source\AlleRo\AlleRoToolkit\Resource1.resx#UAEngineEventSource_EngineConnecting
            RaiseLogEntry(Resource1.UAEngineEventSource_EngineConnecting, LogEntryType.Information, 101);
        }

        /// <summary>
        /// Takes the same unformatted path as EngineConnecting, at Information level. The resource
        /// text therefore must not rely on brace escaping.
        /// </summary>
        internal void EngineConnectSuccess()
        {
            // Depends on: Source\AlleRo\AlleRoToolkit\Resource1.resx#UAEngineEventSource_EngineConnectSuccess
            RaiseLogEntry(Resource1.UAEngineEventSource_EngineConnectSuccess, LogEntryType.Information, 103);
        }

        /// <summary>
        /// Raises an unformatted Information entry. It pairs with EngineDisconnecting, which takes
        /// the same direct path to RaiseLogEntry.
        /// </summary>
        internal void EngineDisconnected()
        {
            // Depends on: Source\AlleRo\AlleRoToolkit\Resource1.resx#UAEngineEventSource_EngineDisconnected
            RaiseLogEntry(Resource1.UAEngineEventSource_EngineDisconnected, LogEntryType.Information, 105);
        }

        /// <summary>
        /// Raises an unformatted Information entry like the other parameterless engine messages. It
        /// uses no culture-dependent formatting at all.
        /// </summary>
        internal void EngineDisconnecting()
        {
            // Depends on: Source\AlleRo\AlleRoToolkit\Resource1.resx#UAEngineEventSource_EngineDisconnecting
            RaiseLogEntry(Resource1.UAEngineEventSource_EngineDisconnecting, LogEntryType.Information, 104);
        }

        /// <summary>
        /// Raises an Error with the single slot {0} message, whose text is inserted verbatim.
        /// </summary>
        internal void EngineInternalError([NotNull] string message)
        {
            ContractUtils.RequiresNotNull(message, "message");
            // Depends on: Source\AlleRo\AlleRoToolkit\Resource1.resx#UAEngineEventSource_EngineInternalError
            RaiseLogEntry(string.Format(CultureInfo.CurrentCulture, Resource1.UAEngineEventSource_EngineInternalError, message), LogEntryType.Error, 130);
        }

        /// <summary>
        /// Warning counterpart of EngineInternalError, with the same single slot {0} message.
        /// </summary>
        internal void EngineInternalWarning([NotNull] string message)
        {
            ContractUtils.RequiresNotNull(message, "message");
            // Depends on: Source\AlleRo\AlleRoToolkit\Resource1.resx#UAEngineEventSource_EngineInternalWarning
            RaiseLogEntry(string.Format(CultureInfo.CurrentCulture, Resource1.UAEngineEventSource_EngineInternalWarning, message), LogEntryType.Warning, 131);
        }

        /// <summary>
        /// Raises an Information entry with {0} failureTick and {1} retrialDelay, both unchecked
        /// ints. With failureTick 120000 and retrialDelay 5000 the slots render "120000" and
        /// "5000". The default int format adds no group separators unless the template asks for
        /// one, for example with {0:N0}.
        /// </summary>
        internal void EngineReconnectionPlan(int failureTick, int retrialDelay)
        {
            // Depends on: Source\AlleRo\AlleRoToolkit\Resource1.resx#UAEngineEventSource_EngineReconnectionPlan
            RaiseLogEntry(string.Format(CultureInfo.CurrentCulture, Resource1.UAEngineEventSource_EngineReconnectionPlan, failureTick, retrialDelay), LogEntryType.Information, 106);
        }

        /// <summary>
        /// Raises a Warning with {0} connectSequenceNumber, {1} endpoint and {2} limit. Here
        /// connectSequenceNumber comes first, unlike the methods that start with endpoint at {0}.
        /// </summary>
        internal void KeepAliveQueueOverflow(int connectSequenceNumber, [NotNull] string endpoint, int limit)
        {
            ContractUtils.RequiresNotNull(endpoint, "endpoint");
            // The generic overload is not conditional on CONTRACTS_FULL and names
            // ArgumentOutOfRangeException. A limit of 0 fails it, and 1 is the smallest value
            // accepted.
            System.Diagnostics.Contracts.Contract.Requires<ArgumentOutOfRangeException>(limit > 0);
            // Depends on: Source\AlleRo\AlleRoToolkit\Resource1.resx#UAEngineEventSource_KeepAliveQueueOverflow
            RaiseLogEntry(string.Format(CultureInfo.CurrentCulture, Resource1.UAEngineEventSource_KeepAliveQueueOverflow, connectSequenceNumber, endpoint, limit), LogEntryType.Warning, 287);
        }

        /// <summary>
        /// Raises a Warning with {0} endpoint and {1} maxRequestMessageSize, a uint printed in
        /// decimal.
        /// </summary>
        internal void MaxRequestMessageSizeDeterminedByServer([NotNull] string endpoint, uint maxRequestMessageSize)
        {
            ContractUtils.RequiresNotNull(endpoint, "endpoint");
            // Depends on: Source\AlleRo\AlleRoToolkit\Resource1.resx#UAEngineEventSource_MaxRequestMessageSizeDeterminedByServer
            RaiseLogEntry(string.Format(CultureInfo.CurrentCulture, Resource1.UAEngineEventSource_MaxRequestMessageSizeDeterminedByServer, endpoint, maxRequestMessageSize), LogEntryType.Warning, 349);
        }

        /// <summary>
        /// Raises a Warning with {0} endpoint, {1} maxRequestMessageSize and {2}
        /// maxResponseMessageSize. No ratio is computed here; the caller decides when to raise the
        /// entry and the template decides how to present the two sizes.
        /// </summary>
        internal void MaxRequestMessageSizeUnusuallyLargeRelative([NotNull] string endpoint, uint maxRequestMessageSize, uint maxResponseMessageSize)
        {
            ContractUtils.RequiresNotNull(endpoint, "endpoint");
            // Depends on: Source\AlleRo\AlleRoToolkit\Resource1.resx#UAEngineEventSource_MaxRequestMessageSizeUnusuallyLargeRelative
            RaiseLogEntry(string.Format(CultureInfo.CurrentCulture, Resource1.UAEngineEventSource_MaxRequestMessageSizeUnusuallyLargeRelative, endpoint, maxRequestMessageSize, maxResponseMessageSize), LogEntryType.Warning, 350);
        }

        /// <summary>
        /// Raises an Error with {0} endpoint, {1} resultCode, {2} monitoredItemId, {3} node and {4}
        /// resultText. resultCode is a uint, so 2147483648 prints as "2147483648"; writing {1:X8}
        /// in the template would give "80000000" instead.
        /// </summary>
        internal void MonitoredItemDeleteError([NotNull] string endpoint, uint resultCode, uint monitoredItemId, [NotNull] string node, [NotNull] string resultText)
        {
            ContractUtils.RequiresNotNull(endpoint, "endpoint");
            ContractUtils.RequiresNotNull(node, "node");
            ContractUtils.RequiresNotNull(resultText, "resultText");
            // Depends on: Source\AlleRo\AlleRoToolkit\Resource1.resx#UAEngineEventSource_MonitoredItemDeleteError
            RaiseLogEntry(string.Format(CultureInfo.CurrentCulture, Resource1.UAEngineEventSource_MonitoredItemDeleteError, endpoint, resultCode, monitoredItemId, node, resultText), LogEntryType.Error, 312);
        }

        /// <summary>
        /// Raises a Warning with {0} endpoint and {1} monitoredItemId, the id printed as a decimal
        /// uint.
        /// </summary>
        internal void MonitoredItemIdDuplicate([NotNull] string endpoint, uint monitoredItemId)
        {
            ContractUtils.RequiresNotNull(endpoint, "endpoint");
            // Depends on: Source\AlleRo\AlleRoToolkit\Resource1.resx#UAEngineEventSource_MonitoredItemIdDuplicate
            RaiseLogEntry(string.Format(CultureInfo.CurrentCulture, Resource1.UAEngineEventSource_MonitoredItemIdDuplicate, endpoint, monitoredItemId), LogEntryType.Warning, 301);
        }

        /// <summary>
        /// Raises a Warning with the same two slots as MonitoredItemIdDuplicate. Only the template
        /// and the integer tell the two apart.
        /// </summary>
        internal void MonitoredItemIdInvalid([NotNull] string endpoint, uint monitoredItemId)
        {
            ContractUtils.RequiresNotNull(endpoint, "endpoint");
            // Depends on: Source\AlleRo\AlleRoToolkit\Resource1.resx#UAEngineEventSource_MonitoredItemIdInvalid
            RaiseLogEntry(string.Format(CultureInfo.CurrentCulture, Resource1.UAEngineEventSource_MonitoredItemIdInvalid, endpoint, monitoredItemId), LogEntryType.Warning, 302);
        }

        /// <summary>
        /// Raises a Warning with {0} endpoint, {1} subscriptionId, {2} clientHandle and {3}
        /// sequenceNumber. All three numbers are uint.
        /// </summary>
        internal void MonitoredItemNotificationClientHandleUnknown([NotNull] string endpoint, uint subscriptionId, uint clientHandle, uint sequenceNumber)
        {
            ContractUtils.RequiresNotNull(endpoint, "endpoint");
            // Depends on: Source\AlleRo\AlleRoToolkit\Resource1.resx#UAEngineEventSource_MonitoredItemNotificationClientHandleUnknown
            RaiseLogEntry(string.Format(CultureInfo.CurrentCulture, Resource1.UAEngineEventSource_MonitoredItemNotificationClientHandleUnknown, endpoint, subscriptionId, clientHandle, sequenceNumber), LogEntryType.Warning, 309);
        }

        /// <summary>
        /// Raises a Warning with {0} endpoint, {1} clientHandle, {2} timestamp and {3} current.
        /// Both DateTime values use the current culture's general date and time pattern with no
        /// zone marker, so the text alone does not show whether they are UTC or local.
        /// </summary>
        internal void MonitoredItemNotificationServerTimestampAhead([NotNull] string endpoint, uint clientHandle, System.DateTime timestamp, System.DateTime current)
        {
            ContractUtils.RequiresNotNull(endpoint, "endpoint");
            // Depends on: Source\AlleRo\AlleRoToolkit\Resource1.resx#UAEngineEventSource_MonitoredItemNotificationServerTimestampAhead
            RaiseLogEntry(string.Format(CultureInfo.CurrentCulture, Resource1.UAEngineEventSource_MonitoredItemNotificationServerTimestampAhead, endpoint, clientHandle, timestamp, current), LogEntryType.Warning, 328);
        }

        /// <summary>
        /// Raises a Warning with the same four slots and DateTime formatting as
        /// MonitoredItemNotificationServerTimestampAhead. Only the template and the integer differ.
        /// </summary>
        internal void MonitoredItemNotificationSourceTimestampAhead([NotNull] string endpoint, uint clientHandle, System.DateTime timestamp, System.DateTime current)
        {
            ContractUtils.RequiresNotNull(endpoint, "endpoint");
            // Depends on: Source\AlleRo\AlleRoToolkit\Resource1.resx#UAEngineEventSource_MonitoredItemNotificationSourceTimestampAhead
            RaiseLogEntry(string.Format(CultureInfo.CurrentCulture, Resource1.UAEngineEventSource_MonitoredItemNotificationSourceTimestampAhead, endpoint, clientHandle, timestamp, current), LogEntryType.Warning, 327);
        }

        /// <summary>
        /// Raises a Warning with {0} endpoint, {1} acknowledgeDiagnosticsCount and {2}
        /// acknowledgementCount. Neither count is range-checked.
        /// </summary>
        internal void NotificationAcknowledgeDiagnosticsCountIncorrect([NotNull] string endpoint, int acknowledgeDiagnosticsCount, int acknowledgementCount)
        {
            ContractUtils.RequiresNotNull(endpoint, "endpoint");
            // Depends on: Source\AlleRo\AlleRoToolkit\Resource1.resx#UAEngineEventSource_NotificationAcknowledgeDiagnosticsCountIncorrect
            RaiseLogEntry(string.Format(CultureInfo.CurrentCulture, Resource1.UAEngineEventSource_NotificationAcknowledgeDiagnosticsCountIncorrect, endpoint, acknowledgeDiagnosticsCount, acknowledgementCount), LogEntryType.Warning, 383);
        }

        /// <summary>
        /// Raises an Error with {0} endpoint, {1} code, {2} error, {3} subscriptionId and {4}
        /// sequenceNumber. The numeric code and its text arrive separately, so the template can
        /// show them side by side.
        /// </summary>
        internal void NotificationAcknowledgeError([NotNull] string endpoint, uint code, [NotNull] string error, uint subscriptionId, uint sequenceNumber)
        {
            ContractUtils.RequiresNotNull(endpoint, "endpoint");
            ContractUtils.RequiresNotNull(error, "error");
            // Depends on: Source\AlleRo\AlleRoToolkit\Resource1.resx#UAEngineEventSource_NotificationAcknowledgeError
            RaiseLogEntry(string.Format(CultureInfo.CurrentCulture, Resource1.UAEngineEventSource_NotificationAcknowledgeError, endpoint, code, error, subscriptionId, sequenceNumber), LogEntryType.Error, 380);
        }

        /// <summary>
        /// Raises a Warning with {0} endpoint, {1} acknowledgeResultCount and {2}
        /// acknowledgementCount. It has the same shape as
        /// NotificationAcknowledgeDiagnosticsCountIncorrect.
        /// </summary>
        internal void NotificationAcknowledgeResultCountIncorrect([NotNull] string endpoint, int acknowledgeResultCount, int acknowledgementCount)
        {
            ContractUtils.RequiresNotNull(endpoint, "endpoint");
            // Depends on: Source\AlleRo\AlleRoToolkit\Resource1.resx#UAEngineEventSource_NotificationAcknowledgeResultCountIncorrect
            RaiseLogEntry(string.Format(CultureInfo.CurrentCulture, Resource1.UAEngineEventSource_NotificationAcknowledgeResultCountIncorrect, endpoint, acknowledgeResultCount, acknowledgementCount), LogEntryType.Warning, 381);
        }

        /// <summary>
        /// Raises a Verbose entry with {0} endpoint and {1} subscriptionId.
        /// </summary>
        internal void NotificationMessageEmpty([NotNull] string endpoint, uint subscriptionId)
        {
            ContractUtils.RequiresNotNull(endpoint, "endpoint");
            // Depends on: Source\AlleRo\AlleRoToolkit\Resource1.resx#UAEngineEventSource_NotificationMessageEmpty
            RaiseLogEntry(string.Format(CultureInfo.CurrentCulture, Resource1.UAEngineEventSource_NotificationMessageEmpty, endpoint, subscriptionId), LogEntryType.Verbose, 330);
        }

        /// <summary>
        /// Raises a Warning with {0} endpoint, {1} subscriptionId, {2} limit and {3}
        /// sequenceNumber. Unlike KeepAliveQueueOverflow, this limit carries no contract, so 0 or a
        /// negative number is logged as given.
        /// </summary>
        internal void PendingMessageListOverflow([NotNull] string endpoint, uint subscriptionId, int limit, uint sequenceNumber)
        {
            ContractUtils.RequiresNotNull(endpoint, "endpoint");
            // Depends on: Source\AlleRo\AlleRoToolkit\Resource1.resx#UAEngineEventSource_PendingMessageListOverflow
            RaiseLogEntry(string.Format(CultureInfo.CurrentCulture, Resource1.UAEngineEventSource_PendingMessageListOverflow, endpoint, subscriptionId, limit, sequenceNumber), LogEntryType.Warning, 366);
        }

        /// <summary>
        /// Raises a Warning with eight slots: {0} connectSequenceNumber and {1} endpoint, then the
        /// new keep-alive and lifetime counts in {2} and {3}, the old ones in {4} and {5}, and the
        /// maxima in {6} and {7}. All six counts are uint, so a template with the order wrong
        /// shifts values silently instead of failing.
        /// </summary>
        internal void PublishingCountsAdjusted(int connectSequenceNumber, [NotNull] string endpoint, uint newKeepAliveCount, uint newLifetimeCount, uint oldKeepAliveCount, uint oldLifetimeCount, uint maxKeepAliveCount, uint maxLifetimeCount)
        {
            ContractUtils.RequiresNotNull(endpoint, "endpoint");
            // Depends on: Source\AlleRo\AlleRoToolkit\Resource1.resx#UAEngineEventSource_PublishingCountsAdjusted
            RaiseLogEntry(string.Format(CultureInfo.CurrentCulture, Resource1.UAEngineEventSource_PublishingCountsAdjusted, connectSequenceNumber, endpoint, newKeepAliveCount, newLifetimeCount, oldKeepAliveCount, oldLifetimeCount, maxKeepAliveCount, maxLifetimeCount), LogEntryType.Warning, 285);
        }

        /// <summary>
        /// Raises an Error with {0} connectSequenceNumber, {1} endpoint, {2} subscriptionId, {3}
        /// approximateCurrentDuration, {4} keepAliveCount, {5} publishingInterval and {6}
        /// probationaryPeriod. The two doubles follow the culture's decimal separator: 2500.5
        /// prints "2500.5" under en-US and "2500,5" under de-DE.
        /// </summary>
        internal void PublishingHalted(int connectSequenceNumber, [NotNull] string endpoint, uint subscriptionId, double approximateCurrentDuration, uint keepAliveCount, double publishingInterval, int probationaryPeriod)
        {
            ContractUtils.RequiresNotNull(endpoint, "endpoint");
            // Depends on: Source\AlleRo\AlleRoToolkit\Resource1.resx#UAEngineEventSource_PublishingHalted
            RaiseLogEntry(string.Format(CultureInfo.CurrentCulture, Resource1.UAEngineEventSource_PublishingHalted, connectSequenceNumber, endpoint, subscriptionId, approximateCurrentDuration, keepAliveCount, publishingInterval, probationaryPeriod), LogEntryType.Error, 279);
        }

        /// <summary>
        /// Raises a Warning with {0} connectSequenceNumber, {1} endpoint, {2} subscriptionId and
        /// {3} stoppedDuration. stoppedDuration is an int, so it has no fractional part, unlike the
        /// durations in PublishingHalted.
        /// </summary>
        internal void PublishingRecovered(int connectSequenceNumber, [NotNull] string endpoint, uint subscriptionId, int stoppedDuration)
        {
            ContractUtils.RequiresNotNull(endpoint, "endpoint");
            // Depends on: Source\AlleRo\AlleRoToolkit\Resource1.resx#UAEngineEventSource_PublishingRecovered
            RaiseLogEntry(string.Format(CultureInfo.CurrentCulture, Resource1.UAEngineEventSource_PublishingRecovered, connectSequenceNumber, endpoint, subscriptionId, stoppedDuration), LogEntryType.Warning, 280);
        }

        /// <summary>
        /// Takes the same seven slots as PublishingHalted but logs at Warning instead of Error. The
        /// caller picks the level by picking the method.
        /// </summary>
        internal void PublishingStopped(int connectSequenceNumber, [NotNull] string endpoint, uint subscriptionId, double approximateCurrentDuration, uint keepAliveCount, double publishingInterval, int probationaryPeriod)
        {
            ContractUtils.RequiresNotNull(endpoint, "endpoint");
            // Depends on: Source\AlleRo\AlleRoToolkit\Resource1.resx#UAEngineEventSource_PublishingStopped
            RaiseLogEntry(string.Format(CultureInfo.CurrentCulture, Resource1.UAEngineEventSource_PublishingStopped, connectSequenceNumber, endpoint, subscriptionId, approximateCurrentDuration, keepAliveCount, publishingInterval, probationaryPeriod), LogEntryType.Warning, 278);
        }

        /// <summary>
        /// Raises a Warning with {0} endpoint, {1} subscriptionId and {2} sequenceNumber.
        /// </summary>
        internal void PublishResponseSubscriptionIdUnknown([NotNull] string endpoint, uint subscriptionId, uint sequenceNumber)
        {
            ContractUtils.RequiresNotNull(endpoint, "endpoint");
            // Depends on: Source\AlleRo\AlleRoToolkit\Resource1.resx#UAEngineEventSource_PublishResponseSubscriptionIdUnknown
            RaiseLogEntry(string.Format(CultureInfo.CurrentCulture, Resource1.UAEngineEventSource_PublishResponseSubscriptionIdUnknown, endpoint, subscriptionId, sequenceNumber), LogEntryType.Warning, 306);
        }

        /// <summary>
        /// Raises a Warning with {0} connectSequenceNumber, {1} endpoint and {2} limit. It has the
        /// same shape and the same limit rule as KeepAliveQueueOverflow.
        /// </summary>
        internal void PublishStatusChangedQueueOverflow(int connectSequenceNumber, [NotNull] string endpoint, int limit)
        {
            ContractUtils.RequiresNotNull(endpoint, "endpoint");
            // This check is not compiled away like the plain Contract.Requires calls, so a limit
            // below 1 is reported as ArgumentOutOfRangeException.
            System.Diagnostics.Contracts.Contract.Requires<ArgumentOutOfRangeException>(limit > 0);
            // Depends on: Source\AlleRo\AlleRoToolkit\Resource1.resx#UAEngineEventSource_PublishStatusChangedQueueOverflow
            RaiseLogEntry(string.Format(CultureInfo.CurrentCulture, Resource1.UAEngineEventSource_PublishStatusChangedQueueOverflow, connectSequenceNumber, endpoint, limit), LogEntryType.Warning, 284);
        }

        /// <summary>
        /// Raises a Warning with {0} endpoint, {1} subscriptionId, {2} sequenceNumber, {3}
        /// publishTime and {4} utcNow. Both times are formatted with the current culture's default
        /// pattern.
        /// </summary>
        internal void PublishTimeAhead([NotNull] string endpoint, uint subscriptionId, uint sequenceNumber, System.DateTime publishTime, System.DateTime utcNow)
        {
            ContractUtils.RequiresNotNull(endpoint, "endpoint");
            // Depends on: Source\AlleRo\AlleRoToolkit\Resource1.resx#UAEngineEventSource_PublishTimeAhead
            RaiseLogEntry(string.Format(CultureInfo.CurrentCulture, Resource1.UAEngineEventSource_PublishTimeAhead, endpoint, subscriptionId, sequenceNumber, publishTime, utcNow), LogEntryType.Warning, 375);
        }

        /// <summary>
        /// Takes the same five slots as PublishTimeAhead. No comparison of the two times happens
        /// here, so which entry is raised is decided entirely by the caller.
        /// </summary>
        internal void PublishTimeStale([NotNull] string endpoint, uint subscriptionId, uint sequenceNumber, System.DateTime publishTime, System.DateTime utcNow)
        {
            ContractUtils.RequiresNotNull(endpoint, "endpoint");
            // Depends on: Source\AlleRo\AlleRoToolkit\Resource1.resx#UAEngineEventSource_PublishTimeStale
            RaiseLogEntry(string.Format(CultureInfo.CurrentCulture, Resource1.UAEngineEventSource_PublishTimeStale, endpoint, subscriptionId, sequenceNumber, publishTime, utcNow), LogEntryType.Warning, 374);
        }

        /// <summary>
        /// Raises a Warning with {0} endpoint, {1} subscriptionId, {2} messageCount, {3}
        /// fromSequenceNumber and {4} toSequenceNumber. Nothing here checks that the count fits the
        /// range; all three numbers are printed as given.
        /// </summary>
        internal void RepublishMissingMessages([NotNull] string endpoint, uint subscriptionId, int messageCount, uint fromSequenceNumber, uint toSequenceNumber)
        {
            ContractUtils.RequiresNotNull(endpoint, "endpoint");
            // Depends on: Source\AlleRo\AlleRoToolkit\Resource1.resx#UAEngineEventSource_RepublishMissingMessages
            RaiseLogEntry(string.Format(CultureInfo.CurrentCulture, Resource1.UAEngineEventSource_RepublishMissingMessages, endpoint, subscriptionId, messageCount, fromSequenceNumber, toSequenceNumber), LogEntryType.Warning, 368);
        }

        /// <summary>
        /// Raises an Information entry with {0} endpoint, {1} subscriptionId, {2}
        /// revisedLifetimeCount and {3} requestedLifetimeCount. The tolerance itself is not passed,
        /// so the entry shows only the two counts.
        /// </summary>
        internal void RevisedLifetimeCountAboveToleranceRange([NotNull] string endpoint, uint subscriptionId, uint revisedLifetimeCount, uint requestedLifetimeCount)
        {
            ContractUtils.RequiresNotNull(endpoint, "endpoint");
            // Depends on: Source\AlleRo\AlleRoToolkit\Resource1.resx#UAEngineEventSource_RevisedLifetimeCountAboveToleranceRange
            RaiseLogEntry(string.Format(CultureInfo.CurrentCulture, Resource1.UAEngineEventSource_RevisedLifetimeCountAboveToleranceRange, endpoint, subscriptionId, revisedLifetimeCount, requestedLifetimeCount), LogEntryType.Information, 273);
        }

        /// <summary>
        /// Raises a Warning with the four slots of RevisedLifetimeCountAboveToleranceRange plus {4}
        /// revisedMaxKeepAliveCount. It is the only lifetime-count entry here above Information
        /// level.
        /// </summary>
        internal void RevisedLifetimeCountBelowMinimum([NotNull] string endpoint, uint subscriptionId, uint revisedLifetimeCount, uint requestedLifetimeCount, uint revisedMaxKeepAliveCount)
        {
            ContractUtils.RequiresNotNull(endpoint, "endpoint");
            // Depends on: Source\AlleRo\AlleRoToolkit\Resource1.resx#UAEngineEventSource_RevisedLifetimeCountBelowMinimum
            RaiseLogEntry(string.Format(CultureInfo.CurrentCulture, Resource1.UAEngineEventSource_RevisedLifetimeCountBelowMinimum, endpoint, subscriptionId, revisedLifetimeCount, requestedLifetimeCount, revisedMaxKeepAliveCount), LogEntryType.Warning, 271);
        }

        /// <summary>
        /// Raises an Information entry with the same four slots as
        /// RevisedLifetimeCountAboveToleranceRange. The direction is conveyed only by which method
        /// is called.
        /// </summary>
        internal void RevisedLifetimeCountBelowToleranceRange([NotNull] string endpoint, uint subscriptionId, uint revisedLifetimeCount, uint requestedLifetimeCount)
        {
            ContractUtils.RequiresNotNull(endpoint, "endpoint");
            // Depends on: Source\AlleRo\AlleRoToolkit\Resource1.resx#UAEngineEventSource_RevisedLifetimeCountBelowToleranceRange
            RaiseLogEntry(string.Format(CultureInfo.CurrentCulture, Resource1.UAEngineEventSource_RevisedLifetimeCountBelowToleranceRange, endpoint, subscriptionId, revisedLifetimeCount, requestedLifetimeCount), LogEntryType.Information, 272);
        }

        /// <summary>
        /// Raises an Information entry with the same four slots as the other lifetime-count
        /// entries, separated from them by template and integer.
        /// </summary>
        internal void RevisedLifetimeCountDifferent([NotNull] string endpoint, uint subscriptionId, uint revisedLifetimeCount, uint requestedLifetimeCount)
        {
            ContractUtils.RequiresNotNull(endpoint, "endpoint");
            // Depends on: Source\AlleRo\AlleRoToolkit\Resource1.resx#UAEngineEventSource_RevisedLifetimeCountDifferent
            RaiseLogEntry(string.Format(CultureInfo.CurrentCulture, Resource1.UAEngineEventSource_RevisedLifetimeCountDifferent, endpoint, subscriptionId, revisedLifetimeCount, requestedLifetimeCount), LogEntryType.Information, 270);
        }

        /// <summary>
        /// Raises an Information entry with {0} endpoint, {1} subscriptionId, {2}
        /// revisedMaxKeepAliveCount and {3} requestedMaxKeepAliveCount.
        /// </summary>
        internal void RevisedMaxKeepAliveCountAboveToleranceRange([NotNull] string endpoint, uint subscriptionId, uint revisedMaxKeepAliveCount, uint requestedMaxKeepAliveCount)
        {
            ContractUtils.RequiresNotNull(endpoint, "endpoint");
            // Depends on: Source\AlleRo\AlleRoToolkit\Resource1.resx#UAEngineEventSource_RevisedMaxKeepAliveCountAboveToleranceRange
            RaiseLogEntry(string.Format(CultureInfo.CurrentCulture, Resource1.UAEngineEventSource_RevisedMaxKeepAliveCountAboveToleranceRange, endpoint, subscriptionId, revisedMaxKeepAliveCount, requestedMaxKeepAliveCount), LogEntryType.Information, 258);
        }

        /// <summary>
        /// Raises an Information entry with the same slots as
        /// RevisedMaxKeepAliveCountAboveToleranceRange.
        /// </summary>
        internal void RevisedMaxKeepAliveCountBelowToleranceRange([NotNull] string endpoint, uint subscriptionId, uint revisedMaxKeepAliveCount, uint requestedMaxKeepAliveCount)
        {
            ContractUtils.RequiresNotNull(endpoint, "endpoint");
            // Depends on: Source\AlleRo\AlleRoToolkit\Resource1.resx#UAEngineEventSource_RevisedMaxKeepAliveCountBelowToleranceRange
            RaiseLogEntry(string.Format(CultureInfo.CurrentCulture, Resource1.UAEngineEventSource_RevisedMaxKeepAliveCountBelowToleranceRange, endpoint, subscriptionId, revisedMaxKeepAliveCount, requestedMaxKeepAliveCount), LogEntryType.Information, 257);
        }

        /// <summary>
        /// Raises an Information entry with the same four keep-alive slots again. The tolerance
        /// bounds are not part of the text.
        /// </summary>
        internal void RevisedMaxKeepAliveCountDifferent([NotNull] string endpoint, uint subscriptionId, uint revisedMaxKeepAliveCount, uint requestedMaxKeepAliveCount)
        {
            ContractUtils.RequiresNotNull(endpoint, "endpoint");
            // Depends on: Source\AlleRo\AlleRoToolkit\Resource1.resx#UAEngineEventSource_RevisedMaxKeepAliveCountDifferent
            RaiseLogEntry(string.Format(CultureInfo.CurrentCulture, Resource1.UAEngineEventSource_RevisedMaxKeepAliveCountDifferent, endpoint, subscriptionId, revisedMaxKeepAliveCount, requestedMaxKeepAliveCount), LogEntryType.Information, 256);
        }

        /// <summary>
        /// Raises an Information entry with {0} endpoint, {1} subscriptionId, {2}
        /// revisedPublishingInterval as a double and {3} requestedPublishingInterval as an int.
        /// With revised 1000.5 and requested 1000, en-US output is "1000.5" and "1000". A
        /// whole-number double such as 1000.0 also prints "1000".
        /// </summary>
        internal void RevisedPublishingIntervalAboveToleranceRange([NotNull] string endpoint, uint subscriptionId, double revisedPublishingInterval, int requestedPublishingInterval)
        {
            ContractUtils.RequiresNotNull(endpoint, "endpoint");
            // Depends on: Source\AlleRo\AlleRoToolkit\Resource1.resx#UAEngineEventSource_RevisedPublishingIntervalAboveToleranceRange
            RaiseLogEntry(string.Format(CultureInfo.CurrentCulture, Resource1.UAEngineEventSource_RevisedPublishingIntervalAboveToleranceRange, endpoint, subscriptionId, revisedPublishingInterval, requestedPublishingInterval), LogEntryType.Information, 251);
        }

        /// <summary>
        /// Raises an Information entry with the same mixed double and int slots as
        /// RevisedPublishingIntervalAboveToleranceRange.
        /// </summary>
        internal void RevisedPublishingIntervalBelowToleranceRange([NotNull] string endpoint, uint subscriptionId, double revisedPublishingInterval, int requestedPublishingInterval)
        {
            ContractUtils.RequiresNotNull(endpoint, "endpoint");
            // Depends on: Source\AlleRo\AlleRoToolkit\Resource1.resx#UAEngineEventSource_RevisedPublishingIntervalBelowToleranceRange
            RaiseLogEntry(string.Format(CultureInfo.CurrentCulture, Resource1.UAEngineEventSource_RevisedPublishingIntervalBelowToleranceRange, endpoint, subscriptionId, revisedPublishingInterval, requestedPublishingInterval), LogEntryType.Information, 250);
        }

        /// <summary>
        /// Raises an Information entry with the same four slots. Because the two intervals are
        /// formatted separately, a requested 250 and a revised 250.0 print identically.
        /// </summary>
        internal void RevisedPublishingIntervalDifferent([NotNull] string endpoint, uint subscriptionId, double revisedPublishingInterval, int requestedPublishingInterval)
        {
            ContractUtils.RequiresNotNull(endpoint, "endpoint");
            // Depends on: Source\AlleRo\AlleRoToolkit\Resource1.resx#UAEngineEventSource_RevisedPublishingIntervalDifferent
            RaiseLogEntry(string.Format(CultureInfo.CurrentCulture, Resource1.UAEngineEventSource_RevisedPublishingIntervalDifferent, endpoint, subscriptionId, revisedPublishingInterval, requestedPublishingInterval), LogEntryType.Information, 249);
        }

        /// <summary>
        /// Raises an Information entry with {0} endpoint, {1} revisedQueueSize and {2}
        /// effectiveRequestedQueueSize. Unlike the interval and count entries, no subscriptionId is
        /// passed.
        /// </summary>
        internal void RevisedQueueSizeAboveToleranceRange([NotNull] string endpoint, uint revisedQueueSize, uint effectiveRequestedQueueSize)
        {
            ContractUtils.RequiresNotNull(endpoint, "endpoint");
            // Depends on: Source\AlleRo\AlleRoToolkit\Resource1.resx#UAEngineEventSource_RevisedQueueSizeAboveToleranceRange
            RaiseLogEntry(string.Format(CultureInfo.CurrentCulture, Resource1.UAEngineEventSource_RevisedQueueSizeAboveToleranceRange, endpoint, revisedQueueSize, effectiveRequestedQueueSize), LogEntryType.Information, 265);
        }

        /// <summary>
        /// Raises an Information entry with the same three slots as
        /// RevisedQueueSizeAboveToleranceRange.
        /// </summary>
        internal void RevisedQueueSizeBelowToleranceRange([NotNull] string endpoint, uint revisedQueueSize, uint effectiveRequestedQueueSize)
        {
            ContractUtils.RequiresNotNull(endpoint, "endpoint");
            // Depends on: Source\AlleRo\AlleRoToolkit\Resource1.resx#UAEngineEventSource_RevisedQueueSizeBelowToleranceRange
            RaiseLogEntry(string.Format(CultureInfo.CurrentCulture, Resource1.UAEngineEventSource_RevisedQueueSizeBelowToleranceRange, endpoint, revisedQueueSize, effectiveRequestedQueueSize), LogEntryType.Information, 266);
        }

        /// <summary>
        /// Raises an Information entry with the same three queue-size slots. Only the template and
        /// the integer differ from its siblings.
        /// </summary>
        internal void RevisedQueueSizeDifferent([NotNull] string endpoint, uint revisedQueueSize, uint effectiveRequestedQueueSize)
        {
            ContractUtils.RequiresNotNull(endpoint, "endpoint");
            // Depends on: Source\AlleRo\AlleRoToolkit\Resource1.resx#UAEngineEventSource_RevisedQueueSizeDifferent
            RaiseLogEntry(string.Format(CultureInfo.CurrentCulture, Resource1.UAEngineEventSource_RevisedQueueSizeDifferent, endpoint, revisedQueueSize, effectiveRequestedQueueSize), LogEntryType.Information, 263);
        }

        /// <summary>
        /// Raises a Warning with {0} endpoint and {1} revisedQueueSize only, so no requested size
        /// is available for comparison in the text.
        /// </summary>
        internal void RevisedQueueSizeInvalid([NotNull] string endpoint, uint revisedQueueSize)
        {
            ContractUtils.RequiresNotNull(endpoint, "endpoint");
            // Depends on: Source\AlleRo\AlleRoToolkit\Resource1.resx#UAEngineEventSource_RevisedQueueSizeInvalid
            RaiseLogEntry(string.Format(CultureInfo.CurrentCulture, Resource1.UAEngineEventSource_RevisedQueueSizeInvalid, endpoint, revisedQueueSize), LogEntryType.Warning, 264);
        }

        /// <summary>
        /// Raises a Warning with {0} endpoint and {1} revisedQueueSize. It takes the same two slots
        /// as RevisedQueueSizeInvalid.
        /// </summary>
        internal void RevisedQueueSizeIsNotOne([NotNull] string endpoint, uint revisedQueueSize)
        {
            ContractUtils.RequiresNotNull(endpoint, "endpoint");
            // Depends on: Source\AlleRo\AlleRoToolkit\Resource1.resx#UAEngineEventSource_RevisedQueueSizeIsNotOne
            RaiseLogEntry(string.Format(CultureInfo.CurrentCulture, Resource1.UAEngineEventSource_RevisedQueueSizeIsNotOne, endpoint, revisedQueueSize), LogEntryType.Warning, 267);
        }

        /// <summary>
        /// Raises an Information entry with {0} endpoint, {1} revisedSamplingInterval and {2}
        /// requestedSamplingInterval. Both are doubles, so fractional values such as 0.5 print with
        /// the culture's decimal separator.
        /// </summary>
        internal void RevisedSamplingIntervalAboveToleranceRange([NotNull] string endpoint, double revisedSamplingInterval, double requestedSamplingInterval)
        {
            ContractUtils.RequiresNotNull(endpoint, "endpoint");
            // Depends on: Source\AlleRo\AlleRoToolkit\Resource1.resx#UAEngineEventSource_RevisedSamplingIntervalAboveToleranceRange
            RaiseLogEntry(string.Format(CultureInfo.CurrentCulture, Resource1.UAEngineEventSource_RevisedSamplingIntervalAboveToleranceRange, endpoint, revisedSamplingInterval, requestedSamplingInterval), LogEntryType.Information, 255);
        }

        /// <summary>
        /// Raises an Information entry with the same slots as
        /// RevisedSamplingIntervalAboveToleranceRange.
        /// </summary>
        internal void RevisedSamplingIntervalBelowToleranceRange([NotNull] string endpoint, double revisedSamplingInterval, double requestedSamplingInterval)
        {
            ContractUtils.RequiresNotNull(endpoint, "endpoint");
            // Depends on: Source\AlleRo\AlleRoToolkit\Resource1.resx#UAEngineEventSource_RevisedSamplingIntervalBelowToleranceRange
            RaiseLogEntry(string.Format(CultureInfo.CurrentCulture, Resource1.UAEngineEventSource_RevisedSamplingIntervalBelowToleranceRange, endpoint, revisedSamplingInterval, requestedSamplingInterval), LogEntryType.Information, 254);
        }

        /// <summary>
        /// Raises an Information entry with the same three sampling slots, distinguished only by
        /// template and integer.
        /// </summary>
        internal void RevisedSamplingIntervalDifferent([NotNull] string endpoint, double revisedSamplingInterval, double requestedSamplingInterval)
        {
            ContractUtils.RequiresNotNull(endpoint, "endpoint");
            // Depends on: Source\AlleRo\AlleRoToolkit\Resource1.resx#UAEngineEventSource_RevisedSamplingIntervalDifferent
            RaiseLogEntry(string.Format(CultureInfo.CurrentCulture, Resource1.UAEngineEventSource_RevisedSamplingIntervalDifferent, endpoint, revisedSamplingInterval, requestedSamplingInterval), LogEntryType.Information, 253);
        }

        /// <summary>
        /// Raises a Warning with {0} endpoint and {1} revisedSamplingInterval. A double may also be
        /// NaN or infinite, and string.Format prints those using the current culture's NaN and
        /// infinity symbols.
        /// </summary>
        internal void RevisedSamplingIntervalInvalid([NotNull] string endpoint, double revisedSamplingInterval)
        {
            ContractUtils.RequiresNotNull(endpoint, "endpoint");
            // Depends on: Source\AlleRo\AlleRoToolkit\Resource1.resx#UAEngineEventSource_RevisedSamplingIntervalInvalid
            RaiseLogEntry(string.Format(CultureInfo.CurrentCulture, Resource1.UAEngineEventSource_RevisedSamplingIntervalInvalid, endpoint, revisedSamplingInterval), LogEntryType.Warning, 252);
        }

        /// <summary>
        /// Raises a Warning with {0} endpoint and {1} millisecondsRequestedSessionTimeout, a uint
        /// printed in decimal.
        /// </summary>
        internal void RequestedSessionTimeoutUnusuallyLong([NotNull] string endpoint, uint millisecondsRequestedSessionTimeout)
        {
            ContractUtils.RequiresNotNull(endpoint, "endpoint");
            // Depends on: Source\AlleRo\AlleRoToolkit\Resource1.resx#UAEngineEventSource_RequestedSessionTimeoutUnusuallyLong
            RaiseLogEntry(string.Format(CultureInfo.CurrentCulture, Resource1.UAEngineEventSource_RequestedSessionTimeoutUnusuallyLong, endpoint, millisecondsRequestedSessionTimeout), LogEntryType.Warning, 354);
        }

        /// <summary>
        /// Raises a Warning with the same two slots as RequestedSessionTimeoutUnusuallyLong.
        /// </summary>
        internal void RequestedSessionTimeoutUnusuallyShort([NotNull] string endpoint, uint millisecondsRequestedSessionTimeout)
        {
            ContractUtils.RequiresNotNull(endpoint, "endpoint");
            // Depends on: Source\AlleRo\AlleRoToolkit\Resource1.resx#UAEngineEventSource_RequestedSessionTimeoutUnusuallyShort
            RaiseLogEntry(string.Format(CultureInfo.CurrentCulture, Resource1.UAEngineEventSource_RequestedSessionTimeoutUnusuallyShort, endpoint, millisecondsRequestedSessionTimeout), LogEntryType.Warning, 353);
        }

        /// <summary>
        /// Raises a Warning with {0} endpoint, {1} millisecondsRevisedSessionTimeout and {2}
        /// shortestAllowed. Both are doubles and follow the culture's decimal separator.
        /// </summary>
        internal void RevisedSessionTimeoutBelowMinimum([NotNull] string endpoint, double millisecondsRevisedSessionTimeout, double shortestAllowed)
        {
            ContractUtils.RequiresNotNull(endpoint, "endpoint");
            // Depends on: Source\AlleRo\AlleRoToolkit\Resource1.resx#UAEngineEventSource_RevisedSessionTimeoutBelowMinimum
            RaiseLogEntry(string.Format(CultureInfo.CurrentCulture, Resource1.UAEngineEventSource_RevisedSessionTimeoutBelowMinimum, endpoint, millisecondsRevisedSessionTimeout, shortestAllowed), LogEntryType.Warning, 351);
        }

        /// <summary>
        /// Raises an Information entry with {0} endpoint, {1} the revised timeout as a double and
        /// {2} the requested timeout as a uint. It mixes types in the same way as the
        /// publishing-interval entries.
        /// </summary>
        internal void RevisedSessionTimeoutDifferent([NotNull] string endpoint, double millisecondsRevisedSessionTimeout, uint millisecondsRequestedSessionTimeout)
        {
            ContractUtils.RequiresNotNull(endpoint, "endpoint");
            // Depends on: Source\AlleRo\AlleRoToolkit\Resource1.resx#UAEngineEventSource_RevisedSessionTimeoutDifferent
            RaiseLogEntry(string.Format(CultureInfo.CurrentCulture, Resource1.UAEngineEventSource_RevisedSessionTimeoutDifferent, endpoint, millisecondsRevisedSessionTimeout, millisecondsRequestedSessionTimeout), LogEntryType.Information, 355);
        }

        /// <summary>
        /// Raises an Information entry with the same slots and types as
        /// RevisedSessionTimeoutDifferent.
        /// </summary>
        internal void RevisedSessionTimeoutUnusuallyExtended([NotNull] string endpoint, double millisecondsRevisedSessionTimeout, uint millisecondsRequestedSessionTimeout)
        {
            ContractUtils.RequiresNotNull(endpoint, "endpoint");
            // Depends on: Source\AlleRo\AlleRoToolkit\Resource1.resx#UAEngineEventSource_RevisedSessionTimeoutUnusuallyExtended
            RaiseLogEntry(string.Format(CultureInfo.CurrentCulture, Resource1.UAEngineEventSource_RevisedSessionTimeoutUnusuallyExtended, endpoint, millisecondsRevisedSessionTimeout, millisecondsRequestedSessionTimeout), LogEntryType.Information, 356);
        }

        /// <summary>
        /// Raises a Warning with {0} endpoint and {1} millisecondsRevisedSessionTimeout. Its
        /// counterpart RevisedSessionTimeoutUnusuallyShort logs at Information.
        /// </summary>
        internal void RevisedSessionTimeoutUnusuallyLong([NotNull] string endpoint, double millisecondsRevisedSessionTimeout)
        {
            ContractUtils.RequiresNotNull(endpoint, "endpoint");
            // Depends on: Source\AlleRo\AlleRoToolkit\Resource1.resx#UAEngineEventSource_RevisedSessionTimeoutUnusuallyLong
            RaiseLogEntry(string.Format(CultureInfo.CurrentCulture, Resource1.UAEngineEventSource_RevisedSessionTimeoutUnusuallyLong, endpoint, millisecondsRevisedSessionTimeout), LogEntryType.Warning, 352);
        }

        /// <summary>
        /// Raises an Information entry with the same two slots as
        /// RevisedSessionTimeoutUnusuallyLong.
        /// </summary>
        internal void RevisedSessionTimeoutUnusuallyShort([NotNull] string endpoint, double millisecondsRevisedSessionTimeout)
        {
            ContractUtils.RequiresNotNull(endpoint, "endpoint");
            // Depends on: Source\AlleRo\AlleRoToolkit\Resource1.resx#UAEngineEventSource_RevisedSessionTimeoutUnusuallyShort
            RaiseLogEntry(string.Format(CultureInfo.CurrentCulture, Resource1.UAEngineEventSource_RevisedSessionTimeoutUnusuallyShort, endpoint, millisecondsRevisedSessionTimeout), LogEntryType.Information, 357);
        }

        /// <summary>
        /// Raises an Information entry with {0} provider and {1} message, both required and
        /// inserted verbatim.
        /// </summary>
        internal void SdkConfigurationProviderFailure([NotNull] string provider, [NotNull] string message)
        {
            ContractUtils.RequiresNotNull(provider, "provider");
            ContractUtils.RequiresNotNull(message, "message");
            // Depends on: Source\AlleRo\AlleRoToolkit\Resource1.resx#UAEngineEventSource_SdkConfigurationProviderFailure
            RaiseLogEntry(string.Format(CultureInfo.CurrentCulture, Resource1.UAEngineEventSource_SdkConfigurationProviderFailure, provider, message), LogEntryType.Information, 101);
        }

        /// <summary>
        /// Raises an Information entry with the single slot {0} provider.
        /// </summary>
        internal void SdkConfigurationProviderSuccess([NotNull] string provider)
        {
            ContractUtils.RequiresNotNull(provider, "provider");
            // Depends on: Source\AlleRo\AlleRoToolkit\Resource1.resx#UAEngineEventSource_SdkConfigurationProviderSuccess
            RaiseLogEntry(string.Format(CultureInfo.CurrentCulture, Resource1.UAEngineEventSource_SdkConfigurationProviderSuccess, provider), LogEntryType.Information, 100);
        }

        /// <summary>
        /// Raises a Verbose entry with {0} discoveryEndpoint, {1} selectedEndpoint and {2}
        /// securityMode. The mode is passed as text, so it appears as the caller rendered it.
        /// </summary>
        internal void SelectedEndpointDoesNotUseSecurity([NotNull] string discoveryEndpoint, [NotNull] string selectedEndpoint, [NotNull] string securityMode)
        {
            ContractUtils.RequiresNotNull(discoveryEndpoint, "discoveryEndpoint");
            ContractUtils.RequiresNotNull(selectedEndpoint, "selectedEndpoint");
            ContractUtils.RequiresNotNull(securityMode, "securityMode");
            // Depends on: Source\AlleRo\AlleRoToolkit\Resource1.resx#UAEngineEventSource_SelectedEndpointDoesNotUseSecurity
            RaiseLogEntry(string.Format(CultureInfo.CurrentCulture, Resource1.UAEngineEventSource_SelectedEndpointDoesNotUseSecurity, discoveryEndpoint, selectedEndpoint, securityMode), LogEntryType.Verbose, 146);
        }

        /// <summary>
        /// Raises a Verbose entry with {0} discoveryEndpoint and {1} original.
        /// </summary>
        internal void SelectedEndpointSiteAndPortNotOverriden([NotNull] string discoveryEndpoint, [NotNull] string original)
        {
            ContractUtils.RequiresNotNull(discoveryEndpoint, "discoveryEndpoint");
            ContractUtils.RequiresNotNull(original, "original");
            // Depends on: Source\AlleRo\AlleRoToolkit\Resource1.resx#UAEngineEventSource_SelectedEndpointSiteAndPortNotOverriden
            RaiseLogEntry(string.Format(CultureInfo.CurrentCulture, Resource1.UAEngineEventSource_SelectedEndpointSiteAndPortNotOverriden, discoveryEndpoint, original), LogEntryType.Verbose, 133);
        }

        /// <summary>
        /// Raises a Verbose entry with {0} discoveryEndpoint, {1} original and {2} replacement, so
        /// the template can show both forms side by side.
        /// </summary>
        internal void SelectedEndpointSiteOrPortOverriden([NotNull] string discoveryEndpoint, [NotNull] string original, [NotNull] string replacement)
        {
            ContractUtils.RequiresNotNull(discoveryEndpoint, "discoveryEndpoint");
            ContractUtils.RequiresNotNull(original, "original");
            ContractUtils.RequiresNotNull(replacement, "replacement");
            // Depends on: Source\AlleRo\AlleRoToolkit\Resource1.resx#UAEngineEventSource_SelectedEndpointSiteOrPortOverriden
            RaiseLogEntry(string.Format(CultureInfo.CurrentCulture, Resource1.UAEngineEventSource_SelectedEndpointSiteOrPortOverriden, discoveryEndpoint, original, replacement), LogEntryType.Verbose, 134);
        }

        /// <summary>
        /// Raises a Verbose entry with the same three slots as SelectedEndpointDoesNotUseSecurity.
        /// </summary>
        internal void SelectedEndpointUsesSecurity([NotNull] string discoveryEndpoint, [NotNull] string selectedEndpoint, [NotNull] string securityMode)
        {
            ContractUtils.RequiresNotNull(discoveryEndpoint, "discoveryEndpoint");
            ContractUtils.RequiresNotNull(selectedEndpoint, "selectedEndpoint");
            ContractUtils.RequiresNotNull(securityMode, "securityMode");
            // Depends on: Source\AlleRo\AlleRoToolkit\Resource1.resx#UAEngineEventSource_SelectedEndpointUsesSecurity
            RaiseLogEntry(string.Format(CultureInfo.CurrentCulture, Resource1.UAEngineEventSource_SelectedEndpointUsesSecurity, discoveryEndpoint, selectedEndpoint, securityMode), LogEntryType.Verbose, 145);
        }

        /// <summary>
        /// Raises a Warning with {0} discoveryEndpoint, {1} selectedEndpoint, {2} securityPolicyUri
        /// and {3} transportProfileUri. All four must be non-null.
        /// </summary>
        internal void SelectedEndpointWithZeroSecurityLevel([NotNull] string discoveryEndpoint, [NotNull] string selectedEndpoint, [NotNull] string securityPolicyUri, [NotNull] string transportProfileUri)
        {
            ContractUtils.RequiresNotNull(discoveryEndpoint, "discoveryEndpoint");
            ContractUtils.RequiresNotNull(selectedEndpoint, "selectedEndpoint");
            ContractUtils.RequiresNotNull(securityPolicyUri, "securityPolicyUri");
            ContractUtils.RequiresNotNull(transportProfileUri, "transportProfileUri");
            // Depends on: Source\AlleRo\AlleRoToolkit\Resource1.resx#UAEngineEventSource_SelectedEndpointWithZeroSecurityLevel
            RaiseLogEntry(string.Format(CultureInfo.CurrentCulture, Resource1.UAEngineEventSource_SelectedEndpointWithZeroSecurityLevel, discoveryEndpoint, selectedEndpoint, securityPolicyUri, transportProfileUri), LogEntryType.Warning, 143);
        }

        /// <summary>
        /// Raises a Warning with {0} endpoint, {1} sequenceNumber, {2} retransmitSequenceNumber and
        /// {3} subscriptionId. subscriptionId is last here, whereas most subscription entries put
        /// it at {1}.
        /// </summary>
        internal void SequenceNumberNotAsRequested([NotNull] string endpoint, uint sequenceNumber, uint retransmitSequenceNumber, uint subscriptionId)
        {
            ContractUtils.RequiresNotNull(endpoint, "endpoint");
            // Depends on: Source\AlleRo\AlleRoToolkit\Resource1.resx#UAEngineEventSource_SequenceNumberNotAsRequested
            RaiseLogEntry(string.Format(CultureInfo.CurrentCulture, Resource1.UAEngineEventSource_SequenceNumberNotAsRequested, endpoint, sequenceNumber, retransmitSequenceNumber, subscriptionId), LogEntryType.Warning, 339);
        }

        /// <summary>
        /// Raises a Warning with {0} endpoint, {1} sequenceNumber and {2} subscriptionId.
        /// </summary>
        internal void SequenceNumberReused([NotNull] string endpoint, uint sequenceNumber, uint subscriptionId)
        {
            ContractUtils.RequiresNotNull(endpoint, "endpoint");
            // Depends on: Source\AlleRo\AlleRoToolkit\Resource1.resx#UAEngineEventSource_SequenceNumberReused
            RaiseLogEntry(string.Format(CultureInfo.CurrentCulture, Resource1.UAEngineEventSource_SequenceNumberReused, endpoint, sequenceNumber, subscriptionId), LogEntryType.Warning, 336);
        }

        /// <summary>
        /// Raises a Warning with {0} endpoint and {1} subscriptionId. The sequence number is not
        /// passed.
        /// </summary>
        internal void SequenceNumberZero([NotNull] string endpoint, uint subscriptionId)
        {
            ContractUtils.RequiresNotNull(endpoint, "endpoint");
            // Depends on: Source\AlleRo\AlleRoToolkit\Resource1.resx#UAEngineEventSource_SequenceNumberZero
            RaiseLogEntry(string.Format(CultureInfo.CurrentCulture, Resource1.UAEngineEventSource_SequenceNumberZero, endpoint, subscriptionId), LogEntryType.Warning, 334);
        }

        /// <summary>
        /// Raises a Warning with {0} discoveryEndpoint and {1} url.
        /// </summary>
        internal void ServerFoundBaseUrlDuplicate([NotNull] string discoveryEndpoint, [NotNull] string url)
        {
            ContractUtils.RequiresNotNull(discoveryEndpoint, "discoveryEndpoint");
            ContractUtils.RequiresNotNull(url, "url");
            // Depends on: Source\AlleRo\AlleRoToolkit\Resource1.resx#UAEngineEventSource_ServerFoundBaseUrlDuplicate
            RaiseLogEntry(string.Format(CultureInfo.CurrentCulture, Resource1.UAEngineEventSource_ServerFoundBaseUrlDuplicate, discoveryEndpoint, url), LogEntryType.Warning, 205);
        }

        /// <summary>
        /// Raises a Warning with the same two slots as ServerFoundBaseUrlDuplicate.
        /// </summary>
        internal void ServerOnNetworkFoundBaseUrlDuplicate([NotNull] string discoveryEndpoint, [NotNull] string url)
        {
            ContractUtils.RequiresNotNull(discoveryEndpoint, "discoveryEndpoint");
            ContractUtils.RequiresNotNull(url, "url");
            // Depends on: Source\AlleRo\AlleRoToolkit\Resource1.resx#UAEngineEventSource_ServerOnNetworkFoundBaseUrlDuplicate
            RaiseLogEntry(string.Format(CultureInfo.CurrentCulture, Resource1.UAEngineEventSource_ServerOnNetworkFoundBaseUrlDuplicate, discoveryEndpoint, url), LogEntryType.Warning, 204);
        }

        /// <summary>
        /// Raises an Information entry with {0} connectSequenceNumber, {1} endpoint and {2} error.
        /// </summary>
        internal void SessionCloseFailure(int connectSequenceNumber, [NotNull] string endpoint, [NotNull] string error)
        {
            ContractUtils.RequiresNotNull(endpoint, "endpoint");
            ContractUtils.RequiresNotNull(error, "error");
            // Depends on: Source\AlleRo\AlleRoToolkit\Resource1.resx#UAEngineEventSource_SessionCloseFailure
            RaiseLogEntry(string.Format(CultureInfo.CurrentCulture, Resource1.UAEngineEventSource_SessionCloseFailure, connectSequenceNumber, endpoint, error), LogEntryType.Information, 135);
        }

        /// <summary>
        /// Raises an Information entry with {0} connectSequenceNumber and {1} endpoint.
        /// connectSequenceNumber has no contract anywhere in this file, so any int, including 0 or
        /// a negative value, is printed.
        /// </summary>
        internal void SessionConnecting(int connectSequenceNumber, [NotNull] string endpoint)
        {
            ContractUtils.RequiresNotNull(endpoint, "endpoint");
            // Depends on: Source\AlleRo\AlleRoToolkit\Resource1.resx#UAEngineEventSource_SessionConnecting
            RaiseLogEntry(string.Format(CultureInfo.CurrentCulture, Resource1.UAEngineEventSource_SessionConnecting, connectSequenceNumber, endpoint), LogEntryType.Information, 138);
        }

        /// <summary>
        /// Raises an Information entry with {0} connectSequenceNumber, {1} endpoint and {2}
        /// sessionId, the id given as text.
        /// </summary>
        internal void SessionConnectSuccess(int connectSequenceNumber, [NotNull] string endpoint, [NotNull] string sessionId)
        {
            ContractUtils.RequiresNotNull(endpoint, "endpoint");
            ContractUtils.RequiresNotNull(sessionId, "sessionId");
            // Depends on: Source\AlleRo\AlleRoToolkit\Resource1.resx#UAEngineEventSource_SessionConnectSuccess
            RaiseLogEntry(string.Format(CultureInfo.CurrentCulture, Resource1.UAEngineEventSource_SessionConnectSuccess, connectSequenceNumber, endpoint, sessionId), LogEntryType.Information, 102);
        }

        /// <summary>
        /// Takes the same three slots as SessionCloseFailure but logs at Error level.
        /// </summary>
        internal void SessionConnectFailure(int connectSequenceNumber, [NotNull] string endpoint, [NotNull] string error)
        {
            ContractUtils.RequiresNotNull(endpoint, "endpoint");
            ContractUtils.RequiresNotNull(error, "error");
            // Depends on: Source\AlleRo\AlleRoToolkit\Resource1.resx#UAEngineEventSource_SessionConnectFailure
            RaiseLogEntry(string.Format(CultureInfo.CurrentCulture, Resource1.UAEngineEventSource_SessionConnectFailure, connectSequenceNumber, endpoint, error), LogEntryType.Error, 136);
        }

        /// <summary>
        /// Raises an Information entry with {0} connectSequenceNumber and {1} endpoint.
        /// </summary>
        internal void SessionDisconnecting(int connectSequenceNumber, [NotNull] string endpoint)
        {
            ContractUtils.RequiresNotNull(endpoint, "endpoint");
            // Depends on: Source\AlleRo\AlleRoToolkit\Resource1.resx#UAEngineEventSource_SessionDisconnecting
            RaiseLogEntry(string.Format(CultureInfo.CurrentCulture, Resource1.UAEngineEventSource_SessionDisconnecting, connectSequenceNumber, endpoint), LogEntryType.Information, 137);
        }

        /// <summary>
        /// Raises an Information entry with the same two slots as SessionDisconnecting.
        /// </summary>
        internal void SessionDisconnected(int connectSequenceNumber, [NotNull] string endpoint)
        {
            ContractUtils.RequiresNotNull(endpoint, "endpoint");
            // Depends on: Source\AlleRo\AlleRoToolkit\Resource1.resx#UAEngineEventSource_SessionDisconnected
            RaiseLogEntry(string.Format(CultureInfo.CurrentCulture, Resource1.UAEngineEventSource_SessionDisconnected, connectSequenceNumber, endpoint), LogEntryType.Information, 139);
        }

        /// <summary>
        /// Raises an Information entry with six slots: {0} connectSequenceNumber, {1}
        /// discoveryEndpoint, {2} endpointUrl, {3} messageSecurity, {4} securityPolicy and {5}
        /// transportProfile. Every one except the first is a string that must be non-null.
        /// </summary>
        internal void SessionEndpointSelected(int connectSequenceNumber, [NotNull] string discoveryEndpoint, [NotNull] string endpointUrl, [NotNull] string messageSecurity, [NotNull] string securityPolicy, [NotNull] string transportProfile)
        {
            ContractUtils.RequiresNotNull(discoveryEndpoint, "discoveryEndpoint");
            ContractUtils.RequiresNotNull(endpointUrl, "endpointUrl");
            ContractUtils.RequiresNotNull(messageSecurity, "messageSecurity");
            ContractUtils.RequiresNotNull(securityPolicy, "securityPolicy");
            ContractUtils.RequiresNotNull(transportProfile, "transportProfile");
            // Depends on: Source\AlleRo\AlleRoToolkit\Resource1.resx#UAEngineEventSource_SessionEndpointSelected
            RaiseLogEntry(string.Format(CultureInfo.CurrentCulture, Resource1.UAEngineEventSource_SessionEndpointSelected, connectSequenceNumber, discoveryEndpoint, endpointUrl, messageSecurity, securityPolicy, transportProfile), LogEntryType.Information, 141);
        }

        /// <summary>
        /// Raises a Warning with {0} endpoint and {1} sessionId.
        /// </summary>
        internal void SessionIdDuplicate([NotNull] string endpoint, [NotNull] string sessionId)
        {
            ContractUtils.RequiresNotNull(endpoint, "endpoint");
            ContractUtils.RequiresNotNull(sessionId, "sessionId");
            // Depends on: Source\AlleRo\AlleRoToolkit\Resource1.resx#UAEngineEventSource_SessionIdDuplicate
            RaiseLogEntry(string.Format(CultureInfo.CurrentCulture, Resource1.UAEngineEventSource_SessionIdDuplicate, endpoint, sessionId), LogEntryType.Warning, 323);
        }

        /// <summary>
        /// Raises a Warning with the single slot {0} endpoint.
        /// </summary>
        internal void SessionIdNull([NotNull] string endpoint)
        {
            ContractUtils.RequiresNotNull(endpoint, "endpoint");
            // Depends on: Source\AlleRo\AlleRoToolkit\Resource1.resx#UAEngineEventSource_SessionIdNull
            RaiseLogEntry(string.Format(CultureInfo.CurrentCulture, Resource1.UAEngineEventSource_SessionIdNull, endpoint), LogEntryType.Warning, 322);
        }

        /// <summary>
        /// Raises a Warning with only {0} endpoint, a sibling of SessionIdNull. Empty and null are
        /// told apart by which method is called, not by any argument.
        /// </summary>
        internal void SessionIdStringEmpty([NotNull] string endpoint)
        {
            ContractUtils.RequiresNotNull(endpoint, "endpoint");
            // Depends on: Source\AlleRo\AlleRoToolkit\Resource1.resx#UAEngineEventSource_SessionIdStringEmpty
            RaiseLogEntry(string.Format(CultureInfo.CurrentCulture, Resource1.UAEngineEventSource_SessionIdStringEmpty, endpoint), LogEntryType.Warning, 324);
        }

        /// <summary>
        /// Raises an Error with {0} connectSequenceNumber, {1} endpoint, {2} resultCode, {3}
        /// resultText, {4} subscriptionId and {5} sequenceNumber. resultCode prints as a decimal
        /// uint unless the template gives a format.
        /// </summary>
        internal void SessionPublishError(int connectSequenceNumber, [NotNull] string endpoint, uint resultCode, [NotNull] string resultText, uint subscriptionId, uint sequenceNumber)
        {
            ContractUtils.RequiresNotNull(endpoint, "endpoint");
            ContractUtils.RequiresNotNull(resultText, "resultText");
            // Depends on: Source\AlleRo\AlleRoToolkit\Resource1.resx#UAEngineEventSource_SessionPublishError
            RaiseLogEntry(string.Format(CultureInfo.CurrentCulture, Resource1.UAEngineEventSource_SessionPublishError, connectSequenceNumber, endpoint, resultCode, resultText, subscriptionId, sequenceNumber), LogEntryType.Error, 281);
        }

        /// <summary>
        /// Raises an Information entry with {0} endpoint, {1} failureTick and {2} retrialDelay.
        /// EngineReconnectionPlan has no endpoint and so starts with failureTick at {0}.
        /// </summary>
        internal void SessionReconnectionPlan([NotNull] string endpoint, int failureTick, int retrialDelay)
        {
            ContractUtils.RequiresNotNull(endpoint, "endpoint");
            // Depends on: Source\AlleRo\AlleRoToolkit\Resource1.resx#UAEngineEventSource_SessionReconnectionPlan
            RaiseLogEntry(string.Format(CultureInfo.CurrentCulture, Resource1.UAEngineEventSource_SessionReconnectionPlan, endpoint, failureTick, retrialDelay), LogEntryType.Information, 107);
        }

        /// <summary>
        /// Raises a Warning with {0} endpoint and {1} certificate, the certificate passed as text.
        /// </summary>
        internal void ServerCertificateFallbackAccepted([NotNull] string endpoint, [NotNull] string certificate)
        {
            ContractUtils.RequiresNotNull(endpoint, "endpoint");
            ContractUtils.RequiresNotNull(certificate, "certificate");
            // Depends on: Source\AlleRo\AlleRoToolkit\Resource1.resx#UAEngineEventSource_ServerCertificateFallbackAccepted
            RaiseLogEntry(string.Format(CultureInfo.CurrentCulture, Resource1.UAEngineEventSource_ServerCertificateFallbackAccepted, endpoint, certificate), LogEntryType.Warning, 160);
        }

        /// <summary>
        /// Raises a Warning with the same two slots as ServerCertificateFallbackAccepted.
        /// </summary>
        internal void ServerCertificateFallbackRejected([NotNull] string endpoint, [NotNull] string certificate)
        {
            ContractUtils.RequiresNotNull(endpoint, "endpoint");
            ContractUtils.RequiresNotNull(certificate, "certificate");
            // Depends on: Source\AlleRo\AlleRoToolkit\Resource1.resx#UAEngineEventSource_ServerCertificateFallbackRejected
            RaiseLogEntry(string.Format(CultureInfo.CurrentCulture, Resource1.UAEngineEventSource_ServerCertificateFallbackRejected, endpoint, certificate), LogEntryType.Warning, 161);
        }

        /// <summary>
        /// Raises an Error with {0} endpoint, {1} code as a uint and {2} error.
        /// </summary>
        internal void ServerCertificateValidationError([NotNull] string endpoint, uint code, [NotNull] string error)
        {
            ContractUtils.RequiresNotNull(endpoint, "endpoint");
            ContractUtils.RequiresNotNull(error, "error");
            // Depends on: Source\AlleRo\AlleRoToolkit\Resource1.resx#UAEngineEventSource_ServerCertificateValidationError
            RaiseLogEntry(string.Format(CultureInfo.CurrentCulture, Resource1.UAEngineEventSource_ServerCertificateValidationError, endpoint, code, error), LogEntryType.Error, 150);
        }

        /// <summary>
        /// Raises a Warning with the single slot {0} endpoint.
        /// </summary>
        internal void ServerEndpointsDoNotMatchDiscovery([NotNull] string endpoint)
        {
            ContractUtils.RequiresNotNull(endpoint, "endpoint");
            // Depends on: Source\AlleRo\AlleRoToolkit\Resource1.resx#UAEngineEventSource_ServerEndpointsDoNotMatchDiscovery
            RaiseLogEntry(string.Format(CultureInfo.CurrentCulture, Resource1.UAEngineEventSource_ServerEndpointsDoNotMatchDiscovery, endpoint), LogEntryType.Warning, 144);
        }

        /// <summary>
        /// Raises a Warning with {0} endpoint and {1} serverNonce. The nonce arrives as text and
        /// appears in full in the entry.
        /// </summary>
        internal void ServerNonceDuplicate([NotNull] string endpoint, [NotNull] string serverNonce)
        {
            ContractUtils.RequiresNotNull(endpoint, "endpoint");
            ContractUtils.RequiresNotNull(serverNonce, "serverNonce");
            // Depends on: Source\AlleRo\AlleRoToolkit\Resource1.resx#UAEngineEventSource_ServerNonceDuplicate
            RaiseLogEntry(string.Format(CultureInfo.CurrentCulture, Resource1.UAEngineEventSource_ServerNonceDuplicate, endpoint, serverNonce), LogEntryType.Warning, 326);
        }

        /// <summary>
        /// Raises a Warning with the single slot {0} endpoint.
        /// </summary>
        internal void ServerNonceNull([NotNull] string endpoint)
        {
            ContractUtils.RequiresNotNull(endpoint, "endpoint");
            // Depends on: Source\AlleRo\AlleRoToolkit\Resource1.resx#UAEngineEventSource_ServerNonceNull
            RaiseLogEntry(string.Format(CultureInfo.CurrentCulture, Resource1.UAEngineEventSource_ServerNonceNull, endpoint), LogEntryType.Warning, 327);
        }

        /// <summary>
        /// Raises a Warning with {0} endpoint and {1} length. Unlike the length in
        /// EndpointDescriptionServerCertificateInvalid, this one has no sign contract.
        /// </summary>
        internal void ServerNonceTooShort([NotNull] string endpoint, int length)
        {
            ContractUtils.RequiresNotNull(endpoint, "endpoint");
            // Depends on: Source\AlleRo\AlleRoToolkit\Resource1.resx#UAEngineEventSource_ServerNonceTooShort
            RaiseLogEntry(string.Format(CultureInfo.CurrentCulture, Resource1.UAEngineEventSource_ServerNonceTooShort, endpoint, length), LogEntryType.Warning, 325);
        }

        /// <summary>
        /// Raises an Error with {0} discoveryEndpoint and {1} index. It is the only ServerOnNetwork
        /// entry here and the only one with a position argument.
        /// </summary>
        internal void ServerOnNetworkServerNameNullOrEmpty([NotNull] string discoveryEndpoint, int index)
        {
            ContractUtils.RequiresNotNull(discoveryEndpoint, "discoveryEndpoint");
            System.Diagnostics.Contracts.Contract.Requires(index >= 0);
            // Depends on: Source\AlleRo\AlleRoToolkit\Resource1.resx#UAEngineEventSource_ServerOnNetworkServerNameNullOrEmpty
            RaiseLogEntry(string.Format(CultureInfo.CurrentCulture, Resource1.UAEngineEventSource_ServerOnNetworkServerNameNullOrEmpty, discoveryEndpoint, index), LogEntryType.Error, 213);
        }

        /// <summary>
        /// Raises a Warning with the single slot {0} endpoint.
        /// </summary>
        internal void ServerSignatureEmpty([NotNull] string endpoint)
        {
            ContractUtils.RequiresNotNull(endpoint, "endpoint");
            // Depends on: Source\AlleRo\AlleRoToolkit\Resource1.resx#UAEngineEventSource_ServerSignatureEmpty
            RaiseLogEntry(string.Format(CultureInfo.CurrentCulture, Resource1.UAEngineEventSource_ServerSignatureEmpty, endpoint), LogEntryType.Warning, 333);
        }

        /// <summary>
        /// Raises a Verbose entry with the single slot {0} endpoint.
        /// </summary>
        internal void ServerSoftwareCertificatesEmpty([NotNull] string endpoint)
        {
            ContractUtils.RequiresNotNull(endpoint, "endpoint");
            // Depends on: Source\AlleRo\AlleRoToolkit\Resource1.resx#UAEngineEventSource_ServerSoftwareCertificatesEmpty
            RaiseLogEntry(string.Format(CultureInfo.CurrentCulture, Resource1.UAEngineEventSource_ServerSoftwareCertificatesEmpty, endpoint), LogEntryType.Verbose, 341);
        }

        /// <summary>
        /// Raises a Warning with {0} endpoint, {1} productUri and {2} count.
        /// </summary>
        internal void ServerSoftwareCertificateProductUriNotFound([NotNull] string endpoint, [NotNull] string productUri, int count)
        {
            ContractUtils.RequiresNotNull(endpoint, "endpoint");
            ContractUtils.RequiresNotNull(productUri, "productUri");
            // A count of 0 is allowed, so the entry can report an empty certificate set.
            System.Diagnostics.Contracts.Contract.Requires(count >= 0);
            // Depends on: Source\AlleRo\AlleRoToolkit\Resource1.resx#UAEngineEventSource_ServerSoftwareCertificateProductUriNotFound
            RaiseLogEntry(string.Format(CultureInfo.CurrentCulture, Resource1.UAEngineEventSource_ServerSoftwareCertificateProductUriNotFound, endpoint, productUri, count), LogEntryType.Warning, 340);
        }

        /// <summary>
        /// Raises a Verbose entry with the single slot {0} endpoint.
        /// </summary>
        internal void ServerSoftwareCertificateProductUriNull([NotNull] string endpoint)
        {
            ContractUtils.RequiresNotNull(endpoint, "endpoint");
            // Depends on: Source\AlleRo\AlleRoToolkit\Resource1.resx#UAEngineEventSource_ServerSoftwareCertificateProductUriNull
            RaiseLogEntry(string.Format(CultureInfo.CurrentCulture, Resource1.UAEngineEventSource_ServerSoftwareCertificateProductUriNull, endpoint), LogEntryType.Verbose, 342);
        }

        /// <summary>
        /// Raises a Warning with {0} endpoint and {1} productUri.
        /// </summary>
        internal void ServerSoftwareCertificateProductUriUnknown([NotNull] string endpoint, [NotNull] string productUri)
        {
            ContractUtils.RequiresNotNull(endpoint, "endpoint");
            ContractUtils.RequiresNotNull(productUri, "productUri");
            // Depends on: Source\AlleRo\AlleRoToolkit\Resource1.resx#UAEngineEventSource_ServerSoftwareCertificateProductUriUnknown
            RaiseLogEntry(string.Format(CultureInfo.CurrentCulture, Resource1.UAEngineEventSource_ServerSoftwareCertificateProductUriUnknown, endpoint, productUri), LogEntryType.Warning, 343);
        }

        /// <summary>
        /// Raises an Error with {0} endpoint and {1} message.
        /// </summary>
        internal void StatusSubscriptionFailure([NotNull] string endpoint, [NotNull] string message)
        {
            ContractUtils.RequiresNotNull(endpoint, "endpoint");
            ContractUtils.RequiresNotNull(message, "message");
            // Depends on: Source\AlleRo\AlleRoToolkit\Resource1.resx#UAEngineEventSource_StatusSubscriptionFailure
            RaiseLogEntry(string.Format(CultureInfo.CurrentCulture, Resource1.UAEngineEventSource_StatusSubscriptionFailure, endpoint, message), LogEntryType.Error, 150);
        }

        /// <summary>
        /// Raises a Warning with {0} endpoint and {1} subscriptionId.
        /// </summary>
        internal void SubscriptionIdDuplicate([NotNull] string endpoint, uint subscriptionId)
        {
            ContractUtils.RequiresNotNull(endpoint, "endpoint");
            // Depends on: Source\AlleRo\AlleRoToolkit\Resource1.resx#UAEngineEventSource_SubscriptionIdDuplicate
            RaiseLogEntry(string.Format(CultureInfo.CurrentCulture, Resource1.UAEngineEventSource_SubscriptionIdDuplicate, endpoint, subscriptionId), LogEntryType.Warning, 270);
        }

        /// <summary>
        /// Raises a Warning with {0} connectSequenceNumber, {1} endpoint, {2} subscriptionId, {3}
        /// error and {4} removeCount.
        /// </summary>
        internal void SubscriptionCompensateChangesFailure(int connectSequenceNumber, [NotNull] string endpoint, uint subscriptionId, [NotNull] string error, int removeCount)
        {
            ContractUtils.RequiresNotNull(endpoint, "endpoint");
            ContractUtils.RequiresNotNull(error, "error");
            // A removeCount of 0 passes, so a case with nothing removed can still be logged.
            System.Diagnostics.Contracts.Contract.Requires(removeCount >= 0);
            // Depends on: Source\AlleRo\AlleRoToolkit\Resource1.resx#UAEngineEventSource_SubscriptionCompensateChangesFailure
            RaiseLogEntry(string.Format(CultureInfo.CurrentCulture, Resource1.UAEngineEventSource_SubscriptionCompensateChangesFailure, connectSequenceNumber, endpoint, subscriptionId, error, removeCount), LogEntryType.Warning, 255);
        }

        /// <summary>
        /// Raises an Error with {0} connectSequenceNumber, {1} endpoint and {2} error, then three
        /// counts in the order remove {3}, modify {4}, add {5}. For example, 2 removals, 0
        /// modifications and 5 additions print "2", "0" and "5" in those slots.
        /// </summary>
        internal void SubscriptionPerformChangesFailure(int connectSequenceNumber, [NotNull] string endpoint, [NotNull] string error, int removeCount, int modifyCount, int addCount)
        {
            ContractUtils.RequiresNotNull(endpoint, "endpoint");
            ContractUtils.RequiresNotNull(error, "error");
            // Each of the three counts may be 0, so a batch with nothing to modify still passes.
            // These checks exist only under CONTRACTS_FULL.
            System.Diagnostics.Contracts.Contract.Requires(removeCount >= 0);
            System.Diagnostics.Contracts.Contract.Requires(modifyCount >= 0);
            System.Diagnostics.Contracts.Contract.Requires(addCount >= 0);
            // Depends on: Source\AlleRo\AlleRoToolkit\Resource1.resx#UAEngineEventSource_SubscriptionPerformChangesFailure
            RaiseLogEntry(string.Format(CultureInfo.CurrentCulture, Resource1.UAEngineEventSource_SubscriptionPerformChangesFailure, connectSequenceNumber, endpoint, error, removeCount, modifyCount, addCount), LogEntryType.Error, 142);
        }

        /// <summary>
        /// Raises an Information entry with {0} connectSequenceNumber, {1} endpoint and {2} error.
        /// </summary>
        internal void SubscriptionRemoveFailure(int connectSequenceNumber, [NotNull] string endpoint, [NotNull] string error)
        {
            ContractUtils.RequiresNotNull(endpoint, "endpoint");
            ContractUtils.RequiresNotNull(error, "error");
            // Depends on: Source\AlleRo\AlleRoToolkit\Resource1.resx#UAEngineEventSource_SubscriptionRemoveFailure
            RaiseLogEntry(string.Format(CultureInfo.CurrentCulture, Resource1.UAEngineEventSource_SubscriptionRemoveFailure, connectSequenceNumber, endpoint, error), LogEntryType.Information, 140);
        }

        /// <summary>
        /// Raises an Information entry with {0} connectSequenceNumber, {1} endpoint, {2}
        /// tokenTypeString and {3} displayName. All three strings must be non-null.
        /// </summary>
        internal void UserIdentityAssociated(int connectSequenceNumber, [NotNull] string endpoint, [NotNull] string tokenTypeString, [NotNull] string displayName)
        {
            ContractUtils.RequiresNotNull(endpoint, "endpoint");
            ContractUtils.RequiresNotNull(tokenTypeString, "tokenTypeString");
            ContractUtils.RequiresNotNull(displayName, "displayName");
            // Depends on: Source\AlleRo\AlleRoToolkit\Resource1.resx#UAEngineEventSource_UserIdentityAssociated
            RaiseLogEntry(string.Format(CultureInfo.CurrentCulture, Resource1.UAEngineEventSource_UserIdentityAssociated, connectSequenceNumber, endpoint, tokenTypeString, displayName), LogEntryType.Information, 132);
        }

        /// <summary>
        /// Raises an Information entry with {0} connectSequenceNumber and {1} endpoint. The
        /// identity details that UserIdentityAssociated logs are absent here.
        /// </summary>
        internal void UserIdentityNotAssociated(int connectSequenceNumber, [NotNull] string endpoint)
        {
            ContractUtils.RequiresNotNull(endpoint, "endpoint");
            // Depends on: Source\AlleRo\AlleRoToolkit\Resource1.resx#UAEngineEventSource_UserIdentityNotAssociated
            RaiseLogEntry(string.Format(CultureInfo.CurrentCulture, Resource1.UAEngineEventSource_UserIdentityNotAssociated, connectSequenceNumber, endpoint), LogEntryType.Information, 131);
        }

        /// <summary>
        /// Raises a Verbose entry with {0} connectSequenceNumber, {1} endpoint, {2} count and {3}
        /// report. It is shaped like EndpointSelectionCandidateReport but led by
        /// connectSequenceNumber.
        /// </summary>
        internal void UserTokenSelectionCandidateReport(int connectSequenceNumber, [NotNull] string endpoint, int count, [NotNull] string report)
        {
            ContractUtils.RequiresNotNull(endpoint, "endpoint");
            // A count of 0 is accepted, so an empty candidate list can be reported.
            System.Diagnostics.Contracts.Contract.Requires(count >= 0);
            ContractUtils.RequiresNotNull(report, "report");
            // Depends on: Source\AlleRo\AlleRoToolkit\Resource1.resx#UAEngineEventSource_UserTokenSelectionCandidateReport
            RaiseLogEntry(string.Format(CultureInfo.CurrentCulture, Resource1.UAEngineEventSource_UserTokenSelectionCandidateReport, connectSequenceNumber, endpoint, count, report), LogEntryType.Verbose, 130);
        }
    }
}
