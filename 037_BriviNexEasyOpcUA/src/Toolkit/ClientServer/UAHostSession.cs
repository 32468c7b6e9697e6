/*
 * Runs OPC UA discovery against a single host. Each public call expands the configured discovery
 * URI templates by substituting the host name and drops HTTPS URLs that the client engine cannot
 * validate as configured. It then hands the remaining URLs to a new UADiscovery carrying this
 * session's client engine and discovery parameters. Both discovery methods throw when no URL is
 * left; otherwise they return the discovery's Exception result along with the out collection. The
 * discovery parameters start from the library default and can be replaced, but never with null.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using JetBrains.Annotations;
using BriviNex.BaseLib.Annotations;
using BriviNex.BaseLib.Collections.Specialized;
using BriviNex.BaseLib.Diagnostics;
using BriviNex.BaseLib.Testing;
using BriviNex.BaseLib.Utilities;
using BriviNex.EasyOpc.UA.Discovery;
using BriviNex.EasyOpc.UA.Engine;

namespace BriviNex.EasyOpc.UA.Toolkit.ClientServer
{
    /// <summary>
    /// UA host session.
    /// </summary>
    internal class UAHostSession : UAHostSessionBase
    {
        /// <summary>
        /// Set in the constructor and through the property setter, which rejects null, so it is
        /// never null after construction.
        /// </summary>
        [NotNull]
        private UADiscoveryParameters _discoveryParameters;

        /// <summary>
        /// Constructor.
        /// </summary>
        public UAHostSession([NotNull] string host)
            : base(Check.PassThroughNonNull(host, nameof(host)))
        {
            _discoveryParameters = UADiscoveryParameters.Default;
        }

        /// <summary>
        /// Discovery Parameters.
        /// </summary>
        [InvalidValue(null, typeof(ArgumentNullException))]
        [NotNull]
        public UADiscoveryParameters DiscoveryParameters
        {
            get => _discoveryParameters;
            set => _discoveryParameters = Check.PassThroughNonNull(value, nameof(value));
        }

        /// <summary>
        /// Calls the Discovery's <c>FindServers</c> method.
        /// </summary>
        [CanBeNull]
        public Exception DiscoveryFindServers(UAApplicationTypes applicationTypes, bool flatten,
            [CanBeNull][ElementsNotNull] out UADiscoveryElementCollection discoveryElementCollection)
        {
            // Validate the host
            var discoveryUriStrings = MakeDiscoveryUriStrings(Host);
            // This is reached when the template list is empty or when every expanded URL was
            // filtered out by scheme; either way the call fails before any discovery is attempted.
            if (discoveryUriStrings.Length == 0)
                throw new InvalidOperationException("At least one discovery endpoint URL has to be specified and supported.");

            // Discovery
            var clientEngine = ClientEngine.GetClientEngineRecord();
            var discovery = new UADiscovery
            {
                ClientEngine = ClientEngine,
                DiscoveryParameters = DiscoveryParameters
            };

            return discovery.FindServers(discoveryUriStrings, applicationTypes, flatten, clientEngine, out discoveryElementCollection);
        }

        /// <summary>
        /// Calls the Discovery's <c>FindServersOnNetwork</c> method.
        /// </summary>
        [CanBeNull]
        public Exception DiscoveryFindServersOnNetwork([NotNull] IEnumerable<string> serverCapabilityFilter,
            [CanBeNull][ElementsNotNull] out UADiscoveryElementCollection discoveryElementCollection)
        {
            // Validate the host
            var discoveryUriStrings = MakeDiscoveryUriStrings(Host);
            if (discoveryUriStrings.Length == 0)
                throw new InvalidOperationException("At least one discovery endpoint URL has to be specified and supported.");

            // Discovery
            var clientEngine = ClientEngine.GetClientEngineRecord();
            var discovery = new UADiscovery
            {
                ClientEngine = ClientEngine,
                DiscoveryParameters = DiscoveryParameters
            };

            return discovery.FindServersOnNetwork(discoveryUriStrings, serverCapabilityFilter, clientEngine, out discoveryElementCollection);
        }

        [ElementsNotNull]
        [NotNull]
        private string[] MakeDiscoveryUriStrings([NotNull] string discoveryHost)
        {
            // Rejects only https URLs, and only when the engine parameters ask for custom HTTPS
            // certificate validation while the client engine type reports it unsupported; any
            // other scheme value passes.
            bool IsSchemeAllowed(string scheme)
            {
                if (UriUtilities.SchemesEqual(scheme, "https") &&
                    ClientEngine.ClientEngineParameters.UseCustomHttpsCertificateValidation &&
                    !UAClientEngineBase.IsCustomHttpsCertificateValidationSupported)
                    return false;
                return true;
            }

            var dataSourceRecord = new StringSet(HostParameters.DiscoveryUriTemplateStrings);
            var discoveryUriStrings =
                from discoveryUriTemplateString in dataSourceRecord
                select discoveryUriTemplateString.Replace(@"{host}", discoveryHost)
                into host
                where IsSchemeAllowed(UriUtilities.SafeExtractScheme(host))
                select host;
            return discoveryUriStrings.ToArray();
        }

        [UsedImplicitly]
        private void ObjectInvariant()
        {
        }
    }
}
