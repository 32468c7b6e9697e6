/*
 * Runs OPC UA discovery calls (FindServers, FindServersOnNetwork, GetEndpoints) against this
 * session's discovery URL and turns the SDK results into UADiscoveryElement collections. Each
 * public call first builds an SDK EndpointConfiguration with the discovery timeout. It then calls
 * an overload that creates a discovery client, runs the SDK call through
 * ClientEngine.PerformSdkAction, and validates, normalizes and de-duplicates the results into
 * dictionaries keyed by URL; the static factory methods turn these into elements. Failures are
 * returned as Exception values rather than thrown, and the out collection stays null unless the
 * call succeeds. Validation problems go to EngineEventSource and are silently dropped when no
 * client engine is attached.
 */
#region Using directives

using System;
using System.Collections;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Net;

using JetBrains.Annotations;

using Opc.Ua;

using BriviNex.BaseLib.Annotations;
using BriviNex.BaseLib.Collections.Generic.Internal.Extensions;
using BriviNex.BaseLib.Collections.ObjectModel.Internal.Extensions;
using BriviNex.BaseLib.Collections.Specialized;
using BriviNex.BaseLib.Diagnostics;
using BriviNex.BaseLib.Extensions.Internal;
using BriviNex.BaseLib.Networking.Internal;
using BriviNex.BaseLib.Utilities;
using BriviNex.EasyOpc.UA.AddressSpace;
using BriviNex.EasyOpc.UA.Discovery;
using BriviNex.EasyOpc.UA.Discovery.Extensions;
using BriviNex.EasyOpc.UA.Sdk;
using BriviNex.EasyOpc.UA.Sdk.Extensions;
using BriviNex.EasyOpc.UA.Toolkit.Client.Diagnostics;

using StringCollection = BriviNex.BaseLib.Collections.Specialized.StringCollection;

#endregion

// ReSharper disable once CheckNamespace
namespace BriviNex.EasyOpc.UA.Toolkit.Client
{
    /// <summary>
    /// A UA client session used for discovery (GetEndpoints and FindServers) only.
    /// </summary>
    // ReSharper disable once InconsistentNaming
    internal partial class UADiscoverySession : UADiscoverySessionBase
    {
        /// <summary>
        /// Constructor.
        /// </summary>
        /// <param name="discoveryUrlString">
        /// Discovery URI of the server to connect to. In UA, this is commonly a so-called 'discovery endpoint' URL.
        /// </param>
        public UADiscoverySession([NotNull] string discoveryUrlString)
            : base(Check.PassThroughNonNull(discoveryUrlString))
        {
        }

        /// <summary>
        /// Builds an element from the endpoint's server application description, or an empty
        /// element when Server is null, then overlays the endpoint fields. The loop derives one
        /// user identity token security policy shared by all tokens. Null tokens and tokens with an
        /// empty policy URI are ignored. Example: policies A, (empty), A give "A"; A, B give ""
        /// because the conflict resets the value and stops the loop. No tokens also give "".
        /// </summary>
        [NotNull]
        internal static UADiscoveryElement MakeDiscoveryElement([NotNull] EndpointDescription sdkEndpointDescription)
        {
            ApplicationDescription applicationDescription = sdkEndpointDescription.Server;
            UADiscoveryElement result = applicationDescription == null
                ? new UADiscoveryElement()
                : MakeDiscoveryElement(applicationDescription);

            // A null EndpointUrl becomes an empty string, so the element never carries a null
            // endpoint URI.
            result.EndpointUriString = sdkEndpointDescription.EndpointUrl ?? string.Empty;
            result.ServerCertificateByteArray = sdkEndpointDescription.ServerCertificate;
            result.EndpointSelectionPolicy = sdkEndpointDescription.ToUAEndpointSelectionPolicy();

            string commonSecurityPolicyUriString = null;
            // A null UserIdentityTokens list is treated as an empty collection, so no tokens yield
            // an empty primary policy string.
            foreach (var sdkUserIdentityToken in sdkEndpointDescription.UserIdentityTokens ?? new UserTokenPolicyCollection())
            {
                if (sdkUserIdentityToken == null)
                    continue;

                var securityPolicyUriString = sdkUserIdentityToken.SecurityPolicyUri;
                if (string.IsNullOrEmpty(securityPolicyUriString))
                    continue;

                if (commonSecurityPolicyUriString == null)
                {
                    commonSecurityPolicyUriString = securityPolicyUriString;
                }
                else
                {
                    if (securityPolicyUriString != commonSecurityPolicyUriString)
                    {
                        // Two different policies mean there is no single primary policy; once that
                        // is known, the remaining tokens cannot change the outcome, so the loop
                        // stops.
                        commonSecurityPolicyUriString = null;
                        break;
                    }
                }
            }

            // A null policy, whether no qualifying token was found or a conflict cleared it, is
            // stored as an empty string.
            result.PrimaryUserIdentityTokenSecurityPolicyUriString = commonSecurityPolicyUriString ?? "";
            return result;
        }

        /// <summary>
        /// Builds an element from the toolkit's own application description. Discovery profile URI
        /// and gateway server URI are always passed as empty strings, and server capabilities as
        /// the single entry "NA". For a client-only type (neither the Server nor the
        /// DiscoveryServer flag) the SDK-form name is empty; otherwise it repeats ApplicationName.
        /// </summary>
        [NotNull]
        internal static UADiscoveryElement MakeDiscoveryElement(
            [NotNull] UAApplicationDescription applicationDescription)
        {
            // Note: The SDK functions GetEndpoints and FindServers return application names in a 'boxed' form
            // when the ApplicationType is an actual server (i.e. not a client-only application);
            // so (un)"box" it here, so that the behavior is the same as for the SDK's application description
            // APIs (such as GetApplicationDescription) that return an unboxed application name.
            string sdkApplicationName = (applicationDescription.ApplicationType & (UAApplicationTypes.Server |
                UAApplicationTypes.DiscoveryServer)) != 0
                ? applicationDescription.ApplicationName
                : string.Empty;

            // The element receives the description's whole DiscoveryUriStrings list, not just one
            // URL.
            var result = new UADiscoveryElement(
                applicationDescription.ApplicationType,
                applicationDescription.DiscoveryUriStrings,
                applicationDescription.ApplicationName,
                applicationDescription.ProductUriString,
                applicationDescription.ApplicationUriString,
                string.Empty,
                string.Empty,
                sdkApplicationName,
                new[] {"NA"}
            );
            return result;
        }

        /// <summary>
        /// Produces one element per dictionary entry, using the key (the normalized server base URL
        /// built by MakeServerOnNetworkDictionary) as the element's discovery URI. Element order
        /// follows the dictionary's enumeration order.
        /// </summary>
        [ItemNotNull]
        [NotNull]
        internal static UADiscoveryElementCollection MakeDiscoveryElementCollection(
            [ElementsNotNull] [NotNull] Dictionary<string, UAServerOnNetwork> serverOnNetworkDictionary)
        {
            var result = new UADiscoveryElementCollection();
            foreach (var entry in serverOnNetworkDictionary)
            {
                var discoveryUrlString = entry.Key;
                var serverOnNetwork = entry.Value;
                var discoveryElement = MakeDiscoveryElement(discoveryUrlString, serverOnNetwork);
                result.AddNew(discoveryElement);
            }

            return result;
        }

        /// <summary>
        /// Shortcut for the overload below with scheme matching turned off. The empty discovery URI
        /// is then never parsed.
        /// </summary>
        [ItemNotNull]
        [NotNull]
        internal static UADiscoveryElementCollection MakeDiscoveryElementCollection(
            [ItemCanBeNull] [NotNull] EndpointDescriptionCollection sdkEndpointDescriptionCollection) =>
            MakeDiscoveryElementCollection(sdkEndpointDescriptionCollection, false, string.Empty);

        [ItemNotNull]
        [NotNull]
        internal static UADiscoveryElementCollection MakeDiscoveryElementCollection(
            [ItemCanBeNull] [NotNull] EndpointDescriptionCollection sdkEndpointDescriptionCollection,
            bool matchDiscoveryUriSchemes,
            [NotNull] string discoveryUriString)
        {
            // The scheme is parsed at most once, and only when the first non-null description is
            // filtered. If TryNew reports a failure (a non-null result), the scheme is empty, the
            // required prefix is just ":", and ordinary endpoint URLs will not match.
            var lazyScheme = new Lazy<string>(() =>
                UriUtilities.TryNew(discoveryUriString, out var discoveryUri) == null
                    ? discoveryUri.Scheme
                    : string.Empty);

            var result = new UADiscoveryElementCollection();
            foreach (var sdkEndpointDescription in sdkEndpointDescriptionCollection)
            {
                if (sdkEndpointDescription != null)
                {
                    if (matchDiscoveryUriSchemes)
                    {
                        if (!(sdkEndpointDescription.EndpointUrl?.StartsWith(lazyScheme.Value + ":",
                                StringComparison.OrdinalIgnoreCase) ?? false))
                            continue;
                    }

                    result.Add(MakeDiscoveryElement(sdkEndpointDescription));
                }
            }

            return result;
        }

        /// <summary>
        /// Expands each description into one copy per discovery URI, so every copy holds at most
        /// one URI. Example: a description with URIs [a, b] becomes two copies holding [a] and [b].
        /// A description with no URIs still yields one copy with an empty list, because
        /// DefaultIfEmpty supplies an empty string, which is then mapped to an empty array.
        /// </summary>
        [ItemNotNull]
        [NotNull]
        internal static List<UAApplicationDescription> MakeFlatApplicationDescriptionList(
            [NotNull] IEnumerable<UAApplicationDescription> applicationDescriptions,
            bool checkApplicationElement)
        {
            return applicationDescriptions
                .SelectMany(
                    description => description.DiscoveryUriStrings.DefaultIfEmpty(string.Empty),
                    (description, discoveryUriString) => new UAApplicationDescription(description)
                    {
                        DiscoveryUriStrings = new StringCollection(string.IsNullOrEmpty(discoveryUriString)
                            ? Array.Empty<string>()
                            : new[] {discoveryUriString})
                    })
                .ToList();
        }

        [NotNull]
        private static string GetServerBaseUrl([NotNull] string discoveryUrl)
        {
            var result = discoveryUrl;
            if (discoveryUrl.EndsWith("/discovery", StringComparison.OrdinalIgnoreCase))
                result = discoveryUrl.Substring(0, discoveryUrl.Length - "/discovery".Length);

            return result;
        }

        /// <summary>
        /// Converts an SDK application description that keeps its whole DiscoveryUrls list. The SDK
        /// application type is mapped to toolkit flags and reduced to a permitted combination. A
        /// null list becomes empty and null strings become "", so the element has no null fields
        /// except what ApplicationNameFromSdk returns.
        /// </summary>
        [NotNull]
        private static UADiscoveryElement MakeDiscoveryElement(
            [NotNull] ApplicationDescription sdkApplicationDescription)
        {
            var applicationTypes = UAApplicationTypesUtilities
                .FromSdkApplicationType(sdkApplicationDescription.ApplicationType)
                .SanitizePermittedCombination();
            var result = new UADiscoveryElement(
                applicationTypes,
                sdkApplicationDescription.DiscoveryUrls ?? Enumerable.Empty<string>(),
                UAEngineBase.ApplicationNameFromSdk(sdkApplicationDescription.ApplicationName),
                sdkApplicationDescription.ProductUri ?? "",
                sdkApplicationDescription.ApplicationUri ?? "",
                sdkApplicationDescription.DiscoveryProfileUri ?? "",
                sdkApplicationDescription.GatewayServerUri ?? "")
            {
                ServerCapabilities = new StringCollection {"NA"}
            };

            return result;
        }

        /// <summary>
        /// Same conversion as the list-based overload, except that the element gets the single
        /// given discovery URI. The flattened FindServers output uses this to make one element per
        /// discovery URL.
        /// </summary>
        [NotNull]
        private static UADiscoveryElement MakeDiscoveryElement(
            [NotNull] string discoveryUriString,
            [NotNull] ApplicationDescription sdkApplicationDescription)
        {
            var applicationTypes = UAApplicationTypesUtilities
                .FromSdkApplicationType(sdkApplicationDescription.ApplicationType)
                .SanitizePermittedCombination();
            var result = new UADiscoveryElement(
                applicationTypes,
                discoveryUriString,
                UAEngineBase.ApplicationNameFromSdk(
                    sdkApplicationDescription.ApplicationName),
                sdkApplicationDescription.ProductUri ?? "",
                sdkApplicationDescription.ApplicationUri ?? "",
                sdkApplicationDescription.DiscoveryProfileUri ?? "",
                sdkApplicationDescription.GatewayServerUri ?? "")
            {
                ServerCapabilities = new StringCollection {"NA"}
            };

            return result;
        }

        /// <summary>
        /// Builds an element from a network-discovered server, using only its name, the given
        /// discovery URI (the dictionary key) and its capabilities.
        /// </summary>
        [NotNull]
        private static UADiscoveryElement MakeDiscoveryElement(
            [NotNull] string discoveryUriString,
            [NotNull] UAServerOnNetwork serverOnNetwork)
        {
            var discoveryElement = new UADiscoveryElement(
                serverOnNetwork.ServerName,
                discoveryUriString,
                serverOnNetwork.ServerCapabilities);
            return discoveryElement;
        }

        [NotNull]
        private static string NormalizeDiscoveryUrl(
            [NotNull] string discoveryUrlFromServer,
            bool returnSameSites,
            [CanBeNull] Uri discoveryEndpointUri)
        {
            string discoveryEndpointHost = discoveryEndpointUri?.DnsSafeHost;
            return GetServerBaseUrl(NormalizeEndpointUrl(discoveryUrlFromServer, returnSameSites,
                discoveryEndpointHost));
        }

        /// <summary>
        /// Returns the input unchanged unless returnSameSites is set, the SDK's Utils.ParseUri
        /// accepts the URL and a replacement host is given. Only the host is replaced; the scheme,
        /// port and path come from the server's URL.
        /// </summary>
        [NotNull]
        private static string NormalizeEndpointUrl(
            [NotNull] string endpointUrlFromServer,
            bool returnSameSites,
            [CanBeNull] string host)
        {
            string result = endpointUrlFromServer;
            if (returnSameSites)
            {
                Uri uri = Utils.ParseUri(endpointUrlFromServer);
                if (uri != null)
                {
                    if (host != null)
                    {
                        UriBuilder uriBuilder = new UriBuilder(uri);
                        uriBuilder.Host = host;
                        result = uriBuilder.ToString() ?? string.Empty;
                    }
                }
            }

            return result;
        }

        /// <summary>
        /// With flatten, yields one element per distinct normalized discovery URL, so a server
        /// reporting two URLs gives two elements. Without flatten, it yields one element per
        /// distinct application URI, each carrying that server's full URL list. Validation and host
        /// replacement follow the DiscoveryParameters settings.
        /// </summary>
        [CanBeNull]
        public Exception FindServers(
            UAApplicationTypes applicationTypes,
            bool flatten,
            [NotNull] ApplicationConfiguration sdkApplicationConfiguration,
            [CanBeNull] [ItemNotNull] out UADiscoveryElementCollection discoveryElementCollection)
        {
            // Cleared first so callers see null whenever an exception is returned.
            discoveryElementCollection = null;

            var sdkEndpointConfiguration = CreateSdkEndpointConfiguration(sdkApplicationConfiguration);
            // Both dictionaries are always filled together; only the one matching flatten is read.
            var exception = FindServers(sdkEndpointConfiguration, sdkApplicationConfiguration, applicationTypes,
                DiscoveryParameters.CheckApplicationDescription, DiscoveryParameters.ReturnSameSites,
                out var sdkApplicationDescriptionDictionaryByDiscoveryUrl,
                out var sdkApplicationDescriptionDictionaryByApplicationUri);
            if (exception != null)
                return exception;

            var newDiscoveryElementCollection = new UADiscoveryElementCollection();
            if (flatten)
            {
                foreach (KeyValuePair<string, ApplicationDescription> entry in
                         sdkApplicationDescriptionDictionaryByDiscoveryUrl)
                {
                    var discoveryUrl = entry.Key;
                    var applicationDescription = entry.Value;
                    var discoveryElement = MakeDiscoveryElement(discoveryUrl, applicationDescription);
                    newDiscoveryElementCollection.AddNew(discoveryElement);
                }
            }
            else
            {
                foreach (KeyValuePair<string, ApplicationDescription> entry in
                         sdkApplicationDescriptionDictionaryByApplicationUri)
                    newDiscoveryElementCollection.AddNew(MakeDiscoveryElement(entry.Value));
            }

            discoveryElementCollection = newDiscoveryElementCollection;
            return null;
        }

        /// <summary>
        /// Validation of each server on the network is always enabled here. As shown,
        /// CheckServerOnNetwork only reports and never rejects.
        /// </summary>
        [CanBeNull]
        public Exception FindServersOnNetwork(
            [NotNull] IEnumerable<string> serverCapabilityFilter,
            [NotNull] ApplicationConfiguration sdkApplicationConfiguration,
            [CanBeNull] [ItemNotNull] out UADiscoveryElementCollection discoveryElementCollection)
        {
            discoveryElementCollection = null;

            var sdkEndpointConfiguration = CreateSdkEndpointConfiguration(sdkApplicationConfiguration);
            var exception = FindServersOnNetwork(sdkEndpointConfiguration, sdkApplicationConfiguration,
                serverCapabilityFilter, true, out var serverOnNetworkDictionary);
            if (exception != null)
                return exception;

            discoveryElementCollection = MakeDiscoveryElementCollection(serverOnNetworkDictionary);
            return null;
        }

        /// <summary>
        /// Endpoint descriptions come back from the lower-level call. With
        /// matchDiscoveryUriSchemes, they are then filtered against the scheme of this session's
        /// own DiscoveryUrlString, not the discoveryUriStrings argument.
        /// </summary>
        [CanBeNull]
        public Exception GetEndpoints(
            [NotNull] IEnumerable<string> discoveryUriStrings,
            [NotNull] IEnumerable<string> transportProfileUriStrings,
            bool matchDiscoveryUriSchemes,
            [NotNull] ApplicationConfiguration sdkApplicationConfiguration,
            [CanBeNull] [ItemNotNull] out UADiscoveryElementCollection discoveryElementCollection)
        {
            discoveryElementCollection = null;

            var sdkEndpointConfiguration = CreateSdkEndpointConfiguration(sdkApplicationConfiguration);
            var exception = GetEndpoints(sdkEndpointConfiguration, sdkApplicationConfiguration,
                discoveryUriStrings, transportProfileUriStrings, true, DiscoveryParameters.ReturnSameSites,
                out var sdkEndpointDescriptionCollection);
            if (exception != null)
                return exception;

            discoveryElementCollection = MakeDiscoveryElementCollection(sdkEndpointDescriptionCollection,
                matchDiscoveryUriSchemes, this.DiscoveryUrlString);
            return null;
        }

        /// <summary>
        /// Null when the session has no client engine. Every report call uses ?. so that reporting
        /// is then skipped without error.
        /// </summary>
        [CanBeNull]
        protected UAClientEngineEventSource EngineEventSource => this.ClientEngine?.EventSource;

        /// <summary>
        /// Keys servers by a normalized base URL: "/discovery" is removed and, for absolute URIs,
        /// the host is passed through RemoveLocalDomainSuffix. The first server for a key is kept.
        /// Later ones are dropped and reported once per key, however many repeats follow. index
        /// counts every input item, so reported indices match positions in the SDK result.
        /// </summary>
        [ElementsNotNull]
        [NotNull]
        internal Dictionary<string, UAServerOnNetwork> MakeServerOnNetworkDictionary(
            [NotNull] IEnumerable<UAServerOnNetwork> serversOnNetwork,
            bool checkServerOnNetwork,
            [NotNull] string discoveryUriString)
        {
            var sdkServerOnNetworkDictionary = new Dictionary<string, UAServerOnNetwork>();
            var reportedDuplicateBaseUrlSet = new HashSet<string>();
            var index = -1;
            foreach (var serverOnNetwork in serversOnNetwork)
            {
                index++;
                if (!checkServerOnNetwork || CheckServerOnNetwork(serverOnNetwork, discoveryUriString, index))
                {
                    var serverBaseUrl = GetServerBaseUrl(serverOnNetwork.DiscoveryUrlString);
                    // If the base URL cannot be parsed or is relative, it is used as the key
                    // without host normalization.
                    if (UriUtilities.TryNew(serverBaseUrl, out var uri) == null && uri.IsAbsoluteUri)
                    {
                        var uriBuilder = new UriBuilder(uri);
                        // Hosts that differ only by what RemoveLocalDomainSuffix strips end up
                        // under the same key and are then treated as duplicates.
                        uriBuilder.Host = DomainNameUtilities.RemoveLocalDomainSuffix(uri.DnsSafeHost);
                        serverBaseUrl = uriBuilder.ToString() ?? string.Empty;
                    }

                    if (!sdkServerOnNetworkDictionary.ContainsKey(serverBaseUrl))
                    {
                        sdkServerOnNetworkDictionary.AddNew(serverBaseUrl, serverOnNetwork);
                    }
                    else
                    {
                        if (!reportedDuplicateBaseUrlSet.Contains(serverBaseUrl))
                        {
                            reportedDuplicateBaseUrlSet.AddNew(serverBaseUrl);
                            this.EngineEventSource?.ServerOnNetworkFoundBaseUrlDuplicate(discoveryUriString,
                                serverBaseUrl);
                        }
                    }
                }
            }

            return sdkServerOnNetworkDictionary;
        }

        /// <summary>
        /// Evaluates every rule without stopping early, so one description can raise several
        /// reports. A missing or invalid application URI, a missing product URI or a null
        /// DiscoveryUrls list make it fail. An empty application name or an empty DiscoveryUrls
        /// list are only reported. Rejecting a null list matters because FindServers later indexes
        /// DiscoveryUrls.
        /// </summary>
        private bool CheckSdkApplicationDescription(
            [NotNull] ApplicationDescription sdkApplicationDescription,
            [NotNull] string discoveryUriString,
            int index)
        {
            var result = true;

            var applicationUriString = sdkApplicationDescription.ApplicationUri;
            if (string.IsNullOrEmpty(applicationUriString))
            {
                this.EngineEventSource?.ApplicationDescriptionApplicationUriNullOrEmpty(discoveryUriString, index);
                result = false;
            }
            else
            {
                // Only absolute URIs pass. A relative application URI is reported as invalid.
                if (!Uri.TryCreate(applicationUriString, UriKind.Absolute, out var uri))
                {
                    this.EngineEventSource?.ApplicationDescriptionApplicationUriInvalid(discoveryUriString, index,
                        applicationUriString);
                    result = false;
                }
                else
                {
                    // URIs with no host, such as "urn:" forms, skip all host-name checks and stay
                    // valid.
                    string host = uri.Host;
                    if (!string.IsNullOrEmpty(host))
                    {
                        if (!UriUtilities.IsValidHostName(host))
                        {
                            this.EngineEventSource?.ApplicationDescriptionApplicationUriHostNameInvalid(
                                discoveryUriString, index, host);
                            result = false;
                        }
                        else
                        {
                            // We do not want our approach to be reliant on .NET URL parsing
                            // implementation details, so instead of using Uri.UriSchemeNetTcp we check manually.
                            if (char.IsDigit(host[0]) ||
                                (host[0] ==
                                 '[')) // IP address, or something expected to be a valid IPv4/IPv6 address like the .NET Uri is likely to accept
                            {
                                // The digit-or-bracket test only guesses that the host is an
                                // address. A host like "1abc" that IPAddress cannot parse is
                                // therefore reported and rejected even if it is a legal host name.
                                if (!IPAddress.TryParse(host, out _))
                                {
                                    this.EngineEventSource?.ApplicationDescriptionApplicationUriIPAddressInvalid(
                                        discoveryUriString, index, host);
                                    result = false;
                                }
                            }
                        }
                    }
                }
            }

            if (string.IsNullOrEmpty(sdkApplicationDescription.ProductUri))
            {
                this.EngineEventSource?.ApplicationDescriptionProductUriNullOrEmpty(discoveryUriString, index);
                result = false;
            }

            // A missing application name is reported but does not make the description fail.
            if (LocalizedText.IsNullOrEmpty(sdkApplicationDescription.ApplicationName))
                this.EngineEventSource?.ApplicationDescriptionApplicationNameNullOrEmpty(discoveryUriString, index);

            var discoveryUrls = sdkApplicationDescription.DiscoveryUrls;
            if (discoveryUrls == null)
            {
                this.EngineEventSource?.ApplicationDescriptionDiscoveryUrlsNull(discoveryUriString, index);
                result = false;
            }
            else
            {
                // An empty list passes, so the description stays eligible but adds no discovery
                // URL entries in FindServers.
                if (discoveryUrls.Count == 0)
                {
                    this.EngineEventSource?.ApplicationDescriptionDiscoveryUrlsEmpty(discoveryUriString, index);
                }
            }

            return result;
        }

        /// <summary>
        /// Always returns true. A missing server name is only reported, so no server on the network
        /// is filtered out by this check.
        /// </summary>
        private bool CheckServerOnNetwork(
            [NotNull] UAServerOnNetwork serverOnNetwork,
            [NotNull] string discoveryUriString,
            int index)
        {
            if (string.IsNullOrEmpty(serverOnNetwork.ServerName))
            {
                this.EngineEventSource?.ServerOnNetworkServerNameNullOrEmpty(discoveryUriString, index);
            }

            return true;
        }

        /// <summary>
        /// The SDK call runs through PerformSdkAction and assigns the local variable inside the
        /// lambda. The operation timeout set by the SDK is then replaced with
        /// DiscoveryParameters.DiscoveryTimeout for all discovery calls.
        /// </summary>
        [NotNull]
        private EndpointConfiguration CreateSdkEndpointConfiguration(
            [NotNull] ApplicationConfiguration sdkApplicationConfiguration)
        {
            EndpointConfiguration sdkEndpointConfiguration = null;

            this.ClientEngine.PerformSdkAction(UASdkCallType.Object, "static EndpointConfiguration.Create",
                () => { sdkEndpointConfiguration = EndpointConfiguration.Create(sdkApplicationConfiguration); });
            sdkEndpointConfiguration.OperationTimeout = DiscoveryParameters.DiscoveryTimeout;
            return sdkEndpointConfiguration;
        }

        /// <summary>
        /// Calls the SDK FindServers, then keeps descriptions that pass the optional validation and
        /// the application-type filter. It normalizes their discovery URLs and indexes them twice:
        /// by each discovery URL and by application URI. The discovery client is disposed by the
        /// using block on both success and failure.
        /// </summary>
        [CanBeNull]
        private Exception FindServers(
            [NotNull] EndpointConfiguration sdkEndpointConfiguration,
            [NotNull] ApplicationConfiguration sdkApplicationConfiguration,
            UAApplicationTypes applicationTypes,
            bool checkApplicationDescription,
            bool returnSameSites,
            // optional; null if an error occured
            [CanBeNull] [ElementsNotNull] out Dictionary<string, ApplicationDescription>
                sdkApplicationDescriptionDictionaryByDiscoveryUrl,
            // optional; null if an error occured
            [CanBeNull] [ElementsNotNull] out Dictionary<string, ApplicationDescription>
                sdkApplicationDescriptionDictionaryByApplicationUri)
        {
            sdkApplicationDescriptionDictionaryByDiscoveryUrl = null;
            sdkApplicationDescriptionDictionaryByApplicationUri = null;

            var exception = this.CreateSdkDiscoveryClient(sdkEndpointConfiguration, sdkApplicationConfiguration,
                out var sdkDiscoveryClient);
            if (exception != null)
                return exception;

            ApplicationDescriptionCollection sdkServerDescriptions = null;
            using (sdkDiscoveryClient)
            {
                // A null serverUris passes no server URI filter to the SDK call.
                Opc.Ua.StringCollection serverUris = null;
                exception = this.ClientEngine.PerformSdkAction(UASdkCallType.Target, "DiscoveryClient.FindServers",
                    () => { sdkServerDescriptions = sdkDiscoveryClient.FindServers(serverUris); });

                if (exception != null)
                {
                    // Adds the session's discovery URL to the exception so the failure can be
                    // traced to the queried server.
                    exception.AddDetail(
                    string.Format(CultureInfo.CurrentCulture, "Discovery URL: \"{0}\"", this.DiscoveryUrlString));
                    return exception;
                }
            }

            // The SDK result is read here only after the SDK call returned no exception.
            var count = sdkServerDescriptions.Count;
            var sdkDiscoveryUrlIndexerResult = new Dictionary<string, ApplicationDescription>();

            var sdkApplicationUriIndexerResult =
                new Dictionary<string, ApplicationDescription>();
            var reportedDuplicateBaseUrlSet = new HashSet<string>();
            // Stays null when DiscoveryUrlString is not a valid URI. NormalizeDiscoveryUrl then
            // leaves hosts unchanged even with returnSameSites.
            Uri discoveryUri = null;
            try
            {
                discoveryUri = new Uri(this.DiscoveryUrlString);
            }
            catch (UriFormatException)
            {
            }

            // Group by DiscoveryUrl and ApplicationUri
            for (var j = 0;
                 j < count;
                 j++)
            {
                var sdkApplicationDescription = sdkServerDescriptions[j];
                // Validation runs first; the type check (and its reports) only runs for
                // descriptions that passed or when validation is off.
                if (!checkApplicationDescription || (this.CheckSdkApplicationDescription(sdkApplicationDescription,
                        this.DiscoveryUrlString, j)))
                {
                    if (this.IsSdkServerDescriptionEligible(sdkApplicationDescription, this.DiscoveryUrlString,
                            applicationTypes, j))
                    {
                        // Repair discoveryUrls
                        for (var k = 0; k < sdkApplicationDescription.DiscoveryUrls.Count; k++)
                        {
                            // Writes the normalized URLs back into the SDK description itself.
                            // Both dictionaries and the elements built later therefore see the
                            // same rewritten list.
                            var discoveryUrlString =
                                NormalizeDiscoveryUrl(sdkApplicationDescription.DiscoveryUrls[k],
                                    returnSameSites,
                                    discoveryUri);
                            sdkApplicationDescription.DiscoveryUrls[k] = discoveryUrlString;
                        }

                        // for each discoveryURL -> just add to dictionary of <Discovery URL, Application desc>
                        foreach (var discoveryUrlString in sdkApplicationDescription.DiscoveryUrls)
                        {
                            // The first description claiming a discovery URL wins. Each duplicate
                            // URL is reported once, even if more servers repeat it.
                            if (sdkDiscoveryUrlIndexerResult.ContainsKey(discoveryUrlString))
                            {
                                if (!reportedDuplicateBaseUrlSet.Contains(discoveryUrlString))
                                {
                                    reportedDuplicateBaseUrlSet.AddNew(discoveryUrlString);
                                    this.EngineEventSource?.ServerFoundBaseUrlDuplicate(this.DiscoveryUrlString,
                                        discoveryUrlString);
                                }
                            }
                            else
                            {
                                sdkDiscoveryUrlIndexerResult.AddNew(discoveryUrlString,
                                    sdkApplicationDescription);
                            }
                        }

                        // for each applicationUri -> just add to dictionary of <applicationUri, application desc>
                        var applicationUri = sdkApplicationDescription.ApplicationUri ?? "";
                        // The first description per application URI wins, and duplicates are
                        // dropped without any report. A null ApplicationUri is stored under ""
                        // (this case is only possible when validation is off).
                        if (!sdkApplicationUriIndexerResult.ContainsKey(applicationUri))
                            sdkApplicationUriIndexerResult[applicationUri] = sdkApplicationDescription;
                    }
                }
            }

            sdkApplicationDescriptionDictionaryByDiscoveryUrl = sdkDiscoveryUrlIndexerResult;
            sdkApplicationDescriptionDictionaryByApplicationUri = sdkApplicationUriIndexerResult;
            return null;
        }

        /// <summary>
        /// Same flow as FindServers but for the network-wide query: filter the servers by
        /// capability, then wrap them and key them by base URL. Unlike FindServers, a failing SDK
        /// call returns its exception without the discovery URL detail.
        /// </summary>
        [CanBeNull]
        private Exception FindServersOnNetwork(
            [NotNull] EndpointConfiguration sdkEndpointConfiguration,
            [NotNull] ApplicationConfiguration sdkApplicationConfiguration,
            [NotNull] IEnumerable<string> serverCapabilityFilter,
            bool checkServerOnNetwork,
            // optional, null if an error occured
            [CanBeNull] [ElementsNotNull] out Dictionary<string, UAServerOnNetwork> serverOnNetworkDictionary)
        {
            serverOnNetworkDictionary = null;

            var exception = this.CreateSdkDiscoveryClient(sdkEndpointConfiguration, sdkApplicationConfiguration,
                out var sdkDiscoveryClient);
            if (exception != null)
                return exception;

            // The capability filter is copied into an SDK string collection before the call.
            var capabilityFilter = new Opc.Ua.StringCollection(serverCapabilityFilter);

            ServerOnNetworkCollection sdkServersOnNetwork = null;
            using (sdkDiscoveryClient)
            {
                exception = this.ClientEngine.PerformSdkAction(
                    UASdkCallType.Target,
                    "DiscoveryClient.FindServersOnNetwork",
                    () => { sdkServersOnNetwork = sdkDiscoveryClient.FindServersOnNetwork(capabilityFilter); });

                if (exception != null)
                    return exception;
            }

            // The Select is lazy. Each SDK entry is wrapped while MakeServerOnNetworkDictionary
            // enumerates it, after the discovery client has been disposed.
            var newServerOnNetworkCollection = sdkServersOnNetwork.Select(sdk => new UAServerOnNetwork(sdk));

            serverOnNetworkDictionary =
                this.MakeServerOnNetworkDictionary(newServerOnNetworkCollection, checkServerOnNetwork,
                    this.DiscoveryUrlString);

            return null;
        }

        /// <summary>
        /// Decides whether an application type is requested by the applicationTypes mask. Client
        /// and DiscoveryServer entries are always reported, whether or not they are accepted.
        /// ClientAndServer matches if the mask shares any flag with ClientOrServer. Unknown types
        /// are always rejected. Example: a mask of Server reports and rejects a Client entry.
        /// </summary>
        private bool IsSdkServerDescriptionEligible(
            [NotNull] ApplicationDescription sdkServerDescription,
            [NotNull] string discoveryUriString,
            UAApplicationTypes applicationTypes,
            int index)
        {
            switch (sdkServerDescription.ApplicationType)
            {
                case ApplicationType.Client:
                    this.EngineEventSource?.ApplicationDescriptionApplicationTypeClient(discoveryUriString, index);
                    return (applicationTypes & UAApplicationTypes.Client) != 0;
                case ApplicationType.DiscoveryServer:
                    this.EngineEventSource?.ApplicationDescriptionApplicationTypeDiscoveryServer(discoveryUriString,
                        index);
                    return (applicationTypes & UAApplicationTypes.DiscoveryServer) != 0;
                case ApplicationType.ClientAndServer:
                    return (applicationTypes & UAApplicationTypes.ClientOrServer) != 0;
                case ApplicationType.Server:
                    return (applicationTypes & UAApplicationTypes.Server) != 0;
                default:
                    return false;
            }
        }
    }
}
