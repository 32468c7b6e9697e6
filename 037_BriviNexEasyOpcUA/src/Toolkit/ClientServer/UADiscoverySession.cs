using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using JetBrains.Annotations;
using BriviNex.BaseLib.Annotations;
using BriviNex.BaseLib.Collections.Generic;
using BriviNex.BaseLib.Collections.Generic.Extensions;
using BriviNex.BaseLib.Extensions.Internal;
using BriviNex.BaseLib.Networking.Internal;
using BriviNex.BaseLib.Tracing;
using BriviNex.BaseLib.Utilities;
using BriviNex.EasyOpc.UA.Discovery;
using BriviNex.EasyOpc.UA.Sdk.Extensions;
using BriviNex.EasyOpc.UA.Toolkit.Diagnostics;
using Check = BriviNex.BaseLib.Diagnostics.Check;
using Opc.Ua;

namespace BriviNex.EasyOpc.UA.Toolkit.ClientServer
{
    /// <summary>
    /// A session of a <see cref="UADiscovery"/>.
    /// </summary>
    internal class UADiscoverySession : UADiscoverySessionBase
    {
        public UADiscoverySession([NotNull] string discoveryUrlString)
            : base(Check.PassThroughNonNull(discoveryUrlString, "discoveryUrlString"))
        {
        }

        /// <summary>
        /// Makes a <see cref="UADiscoveryElement"/> from the specified SDK endpoint description.
        /// </summary>
        /// <param name="sdkEndpointDescription">SDK endpoint description.</param>
        /// <returns>Result value.</returns>
        [NotNull]
        internal static UADiscoveryElement MakeDiscoveryElement([NotNull] EndpointDescription sdkEndpointDescription)
        {
            var sdkApplicationDescription = sdkEndpointDescription.Server;
            // An endpoint without a server description still produces an element, just with
            // default application data. The endpoint fields set below are always filled in.
            var discoveryElement = sdkApplicationDescription == null
                ? new UADiscoveryElement() : MakeDiscoveryElement(sdkApplicationDescription);
            discoveryElement.EndpointUriString = sdkEndpointDescription.EndpointUrl ?? string.Empty;
            discoveryElement.ServerCertificateByteArray = sdkEndpointDescription.ServerCertificate;
            discoveryElement.EndpointSelectionPolicy = sdkEndpointDescription.ToUAEndpointSelectionPolicy();
            return discoveryElement;
        }

        /// <summary>
        /// Makes a <see cref="UADiscoveryElement"/> from the specified application description.
        /// </summary>
        /// <param name="applicationDescription">Application description.</param>
        /// <returns>Result value.</returns>
        [NotNull]
        internal static UADiscoveryElement MakeDiscoveryElement([NotNull] UAApplicationDescription applicationDescription)
        {
            return new UADiscoveryElement(
                applicationDescription.ApplicationType,
                applicationDescription.DiscoveryUriStrings,
                applicationDescription.ApplicationName,
                applicationDescription.ProductUriString,
                applicationDescription.ApplicationUriString,
                string.Empty,
                string.Empty,
                (applicationDescription.ApplicationType & (UAApplicationTypes.Server | UAApplicationTypes.DiscoveryServer))
                != 0 ? applicationDescription.ApplicationName : string.Empty,
                new StringCollection());
        }

        /// <summary>
        /// Makes a collection of <see cref="UADiscoveryElement"/> from the specified dictionary of servers on network.
        /// </summary>
        /// <param name="serverOnNetworkDictionary">Servers on network, keyed by base URL string.</param>
        /// <returns>Result value.</returns>
        [ElementsNotNull]
        [NotNull]
        internal static UADiscoveryElementCollection MakeDiscoveryElementCollection(
            [ElementsNotNull] [NotNull] Dictionary<string, UAServerOnNetwork> serverOnNetworkDictionary)
        {
            var collection = new UADiscoveryElementCollection();
            foreach (var keyValuePair in serverOnNetworkDictionary)
            {
                var baseUrlString = keyValuePair.Key;
                var serverOnNetwork = keyValuePair.Value;
                var discoveryElement = MakeDiscoveryElement(baseUrlString, serverOnNetwork);
                collection.AddNew(discoveryElement);
            }
            return collection;
        }

        /// <summary>
        /// Makes a collection of <see cref="UADiscoveryElement"/> from the specified collection of SDK endpoint descriptions.
        /// </summary>
        /// <param name="sdkEndpointDescriptionCollection">SDK endpoint description collection.</param>
        /// <returns>Result value.</returns>
        [ElementsNotNull]
        [NotNull]
        internal static UADiscoveryElementCollection MakeDiscoveryElementCollection(
            [ElementsCanBeNull] [NotNull] EndpointDescriptionCollection sdkEndpointDescriptionCollection)
        {
            return MakeDiscoveryElementCollection(sdkEndpointDescriptionCollection, false, String.Empty);
        }

        /// <summary>
        /// Makes a collection of <see cref="UADiscoveryElement"/> from the specified collection of SDK endpoint descriptions,
        /// using the specified discovery URI string.
        /// Optional filtering is possible, by checking whether a discovery URI matches the discovery URI of the UADiscovery object
        /// from which the discovery is performed.
        /// </summary>
        /// <param name="sdkEndpointDescriptionCollection">SDK endpoint description collection.</param>
        /// <param name="matchDiscoveryUriSchemes">If set to <see langword="true" />, will match schemes of
        /// the discovery URIs of the elements from discovery, against the scheme of <paramref name="discoveryUriString"/>.</param>
        /// <param name="discoveryUriString">String defining the discovery URI. For use with <paramref name="matchDiscoveryUriSchemes"/>.</param>
        /// <returns>Result value.</returns>
        [ElementsNotNull]
        [NotNull]
        internal static UADiscoveryElementCollection MakeDiscoveryElementCollection(
            [ElementsCanBeNull] [NotNull] EndpointDescriptionCollection sdkEndpointDescriptionCollection,
            bool matchDiscoveryUriSchemes, [NotNull] string discoveryUriString)
        {
            // The scheme is parsed lazily, so the discovery URI is parsed only when scheme
            // matching is requested and there is at least one endpoint.
            var lazyScheme = new Lazy<string>(() =>
            {
                Uri uri;
                return UriUtilities.TryNew(discoveryUriString, out uri) == null
                    ? uri.Scheme : String.Empty;
            });
            var collection = new UADiscoveryElementCollection();
            foreach (var sdkEndpointDescription in sdkEndpointDescriptionCollection)
            {
                // Null entries are allowed in the SDK collection and are skipped rather than
                // turned into elements.
                if (sdkEndpointDescription == null)
                    continue;
                if (matchDiscoveryUriSchemes)
                {
                    // Only endpoints whose URL starts with "<scheme>:" are kept. If the discovery
                    // URI does not parse, the prefix becomes ":" and nearly every endpoint is
                    // dropped. Endpoints with a null URL are always dropped here.
                    if (!(sdkEndpointDescription.EndpointUrl?.StartsWith(lazyScheme.Value + ":",
                        StringComparison.OrdinalIgnoreCase) ?? false))
                        continue;
                }
                collection.Add(MakeDiscoveryElement(sdkEndpointDescription));
            }
            return collection;
        }

        /// <summary>
        /// Makes list of unmodified application descriptions with the specified discovery URL's.
        /// </summary>
        /// <param name="applicationDescriptions">Application descriptions.</param>
        /// <param name="checkApplicationElement">Not used.</param>
        /// <returns>Collection of copies of the application descriptions, each with at most one discovery
        /// URI in the <see cref="UAApplicationDescription.DiscoveryUriStrings"/> property.
        /// </returns>
        [ElementsNotNull]
        [NotNull]
        internal static List<UAApplicationDescription> MakeFlatApplicationDescriptionList(
            [NotNull] IEnumerable<UAApplicationDescription> applicationDescriptions, bool checkApplicationElement)
        {
            // This flattens each description into one clone per discovery URI. For example, a
            // description with URIs A and B gives two clones, one holding [A] and one holding [B].
            // A description with no URIs yields one clone with an empty list, because
            // DefaultIfEmpty supplies "", which becomes no URI.
            var applicationDescriptionList = applicationDescriptions.SelectMany(
                description => description.DiscoveryUriStrings.DefaultIfEmpty(String.Empty),
                (description, s) =>
                {
                    var clone = new UAApplicationDescription(description);
                    clone.DiscoveryUriStrings = new BriviNex.BaseLib.Collections.Specialized.StringCollection(
                        String.IsNullOrEmpty(s) ? new string[] { } : new[] { s });
                    return clone;
                }).ToList();
            return applicationDescriptionList;
        }

        /// <summary>
        /// Makes a dictionary of <see cref="UAServerOnNetwork"/>, keyed with server base URL string,
        /// from the specified IEnumerable&lt;UAServerOnNetwork&gt;.
        /// Supports checking against the specified discovery URI.
        /// </summary>
        /// <param name="serversOnNetwork">Server descriptions.</param>
        /// <param name="checkServerOnNetwork">Whether to check the server on network.</param>
        /// <param name="discoveryUriString">Discovery URI, currently used only for reporting.</param>
        /// <returns>Result value.</returns>
        [ElementsNotNull]
        [NotNull]
        internal static Dictionary<string, UAServerOnNetwork> MakeServerOnNetworkDictionary(
            [NotNull] IEnumerable<UAServerOnNetwork> serversOnNetwork,
            bool checkServerOnNetwork, [NotNull] string discoveryUriString)
        {
            var dictionary = new Dictionary<string, UAServerOnNetwork>();

            var duplicateDiscoveryUrlHashSet = new HashSet<string>();  // To prevent multiple reports for the same duplicate

            // The index starts at -1 so that it is incremented before the check and stays
            // zero-based, even for elements skipped by the continue statements.
            var index = -1;
            foreach (var serverOnNetwork in serversOnNetwork)
            {
                index++;
                if (checkServerOnNetwork)
                {
                    if (!CheckServerOnNetwork(serverOnNetwork, discoveryUriString, index))
                        continue; // skip the discovery element
                }
                // Convert discovery URL to server base URL
                var discoveryUrl = serverOnNetwork.DiscoveryUrlString;
                var baseUrl = GetServerBaseUrl(discoveryUrl);
                // If the the discovery URL server part is a domain name, remove the "local" suffix
                if (UriUtilities.TryNew(baseUrl, out var uri) == null && uri.IsAbsoluteUri)
                {
                    var uriBuilder = new UriBuilder(uri);
                    uriBuilder.Host = DomainNameUtilities.RemoveLocal(uri.DnsSafeHost);
                    baseUrl = uriBuilder.ToString() ?? "";
                }
                // The first server announced under a base URL wins. Later ones with the same key
                // are skipped, and each duplicate key is reported only once.
                if (dictionary.ContainsKey(baseUrl))
                {
                    if (!duplicateDiscoveryUrlHashSet.Contains(baseUrl))
                    {
                        duplicateDiscoveryUrlHashSet.AddNew(baseUrl);
                        UAEngineEventSource.Log.ServerOnNetworkFoundBaseUrlDuplicate(discoveryUriString, baseUrl);
                    }
                    continue;
                }
                dictionary.AddNew(baseUrl, serverOnNetwork);
            }

            return dictionary;
        }

        /// <summary>
        /// Checks a single application description.
        /// </summary>
        /// <param name="sdkApplicationDescription">Discovery result.</param>
        /// <param name="discoveryUriString">String with discovery endpoint URI.</param>
        /// <param name="index">Index of the discovery element in discovery result.</param>
        /// <returns>
        /// <see langword="true"/> if the result is valid.
        /// </returns>
        /// <remarks>
        /// The result may be still valid if individual checks fail.
        /// </remarks>
        private static bool CheckSdkApplicationDescription([NotNull] ApplicationDescription sdkApplicationDescription,
            [NotNull] string discoveryUriString, int index)
        {
            var result = true;
            // ApplicationUri
            var applicationUriString = sdkApplicationDescription.ApplicationUri;
            if (String.IsNullOrEmpty(applicationUriString))
            {
                UAEngineEventSource.Log.ApplicationDescriptionApplicationUriNullOrEmpty(discoveryUriString, index);
                result = false;
            }
            else
            {
                Uri applicationUri;
                if (!Uri.TryCreate(applicationUriString, UriKind.Absolute, out applicationUri))
                {
                    UAEngineEventSource.Log.ApplicationDescriptionApplicationUriInvalid(discoveryUriString,
                        index, applicationUriString);
                    result = false;
                }
                else
                {
                    var host = applicationUri.Host;
                    // An absolute URI without a host, such as a urn:, is accepted without host
                    // checks.
                    if (!String.IsNullOrEmpty(host))
                    {
                        if (!UriUtilities.IsHostNameValid(host))
                        {
                            UAEngineEventSource.Log.ApplicationDescriptionApplicationUriHostNameInvalid(
                                discoveryUriString, index, host);
                            result = false;
                        }
                        else
                        {
                            // This is not really trying to detect if host is IP address;
                            // it just checks what is basically obvious, unless someone uses some funny parameters of
                            // applicationUri.GetComponents().
                            if (Char.IsDigit(host[0]) || host[0] == '[')
                            {
                                System.Net.IPAddress ipAddress;
                                if (!System.Net.IPAddress.TryParse(host, out ipAddress))
                                {
                                    UAEngineEventSource.Log.ApplicationDescriptionApplicationUriIPAddressInvalid(
                                        discoveryUriString, index, host);
                                    result = false;
                                }
                            }
                        }
                    }
                }
            }
            // ProductUri
            var productUriString = sdkApplicationDescription.ProductUri;
            if (String.IsNullOrEmpty(productUriString))
            {
                UAEngineEventSource.Log.ApplicationDescriptionProductUriNullOrEmpty(discoveryUriString, index);
                result = false;
            }
            // ApplicationName
            var applicationName = sdkApplicationDescription.ApplicationName;
            // A missing application name and an empty discovery URL list are logged but do not
            // invalidate the description. A null list does invalidate it.
            if (LocalizedText.IsNullOrEmpty(applicationName))
            {
                UAEngineEventSource.Log.ApplicationDescriptionApplicationNameNullOrEmpty(discoveryUriString, index);
                // this one is not serious enough to invalidate the result
            }
            // DiscoveryUrls
            var discoveryUrls = sdkApplicationDescription.DiscoveryUrls;
            if (discoveryUrls == null)
            {
                UAEngineEventSource.Log.ApplicationDescriptionDiscoveryUrlsNull(discoveryUriString, index);
                result = false;
            }
            else if (discoveryUrls.Count == 0)
            {
                UAEngineEventSource.Log.ApplicationDescriptionDiscoveryUrlsEmpty(discoveryUriString, index);
                // this one may be serious enough to invalidate the result, but let's allow it
            }
            return result;
        }

        /// <summary>
        /// Determines whether the specified server on network is valid.
        /// </summary>
        /// <param name="serverOnNetwork">Server on network.</param>
        /// <param name="discoveryUriString">String defining the discovery URI, for reporting purposes.</param>
        /// <param name="index">Zero-based index of the server on network.</param>
        /// <returns>
        ///   <see langword="true"/> if is server on network valid otherwise, <see langword="false"/>.
        /// </returns>
        private static bool CheckServerOnNetwork(
            [NotNull] UAServerOnNetwork serverOnNetwork, [NotNull] string discoveryUriString, int index)
        {
            // Server name
            var serverName = serverOnNetwork.ServerName;
            if (String.IsNullOrEmpty(serverName))
            {
                UAEngineEventSource.Log.ServerOnNetworkServerNameNullOrEmpty(discoveryUriString, index);
            }
            // This always returns true. An empty server name is logged but never excludes an
            // entry.
            return true;
        }

        /// <summary>
        /// Gets server base URL from a discovery URL.
        /// </summary>
        /// <param name="discoveryUrl">Discovery URL.</param>
        /// <returns>Server base URL.</returns>
        /// <remarks>
        /// An OPC Server advertises itself on a discovery URL. An OPC Client needs to know
        /// the base URL of the server endpoint. This utility method helps computing it from the discovery URL.
        /// </remarks>
        [NotNull]
        private static string GetServerBaseUrl([NotNull] string discoveryUrl)
        {
            var result = discoveryUrl;
            if (discoveryUrl.EndsWith("/discovery", StringComparison.OrdinalIgnoreCase))
            {
                result = discoveryUrl.Substring(0, discoveryUrl.Length - "/discovery".Length);
            }
            return result;
        }

        /// <summary>
        /// Determines whether the specified SDK server description is eligible, based on its
        /// application type and the specified filter.
        /// </summary>
        /// <param name="sdkServerDescription">The SDK server description to check.</param>
        /// <param name="discoveryUriString">String defining the discovery URI, for reporting purposes.</param>
        /// <param name="applicationTypes">The filter.</param>
        /// <param name="index">Zero-based index of the server.</param>
        /// <returns>
        ///   <see langword="true" /> if SDK server description is eligible, based on its
        ///   application type and the specified filter; otherwise, <see langword="false" />.
        /// </returns>
        private static bool IsSdkServerDescriptionEligible([NotNull] ApplicationDescription sdkServerDescription,
            [NotNull] string discoveryUriString, UAApplicationTypes applicationTypes, int index)
        {
            switch (sdkServerDescription.ApplicationType)
            {
                case ApplicationType.Client:
                    // Client and DiscoveryServer results are logged whether or not the filter
                    // accepts them.
                    UAEngineEventSource.Log.ApplicationDescriptionApplicationTypeClient(discoveryUriString, index);
                    return (applicationTypes & UAApplicationTypes.Client) != 0;
                case ApplicationType.DiscoveryServer:
                    UAEngineEventSource.Log.ApplicationDescriptionApplicationTypeDiscoveryServer(discoveryUriString, index);
                    return (applicationTypes & UAApplicationTypes.DiscoveryServer) != 0;
                case ApplicationType.ClientAndServer:
                    // ClientAndServer is eligible if the filter includes either the client or the
                    // server flag.
                    return (applicationTypes & UAApplicationTypes.ClientOrServer) != 0;
                case ApplicationType.Server:
                    return (applicationTypes & UAApplicationTypes.Server) != 0;
                // Unknown application types are never eligible.
                default:
                    return false;
            }
        }

        /// <summary>
        /// Makes a new <see cref="UADiscoveryElement"/> from the specified SDK application description.
        /// </summary>
        /// <param name="sdkApplicationDescription">The SDK application description from discovery.</param>
        [NotNull]
        private static UADiscoveryElement MakeDiscoveryElement([NotNull] ApplicationDescription sdkApplicationDescription)
        {
            var applicationType = UAApplicationTypesUtilities.FromSdkApplicationType(sdkApplicationDescription.ApplicationType);
            var discoveryUriStrings = sdkApplicationDescription.DiscoveryUrls;
            return new UADiscoveryElement(
                applicationType,
                discoveryUriStrings ?? Enumerable.Empty<string>(),
                UAEngineBase.ApplicationNameFromSdk(sdkApplicationDescription.ApplicationName),
                sdkApplicationDescription.ProductUri ?? "",
                sdkApplicationDescription.ApplicationUri ?? "",
                sdkApplicationDescription.DiscoveryProfileUri ?? "",
                sdkApplicationDescription.GatewayServerUri ?? "");
        }

        /// <summary>
        /// Makes a new <see cref="UADiscoveryElement"/> from the specified SDK application description
        /// and the specified discovery URI.
        /// </summary>
        /// <param name="discoveryUriString">The discovery URI. To be used to fill in the result instead of
        /// the discovery URI values from the SDK application description.</param>
        /// <param name="sdkApplicationDescription">The SDK application description from discovery.</param>
        /// <returns></returns>
        [NotNull]
        private static UADiscoveryElement MakeDiscoveryElement([NotNull] string discoveryUriString,
            [NotNull] ApplicationDescription sdkApplicationDescription)
        {
            return new UADiscoveryElement(
                UAApplicationTypesUtilities.FromSdkApplicationType(sdkApplicationDescription.ApplicationType),
                discoveryUriString,
                UAEngineBase.ApplicationNameFromSdk(sdkApplicationDescription.ApplicationName),
                sdkApplicationDescription.ProductUri ?? "",
                sdkApplicationDescription.ApplicationUri ?? "",
                sdkApplicationDescription.DiscoveryProfileUri ?? "",
                sdkApplicationDescription.GatewayServerUri ?? "");
        }

        /// <summary>
        /// Makes a new <see cref="UADiscoveryElement"/> from the specified discovery URI and the specified
        /// <see cref="UAServerOnNetwork"/>.
        /// </summary>
        /// <param name="discoveryUriString">The discovery URI. To be used to fill in the result instead of
        /// the discovery URI values from the <see cref="UAServerOnNetwork"/>.</param>
        /// <param name="serverOnNetwork">The <see cref="UAServerOnNetwork"/>.</param>
        /// <returns></returns>
        [NotNull]
        private static UADiscoveryElement MakeDiscoveryElement([NotNull] string discoveryUriString,
            [NotNull] UAServerOnNetwork serverOnNetwork)
        {
            return new UADiscoveryElement(
                serverOnNetwork.ServerName,
                discoveryUriString,
                serverOnNetwork.ServerCapabilities);
        }

        /// <summary>
        /// Normalizes the discovery URL read from server. Namely, it strips the "/discovery" ending,
        /// and if requested, it replaces the host part of the discovery URL.
        /// </summary>
        /// <param name="discoveryUrlFromServer">The discovery URL as received from the server.</param>
        /// <param name="returnSameSites">
        /// If set to <see langword="true" />, will return discovery URL's using the host part
        /// of the discovery endpoint.
        /// </param>
        /// <param name="discoveryEndpointUri">The discovery endpoint URI.</param>
        /// <returns>Normalized discovery URL.</returns>
        [NotNull]
        private static string NormalizeDiscoveryUrl([NotNull] string discoveryUrlFromServer,
            bool returnSameSites, [CanBeNull] Uri discoveryEndpointUri)
        {
            var discoveryUrl = discoveryUrlFromServer;
            if (returnSameSites)
            {
                // If the server's URL cannot be parsed, or there is no endpoint URI, the URL is
                // left as sent and only the suffix is stripped.
                var uri = Utils.ParseUri(discoveryUrlFromServer);
                if (uri != null && discoveryEndpointUri != null)
                {
                    var uriBuilder = new UriBuilder(uri){
                        // this replaces host name in authority...
                        Host = discoveryEndpointUri.DnsSafeHost
                        // presumably "userinfo" portion does not exist / is lost at this point
                        // presumably this would not work for UNC paths (depends on the way unknown host is handled
                        // by .NET framework)
                    };
                    discoveryUrl = uriBuilder.ToString() ?? "";
                }
            }

            var baseUrl = GetServerBaseUrl(discoveryUrl);
            return baseUrl;
        }

        /// <summary>
        /// Finds OPC UA servers at the specified discovery URL's.
        /// </summary>
        /// <returns>System.Exception object, in case of communications failure.</returns>
        [CanBeNull]
        public Exception FindServers(UAApplicationTypes applicationTypes, bool flatten,
            [NotNull] ApplicationConfiguration sdkApplicationConfiguration,
            [CanBeNull][ElementsNotNull] out UADiscoveryElementCollection discoveryElementCollection)
        {
            // The output stays null whenever an exception is returned.
            discoveryElementCollection = null;

            var sdkEndpointConfiguration = CreateSdkEndpointConfiguration(sdkApplicationConfiguration);

            Exception exception;
            Dictionary<string, ApplicationDescription> sdkApplicationDescriptionDictionaryByDiscoveryUrl;
            Dictionary<string, ApplicationDescription> sdkApplicationDescriptionDictionaryByApplicationUri;
            exception = FindServers(sdkEndpointConfiguration, sdkApplicationConfiguration,
                applicationTypes, DiscoveryParameters.CheckApplicationDescription, DiscoveryParameters.ReturnSameSites,
                out sdkApplicationDescriptionDictionaryByDiscoveryUrl, out sdkApplicationDescriptionDictionaryByApplicationUri);
            if (exception != null)
                return exception;
            var resultCollection = new UADiscoveryElementCollection();
            // In flattened mode there is one element per distinct normalized discovery URL, each
            // carrying that single URL. Otherwise there is one element per distinct application
            // URI, carrying all of its URLs.
            if (flatten)
            {
                foreach (var keyValuePair in sdkApplicationDescriptionDictionaryByDiscoveryUrl)
                {
                    var discoveryUrl = keyValuePair.Key;
                    var sdkApplicationDescription = keyValuePair.Value;
                    var discoveryElement = MakeDiscoveryElement(discoveryUrl, sdkApplicationDescription);
                    resultCollection.AddNew(discoveryElement);
                }
            }
            else
            {
                foreach (var sdkApplicationDescription in sdkApplicationDescriptionDictionaryByApplicationUri.Select(x => x.Value))
                {
                    resultCollection.AddNew(MakeDiscoveryElement(sdkApplicationDescription));
                }
            }
            discoveryElementCollection = resultCollection;
            return null;
        }

        /// <summary>
        /// Finds servers on the network, for the specified server capability filter.
        /// </summary>
        /// <returns>System.Exception object, in case of communications failure.</returns>
        [CanBeNull]
        public Exception FindServersOnNetwork([NotNull] IEnumerable<string> serverCapabilityFilter,
            [NotNull] ApplicationConfiguration sdkApplicationConfiguration,
            [CanBeNull][ElementsNotNull] out UADiscoveryElementCollection discoveryElementCollection)
        {
            discoveryElementCollection = null;

            var sdkEndpointConfiguration = CreateSdkEndpointConfiguration(sdkApplicationConfiguration);

            Exception exception;
            Dictionary<string, UAServerOnNetwork> serverOnNetworkDictionary;
            exception = FindServersOnNetwork(sdkEndpointConfiguration, sdkApplicationConfiguration,
                serverCapabilityFilter, true, out serverOnNetworkDictionary);
            if (exception != null)
                return exception;

            discoveryElementCollection = MakeDiscoveryElementCollection(serverOnNetworkDictionary);
            return null;
        }

        /// <summary>
        /// Gets endpoints from the discovery endpoint to which this UADiscovery is associated,
        /// using the specified transport profile URI's.
        /// </summary>
        /// <returns>System.Exception object, in case of communications failure.</returns>
        [CanBeNull]
        public Exception GetEndpoints([NotNull] IEnumerable<string> discoveryUriStrings,
            [NotNull] IEnumerable<string> transportProfileUriStrings, bool matchDiscoveryUriSchemes,
                [NotNull] ApplicationConfiguration sdkApplicationConfiguration,
                [CanBeNull] [ElementsNotNull] out UADiscoveryElementCollection discoveryElementCollection)
        {
            discoveryElementCollection = null;

            var sdkEndpointConfiguration = CreateSdkEndpointConfiguration(sdkApplicationConfiguration);

            Exception exception;
            EndpointDescriptionCollection sdkEndpointDescriptionCollection;
            exception = GetEndpoints(sdkEndpointConfiguration, sdkApplicationConfiguration,
                discoveryUriStrings, transportProfileUriStrings, true, out sdkEndpointDescriptionCollection);
            if (exception != null)
                return exception;

            // Scheme matching compares against this session's own discovery URL, not against the
            // discoveryUriStrings argument.
            discoveryElementCollection = MakeDiscoveryElementCollection(sdkEndpointDescriptionCollection, matchDiscoveryUriSchemes,
                DiscoveryUrlString);
            return null;
        }

        [NotNull]
        private EndpointConfiguration CreateSdkEndpointConfiguration([NotNull] ApplicationConfiguration sdkApplicationConfiguration)
        {
            // ReSharper disable once NotAccessedVariable
            EndpointConfiguration sdkEndpointConfiguration = null;
            var exception = ClientEngine.PerformSdkAction(UASdkCallType.Object,
                "static EndpointConfiguration.Create", () => sdkEndpointConfiguration =
                    EndpointConfiguration.Create(sdkApplicationConfiguration));
            // This assumes PerformSdkAction ran the delegate successfully. Its returned exception
            // is not checked before sdkEndpointConfiguration is dereferenced.
            sdkEndpointConfiguration.OperationTimeout = DiscoveryParameters.DiscoveryTimeout;
            return sdkEndpointConfiguration;
        }

        /// <summary>
        /// Finds the servers.
        /// </summary>
        /// <param name="sdkEndpointConfiguration">The SDK endpoint configuration.</param>
        /// <param name="applicationTypes">The application type filter.</param>
        /// <param name="sdkApplicationDescriptionDictionaryByDiscoveryUrl">When this method returns, this
        /// dictionary holds discovery results, indexed by discovery URL; keys are unique.</param>
        /// <param name="sdkApplicationDescriptionDictionaryByApplicationUri">When this method returns, this
        /// dictionary holds discovery results, indexed by application URI; keys are unique.</param>
        /// <returns></returns>
        [CanBeNull]
        private Exception FindServers([NotNull] EndpointConfiguration sdkEndpointConfiguration,
            [NotNull] ApplicationConfiguration sdkApplicationConfiguration, UAApplicationTypes applicationTypes,
            bool checkApplicationDescription, bool returnSameSites,
                [CanBeNull] [ElementsNotNull] out Dictionary<string, ApplicationDescription> sdkApplicationDescriptionDictionaryByDiscoveryUrl,
                [CanBeNull] [ElementsNotNull] out Dictionary<string, ApplicationDescription> sdkApplicationDescriptionDictionaryByApplicationUri)
        {
            sdkApplicationDescriptionDictionaryByDiscoveryUrl = null;
            sdkApplicationDescriptionDictionaryByApplicationUri = null;

            ISdkDiscoveryClient sdkDiscoveryClient;
            var exception = CreateSdkDiscoveryClient(sdkEndpointConfiguration, sdkApplicationConfiguration, out sdkDiscoveryClient);
            if (exception != null)
                return exception;
            ApplicationDescriptionCollection sdkServerDescriptions = null;
            using (sdkDiscoveryClient)
            {
                // A null server URI list means no filtering by server URI. Application type
                // filtering happens afterwards, on the client side.
                StringCollection serverUris = null;  // none filter

                exception = ClientEngine.PerformSdkAction(UASdkCallType.Target, "DiscoveryClient.FindServers", () =>
                    sdkServerDescriptions = sdkDiscoveryClient.FindServers(serverUris));

                if (exception != null)
                {
                    // The discovery URL is attached to the exception so that the failure can be
                    // traced to the endpoint that was queried.
                    exception.AddDetail(String.Format(CultureInfo.CurrentCulture,
                    "Discovery URL: \"{0}\"", DiscoveryUrlString));
                    return exception;
                }
            }

            // This is reached only when PerformSdkAction returned no exception, and the code
            // relies on sdkServerDescriptions having been assigned in that case.
            var count = sdkServerDescriptions.Count;
            var dictionaryByDiscoveryUrl = new Dictionary<string, ApplicationDescription>();
            var dictionaryByApplicationUri = new Dictionary<string, ApplicationDescription>();

            var duplicateDiscoveryUrlHashSet = new HashSet<string>();  // To prevent multiple reports for the same duplicate

            Uri discoveryEndpointUri = null;
            try
            {
                // An unparsable DiscoveryUrlString leaves discoveryEndpointUri null.
                // NormalizeDiscoveryUrl then keeps the server's own host even when returnSameSites
                // is set.
                discoveryEndpointUri = new Uri(DiscoveryUrlString);
            }
            catch (UriFormatException)
            {
            }

            for (int index = 0; index < count; index++)
            {
                var sdkServerDescription = sdkServerDescriptions[index];

                if (checkApplicationDescription)
                {
                    if (!CheckSdkApplicationDescription(sdkServerDescription, DiscoveryUrlString, index))
                        continue; // skip the result
                }

                // The eligibility check runs after the validity check, so an invalid description
                // is never logged for its application type.
                if (!IsSdkServerDescriptionEligible(sdkServerDescription, DiscoveryUrlString, applicationTypes, index))
                    continue;  // not eligible

                // First step - normalize discovery URL's
                for (int i = 0; i < sdkServerDescription.DiscoveryUrls.Count; i++)
                {
                    var discoveryUrlFromServer = sdkServerDescription.DiscoveryUrls[i];
                    var normalizedDiscoveryUrl = NormalizeDiscoveryUrl(discoveryUrlFromServer, returnSameSites, discoveryEndpointUri);
                    // DiscoveryUrls is rewritten in place. The normalized URLs are kept in the
                    // description that both dictionaries point to, and MakeDiscoveryElement later
                    // reads them from there.
                    sdkServerDescription.DiscoveryUrls[i] = normalizedDiscoveryUrl;
                }

                // Second step - fill discoveryUrls hash table
                foreach (var discoveryUrl in sdkServerDescription.DiscoveryUrls)
                {
                    // The first description to claim a discovery URL keeps it. Later descriptions
                    // with the same normalized URL are left out of this dictionary, and each
                    // duplicate URL is logged only once.
                    if (dictionaryByDiscoveryUrl.ContainsKey(discoveryUrl))
                    {
                        if (!duplicateDiscoveryUrlHashSet.Contains(discoveryUrl))
                        {
                            duplicateDiscoveryUrlHashSet.AddNew(discoveryUrl);
                            UAEngineEventSource.Log.ServerFoundBaseUrlDuplicate(DiscoveryUrlString, discoveryUrl);
                        }
                    }
                    else
                    {
                        dictionaryByDiscoveryUrl.AddNew(discoveryUrl, sdkServerDescription);
                    }
                }
                // Third step - fill the application URI hash table
                var applicationUri = sdkServerDescription.ApplicationUri ?? "";
                // The first description with a given application URI wins, and later ones are
                // dropped silently. A null ApplicationUri counts as "", so all descriptions
                // without an application URI collapse into one entry.
                if (!dictionaryByApplicationUri.ContainsKey(applicationUri))
                {
                    dictionaryByApplicationUri.AddNew(applicationUri, sdkServerDescription);
                }
            }
            sdkApplicationDescriptionDictionaryByDiscoveryUrl = dictionaryByDiscoveryUrl;
            sdkApplicationDescriptionDictionaryByApplicationUri = dictionaryByApplicationUri;
            return null;
        }

        /// <summary>
        /// Finds the servers on network.
        /// </summary>
        /// <param name="sdkEndpointConfiguration">The SDK endpoint configuration.</param>
        /// <param name="sdkApplicationConfiguration">The SDK application configuration.</param>
        /// <param name="serverCapabilityFilter">The server capability filter. Only elements containing all the specified
        /// values in the <see cref="UAServerOnNetwork.ServerCapabilities"/> value are returned.</param>
        /// <param name="checkServerOnNetwork">If set to <see langword="true" /> check server on network.</param>
        /// <param name="serverOnNetworkDictionary">When this method returns, this
        /// dictionary holds discovery results, indexed by base URL strings; keys are unique.</param>
        /// <returns></returns>
        [CanBeNull]
        private Exception FindServersOnNetwork([NotNull] EndpointConfiguration sdkEndpointConfiguration,
            [NotNull] ApplicationConfiguration sdkApplicationConfiguration, [NotNull] IEnumerable<string> serverCapabilityFilter,
            bool checkServerOnNetwork, [CanBeNull] [ElementsNotNull] out Dictionary<string, UAServerOnNetwork> serverOnNetworkDictionary)
        {
            serverOnNetworkDictionary = null;

            ISdkDiscoveryClient sdkDiscoveryClient;
            var exception = CreateSdkDiscoveryClient(sdkEndpointConfiguration, sdkApplicationConfiguration, out sdkDiscoveryClient);
            if (exception != null)
                return exception;
            Opc.Ua.StringCollection capabilityFilter = new StringCollection(serverCapabilityFilter);
            ServerOnNetworkCollection sdkServersOnNetwork = null;
            IEnumerable<UAServerOnNetwork> serversOnNetwork;
            using (sdkDiscoveryClient)
            {
                exception = ClientEngine.PerformSdkAction(UASdkCallType.Target, "DiscoveryClient.FindServersOnNetwork", () =>
                    sdkServersOnNetwork = sdkDiscoveryClient.FindServersOnNetwork(capabilityFilter));
                if (exception != null)
                    return exception;

                // Select is lazy. The UAServerOnNetwork wrappers are built only when
                // MakeServerOnNetworkDictionary enumerates them, after the discovery client has
                // been disposed, so that step only works on the returned collection.
                serversOnNetwork = sdkServersOnNetwork.Select((sdk) => new UAServerOnNetwork(sdk));
            }

            serverOnNetworkDictionary = MakeServerOnNetworkDictionary(serversOnNetwork, checkServerOnNetwork,
                DiscoveryUrlString);
            return null;
        }
    }
}
