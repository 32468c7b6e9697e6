/*
 * Converts the results of OPC UA SDK discovery calls into toolkit application elements for one
 * discovery URL, and keeps the parameters that discovery uses. Servers-on-network entries go first
 * through MakeSdkServerOnNetworkDictionary, which collapses them by discovery URL.
 * MakeApplicationElementCollection then turns each remaining entry into a UAApplicationElement.
 * The type mapping, name mapping and base-URL helpers fill the element fields. The discovery URL
 * and parameters must stay non-null, as the object invariant states. When a client engine is
 * attached, SDK endpoint configuration is created through that engine's access helper.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics.CodeAnalysis;
using System.Diagnostics.Contracts;
using System.Linq;
using System.Security;
using Opc.Ua;
using JetBrains.Annotations;
using BriviNex.BaseLib.Composition.InstanceProvider;
using BriviNex.BaseLib.Diagnostics;
using BriviNex.BaseLib.Diagnostics.Contracts;
using BriviNex.BaseLib.Testing;
using BriviNex.BaseLib.Threading;
using BriviNex.BaseLib.Threading.ThreadWithLifetime;
using BriviNex.EasyOpc.Session;
using BriviNex.EasyOpc.UA.Discovery;
using BriviNex.EasyOpc.UA.Engine;

namespace BriviNex.EasyOpc.UA.Toolkit
{
    #region Session
    // ==========================================================================
    
    /// <summary>
    /// Represents a UA discovery session.
    /// </summary>
    [SecuritySafeCritical]
    internal class UADiscoverySession
    {
        #region Construction and Destruction
        // ------------------------------

        /// <summary>
        /// Initializes a new instance of the <see cref="UADiscoverySession"/> class.
        /// </summary>
        /// <param name="discoveryUrlString">Name of the discovery URL (string version).</param>
        [SuppressMessage("Microsoft.Usage", "CA2214:DoNotCallOverridableMethodsInConstructors")]
        public UADiscoverySession([NotNull] string discoveryUrlString)
        {
            // The null check runs before anything is stored, so a failed precondition leaves no
            // half-built session.
            ContractUtils.RequiresNotNull(discoveryUrlString, "discoveryUrlString");
            DiscoveryUrlString = discoveryUrlString;
            // This calls a virtual factory from the constructor, so a derived override runs before
            // the derived constructor body, and it must not rely on fields that body sets. The
            // result fills DiscoveryParameters, which the invariant requires to be non-null.
            DiscoveryParameters = CreateDiscoveryParameters();
        }

        // ------------------------------
        #endregion

        #region Data Conversion Methods
        // ------------------------------

        /// <summary>
        /// Makes the application element collection from the given SDK structure.
        /// </summary>
        /// <param name="sdkServerOnNetworkDictionary">The SDK server on network dictionary.</param>
        /// <returns></returns>
        [NotNull]
        internal static UAApplicationElementCollection MakeApplicationElementCollection(
            [NotNull] Dictionary<string, ServerOnNetwork> sdkServerOnNetworkDictionary)
        {
            ContractUtils.RequiresNotNull(sdkServerOnNetworkDictionary, "sdkServerOnNetworkDictionary");
            ContractUtils.EnsuresNotNullResult<UAApplicationElementCollection>();

            // An empty dictionary yields an empty collection, not null, which keeps the non-null
            // postcondition.
            UAApplicationElementCollection applicationElements = new UAApplicationElementCollection();
            foreach (ServerOnNetwork sdkServerOnNetwork in sdkServerOnNetworkDictionary.Values)
            {
                // The dictionary key and sdkServerOnNetwork.DiscoveryUrl are the same string, so
                // reading the value's own URL gives the same discovery URL as the key.
                applicationElements.Add(MakeApplicationElement(sdkServerOnNetwork.DiscoveryUrl, sdkServerOnNetwork));
            }
            return applicationElements;
        }

        /// <summary>
        /// Makes the SDK server on network dictionary.
        /// </summary>
        /// <param name="sdkServersOnNetwork">The SDK servers on network.</param>
        /// <param name="checkServerOnNetwork">if set to <c>true</c> [check server's on network].</param>
        /// <param name="discoveryUriString">The discovery URI (string version).</param>
        /// <returns></returns>
        [NotNull]
        internal static Dictionary<string, ServerOnNetwork> MakeSdkServerOnNetworkDictionary(
            [NotNull] IEnumerable<ServerOnNetwork> sdkServersOnNetwork, bool checkServerOnNetwork,
            [NotNull] string discoveryUriString)
        {
            ContractUtils.RequiresNotNull(sdkServersOnNetwork, "sdkServersOnNetwork");
            ContractUtils.RequiresNotNull(discoveryUriString, "discoveryUriString");
            ContractUtils.EnsuresNotNullResult<Dictionary<string, ServerOnNetwork>>();

            // The dictionary is keyed by discovery URL, so it also removes duplicates. If two
            // entries share a URL, the later one replaces the earlier one.
            Dictionary<string, ServerOnNetwork> sdkServerOnNetworkDictionary =
                new Dictionary<string, ServerOnNetwork>();
            // The index starts at -1 and is raised before each check, so the first checked entry
            // gets 0, which meets the check's index >= 0 precondition. When checkServerOnNetwork
            // is false, the index is never raised or used.
            int index = -1;
            foreach (ServerOnNetwork sdkServerOnNetwork in sdkServersOnNetwork)
            {
                if (checkServerOnNetwork)
                {
                    index++;
                    // An entry whose check returns false is skipped entirely and never reaches the
                    // dictionary.
                    if (!CheckSdkServerOnNetwork(sdkServerOnNetwork, discoveryUriString, index))
                        continue;
                }
                // The indexer is used rather than Add, so a repeated discovery URL overwrites the
                // earlier entry instead of throwing.
                sdkServerOnNetworkDictionary[sdkServerOnNetwork.DiscoveryUrl] = sdkServerOnNetwork;
            }
            return sdkServerOnNetworkDictionary;
        }

        /// <summary>
        /// Converts SDK application type into UA application types.
        /// </summary>
        /// <param name="sdkApplicationType">Type of the SDK application.</param>
        /// <returns></returns>
        [SecuritySafeCritical]
        private static UAApplicationTypes ApplicationTypeFromSdk(ApplicationType sdkApplicationType)
        {
            // ClientAndServer maps to ClientOrServer. Any SDK value not listed here falls to the
            // default and becomes None.
            switch (sdkApplicationType)
            {
                case ApplicationType.Server:
                    return UAApplicationTypes.Server;
                case ApplicationType.Client:
                    return UAApplicationTypes.Client;
                case ApplicationType.ClientAndServer:
                    return UAApplicationTypes.ClientOrServer;
                case ApplicationType.DiscoveryServer:
                    return UAApplicationTypes.DiscoveryServer;
                default:
                    return UAApplicationTypes.None;
            }
        }

        /// <summary>
        /// Applications the name from SDK.
        /// </summary>
        /// <param name="sdkApplicationName">The SDK application name.</param>
        /// <returns></returns>
        [SecuritySafeCritical]
        [NotNull]
        private static string ApplicationNameFromSdk([CanBeNull] LocalizedText sdkApplicationName)
        {
            ContractUtils.EnsuresNotNullResult<string>();

            // A missing localized name becomes an empty string, so callers always get a non-null
            // name. When the LocalizedText exists, its Text is returned as is.
            return (sdkApplicationName == null ? "" : sdkApplicationName.Text);
        }

        [SuppressMessage("Microsoft.Security", "CA2116:AptcaMethodsShouldOnlyCallAptcaMethods")]
        private static bool CheckSdkApplicationDescription([NotNull] ApplicationDescription sdkApplicationDescription,
            [NotNull] string discoveryUriString, int index)
        {
            ContractUtils.RequiresNotNull(sdkApplicationDescription, "sdkApplicationDescription");
            ContractUtils.RequiresNotNull(discoveryUriString, "discoveryUriString");
            Contract.Requires(index >= 0);
            // After its argument preconditions pass, this check accepts every description.
            return true;
        }

        [SuppressMessage("Microsoft.Security", "CA2116:AptcaMethodsShouldOnlyCallAptcaMethods")]
        private static bool CheckSdkServerOnNetwork([NotNull] ServerOnNetwork sdkServerOnNetwork,
            [NotNull] string discoveryUriString, int index)
        {
            ContractUtils.RequiresNotNull(sdkServerOnNetwork, "sdkServerOnNetwork");
            ContractUtils.RequiresNotNull(discoveryUriString, "discoveryUriString");
            Contract.Requires(index >= 0);
            // After its argument preconditions pass, this check accepts every entry, so the
            // filtering step in MakeSdkServerOnNetworkDictionary keeps all servers.
            return true;
        }

        [NotNull]
        private static string GetServerBaseUrl([NotNull] string discoveryUrl)
        {
            ContractUtils.RequiresNotNull(discoveryUrl, "discoveryUrl");
            ContractUtils.EnsuresNotNullResult<string>();

            // The search uses ordinal comparison so the result does not depend on culture.
            int pos = discoveryUrl.LastIndexOf("/", StringComparison.Ordinal);
            return (pos == -1 ? discoveryUrl : discoveryUrl.Substring(0, pos));
        }

        [SuppressMessage("Microsoft.Security", "CA2116:AptcaMethodsShouldOnlyCallAptcaMethods")]
        private static bool IsSdkServerDescriptionEligible([NotNull] ApplicationDescription sdkServerDescription,
            [NotNull] string discoveryUriString, UAApplicationTypes applicationTypes, int index)
        {
            ContractUtils.RequiresNotNull(sdkServerDescription, "sdkServerDescription");
            ContractUtils.RequiresNotNull(discoveryUriString, "discoveryUriString");
            Contract.Requires(index >= 0);
            // The mapped SDK type is ANDed with the requested set. The description is eligible
            // when the two share at least one bit, so a request that combines several types
            // accepts a server matching any one of them.
            return ((ApplicationTypeFromSdk(sdkServerDescription.ApplicationType) & applicationTypes) != 0);
        }

        [NotNull]
        private static UAApplicationElement MakeApplicationElement([NotNull] string discoveryUriString,
            [NotNull] ApplicationDescription sdkApplicationDescription)
        {
            ContractUtils.RequiresNotNull(discoveryUriString, "discoveryUriString");
            ContractUtils.RequiresNotNull(sdkApplicationDescription, "sdkApplicationDescription");
            ContractUtils.EnsuresNotNullResult<UAApplicationElement>();

            UAApplicationElement applicationElement = new UAApplicationElement();
            // Type, URIs and name come straight from the SDK description. The discovery URL is the
            // one the caller passes in, not one read from the description.
            applicationElement.ApplicationTypes = ApplicationTypeFromSdk(sdkApplicationDescription.ApplicationType);
            applicationElement.ServerUriString = sdkApplicationDescription.ApplicationUri;
            applicationElement.ServerProductUriString = sdkApplicationDescription.ProductUri;
            applicationElement.DiscoveryUrlString = discoveryUriString;
            applicationElement.ApplicationName = ApplicationNameFromSdk(sdkApplicationDescription.ApplicationName);
            // The server name is the same text as the application name, because the description
            // carries no separate server name.
            applicationElement.ServerName = applicationElement.ApplicationName;
            // The first entry of DiscoveryUrls becomes the server URL, so the description must
            // list at least one discovery URL.
            applicationElement.ServerUrlString = sdkApplicationDescription.DiscoveryUrls[0];

            return applicationElement;
        }

        [NotNull]
        private static UAApplicationElement MakeApplicationElement([NotNull] string discoveryUriString,
            [NotNull] ServerOnNetwork sdkServerOnNetwork)
        {
            ContractUtils.RequiresNotNull(discoveryUriString, "discoveryUriString");
            ContractUtils.RequiresNotNull(sdkServerOnNetwork, "sdkServerOnNetwork");
            ContractUtils.EnsuresNotNullResult<UAApplicationElement>();

            UAApplicationElement applicationElement = new UAApplicationElement();
            // Every server-on-network entry is taken to be a server, since it is built without an
            // application type.
            applicationElement.ApplicationTypes = UAApplicationTypes.Server;
            // The server name fills the server URI, application name and server name alike. The
            // product URI is left empty.
            applicationElement.ServerUriString = sdkServerOnNetwork.ServerName;
            applicationElement.ServerProductUriString = "";
            applicationElement.DiscoveryUrlString = sdkServerOnNetwork.DiscoveryUrl;
            applicationElement.ApplicationName = sdkServerOnNetwork.ServerName;
            applicationElement.ServerName = sdkServerOnNetwork.ServerName;
            // The server URL is the discovery URL with its last path segment cut off by
            // GetServerBaseUrl.
            applicationElement.ServerUrlString = GetServerBaseUrl(sdkServerOnNetwork.DiscoveryUrl);

            return applicationElement;
        }

        // ------------------------------
        #endregion
        #region Properties
        // ------------------------------

        [CanBeNull]
        public UAClientEngine ClientEngine { get; set; }

        /// <summary>
        /// Gets or sets the name of the discovery URL (string version).
        /// </summary>
        /// <value>
        /// The discovery URL parameters.
        /// </value>
        [InvalidValue(null, typeof(ArgumentNullException))]
        [NotNull]
        public string DiscoveryUrlString { get; set; }

        /// <summary>
        /// Gets or sets the discovery parameters.
        /// </summary>
        /// <value>
        /// The discovery parameters.
        /// </value>
        [InvalidValue(null, typeof(ArgumentNullException))]
        [NotNull]
        public UADiscoveryParameters DiscoveryParameters { get; set; }

        // ------------------------------
        #endregion
        #region Protected methods
        // ------------------------------

		/// <summary>
		/// Creates the instance of the appropriate discovery parameters subclass.
		/// </summary>
		/// <returns></returns>
        [NotNull]
        protected virtual UADiscoveryParameters CreateDiscoveryParameters()
        {
            // Overrides must also return a non-null instance, or the object invariant on
            // DiscoveryParameters fails.
            ContractUtils.EnsuresNotNullResult<UADiscoveryParameters>();

            return new UADiscoveryParameters();
        }

        [NotNull]
        private EndpointConfiguration CreateSdkEndpointConfiguration(
            [NotNull] ApplicationConfiguration sdkApplicationConfiguration)
        {
            ContractUtils.RequiresNotNull(sdkApplicationConfiguration, "sdkApplicationConfiguration");
            ContractUtils.EnsuresNotNullResult<EndpointConfiguration>();

            // The local starts as null and is assigned inside the delegate on the engine branch.
            // It is read only after Do returns, so the non-null postcondition holds only if the
            // delegate has run by then.
            EndpointConfiguration sdkEndpointConfiguration = null;
            if (ClientEngine == null)
            {
                // Without a client engine, the configuration is created directly on the calling
                // thread.
                sdkEndpointConfiguration = EndpointConfiguration.Create(sdkApplicationConfiguration);
            }
            else
            {
                // With a client engine, creation is passed as a delegate to the engine's
                // AccessHelper.Do, and the result comes back through the captured local.
                ClientEngine.AccessHelper.Do(delegate
	            {
                    sdkEndpointConfiguration = EndpointConfiguration.Create(sdkApplicationConfiguration);
	            });
            }
            return sdkEndpointConfiguration;
        }

        // ------------------------------
        #endregion

        #region Object Invariant
        // ------------------------------

        [ContractInvariantMethod]
        [UsedImplicitly]
        private void ObjectInvariant()
        {
            // Code Contracts checks these invariants after public members, so setting either
            // property to null breaks the invariant.
            Contract.Invariant(DiscoveryUrlString != null);
            Contract.Invariant(DiscoveryParameters != null);            
        }
        // ------------------------------
        #endregion
    }
    // ==========================================================================
    #endregion
}
