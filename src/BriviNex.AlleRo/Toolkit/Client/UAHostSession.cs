using System.Collections.Generic;
using System.Linq;
using JetBrains.Annotations;
using BriviNex.BaseLib.Annotations;
using BriviNex.BaseLib.Collections.Specialized;
using BriviNex.BaseLib.Diagnostics;
using BriviNex.BaseLib.Extensions.Internal;
using BriviNex.BaseLib.Networking.ValueDomains;
using BriviNex.BaseLib.Testing;
using BriviNex.BaseLib.Utilities;
using BriviNex.EasyOpc.UA.Discovery;
using BriviNex.EasyOpc.UA.Engine;
using BriviNex.EasyOpc.UA.Toolkit.ClientServer;

namespace BriviNex.EasyOpc.UA.Toolkit.Client;

/// <summary>
/// Class UAHostSession.
/// </summary>
internal class UAHostSession : UAHostSessionBase
{
    /// <summary>
    /// The field for DiscoveryParameters.
    /// </summary>
    [NotNull]
    private UADiscoveryParameters _discoveryParameters;

    /// <summary>
    /// Initializes a new instance of the <see cref="UAHostSession" /> class.
    /// </summary>
    /// <param name="host">A computer name to access, or <c>localhost</c> for the local computer.</param>
    public UAHostSession([NotNull, ValueDomain(typeof(DnsComputerNameValueDomain))] string host)
        : base(Check.PassThroughNonNull(host, nameof(host)))
    {
        // Each session starts from the shared default discovery parameters until the setter
        // replaces them.
        _discoveryParameters = Engine.UADiscoveryParameters.Default;
    }

    /// <summary>
    /// Gets or sets additional parameters for host discovery.
    /// </summary>
    /// <value>Additional parameters for host discovery.</value>
    [InvalidValue(null, typeof(System.ArgumentNullException))]
    [NotNull]
    public UADiscoveryParameters DiscoveryParameters
    {
        get => _discoveryParameters;
        // Null is rejected here, so the getter never returns null.
        set => _discoveryParameters = Check.PassThroughNonNull(value, nameof(value));
    }

    /// <summary>
    /// Friendly version of <see cref="ClientEngine.DiscoveryFindServers" />.
    /// </summary>
    /// <param name="applicationTypes">The application Types.</param>
    /// <param name="flatten">
    /// Specifies whether flattening should be applied. (Applications that have at least one endpoint directly reachable
    /// are included in the result as a full application; applications reachable only through ECUs - discovery servers -
    /// are included as "discovery application", i.e. having the Endpoint members null.)
    /// </param>
    /// <param name="discoveryElementCollection">The discovery element collection.</param>
    /// <returns>Exception, or <c>null</c> if the method succeeds.</returns>
    [CanBeNull]
    public System.Exception DiscoveryFindServers(UAApplicationTypes applicationTypes, bool flatten, [ItemNotNull, CanBeNull] out UADiscoveryElementCollection discoveryElementCollection)
    {
        // Only URLs whose scheme this session supports are kept, so a host whose every template
        // uses plain http gives an empty array.
        var discoveryUriStrings = MakeDiscoveryUriStrings(Host);

        if (discoveryUriStrings.Length == 0)
        {
            // An empty URL list is a usage error and is thrown, not returned; discovery results
            // and failures come back through the return value and the out parameter.
            throw new System.InvalidOperationException("At least one discovery endpoint URL has to be specified and supported.")
                .SetErrorId("BriviNex.{6A4B6780}");
        }

        // The parameters are read once, so a later change through the setter does not affect a
        // call that is already running.
        var discoveryParameters = DiscoveryParameters;

        // Prepare client-server
        var clientServerEngineRecord = ClientEngine.GetClientServerEngineRecord();

        // Call
        UADiscovery uaDiscovery = new()
        {
            ClientEngine = ClientEngine,
            DiscoveryParameters = discoveryParameters,
        };
        // Returns null on success, otherwise the exception; discoveryElementCollection is filled
        // by FindServers.
        return uaDiscovery.FindServers(discoveryUriStrings, applicationTypes, flatten, clientServerEngineRecord, out discoveryElementCollection);
    }

    /// <summary>
    /// Friendly version of <see cref="Engine.UAClientEngine.DiscoveryFindServersOnNetwork" />.
    /// </summary>
    /// <param name="serverCapabilityFilter">
    /// Optional list of server capabilities. Only records with matching server capabilities
    /// will be returned. Leave empty to return all records.
    /// </param>
    /// <param name="discoveryElementCollection">The discovery element collection.</param>
    /// <returns>Exception, or <c>null</c> if the method succeeds.</returns>
    [CanBeNull]
    public System.Exception DiscoveryFindServersOnNetwork([NotNull] IEnumerable<string> serverCapabilityFilter, [ItemNotNull, CanBeNull] out UADiscoveryElementCollection discoveryElementCollection)
    {
        // The same filtering as in DiscoveryFindServers applies, and an empty result is thrown
        // below.
        var discoveryUriStrings = MakeDiscoveryUriStrings(Host);

        if (discoveryUriStrings.Length == 0)
        {
            // The error id differs from the one in DiscoveryFindServers, so the two call sites can
            // be told apart.
            throw new System.InvalidOperationException("At least one discovery endpoint URL has to be specified and supported.")
                .SetErrorId("BriviNex.{D79C4014}");
        }

        var discoveryParameters = DiscoveryParameters;

        // Prepare client-server
        var clientServerEngineRecord = ClientEngine.GetClientServerEngineRecord();

        // Call
        UADiscovery uaDiscovery = new()
        {
            ClientEngine = ClientEngine,
            DiscoveryParameters = discoveryParameters,
        };
        // An empty serverCapabilityFilter returns all records, as the parameter documentation
        // states.
        return uaDiscovery.FindServersOnNetwork(discoveryUriStrings, serverCapabilityFilter, clientServerEngineRecord, out discoveryElementCollection);
    }

    /// <summary>
    /// Returns an array of discovery URI strings from the host.
    /// </summary>
    /// <param name="discoveryHost">The host name to use in the discovery URI strings.</param>
    /// <returns>An array of discovery URI strings from the host.</returns>
    [NotNull, ItemNotNull]
    private string[] MakeDiscoveryUriStrings([NotNull] string discoveryHost)
    {
        return new StringSet(HostParameters.DiscoveryUriTemplateStrings)
            .Select(discoveryUriTemplateString => discoveryUriTemplateString.Replace("{host}", discoveryHost))
            .Where(s => IsDiscoveryUriStringSupported(s))
            .ToArray();

        bool IsDiscoveryUriStringSupported(string s)
        {
            // The scheme may be null when it cannot be extracted, and such a URL falls through and
            // is treated as supported.
            return IsDiscoveryUriSchemeSupported(UriUtilities.SafeExtractScheme(s));
        }

        bool IsDiscoveryUriSchemeSupported([CanBeNull] string scheme)
        {
            // "http" is not supported
            if (UriUtilities.SchemesEqual(scheme, "http"))
            {
                return false;
            }
            // "https" is supported only if it either doesn't use the custom HTTPS certificate validation, or if the custom HTTPS certificate validation is supported on the current platform
            if (UriUtilities.SchemesEqual(scheme, "https"))
            {
                // An https URL is dropped only when custom certificate validation is turned on and
                // the platform cannot do it.
                if (ClientEngine.ClientEngineParameters.UseCustomHttpsCertificateValidation && (! UAClientEngineBase.IsCustomHttpsCertificateValidationSupported))
                {
                    return false;
                }
            }

            // Any scheme not listed above is accepted, including unknown ones.
            return true;
        }
    }

    /// <summary>
    /// Object invariant method.
    /// </summary>
    [UsedImplicitly]
    private void ObjectInvariant()
    {
    }
}
