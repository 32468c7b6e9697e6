/*
 * Queries one OPC UA discovery URL through the SDK discovery client and turns the answers into
 * UADiscoveryElement collections. Each public operation (FindServers, FindServersOnNetwork,
 * GetEndpoints) follows the same path. It builds an endpoint configuration with the discovery
 * timeout, then has a private overload create the discovery client and make the SDK call inside
 * ClientEngine.PerformSdkAction. The results are then checked, filtered, de-duplicated and
 * normalized before the static MakeDiscoveryElement overloads convert them. Failures are returned
 * as an Exception, with the out collection left null, rather than thrown. The work relies on the
 * inherited DiscoveryUrlString, ClientEngine and DiscoveryParameters, so a client engine must be
 * attached before any operation runs.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Net;

using JetBrains.Annotations;

using Opc.Ua;

using BriviNex.BaseLib.Annotations;
using BriviNex.BaseLib.Collections.Generic.Internal.Extensions;
using BriviNex.BaseLib.Collections.Specialized;
using BriviNex.BaseLib.Diagnostics;
using BriviNex.BaseLib.Extensions.Internal;
using BriviNex.BaseLib.Networking.Internal;
using BriviNex.BaseLib.Utilities;
using BriviNex.EasyOpc.UA.Discovery;
using BriviNex.EasyOpc.UA.Discovery.Extensions;
using BriviNex.EasyOpc.UA.Sdk.Extensions;
using BriviNex.EasyOpc.UA.Sdk.Utilities;
using BriviNex.EasyOpc.UA.Toolkit.Client.Diagnostics;
using BriviNex.EasyOpc.UA.Toolkit.Sdk;
using SdkLocalizedText = global::Opc.Ua.LocalizedText;
using SdkStringCollection = global::Opc.Ua.StringCollection;
using StringCollection = BriviNex.BaseLib.Collections.Specialized.StringCollection;

namespace BriviNex.EasyOpc.UA.Toolkit.Client
{
    /// <summary>
    /// For internal use.
    /// </summary>
    internal class UADiscoverySession : UADiscoverySessionBase
    {
        /// <summary>
        /// Constructor.
        /// </summary>
        public UADiscoverySession([NotNull] string discoveryUrlString)
            : base(Check.PassThroughNonNull(discoveryUrlString, nameof(discoveryUrlString)))
        {
        }

        /// <summary>
        /// Converts one SDK endpoint description into a discovery element. Application-level fields
        /// come from its Server description, and the endpoint URL, certificate, selection policy
        /// and a summarized user-token security policy are laid on top.
        /// </summary>
        [NotNull]
        internal static UADiscoveryElement MakeDiscoveryElement([NotNull] EndpointDescription sdkEndpointDescription)
        {
            // A missing Server description yields an element whose application fields stay at the
            // parameterless constructor's defaults.
            ApplicationDescription? sdkApplicationDescription = sdkEndpointDescription.Server;
            UADiscoveryElement discoElement = sdkApplicationDescription is null
                ? new UADiscoveryElement()
                : MakeDiscoveryElement(sdkApplicationDescription);

            // A null endpoint URL becomes an empty string, so the element never carries null here.
            discoElement.EndpointUriString = sdkEndpointDescription.EndpointUrl ?? string.Empty;
            discoElement.ServerCertificateByteArray = sdkEndpointDescription.ServerCertificate;
            discoElement.EndpointSelectionPolicy = sdkEndpointDescription.ToUAEndpointSelectionPolicy();
            // Ends up holding the one security policy URI shared by every user token policy that
            // names one. If two policies name different URIs, or none names any, the result is an
            // empty string.
            string? policyUriString = null;
            foreach (UserTokenPolicy? userTokenPolicy in sdkEndpointDescription.UserIdentityTokens ?? [])
            {
                // Null entries in the token list are skipped rather than treated as a conflict.
                if (userTokenPolicy is null)
                    continue;

                // Policies with a null or empty SecurityPolicyUri do not take part in the vote.
                string policySecurityPolicyUriString = userTokenPolicy.SecurityPolicyUri;
                if (!string.IsNullOrEmpty(policySecurityPolicyUriString))
                {
                    // The first non-empty URI seen becomes the candidate that later policies are
                    // compared against.
                    if (policyUriString is null)
                    {
                        policyUriString = policySecurityPolicyUriString;
                    }
                    else if (policySecurityPolicyUriString != policyUriString)
                    {
                        // A second, different URI means there is no single primary policy. For
                        // example, tokens naming A, empty, A give A, while A and B give an empty
                        // string. The loop stops because the answer cannot change.
                        policyUriString = null;
                        break;
                    }
                }
            }
            discoElement.PrimaryUserIdentityTokenSecurityPolicyUriString = policyUriString ?? "";
            
            return discoElement;
        }

        /// <summary>
        /// Builds an element from a toolkit application description, not an SDK one. The capability
        /// list is a single fixed "NA" entry because this description does not include
        /// capabilities.
        /// </summary>
        [NotNull]
        internal static UADiscoveryElement MakeDiscoveryElement([NotNull] UAApplicationDescription applicationDescription)
        {
            // The application name is passed in this slot only when the type includes Server or
            // DiscoveryServer. A pure client gets an empty string there, while the third argument
            // always carries the name.
            string applicationName =
                (applicationDescription.ApplicationType & (UAApplicationTypes.Server | UAApplicationTypes.DiscoveryServer)) != 0
                    ? applicationDescription.ApplicationName
                    : string.Empty;
            // The two empty strings fill the discovery profile and gateway server URI slots, which
            // this source description does not supply.
            UADiscoveryElement discoveryElement = new UADiscoveryElement(
                applicationDescription.ApplicationType,
                applicationDescription.DiscoveryUriStrings,
                applicationDescription.ApplicationName,
                applicationDescription.ProductUriString,
                applicationDescription.ApplicationUriString,
                string.Empty,
                string.Empty,
                applicationName,
                new SdkStringCollection { "NA" })
            ;
            return discoveryElement;
        }

        /// <summary>
        /// Produces one element per entry, using the dictionary key (the de-duplicated base URL) as
        /// the discovery URL instead of the server's reported URL.
        /// </summary>
        [NotNull]
        [ItemNotNull]
        internal static UADiscoveryElementCollection MakeDiscoveryElementCollection(
            [ElementsNotNull, NotNull] Dictionary<string, UAServerOnNetwork> serverOnNetworkDictionary)
        {
            UADiscoveryElementCollection discoveryElementCollection = new();
            // Keys are already unique, so AddNew sees no duplicate base URLs from a dictionary
            // built by MakeServerOnNetworkDictionary.
            foreach (KeyValuePair<string, UAServerOnNetwork> keyValue in serverOnNetworkDictionary)
            {
                string baseUrl = keyValue.Key;
                UAServerOnNetwork serverOnNetwork = keyValue.Value;
                UADiscoveryElement discoveryElement = MakeDiscoveryElement(baseUrl, serverOnNetwork);
                discoveryElementCollection.AddNew(discoveryElement);
            }
            return discoveryElementCollection;
        }

        /// <summary>
        /// Convenience overload that keeps every non-null endpoint regardless of URL scheme.
        /// </summary>
        [NotNull]
        [ItemNotNull]
        internal static UADiscoveryElementCollection MakeDiscoveryElementCollection(
            [NotNull, ItemCanBeNull] EndpointDescriptionCollection sdkEndpointDescriptionCollection)
        {
            // With matching off, the empty discovery URI string is never parsed, because the Lazy
            // below is never evaluated.
            return MakeDiscoveryElementCollection(sdkEndpointDescriptionCollection, false, string.Empty);
        }

        /// <summary>
        /// Converts endpoint descriptions to elements, optionally keeping only endpoints whose URL
        /// scheme matches the scheme of discoveryUriString.
        /// </summary>
        [NotNull]
        [ItemNotNull]
        internal static UADiscoveryElementCollection MakeDiscoveryElementCollection(
            [NotNull, ItemCanBeNull] EndpointDescriptionCollection sdkEndpointDescriptionCollection,
            bool matchDiscoveryUriSchemes, [NotNull] string discoveryUriString)
        {
            // Value created on demand.
            Lazy<string> discoveryUriScheme = new(() =>
                UriUtilities.TryNew(discoveryUriString, out Uri? uri) == null ? uri.Scheme : string.Empty);

            // Null entries in the SDK collection are dropped, so the result contains no null
            // items.
            UADiscoveryElementCollection elementCollection = [];
            foreach (EndpointDescription? sdkEndpointDescription in sdkEndpointDescriptionCollection)
            {
                if (sdkEndpointDescription is null)
                    continue;

                if (matchDiscoveryUriSchemes)
                {
                    // A null endpoint URL makes the whole expression fall through to true, so such
                    // endpoints are skipped. If the discovery URI did not parse, the scheme is
                    // empty and only URLs starting with ":" would pass.
                    if (!sdkEndpointDescription.EndpointUrl?.StartsWith(discoveryUriScheme.Value + ":",
                        StringComparison.OrdinalIgnoreCase) ?? true)
                    {
                        continue;
                    }
                }

                elementCollection.Add(MakeDiscoveryElement(sdkEndpointDescription));
            }
            return elementCollection;
        }

        /// <summary>
        /// Expands each description into one copy per discovery URL. A description with no
        /// discovery URLs yields a single copy whose list is empty. The checkApplicationElement
        /// argument is not read by this method.
        /// </summary>
        [NotNull]
        [ItemNotNull]
        internal static List<UAApplicationDescription> MakeFlatApplicationDescriptionList(
            [NotNull] IEnumerable<UAApplicationDescription> applicationDescriptions,
            bool checkApplicationElement)
        // Makes a flat list of application descriptions with only one discovery URL each.
        {
            // DefaultIfEmpty supplies one empty string for descriptions with no URLs, so they
            // survive the SelectMany instead of vanishing. That empty string is then mapped back
            // to an empty list.
            return
            [
                .. applicationDescriptions.SelectMany(
                    description =>
                        description.DiscoveryUriStrings.DefaultIfEmpty(string.Empty),
                    (description, s) =>
                    {
                        // Each copy is made with the copy constructor, and only its
                        // DiscoveryUriStrings is replaced. For example, a description with URLs X
                        // and Y becomes two descriptions listing X and Y respectively.
                        UAApplicationDescription retVal = new(description)
                        {
                            DiscoveryUriStrings = new(string.IsNullOrEmpty(s) ? [] : [s])
                        };
                        return retVal;
                    })
            ];
        }

        [NotNull]
        private static string GetServerBaseUrl([NotNull] string discoveryUrl)
        {
            string result = discoveryUrl;
            // This code has no effect if the URL does not end with the discovery suffix.
            if (discoveryUrl.EndsWith("/discovery", StringComparison.OrdinalIgnoreCase))
            {
                // Cuts exactly the suffix length, so the scheme, host, port and any path before
                // the suffix are kept.
                result = discoveryUrl.Substring(0, discoveryUrl.Length - "/discovery".Length);
            }
            return result;
        }

        /// <summary>
        /// Builds an element from an SDK application description, keeping all its discovery URLs.
        /// Null string fields are replaced by empty strings.
        /// </summary>
        [NotNull]
        private static UADiscoveryElement MakeDiscoveryElement([NotNull] ApplicationDescription sdkApplicationDescription)
        {
            // The SDK application type is mapped to toolkit flags and then reduced to a permitted
            // combination before it is stored.
            UAApplicationTypes applicationTypes =
                UAApplicationTypesUtilities2.FromSdkApplicationType(sdkApplicationDescription.ApplicationType).
                    SanitizePermittedCombination();
            UADiscoveryElement discoveryElement = new UADiscoveryElement(
                applicationTypes,
                sdkApplicationDescription.DiscoveryUrls ?? Enumerable.Empty<string>(),
                UAEngineBase.ApplicationNameFromSdk(sdkApplicationDescription.ApplicationName),
                sdkApplicationDescription.ProductUri ?? "",
                sdkApplicationDescription.ApplicationUri ?? "",
                sdkApplicationDescription.DiscoveryProfileUri ?? "",
                sdkApplicationDescription.GatewayServerUri ?? "");
            // Capabilities are not part of an application description, so the list is set to a
            // single fixed "NA" entry.
            discoveryElement.ServerCapabilities = new StringCollection() { "NA" };
            return discoveryElement;
        }

        /// <summary>
        /// Like the overload above, but the element carries only the given discovery URL.
        /// FindServers uses it when flattening, so one server with several URLs yields several
        /// elements.
        /// </summary>
        [NotNull]
        private static UADiscoveryElement MakeDiscoveryElement([NotNull] string discoveryUriString,
            [NotNull] ApplicationDescription sdkApplicationDescription)
        {
            UADiscoveryElement discoveryElement = new UADiscoveryElement(
                UAApplicationTypesUtilities2.FromSdkApplicationType(sdkApplicationDescription.ApplicationType).
                    SanitizePermittedCombination(),
                discoveryUriString,
                UAEngineBase.ApplicationNameFromSdk(sdkApplicationDescription.ApplicationName),
                sdkApplicationDescription.ProductUri ?? "",
                sdkApplicationDescription.ApplicationUri ?? "",
                sdkApplicationDescription.DiscoveryProfileUri ?? "",
                sdkApplicationDescription.GatewayServerUri ?? "");
            discoveryElement.ServerCapabilities = new StringCollection() { "NA" };
            return discoveryElement;
        }

        /// <summary>
        /// Servers found on the network become elements with only a name, the de-duplicated base
        /// URL, and the capabilities the server reported.
        /// </summary>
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
        /// Produces the key used in the discovery-URL dictionary. It optionally replaces the host
        /// with that of the queried discovery endpoint, then strips a trailing "/discovery".
        /// </summary>
        [NotNull]
        private static string NormalizeDiscoveryUrl([NotNull] string discoveryUrlFromServer,
            bool returnSameSites, [CanBeNull] Uri? discoveryEndpointUri) // COMPAT: v5.36
        {
            // A null endpoint URI passes a null host, which leaves the server-supplied host
            // untouched.
            return GetServerBaseUrl(NormalizeEndpointUrl(discoveryUrlFromServer,
                returnSameSites, discoveryEndpointUri?.DnsSafeHost));
        }

        /// <summary>
        /// When returnSameSites is set and both the URL and the host are usable, rewrites the URL
        /// to use the given host. The scheme, port and path stay as the server reported them.
        /// </summary>
        [NotNull]
        private static string NormalizeEndpointUrl([NotNull] string endpointUrlFromServer,
            bool returnSameSites, [CanBeNull] string? host)
        {
            string result = endpointUrlFromServer;
            if (returnSameSites)
            {
                // The SDK parser is used here; a URL it cannot parse is returned exactly as
                // received.
                var uri = Utils.ParseUri(endpointUrlFromServer);
                if (uri is not null && host is not null)
                {
                    UriBuilder uriBuilder = new UriBuilder(uri);
                    uriBuilder.Host = host;
                    result = uriBuilder.ToString() ?? "";
                }
            }
            return result;
        }

        /// <summary>
        /// Lists the applications known to the discovery endpoint, filtered by applicationTypes.
        /// With flatten set there is one element per distinct discovery URL, otherwise one element
        /// per distinct application URI.
        /// </summary>
        [CanBeNull]
        public Exception? FindServers(UAApplicationTypes applicationTypes, bool flatten,
            [NotNull] ApplicationConfiguration sdkApplicationConfiguration,
            [CanBeNull, ItemNotNull] out UADiscoveryElementCollection? discoveryElementCollection)
        {
            discoveryElementCollection = null;

            EndpointConfiguration sdkEndpointConfiguration =
                CreateSdkEndpointConfiguration(sdkApplicationConfiguration);

            // Application description checks and same-site URL rewriting are both controlled by
            // DiscoveryParameters, not by the caller.
            Exception? exception = FindServers(sdkEndpointConfiguration, sdkApplicationConfiguration, applicationTypes,
                DiscoveryParameters.CheckApplicationDescription, DiscoveryParameters.ReturnSameSites,
                out Dictionary<string, ApplicationDescription>? sdkApplicationDescriptionDictionaryByDiscoveryUrl,
                out Dictionary<string, ApplicationDescription>? sdkApplicationDescriptionDictionaryByApplicationUri);
            if (exception != null)
                return exception;

            UADiscoveryElementCollection retColl = new UADiscoveryElementCollection();
            // In the flattened view, an application reporting two discovery URLs produces two
            // elements, each carrying one URL.
            if (flatten)
            {
                foreach (var keyValue in sdkApplicationDescriptionDictionaryByDiscoveryUrl!)
                {
                    string discoUri = keyValue.Key;
                    ApplicationDescription sdkApplicationDescription = keyValue.Value;
                    UADiscoveryElement discoElement = MakeDiscoveryElement(discoUri, sdkApplicationDescription);
                    retColl.AddNew(discoElement);
                }
            }
            else
            {
                // In the grouped view, each application appears once, with all of its normalized
                // discovery URLs.
                foreach (var keyValue in sdkApplicationDescriptionDictionaryByApplicationUri!)
                {
                    retColl.AddNew(MakeDiscoveryElement(keyValue.Value));
                }
            }
            discoveryElementCollection = retColl;
            return null;
        }

        /// <summary>
        /// Asks the discovery endpoint for servers on the network that have all or any of the given
        /// capabilities, as the SDK call defines the filter. The result is keyed by normalized base
        /// URL.
        /// </summary>
        [CanBeNull]
        public Exception? FindServersOnNetwork([NotNull] IEnumerable<string> serverCapabilityFilter,
            [NotNull] ApplicationConfiguration sdkApplicationConfiguration,
            [CanBeNull, ItemNotNull] out UADiscoveryElementCollection? discoveryElementCollection)
        {
            discoveryElementCollection = null;

            EndpointConfiguration sdkEndpointConfiguration =
                CreateSdkEndpointConfiguration(sdkApplicationConfiguration);

            // The per-entry check is always enabled here. It only logs entries with an empty
            // server name and never rejects any entry.
            Exception? exception = FindServersOnNetwork(sdkEndpointConfiguration, sdkApplicationConfiguration,
                serverCapabilityFilter, true,
                out Dictionary<string, UAServerOnNetwork>? serverOnNetworkDictionary);
            if (exception != null)
                return exception;

            // Only reached on success, so the dictionary out parameter has been assigned.
            discoveryElementCollection = MakeDiscoveryElementCollection(serverOnNetworkDictionary!);
            return null;
        }

        /// <summary>
        /// Retrieves endpoint descriptions, drops ineligible ones, and can restrict the result to
        /// the scheme of this session's own discovery URL.
        /// </summary>
        [CanBeNull]
        public Exception? GetEndpoints([NotNull] IEnumerable<string> discoveryUriStrings,
            [NotNull] IEnumerable<string> transportProfileUriStrings,
            bool matchDiscoveryUriSchemes,
            [NotNull] ApplicationConfiguration sdkApplicationConfiguration,
            [CanBeNull, ItemNotNull] out UADiscoveryElementCollection? discoveryElementCollection)
        {
            discoveryElementCollection = null;

            EndpointConfiguration sdkEndpointConfiguration =
                CreateSdkEndpointConfiguration(sdkApplicationConfiguration);

            // Endpoint eligibility checking is always on for this path, and same-site rewriting
            // follows DiscoveryParameters.
            Exception? exception = GetEndpoints(sdkEndpointConfiguration, sdkApplicationConfiguration,
                discoveryUriStrings, transportProfileUriStrings, true, DiscoveryParameters.ReturnSameSites,
                out EndpointDescriptionCollection? sdkEndpointDescriptionCollection);
            if (exception != null)
                return exception;

            // Scheme matching compares against DiscoveryUrlString, the URL this session was
            // created with, not against the discoveryUriStrings argument.
            discoveryElementCollection = MakeDiscoveryElementCollection(sdkEndpointDescriptionCollection!,
                matchDiscoveryUriSchemes, DiscoveryUrlString);
            return null;
        }

        /// <summary>
        /// Null when no client engine or event source is attached. Every logging call below uses ?.
        /// so that diagnostics are skipped rather than failing.
        /// </summary>
        [CanBeNull]
        protected UAClientEngineEventSource? EngineEventSource => ClientEngine?.EventSource;

        /// <summary>
        /// Keys servers by base URL, with any trailing "/discovery" removed and the local domain
        /// suffix stripped from the host. The first server for each key wins, and each duplicated
        /// key is reported once.
        /// </summary>
        [ElementsNotNull, NotNull]
        internal Dictionary<string, UAServerOnNetwork> MakeServerOnNetworkDictionary(
            [NotNull] IEnumerable<UAServerOnNetwork> serversOnNetwork, bool checkServerOnNetwork,
                [NotNull] string discoveryUriString)
        {
            Dictionary<string, UAServerOnNetwork> serverOnNetworkDictionary = new();
            HashSet<string> warningSet = new();

            // Starts at -1 so that the first server gets index 0. The index counts every input
            // entry, which keeps logged indexes aligned with the SDK's list.
            int index = -1;
            foreach (UAServerOnNetwork serverOnNetwork in serversOnNetwork)
            {
                index++;

                // When checking is off, every entry is accepted without inspection.
                if (!checkServerOnNetwork ||
                        CheckServerOnNetwork(serverOnNetwork, discoveryUriString, index))
                {
                    // Host rewriting happens only when the base URL parses as an absolute URI;
                    // otherwise the string is used as the key unchanged.
                    string baseUrl = GetServerBaseUrl(serverOnNetwork.DiscoveryUrlString);

                    // Remove the local domain suffix from host names

                    if (UriUtilities.TryNew(baseUrl, out Uri? uri) == null && uri.IsAbsoluteUri)
                    {
                        UriBuilder uriBuilder = new UriBuilder(uri);
                        // The host is replaced with its form without the local domain suffix, so
                        // the same machine reported under a short and a suffixed name shares one
                        // key.
                        uriBuilder.Host = DomainNameUtilities.RemoveLocalDomainSuffix(uri.DnsSafeHost);
                        baseUrl = uriBuilder.ToString() ?? "";
                    }

                    // A repeated key keeps the earlier server and is recorded in warningSet, so a
                    // key seen three times raises only one duplicate event.
                    if (serverOnNetworkDictionary.ContainsKey(baseUrl))
                    {
                        if (!warningSet.Contains(baseUrl))
                        {
                            warningSet.AddNew(baseUrl);

                            EngineEventSource?.ServerOnNetworkFoundBaseUrlDuplicate(
                                discoveryUriString, baseUrl);
                        }
                    }
                    else
                    {
                        // Only reached for a key not yet present, so AddNew never sees a
                        // duplicate.
                        serverOnNetworkDictionary.AddNew(baseUrl, serverOnNetwork);
                    }
                }
            }
            return serverOnNetworkDictionary;
        }

        /// <summary>
        /// Validates an SDK application description and logs one event per problem found. It
        /// returns false for a missing or malformed ApplicationUri, an invalid host or IP literal,
        /// a missing ProductUri, or null DiscoveryUrls. An empty name and an empty URL list are
        /// only logged.
        /// </summary>
        private bool CheckSdkApplicationDescription([NotNull] ApplicationDescription sdkApplicationDescription,
                [NotNull] string discoveryUriString, int index)
        {
            bool valid = true;

            // Validate ApplicationUri.

            string applicationUriString = sdkApplicationDescription.ApplicationUri;
            // Checks do not stop at the first failure, so every problem in one description gets
            // its own event.
            if (string.IsNullOrEmpty(applicationUriString))
            {
                EngineEventSource?.ApplicationDescriptionApplicationUriNullOrEmpty(
                    discoveryUriString, index);
                valid = false;
            }
            else if (!Uri.TryCreate(applicationUriString, UriKind.Absolute, out Uri? applicationUri))
            {
                EngineEventSource?.ApplicationDescriptionApplicationUriInvalid(
                    discoveryUriString, index, applicationUriString);
                valid = false;
            }
            else
            {
                // An application URI without a host, such as a URN, skips the host checks.
                string host = applicationUri.Host;
                if (!string.IsNullOrEmpty(host))
                {
                    if (!UriUtilities.IsValidHostName(host))
                    {
                        EngineEventSource?.ApplicationDescriptionApplicationUriHostNameInvalid(
                            discoveryUriString, index, host);
                        valid = false;
                    }
                    else if (char.IsDigit(host[0]) || host[0] == '[')
                    {
                        if (!IPAddress.TryParse(host, out _))
                        {
                            EngineEventSource?.ApplicationDescriptionApplicationUriIPAddressInvalid(
                                discoveryUriString, index, host);
                            valid = false;
                        }
                    }
                }
            }

            // Validate ProductUri.

            if (string.IsNullOrEmpty(sdkApplicationDescription.ProductUri))
            {
                // A missing product URI invalidates the description.
                EngineEventSource?.ApplicationDescriptionProductUriNullOrEmpty(
                    discoveryUriString, index);
                valid = false;
            }

            // ApplicationName

            if (SdkLocalizedText.IsNullOrEmpty(sdkApplicationDescription.ApplicationName))
            {
                // An empty application name is only reported and does not affect the result.
                EngineEventSource?.ApplicationDescriptionApplicationNameNullOrEmpty(
                    discoveryUriString, index);
            }

            // DiscoveryUrls collection

            var sdkDiscoveryUrls = sdkApplicationDescription.DiscoveryUrls;
            // Null DiscoveryUrls invalidates the description, which is why FindServers can later
            // index the list once this check has passed.
            if (sdkDiscoveryUrls is null)
            {
                EngineEventSource?.ApplicationDescriptionDiscoveryUrlsNull(
                    discoveryUriString, index);
                valid = false;
            }
            else
            {
                // An empty list is allowed and logged. Such an application then adds no
                // discovery-URL keys but can still be listed by application URI.
                if (sdkDiscoveryUrls.Count == 0)
                {
                    EngineEventSource?.ApplicationDescriptionDiscoveryUrlsEmpty(
                        discoveryUriString, index);
                }
            }

            // Describes the whole description: true only if no failing check set valid to false.
            return valid;
        }

        /// <summary>
        /// Logs an empty server name for the given index but always accepts the entry.
        /// </summary>
        private bool CheckServerOnNetwork([NotNull] UAServerOnNetwork serverOnNetwork,
            [NotNull] string discoveryUriString, int index)
        {
            if (string.IsNullOrEmpty(serverOnNetwork.ServerName))
            {
                EngineEventSource?.ServerOnNetworkServerNameNullOrEmpty(discoveryUriString, index);
            }
            return true;
        }

        /// <summary>
        /// Builds the SDK endpoint configuration from the application configuration, then applies
        /// the discovery timeout.
        /// </summary>
        [NotNull]
        private EndpointConfiguration CreateSdkEndpointConfiguration(
            [NotNull]
            ApplicationConfiguration sdkApplicationConfiguration)
        {
            EndpointConfiguration? sdkEndpointConfiguration = null;
            // EndpointConfiguration.Create runs through PerformSdkAction like the other SDK calls,
            // and ClientEngine is assumed to be present.
            ClientEngine!.PerformSdkAction(UASdkCallType.Object, "static EndpointConfiguration.Create",
                delegate
                {
                    sdkEndpointConfiguration = EndpointConfiguration.Create(sdkApplicationConfiguration);
                });

            // COMPAT: v5.49
            sdkEndpointConfiguration!.OperationTimeout = DiscoveryParameters.DiscoveryTimeout;
            // The timeout is set after creation, so it replaces whatever Create derived from the
            // application configuration.
            return sdkEndpointConfiguration;
        }

        /// <summary>
        /// Performs the FindServers call and builds two indexes of the accepted descriptions: one
        /// by normalized discovery URL and one by application URI. Both out values stay null when
        /// the client cannot be created or the call fails.
        /// </summary>
        [CanBeNull]
        private Exception? FindServers(
            [NotNull] EndpointConfiguration sdkEndpointConfiguration,
            [NotNull] ApplicationConfiguration sdkApplicationConfiguration,
            UAApplicationTypes applicationTypes, bool checkApplicationDescription, bool returnSameSites,
            [CanBeNull, ElementsNotNull] out Dictionary<string, ApplicationDescription>? sdkApplicationDescriptionDictionaryByDiscoveryUrl,
            [CanBeNull, ElementsNotNull] out Dictionary<string, ApplicationDescription>? sdkApplicationDescriptionDictionaryByApplicationUri)
        {
            // Set up front so that every early return leaves both outputs null.
            sdkApplicationDescriptionDictionaryByDiscoveryUrl = null;
            sdkApplicationDescriptionDictionaryByApplicationUri = null;

            // Create the discovery client

            Exception? exception = CreateSdkDiscoveryClient(
                sdkEndpointConfiguration, sdkApplicationConfiguration, out ISdkDiscoveryClient? sdkDiscoveryClient);
            // The using block below disposes the client once the call has finished or failed.
            if (exception != null)
                return exception;

            // Make the call

            ApplicationDescriptionCollection? sdkServerDescriptions = null;
            using (sdkDiscoveryClient)
            {
                // Get the values

                SdkStringCollection? serverUris = null;
                // A null server URI list passes no server filter to the SDK call.
                exception = ClientEngine.PerformSdkAction(UASdkCallType.Target,
                    "DiscoveryClient.FindServers",
                    delegate
                    {
                        sdkServerDescriptions = sdkDiscoveryClient.FindServers(serverUris);
                    });
                // A failed call gets the discovery URL added as detail, so the error shows which
                // endpoint was being queried.
                if (exception != null)
                {
                    exception.AddDetail(string.Format(CultureInfo.CurrentCulture,
                        "Discovery URL: \"{0}\"", DiscoveryUrlString));
                    return exception;
                }
            }

            // Get local values

            int serverDescriptionCount = sdkServerDescriptions!.Count;
            // Keyed by normalized discovery URL; the first description that reports a URL owns it.
            var sdkDiscoveryUrlsDictionary = new Dictionary<string, ApplicationDescription>();
            var sdkApplicationUrlsDictionary = new Dictionary<string, ApplicationDescription>();
            // Remembers URLs already reported as duplicates, so each one is logged only once.
            HashSet<string> warningSet = new();

            // Stays null when the session's URL does not parse as a Uri. Discovery URLs then keep
            // their server-supplied host even when same-site rewriting is requested.
            Uri? returnedSameSitesBaseUri = null;
            try
            {
                returnedSameSitesBaseUri = new Uri(DiscoveryUrlString);
            }
            catch (UriFormatException)
            {
            }

            // Each description passes through three stages in order: validation, the
            // application-type filter, and URL normalization and indexing.
            for (int serverIndex = 0; serverIndex < serverDescriptionCount; serverIndex++)
            {
                // Get the value and perform actions relating to the value itself

                ApplicationDescription sdkApplicationDescription = sdkServerDescriptions[serverIndex];

                // Check the value

                if (!checkApplicationDescription ||
                        CheckSdkApplicationDescription(sdkApplicationDescription, DiscoveryUrlString, serverIndex))
                {
                    // Apply application type filter

                    if (IsSdkServerDescriptionEligible(sdkApplicationDescription,
                            DiscoveryUrlString, applicationTypes, serverIndex))
                    {
                        // Normalize URLs

                        for (int discoveryUrlIndex = 0; discoveryUrlIndex < sdkApplicationDescription.DiscoveryUrls!.Count;
                                discoveryUrlIndex++)
                        {
                            string discoveryUrlString =
                                NormalizeDiscoveryUrl(
                                    sdkApplicationDescription.DiscoveryUrls[discoveryUrlIndex],
                                    returnSameSites, returnedSameSitesBaseUri);
                            // Normalization happens before indexing, so the dictionary keys and
                            // the URLs stored in the descriptions are the same strings.
                            sdkApplicationDescription.DiscoveryUrls[discoveryUrlIndex] = discoveryUrlString;
                        }

                        // Save the values

                        foreach (string discoveryUriString in sdkApplicationDescription.DiscoveryUrls)
                        {
                            // A URL already owned by an earlier description is not reassigned; the
                            // later one only triggers a single duplicate event.
                            if (sdkDiscoveryUrlsDictionary.ContainsKey(discoveryUriString))
                            {
                                if (!warningSet.Contains(discoveryUriString))
                                {
                                    warningSet.AddNew(discoveryUriString);

                                    EngineEventSource?.ServerFoundBaseUrlDuplicate(
                                        DiscoveryUrlString, discoveryUriString);
                                }
                            }
                            else
                            {
                                sdkDiscoveryUrlsDictionary.AddNew(discoveryUriString, sdkApplicationDescription);
                            }
                        }

                        // A null application URI is indexed under the empty string, so every
                        // application without one shares that single key.
                        string applicationUri = sdkApplicationDescription.ApplicationUri ?? "";
                        // The first description for each application URI is kept and later ones
                        // are dropped without logging.
                        if (!sdkApplicationUrlsDictionary.ContainsKey(applicationUri))
                        {
                            sdkApplicationUrlsDictionary.AddNew(applicationUri, sdkApplicationDescription);
                        }
                    }
                }
            }

            // Finish

            sdkApplicationDescriptionDictionaryByDiscoveryUrl = sdkDiscoveryUrlsDictionary;
            sdkApplicationDescriptionDictionaryByApplicationUri = sdkApplicationUrlsDictionary;

            return null;
        }

        /// <summary>
        /// Performs the FindServersOnNetwork call with the given capability filter. Each result is
        /// converted to the toolkit type and keyed by base URL.
        /// </summary>
        [CanBeNull]
        private Exception? FindServersOnNetwork(
            [NotNull] EndpointConfiguration sdkEndpointConfiguration,
            [NotNull] ApplicationConfiguration sdkApplicationConfiguration,
            [NotNull] IEnumerable<string> serverCapabilityFilter, bool checkServerOnNetwork,
            [CanBeNull, ElementsNotNull] out Dictionary<string, UAServerOnNetwork>? serverOnNetworkDictionary)
        {
            serverOnNetworkDictionary = null;

            // Create the discovery client

            Exception? exception = CreateSdkDiscoveryClient(
                sdkEndpointConfiguration, sdkApplicationConfiguration, out ISdkDiscoveryClient? sdkDiscoveryClient);
            if (exception != null)
                return exception;

            // Make the call

            SdkStringCollection capabilityFilter = new SdkStringCollection(serverCapabilityFilter);
            // Assigned inside the delegate; it is read only after the call has returned without an
            // exception.
            ServerOnNetworkCollection? sdkServersOnNetwork = null;
            using (sdkDiscoveryClient)
            {
                // Get the values

                exception = ClientEngine!.PerformSdkAction(UASdkCallType.Target,
                    "DiscoveryClient.FindServersOnNetwork",
                    delegate
                    {
                        sdkServersOnNetwork = sdkDiscoveryClient.FindServersOnNetwork(capabilityFilter);
                    });
                if (exception != null)
                    return exception;
            }

            // Convert and process

            var serversOnNetwork = sdkServersOnNetwork!.Select(
                UAServerOnNetworkUtilities.CreateFrom);

            // The Select projection is lazy, so the conversion runs while the dictionary is being
            // built, after the client has been disposed.
            serverOnNetworkDictionary = MakeServerOnNetworkDictionary(serversOnNetwork, checkServerOnNetwork,
                DiscoveryUrlString);
            return null;
        }

        /// <summary>
        /// Collects endpoint descriptions from one or more URLs, rewrites their URLs, and
        /// optionally keeps only those that pass the eligibility check. Any failed query aborts the
        /// whole operation, and results gathered so far are discarded.
        /// </summary>
        [CanBeNull]
        private Exception? GetEndpoints(
            [NotNull] EndpointConfiguration sdkEndpointConfiguration,
            [NotNull] ApplicationConfiguration sdkApplicationConfiguration,
            [NotNull] IEnumerable<string> discoveryUriStrings,
            [NotNull] IEnumerable<string> transportProfileUriStrings,
            bool checkEndpointDescription, bool returnSameSites,
            [CanBeNull, ItemCanBeNull] out EndpointDescriptionCollection? sdkEndpointDescriptionCollection)
        {
            sdkEndpointDescriptionCollection = null;

            // Create the discovery client

            Exception? exception = CreateSdkDiscoveryClient(
                sdkEndpointConfiguration, sdkApplicationConfiguration, out ISdkDiscoveryClient? sdkDiscoveryClient);
            if (exception != null)
                return exception;

            // Make the call

            EndpointDescriptionCollection retColl = new();
            using (sdkDiscoveryClient)
            {
                SdkStringCollection profileUris = new(transportProfileUriStrings);

                // This set of endpoint URLs to query contains just one item, unless GetEndpointsByScheme
                // is true, in which case we take one of the discovery URLs for each scheme.
                IEnumerable<string> endpointUrls;
                // By-scheme mode queries one URL per distinct scheme found in discoveryUriStrings,
                // instead of only this session's URL.
                if (DiscoveryParameters.GetEndpointsByScheme)
                {
                    Dictionary<string, string> endpointUrlDictionary = new();
                    foreach (string discoveryUriString in discoveryUriStrings)
                    {
                        string discoveryScheme = UriUtilities.SafeExtractScheme(discoveryUriString);
                        // URLs whose scheme cannot be extracted are skipped, so this mode can end
                        // up making no queries at all.
                        if (!string.IsNullOrEmpty(discoveryScheme) && !endpointUrlDictionary.ContainsKey(discoveryScheme))
                        {
                            endpointUrlDictionary[discoveryScheme] = discoveryUriString;
                        }
                    }
                    endpointUrls = endpointUrlDictionary.Values;
                }
                else
                {
                    // Without by-scheme mode, the caller's discoveryUriStrings are not used for
                    // querying.
                    endpointUrls = [DiscoveryUrlString];
                }

                // Each query reuses the same client and profile filter, and the results from every
                // URL are gathered in retColl.
                foreach (string endpointUrl in endpointUrls)
                {
                    // Get the values

                    EndpointDescriptionCollection? sdkTempEndpointDescriptionCollection = null;

                    exception = ClientEngine.PerformSdkAction(UASdkCallType.Target,
                        "DiscoveryClient.GetEndpoints",
                        delegate
                        {
                            sdkTempEndpointDescriptionCollection =
                                sdkDiscoveryClient.GetEndpoints(endpointUrl, profileUris);
                        });
                    // Results from URLs queried earlier are dropped along with this failure,
                    // because the out parameter is still null.
                    if (exception != null)
                        return exception;

                    // Check whether to take these results.
                    foreach (EndpointDescription sdkEndpointDescription in sdkTempEndpointDescriptionCollection!)
                    {
                        // In by-scheme mode an endpoint is kept only if its scheme equals the
                        // scheme of the URL that returned it. Endpoints with a null URL or no
                        // extractable scheme are dropped.
                        bool take = false;
                        if (DiscoveryParameters.GetEndpointsByScheme)
                        {
                            // Take only the endpoints with the correct scheme — because we were looking for just
                            // the correct scheme; if SDK gives us excessive endpoints, we don't want them in.
                            if (sdkEndpointDescription.EndpointUrl is not null)
                            {
                                string endpointDescriptionScheme = UriUtilities.SafeExtractScheme(sdkEndpointDescription.EndpointUrl);
                                if (!string.IsNullOrEmpty(endpointDescriptionScheme))
                                {
                                    take = string.Compare(endpointDescriptionScheme,
                                        UriUtilities.SafeExtractScheme(endpointUrl), StringComparison.OrdinalIgnoreCase) == 0;
                                }
                            }
                        }
                        else
                        {
                            // Take all of the endpoints
                            take = true;
                        }

                        if (take)
                        {
                            // COMPAT: v5.36
                            // Also "normalize" the URL, just like how we "normalize" discovery URLs coming from server.
                            string endpointUriString = NormalizeEndpointUrl(
                                sdkEndpointDescription.EndpointUrl, returnSameSites, UriUtilities.SafeExtractHost(endpointUrl));
                            // The description is changed in place, with the host taken from the
                            // queried URL when same-site rewriting is on.
                            sdkEndpointDescription.EndpointUrl = endpointUriString;
                            retColl.Add(sdkEndpointDescription);
                        }
                    }
                }
            }

            // Process collection

            if (checkEndpointDescription)
            {
                // Filtering builds a new collection, leaving retColl as it was.
                sdkEndpointDescriptionCollection = new EndpointDescriptionCollection();
                foreach (EndpointDescription? sdkEndpointDescription in retColl)
                {
                    // Accepts endpoints of any of the three message security modes and leaves the
                    // string criteria empty. The boolean flags are passed exactly as the shared
                    // eligibility helper expects for discovery.
                    if (BriviNex.EasyOpc.UA.Toolkit.Sdk.ClientUtils.IsSdkEndpointDescriptionEligible(
                        sdkEndpointDescription!, string.Empty,
                        [MessageSecurityMode.None, MessageSecurityMode.Sign, MessageSecurityMode.SignAndEncrypt],
                        0, string.Empty, string.Empty, string.Empty, string.Empty,
                        false, false, false,
                        true, true, true, true, false,
                            out _))
                    {
                        sdkEndpointDescriptionCollection.Add(sdkEndpointDescription);
                    }
                }
            }
            else
            {
                // Without checking, every endpoint that was taken is returned, including those the
                // check would have rejected.
                sdkEndpointDescriptionCollection = retColl;
            }

            return null;
        }

        /// <summary>
        /// Decides whether a description's application type is among the requested types. Client
        /// and discovery-server descriptions are also logged whatever the outcome.
        /// </summary>
        private bool IsSdkServerDescriptionEligible([NotNull] ApplicationDescription sdkServerDescription,
                [NotNull] string discoveryUriString, UAApplicationTypes applicationTypes, int index)
        {
            // The SDK enum is matched directly, so any value not listed here is always rejected.
            switch (sdkServerDescription.ApplicationType)
            {
                case ApplicationType.Client:
                    EngineEventSource?.ApplicationDescriptionApplicationTypeClient(discoveryUriString, index);
                    return (applicationTypes & UAApplicationTypes.Client) != 0;
                case ApplicationType.DiscoveryServer:
                    EngineEventSource?.ApplicationDescriptionApplicationTypeDiscoveryServer(discoveryUriString, index);
                    return (applicationTypes & UAApplicationTypes.DiscoveryServer) != 0;
                // A combined client-and-server application passes if either Server or Client was
                // requested.
                case ApplicationType.ClientAndServer:
                    return (applicationTypes & (UAApplicationTypes.Server | UAApplicationTypes.Client)) != 0;
                case ApplicationType.Server:
                    return (applicationTypes & UAApplicationTypes.Server) != 0;
                // Unknown application types are rejected whatever types were requested.
                default:
                    return false;
            }
        }
    }
}
