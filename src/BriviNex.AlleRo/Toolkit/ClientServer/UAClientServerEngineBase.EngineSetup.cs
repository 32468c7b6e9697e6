/*
 * Computes the base and alternate addresses written into an SDK server configuration from the
 * configured endpoint URLs, alternate URLs and host names. Each endpoint URL is classified by host
 * kind and, depending on four expansion switches, expanded through the machine's network
 * interfaces into further IP addresses and DNS names. Derived addresses are normalised the way the
 * OPC UA SDK normalises hosts. Host names not yet covered are appended as alternates, and both
 * lists are finally filtered to valid URIs and deduplicated. The instance overload takes the
 * switches and the local DNS host name from application parameters and calls the static overload.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Net;
using System.Net.NetworkInformation;
using JetBrains.Annotations;
using Opc.Ua;
using BriviNex.BaseLib.Annotations;
using BriviNex.BaseLib.Diagnostics;
using BriviNex.BaseLib.Net.Internal;
using BriviNex.BaseLib.Net.NetworkInformation;
using BriviNex.BaseLib.Networking.Internal;
using BriviNex.BaseLib.Utilities;

namespace BriviNex.EasyOpc.UA.Toolkit.ClientServer;

public partial class UAClientServerEngineBase
{
    #region Internal Static Methods

    /// <summary>
    /// Any non-empty scheme counts as inter-network. Only a URL from which no scheme can be
    /// extracted is treated otherwise.
    /// </summary>
    internal static bool IsSchemeInterNetwork(string scheme)
    {
        return !string.IsNullOrEmpty(scheme);
    }

    #endregion

    #region Protected Methods

    /// <summary>
    /// Obtains the base and alternate endpoint addresses to be used for SDK configuration.
    /// </summary>
    /// <param name="endpointUrlStrings">List of endpoint URLs.</param>
    /// <param name="alternateEndpointUrlStrings">List of alternate endpoint URLs.</param>
    /// <param name="hostNames">List of host names.</param>
    /// <param name="localDnsHostName">Preprocessed local DNS host name</param>
    /// <param name="allowExpansionToFqdn">If true, it is allowed to expand host names to fully qualified domain names.</param>
    /// <param name="allowExpansionToIPAddress">If true, it is allowed to expand host names to IP addresses.</param>
    /// <param name="allowExpansionToLinkLocal">If true, it is allowed to expand adapters to link-local
    /// addresses (169.254.0.0/16).</param>
    /// <param name="allowExpansionToLoopback">If true, it is allowed to expand adapters to loopback addresses.</param>
    /// <param name="sdkBaseAddresses">New SDK base address collection to be set.</param>
    /// <param name="sdkAlternateBaseAddresses">New SDK alternate base address collection to be set.</param>
    [ThrowsNothing]
    protected static void DetermineSdkBaseAndAlternateAddresses(
        [NotNull, ItemNotNull] IReadOnlyList<string> endpointUrlStrings,
        [NotNull, ItemNotNull] IReadOnlyList<string> alternateEndpointUrlStrings,
        [NotNull, ItemNotNull] IReadOnlyList<string> hostNames, [NotNull] string localDnsHostName,
        bool allowExpansionToFqdn, bool allowExpansionToIPAddress, bool allowExpansionToLinkLocal, bool allowExpansionToLoopback,
        [NotNull, ItemNotNull] out StringCollection sdkBaseAddresses,
        [NotNull, ItemNotNull] out StringCollection sdkAlternateBaseAddresses)
    {
        endpointUrlStrings.RequiresAllNotNull(nameof(endpointUrlStrings));
        alternateEndpointUrlStrings.RequiresAllNotNull(nameof(alternateEndpointUrlStrings));
        hostNames.RequiresAllNotNull(nameof(hostNames));
        localDnsHostName.RequiresNotNull(nameof(localDnsHostName));

        var tempBaseAddressList = new List<string>();
        // Caller-supplied alternates come first and are kept as given, without the SDK-style host
        // normalisation applied to derived addresses.
        var tempAlternateBaseAddressList = new List<string>(alternateEndpointUrlStrings);

        foreach (var endpointUrlString in endpointUrlStrings)
        {
            DetermineBaseAndAlternateAddresses(endpointUrlString, localDnsHostName,
                allowExpansionToFqdn, allowExpansionToIPAddress, allowExpansionToLinkLocal, allowExpansionToLoopback,
                out var baseAddressList, out var extraAlternateBaseAddressList);

            // Mimic the host name normalization of the SDK, to get lists that are semantically the same
            tempBaseAddressList.AddRange(
                baseAddressList.Select(SdkMimicNormalizeHostInUriString)
            );
            tempAlternateBaseAddressList.AddRange(
                extraAlternateBaseAddressList.Select(SdkMimicNormalizeHostInUriString)
            );
        }

        // Add an alternate address for each host name that is not yet covered.
        var hostNameCanonicalSet = tempBaseAddressList.Concat(tempAlternateBaseAddressList).Select(UriUtilities.SafeExtractHost).ToHashSet();
        foreach (var hostName in hostNames)
        {
            // The canonical name is compared with the hosts already extracted from both lists. If
            // a base address already has host "pc1", a host name that canonicalises to "pc1" adds
            // nothing.
            var canonicalHostName = HostNameUtilities.Canonicalize(hostName);
            if (!hostNameCanonicalSet.Contains(canonicalHostName))
            {
                // Builds a URI with the scheme "ip" and the canonical host, normalised like the
                // other derived addresses. Its host then joins the set, so a repeated host name is
                // added only once.
                var alternateEndpointUrlString = SdkMimicNormalizeHostInUriString("ip://" + canonicalHostName);
                tempAlternateBaseAddressList.Add(alternateEndpointUrlString);
                hostNameCanonicalSet.Add(UriUtilities.SafeExtractHost(alternateEndpointUrlString));
            }
        }

        // Invalid URIs are dropped only here, at the end. Distinct with the URI comparer removes
        // entries that are equal as URIs, so the same address reached from two endpoints appears
        // once.
        sdkBaseAddresses = new StringCollection(tempBaseAddressList.Where(UriUtilities.IsValid).Distinct(UriUtilities.UriStringEqualityComparer));
        sdkAlternateBaseAddresses = new StringCollection(tempAlternateBaseAddressList.Where(UriUtilities.IsValid).Distinct(UriUtilities.UriStringEqualityComparer));
    }

    /// <summary>
    /// Provides setup of base and alternate endpoint addresses for the SDK.
    /// </summary>
    /// <param name="endpointUrlStrings">List of endpoint URLs.</param>
    /// <param name="alternateEndpointUrlStrings">List of alternate endpoint URLs.</param>
    /// <param name="hostNames">List of host names.</param>
    /// <param name="localDnsHostName">Preprocessed local DNS host name</param>
    /// <param name="allowExpansionToFqdn">If true, it is allowed to expand host names to fully qualified domain names.</param>
    /// <param name="allowExpansionToIPAddress">If true, it is allowed to expand host names to IP addresses.</param>
    /// <param name="allowExpansionToLinkLocal">If true, it is allowed to expand adapters to link-local
    /// addresses (169.254.0.0/16).</param>
    /// <param name="allowExpansionToLoopback">If true, it is allowed to expand adapters to loopback addresses.</param>
    /// <param name="sdkServerConfiguration">The SDK server configuration.</param>
    [ThrowsNothing]
    protected internal static void SetupSdkBaseAndAlternateAddresses(
        [NotNull, ItemNotNull] IReadOnlyList<string> endpointUrlStrings,
        [NotNull, ItemNotNull] IReadOnlyList<string> alternateEndpointUrlStrings,
        [NotNull, ItemNotNull] IReadOnlyList<string> hostNames, [NotNull] string localDnsHostName,
        bool allowExpansionToFqdn, bool allowExpansionToIPAddress, bool allowExpansionToLinkLocal, bool allowExpansionToLoopback,
        [NotNull] ServerConfiguration sdkServerConfiguration)
    {
        endpointUrlStrings.RequiresAllNotNull(nameof(endpointUrlStrings));
        alternateEndpointUrlStrings.RequiresAllNotNull(nameof(alternateEndpointUrlStrings));
        hostNames.RequiresAllNotNull(nameof(hostNames));
        localDnsHostName.RequiresNotNull(nameof(localDnsHostName));
        sdkServerConfiguration.RequiresNotNull(nameof(sdkServerConfiguration));

        DetermineSdkBaseAndAlternateAddresses(endpointUrlStrings, alternateEndpointUrlStrings, hostNames,
            localDnsHostName, allowExpansionToFqdn, allowExpansionToIPAddress, allowExpansionToLinkLocal,
            allowExpansionToLoopback, out var sdkBaseAddresses, out var sdkAlternateBaseAddresses);

        // Both SDK collections are replaced outright, not merged with values already in the
        // configuration.
        sdkServerConfiguration.BaseAddresses = sdkBaseAddresses;
        sdkServerConfiguration.AlternateBaseAddresses = sdkAlternateBaseAddresses;
    }

    /// <summary>
    /// Supplies the process's local DNS host name and the four host-expansion switches from
    /// application parameters.
    /// </summary>
    [ThrowsNothing]
    protected void SetupSdkBaseAndAlternateAddresses(
        [NotNull, ItemNotNull] IReadOnlyList<string> endpointUrlStrings,
        [NotNull, ItemNotNull] IReadOnlyList<string> alternateEndpointUrlStrings,
        [NotNull, ItemNotNull] IReadOnlyList<string> hostNames,
        [NotNull] ServerConfiguration sdkServerConfiguration)
    {
        endpointUrlStrings.RequiresAllNotNull(nameof(endpointUrlStrings));
        alternateEndpointUrlStrings.RequiresAllNotNull(nameof(alternateEndpointUrlStrings));
        hostNames.RequiresAllNotNull(nameof(hostNames));
        sdkServerConfiguration.RequiresNotNull(nameof(sdkServerConfiguration));

        SetupSdkBaseAndAlternateAddresses(
            endpointUrlStrings, alternateEndpointUrlStrings, hostNames,
            HostNameUtilities.LocalDnsHostName,
            ApplicationParameters.AllowHostExpansionToFqdn, ApplicationParameters.AllowHostExpansionToIPAddress,
            ApplicationParameters.AllowHostExpansionToLinkLocal, ApplicationParameters.AllowHostExpansionToLoopback,
            sdkServerConfiguration);
    }

    #endregion

    #region Private Static Methods

    /// <summary>
    /// Classifies the endpoint's host with Uri.CheckHostName. Unknown or Basic hosts, unparsable IP
    /// text, and DNS names go through Expand when IP expansion is off or no interface matches the
    /// name's domain suffix. A DNS name whose suffix matches is replaced by each unicast address of
    /// the matching interfaces. An IP owned by a local interface is kept as written, while any
    /// other IP goes through ExpandHost. Base addresses accumulate in tempBaseAddressList and
    /// candidate hosts in hostNameList.
    /// </summary>
    [ThrowsNothing]
    private static void DetermineBaseAndAlternateAddresses(
        [NotNull] string endpointUrlString, [NotNull] string localDnsHostName, bool allowExpansionToFqdn,
        bool allowExpansionToIPAddress, bool allowExpansionToLinkLocal, bool allowExpansionToLoopback,
        [NotNull, ItemNotNull] out IReadOnlyList<string> baseAddressList,
        [NotNull, ItemNotNull] out IReadOnlyList<string> alternateBaseAddressList)
    {
        var tempBaseAddressList = new List<string>();
        // Holds host strings, not URLs. At the end each one is canonicalised and put into the
        // endpoint URL in place of its host to form an alternate address.
        var hostNameList = new List<string>();

        // A URL with no extractable scheme is kept as a base address before any expansion.
        if (!IsSchemeInterNetwork(UriUtilities.RelaxedExtractScheme(endpointUrlString)))
            tempBaseAddressList.Add(endpointUrlString);

        var host = UriUtilities.SafeExtractHost(endpointUrlString);
        // SafeExtractHost can yield a null or empty host, which CheckHostName reports as Unknown,
        // so it goes through Expand.
        switch (System.Uri.CheckHostName(host))
        {
            case UriHostNameType.Unknown:
            case UriHostNameType.Basic:
                Expand(endpointUrlString);
                break;

            case UriHostNameType.Dns:
                if (!allowExpansionToIPAddress)
                {
                    Expand(endpointUrlString);
                }
                else
                {
                    string fqdnHostName = null;
                    string domainSuffix = null;
                    DomainNameUtilities.SplitFqdnToHostNameAndDomainSuffix(host, out fqdnHostName, out domainSuffix);
                    // Without a domain suffix there is nothing to match against the interfaces'
                    // DNS suffixes.
                    if (string.IsNullOrEmpty(domainSuffix))
                    {
                        Expand(endpointUrlString);
                    }
                    else
                    {
                        // Only interfaces whose DNS suffix equals the URL's domain suffix are
                        // taken as owning this name.
                        var networkInterfaces = NetworkInformationUtilities.SafeFindAllNetworkInterfaces(
                            networkInterface => DomainNameUtilities.Equal(networkInterface.GetDnsSuffix(), domainSuffix));

                        if (networkInterfaces == null || networkInterfaces.Count == 0)
                        {
                            Expand(endpointUrlString);
                        }
                        else
                        {
                            // Substitute the host part of incoming URL with all IP addresses
                            foreach (var networkInterface in networkInterfaces)
                            {
                                var ipAddresses = networkInterface.GetIPUnicastAddresses();
                                tempBaseAddressList.AddRange(ipAddresses.Select(address => UriUtilities.ReplaceHost(endpointUrlString, address.ToHostString())));
                            }
                            // The DNS name itself is kept as an alternate host, while the base
                            // addresses carry the interfaces' IP addresses.
                            hostNameList.Add(host);
                            if (allowExpansionToFqdn)
                                ExpandFqdnWithIpAddresses(networkInterfaces);
                        }
                    }
                }
                break;

            case UriHostNameType.IPv4:
            case UriHostNameType.IPv6:
                if (!IPAddress.TryParse(host, out var ipAddress))
                {
                    Expand(endpointUrlString);
                }
                else
                {
                    var hostString = UriUtilities.ReplaceHost(endpointUrlString, ipAddress.ToHostString());

                    // An address for which IsAnyAny holds goes through ExpandHost without being
                    // matched against a single interface.
                    if (ipAddress.IsAnyAny())
                    {
                        ExpandHost(hostString);
                    }
                    else
                    {
                        // Looks for a local interface that owns exactly this unicast address. If
                        // one does, the URL is a base address as written and only FQDN alternates
                        // may be added.
                        var networkInterfaces = NetworkInformationUtilities.SafeFindAllNetworkInterfaces(
                            networkInterface =>
                                networkInterface.GetIPUnicastAddresses().Any(address => address.Equals(ipAddress)));

                        if (networkInterfaces == null || networkInterfaces.Count == 0)
                        {
                            ExpandHost(hostString);
                        }
                        else
                        {
                            tempBaseAddressList.Add(hostString);
                            if (allowExpansionToFqdn)
                                ExpandFqdnWithIpAddresses(networkInterfaces);
                        }
                    }
                }
                break;
        }

        baseAddressList = tempBaseAddressList;
        // Each collected host is canonicalised and substituted into the endpoint URL; null results
        // and results equal to the endpoint are dropped, and the rest deduplicated. If the
        // endpoint's host is pc1, collecting h2 gives the same URL with h2, while collecting pc1
        // gives the endpoint back and is dropped.
        alternateBaseAddressList = hostNameList.Select(HostNameUtilities.Canonicalize).Select(Substitute).Where(IsDifferent).Distinct(UriUtilities.UriStringEqualityComparer).ToList();
        return;

        // Records the host as an alternate candidate unless it is a local host name, then adds the
        // URL as a base address and expands it.
        [ThrowsNothing]
        void Expand(string baseAddress)
        {
            var hostName = UriUtilities.SafeExtractHost(baseAddress);
            if (!HostNameUtilities.IsLocalHost(hostName))
                hostNameList.Add(hostName);
            ExpandHost(baseAddress);
        }

        // Always adds the URL as a base address. With both FQDN and IP expansion off it stops
        // there; otherwise it enumerates all local interfaces once and uses them for both
        // expansions.
        [ThrowsNothing]
        void ExpandHost(string baseAddress)
        {
            tempBaseAddressList.Add(baseAddress);
            if (!allowExpansionToFqdn && !allowExpansionToIPAddress)
                return;

            var networkInterfaces = NetworkInterfaceUtilities.SafeGetAllNetworkInterfaces();

            if (allowExpansionToFqdn)
                ExpandFqdnWithIpAddresses(networkInterfaces);

            if (allowExpansionToIPAddress)
                ExpandHostWithIpAddresses(networkInterfaces);
        }

        // Needs a non-empty local DNS host name. It forms one candidate per interface that has a
        // DNS suffix, so local name "pc1" with suffix "site.lan" gives "pc1.site.lan".
        [ThrowsNothing]
        void ExpandFqdnWithIpAddresses(IEnumerable<NetworkInterface> networkInterfaces)
        {
            if (string.IsNullOrEmpty(localDnsHostName))
                return;

            foreach (var networkInterface in networkInterfaces)
            {
                var dnsSuffix = networkInterface.GetDnsSuffix();
                if (!string.IsNullOrEmpty(dnsSuffix))
                {
                    hostNameList.Add(localDnsHostName + "." + dnsSuffix);
                }
            }
        }

        // Adds every unicast address of the given interfaces. Link-local and loopback addresses
        // are skipped unless their switch allows them.
        [ThrowsNothing]
        void ExpandHostWithIpAddresses(IEnumerable<NetworkInterface> networkInterfaces)
        {
            var ipAddressStrings = networkInterfaces
                .SelectMany(@interface => @interface.GetIPUnicastAddresses())
                .Where(address => allowExpansionToLinkLocal || !address.IsLinkLocal())
                .Where(address => allowExpansionToLoopback || !IPAddress.IsLoopback(address))
                .Select(address => address.ToHostString());

            hostNameList.AddRange(ipAddressStrings);
        }

        [ThrowsNothing]
        string Substitute(string s)
        {
            return UriUtilities.ReplaceHost(endpointUrlString, s);
        }

        [ThrowsNothing]
        bool IsDifferent(string s)
        {
            return s != null && !UriUtilities.ConsiderEqual(s, endpointUrlString);
        }
    }

    /// <summary>
    /// Uses the SDK's own Utils helpers: a DNS host goes through ReplaceLocalhost and any other
    /// host type through NormalizedIPAddress. An unparsable URI or a failed host replacement
    /// returns the input unchanged, so the result is never null.
    /// </summary>
    [NotNull]
    private static string SdkMimicNormalizeHostInUriString([NotNull] string uriString)
    {
        var uri = Utils.ParseUri(uriString);
        if (uri == null)
            return uriString;
        var normalizedHost = uri.DnsSafeHost;
        if (uri.HostNameType == UriHostNameType.Dns)
        {
            normalizedHost = Utils.ReplaceLocalhost(normalizedHost, null);
        }
        else
        {
            normalizedHost = Utils.NormalizedIPAddress(normalizedHost);
        }
        return UriUtilities.ReplaceHost(uriString, normalizedHost) ?? uriString;
    }

    #endregion
}
