using System;
using System.Collections.Generic;
using JetBrains.Annotations;
using BriviNex.BaseLib.Annotations;
using BriviNex.BaseLib.Collections.Generic.Internal;
using BriviNex.BaseLib.Diagnostics;
using BriviNex.EasyOpc.UA.Discovery;
using BriviNex.EasyOpc.UA.OperationModel;

namespace BriviNex.EasyOpc.UA;

public static partial class IEasyUAClientExtension
{
    /// <summary>
    /// Discovers local applications in the given "discovery host".
    /// </summary>
    [ItemNotNull]
    [NotNull]
    [Throws(typeof(ArgumentNullException))]
    [Throws(typeof(UAException))]
    public static UADiscoveryElementCollection DiscoverLocalApplications([NotNull] this IEasyUAClient client,
        [NotNull] string discoveryHost, UAApplicationTypes applicationTypes)
    {
        Always.RequiresNotNull(client);
        Always.RequiresNotNull(discoveryHost);

        // The flat result layout (true) is the default for this overload.
        return client.DiscoverLocalApplications(discoveryHost, applicationTypes, true);
    }

    /// <summary>
    /// Discovers local applications in the given "discovery host".
    /// </summary>
    [ItemNotNull, NotNull]
    [Throws(typeof(ArgumentNullException))]
    [Throws(typeof(UAException))]
    public static UADiscoveryElementCollection DiscoverLocalApplications([NotNull] this IEasyUAClient client,
        [NotNull] string discoveryHost, UAApplicationTypes applicationTypes, bool flat)
    {
        Always.RequiresNotNull(client);
        Always.RequiresNotNull(discoveryHost);

        // The query object carries the host, the application types and the flat flag; Discover
        // runs it.
        var discoveryQuery = new UALocalApplicationDiscoveryQuery(discoveryHost, applicationTypes, flat);

        return client.Discover(discoveryQuery);
    }

    /// <summary>
    /// Discovers local endpoints in the given collection of discovery URIs.
    /// </summary>
    [ItemNotNull, NotNull]
    [Throws(typeof(ArgumentNullException))]
    [Throws(typeof(UAException))]
    public static UADiscoveryElementCollection DiscoverLocalEndpoints([NotNull] this IEasyUAClient client,
        [NotNull] IEnumerable<string> discoveryUriStrings)
    {
        Always.RequiresNotNull(client);
        Always.RequiresNotNull(discoveryUriStrings);

        // Every URI in the sequence goes into one query, so the results from all of them come back
        // in a single collection.
        var discoveryQuery = new UALocalEndpointDiscoveryQuery(discoveryUriStrings);

        return client.Discover(discoveryQuery);
    }

    /// <summary>
    /// Discovers local endpoints in the given discovery URI.
    /// </summary>
    [ItemNotNull]
    [NotNull]
    [Throws(typeof(ArgumentNullException))]
    [Throws(typeof(UAException))]
    public static UADiscoveryElementCollection DiscoverLocalEndpoints([NotNull] this IEasyUAClient client,
        [NotNull] string discoveryUriString)
    {
        Always.RequiresNotNull(client);
        Always.RequiresNotNull(discoveryUriString);

        // A single URI uses its own query constructor and is not wrapped in a list.
        var discoveryQuery = new UALocalEndpointDiscoveryQuery(discoveryUriString);

        return client.Discover(discoveryQuery);
    }

    /// <summary>
    /// Discovers local servers in the given "discovery host".
    /// </summary>
    [ItemNotNull]
    [NotNull]
    [Throws(typeof(ArgumentNullException))]
    [Throws(typeof(UAException))]
    public static UADiscoveryElementCollection DiscoverLocalServers([NotNull] this IEasyUAClient client,
        [NotNull] string discoveryHost)
    {
        Always.RequiresNotNull(client);
        Always.RequiresNotNull(discoveryHost);

        // The flat layout is the default here too, to match the other discovery overloads.
        return client.DiscoverLocalServers(discoveryHost, true);
    }

    /// <summary>
    /// Discovers local servers in the given "discovery host".
    /// </summary>
    [ItemNotNull]
    [NotNull]
    [Throws(typeof(ArgumentNullException))]
    [Throws(typeof(UAException))]
    public static UADiscoveryElementCollection DiscoverLocalServers([NotNull] this IEasyUAClient client,
        [NotNull] string discoveryHost, bool flat)
    {
        Always.RequiresNotNull(client);
        Always.RequiresNotNull(discoveryHost);

        // Local server discovery is local application discovery limited to
        // UAApplicationTypes.Server.
        return client.DiscoverLocalApplications(
            discoveryHost, UAApplicationTypes.Server, flat);
    }

    /// <summary>
    /// Discovers servers in the given "discovery host" that match the given capability filter.
    /// </summary>
    /// <exception cref="System.ArgumentNullException"><paramref name="client" />, <paramref name="discoveryHost" />
    /// or <paramref name="serverCapabilityFilter" /> is a null reference.</exception>
    /// <exception cref="System.ArgumentNullException"><paramref name="serverCapabilityFilter" /> contains null reference.</exception>
    [ItemNotNull]
    [NotNull]
    [Throws(typeof(ArgumentNullException))]
    [Throws(typeof(UAException))]
    public static UADiscoveryElementCollection DiscoverNetworkServers([NotNull] this IEasyUAClient client,
        [NotNull] IEnumerable<string> serverCapabilityFilter, [NotNull] string discoveryHost)
    {
        Always.RequiresNotNull(client);
        // RequiresAllNotNull rejects both a null sequence and a null element, as the second
        // exception tag says.
        Always.RequiresAllNotNull(serverCapabilityFilter);
        Always.RequiresNotNull(discoveryHost);

        // The flat layout is the default for network discovery.
        return client.DiscoverNetworkServers(serverCapabilityFilter, discoveryHost, true);
    }

    /// <summary>
    /// Discovers servers in the given "discovery host" that match the given capability filter.
    /// </summary>
    /// <exception cref="System.ArgumentNullException"><paramref name="client" />, <paramref name="discoveryHost" />
    /// or <paramref name="serverCapabilityFilter" /> is a null reference.</exception>
    /// <exception cref="System.ArgumentNullException"><paramref name="serverCapabilityFilter" /> contains null reference.</exception>
    [ItemNotNull]
    [NotNull]
    [Throws(typeof(ArgumentNullException))]
    [Throws(typeof(UAException))]
    public static UADiscoveryElementCollection DiscoverNetworkServers([NotNull] this IEasyUAClient client,
        [NotNull] IEnumerable<string> serverCapabilityFilter, [NotNull] string discoveryHost, bool flat)
    {
        Always.RequiresNotNull(client);
        Always.RequiresAllNotNull(serverCapabilityFilter);
        Always.RequiresNotNull(discoveryHost);

        // The search is fixed to servers; a caller cannot ask for other application types through
        // this overload.
        var discoveryQuery = new UANetworkServerDiscoveryQuery(
            discoveryHost, serverCapabilityFilter, UAApplicationTypes.Server)
        {
            Flat = flat
        };

        return client.Discover(discoveryQuery);
    }

    /// <summary>
    /// Discovers servers in the given "discovery host".
    /// </summary>
    /// <exception cref="ArgumentNullException"><paramref name="client" /> or <paramref name="discoveryHost" />
    /// is a null reference.</exception>
    [ItemNotNull]
    [NotNull]
    [Throws(typeof(ArgumentNullException))]
    [Throws(typeof(UAException))]
    public static UADiscoveryElementCollection DiscoverNetworkServers([NotNull] this IEasyUAClient client,
        [NotNull] string discoveryHost)
    {
        Always.RequiresNotNull(client);
        Always.RequiresNotNull(discoveryHost);

        return client.DiscoverNetworkServers(discoveryHost, true);
    }

    /// <summary>
    /// Discovers servers in the given "discovery host".
    /// </summary>
    /// <exception cref="ArgumentNullException"><paramref name="client" /> or <paramref name="discoveryHost" />
    /// is a null reference.</exception>
    [ItemNotNull]
    [NotNull]
    [Throws(typeof(ArgumentNullException))]
    [Throws(typeof(UAException))]
    public static UADiscoveryElementCollection DiscoverNetworkServers([NotNull] this IEasyUAClient client,
        [NotNull] string discoveryHost, bool flat)
    {
        Always.RequiresNotNull(client);
        Always.RequiresNotNull(discoveryHost);

        // An empty capability filter is passed instead of null, so the query is built the same way
        // whether or not a filter is used.
        return client.DiscoverNetworkServers(System.Array.Empty<string>(), discoveryHost, flat);
    }

    /// <summary>
    /// Finds local applications in the given collection of discovery URIs.
    /// </summary>
    /// <remarks>
    /// Since UA discovery does not give applications information about applications other than servers in the same
    /// discovery server, this method is able to look only for servers.
    /// </remarks>
    [ItemNotNull]
    [NotNull]
    [Throws(typeof(ArgumentNullException))]
    [Throws(typeof(UAException))]
    public static UADiscoveryElementCollection FindLocalApplications([NotNull] this IEasyUAClient client,
        [NotNull] IEnumerable<string> discoveryUriStrings, UAApplicationTypes applicationTypes)
    {
        Always.RequiresNotNull(client);
        // Elements are checked here too, so a null URI inside the sequence fails before any query
        // is built.
        Always.RequiresAllNotNull(discoveryUriStrings);

        // Defaults to the flat layout.
        return client.FindLocalApplications(discoveryUriStrings, applicationTypes, true);
    }

    /// <summary>
    /// Finds local applications in the given collection of discovery URIs.
    /// </summary>
    /// <remarks>
    /// Since UA discovery does not give applications information about applications other than servers in the same
    /// discovery server, this method is able to look only for servers.
    /// </remarks>
    [ItemNotNull, NotNull]
    [Throws(typeof(ArgumentNullException))]
    [Throws(typeof(UAException))]
    public static UADiscoveryElementCollection FindLocalApplications([NotNull] this IEasyUAClient client,
        [NotNull] IEnumerable<string> discoveryUriStrings, UAApplicationTypes applicationTypes, bool flat)
    {
        Always.RequiresNotNull(client);
        Always.RequiresAllNotNull(discoveryUriStrings);

        // Per the remarks above, only servers can be found this way, whatever applicationTypes
        // asks for.
        var discoveryQuery = new UALocalApplicationDiscoveryQuery(discoveryUriStrings, applicationTypes, flat);

        return client.Discover(discoveryQuery);
    }

    /// <summary>
    /// Finds local applications in the given array of discovery URIs.
    /// </summary>
    [ItemNotNull]
    [NotNull]
    [Throws(typeof(ArgumentNullException))]
    [Throws(typeof(UAException))]
    public static UADiscoveryElementCollection FindLocalApplications([NotNull] this IEasyUAClient client,
        [ItemNotNull, NotNull] string[] discoveryUriStringArray, UAApplicationTypes applicationTypes)
    {
        Always.RequiresNotNull(client);
        Always.RequiresAllNotNull(discoveryUriStringArray);

        // The cast chooses the IEnumerable<string> overload; without it the call would resolve
        // back to this array overload and recurse without end.
        return client.FindLocalApplications((IEnumerable<string>)discoveryUriStringArray, applicationTypes);
    }

    /// <summary>
    /// Discovers applications by querying a GDS.
    /// </summary>
    [ItemNotNull]
    [NotNull]
    [Throws(typeof(ArgumentNullException))]
    [Throws(typeof(UAException))]
    public static UADiscoveryElementCollection DiscoverGlobalApplications([NotNull] this IEasyUAClient client,
        [NotNull] UAEndpointDescriptor gdsEndpointDescriptor, [NotNull] UAQueryApplicationsFilter queryApplicationsFilter)
    {
        Always.RequiresNotNull(client);
        Always.RequiresNotNull(gdsEndpointDescriptor);
        Always.RequiresNotNull(queryApplicationsFilter);

        // The flat layout is the default for GDS queries.
        return client.DiscoverGlobalApplications(gdsEndpointDescriptor, queryApplicationsFilter, true);
    }

    /// <summary>
    /// Discovers applications by querying a GDS.
    /// </summary>
    [ItemNotNull]
    [NotNull]
    [Throws(typeof(ArgumentNullException))]
    [Throws(typeof(UAException))]
    public static UADiscoveryElementCollection DiscoverGlobalApplications([NotNull] this IEasyUAClient client,
        [NotNull] UAEndpointDescriptor gdsEndpointDescriptor,
        [NotNull] UAQueryApplicationsFilter queryApplicationsFilter, bool flat)
    {
        Always.RequiresNotNull(client);
        Always.RequiresNotNull(gdsEndpointDescriptor);
        Always.RequiresNotNull(queryApplicationsFilter);

        // The GDS endpoint and the filter go to the constructor; Flat is set afterwards because
        // the constructor takes no such argument.
        var discoveryQuery = new UAGlobalApplicationDiscoveryQuery(gdsEndpointDescriptor, queryApplicationsFilter)
        {
            Flat = flat
        };

        return client.Discover(discoveryQuery);
    }

    /// <summary>
    /// Discovers servers by querying a GDS.
    /// </summary>
    /// <exception cref="ArgumentNullException"><paramref name="client" /> or <paramref name="gdsEndpointDescriptor" />
    /// is a null reference.</exception>
    [ItemNotNull]
    [NotNull]
    [Throws(typeof(ArgumentNullException))]
    [Throws(typeof(UAException))]
    public static UADiscoveryElementCollection DiscoverGlobalServers([NotNull] this IEasyUAClient client,
        [NotNull] UAEndpointDescriptor gdsEndpointDescriptor)
    {
        Always.RequiresNotNull(client);
        Always.RequiresNotNull(gdsEndpointDescriptor);

        return client.DiscoverGlobalServers(gdsEndpointDescriptor, true);
    }

    /// <summary>
    /// Discovers servers by querying a GDS.
    /// </summary>
    /// <exception cref="ArgumentNullException"><paramref name="client" /> or <paramref name="gdsEndpointDescriptor" />
    /// is a null reference.</exception>
    [ItemNotNull]
    [NotNull]
    [Throws(typeof(ArgumentNullException))]
    [Throws(typeof(UAException))]
    public static UADiscoveryElementCollection DiscoverGlobalServers([NotNull] this IEasyUAClient client,
        [NotNull] UAEndpointDescriptor gdsEndpointDescriptor, bool flat)
    {
        Always.RequiresNotNull(client);
        Always.RequiresNotNull(gdsEndpointDescriptor);
        // A new filter is made on each call with only ApplicationTypes set, so all other filter
        // fields keep their defaults.
        var queryApplicationsFilter = new UAQueryApplicationsFilter
            {ApplicationTypes = UAApplicationTypes.Server};

        // Global server discovery is global application discovery with a filter fixed to servers.
        return client.DiscoverGlobalApplications(gdsEndpointDescriptor, queryApplicationsFilter, flat);
    }
}
