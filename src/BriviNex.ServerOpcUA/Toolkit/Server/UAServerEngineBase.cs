/*
 * Runs an OPC UA server on top of the shared client-server engine, giving each registered server
 * host its own started SDK application instance. Hosts are kept in a reference-equality set under
 * a lock. Adding the first host begins connecting, and removing the last one begins disconnecting.
 * Once connected, the engine validates or creates certificates, preloads private keys, and
 * connects every host. Each host gets a cloned configuration filtered by its security modes, user
 * token types and LDS settings, and then its endpoints are opened, with failed ones retried by
 * timers. Disconnecting stops and disposes every per-host instance before the base engine
 * disconnects.
 */
using System.Diagnostics;

using JetBrains.Annotations;

using Microsoft.Extensions.Logging;

using BriviNex.BaseLib.Annotations;
using BriviNex.BaseLib.Collections.Generic.Extensions;
using BriviNex.BaseLib.Collections.Generic.Internal;
using BriviNex.BaseLib.Collections.Generic.Internal.Extensions;
using BriviNex.BaseLib.Collections.Specialized;
using BriviNex.BaseLib.Diagnostics;
using BriviNex.BaseLib.Extensions.Internal;
using BriviNex.BaseLib.Internal;
using BriviNex.BaseLib.Portable;
using BriviNex.BaseLib.Reflection;
using BriviNex.BaseLib.Reflection.Extensions;
using BriviNex.BaseLib.Security.Cryptography.PkiCertificates;
using BriviNex.BaseLib.Security.User;
using BriviNex.BaseLib.Testing;
using BriviNex.BaseLib.Utilities;
using BriviNex.EasyOpc.UA.Administration;
using BriviNex.EasyOpc.UA.Discovery;
using BriviNex.EasyOpc.UA.Engine;
using BriviNex.EasyOpc.UA.Internal;
using BriviNex.EasyOpc.UA.Sdk.Extensions;
using BriviNex.EasyOpc.UA.Toolkit.ClientServer;
using Opc.Ua;
using Opc.Ua.Bindings;
using Opc.Ua.Configuration;
using BriviNex.EasyOpc.UA.Toolkit.Server.Diagnostics;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using BriviNex.BaseLib;
using BriviNex.BaseLib.Threading;
using BriviNex.BaseLib.Timing;
using BriviNex.BaseLib.Utilities.Internal;
using BriviNex.EasyOpc.UA.AddressSpace;
using BriviNex.EasyOpc.UA.Security;

using StringCollection = BriviNex.BaseLib.Collections.Specialized.StringCollection;

#pragma warning disable 618

namespace BriviNex.EasyOpc.UA.Toolkit.Server
{
    /// <summary>
    /// The base class for the server engine.
    /// </summary>
    internal class UAServerEngineBase : UAClientServerEngine
    {
        /// <summary>
        /// The static event source.
        /// </summary>
        [NotNull, DebuggerBrowsable(DebuggerBrowsableState.Never)]
        public static readonly UAServerEngineEventSource StaticEventSource = new UAServerEngineEventSource(StaticEventSourceName);

        /// <summary>
        /// The static event source name.
        /// </summary>
        public const string StaticEventSourceName = "BriviNex-UAServerEngine";

        /// <summary>
        /// Registered hosts, compared by reference so two equal-looking hosts stay distinct. The
        /// set is also the lock object for every read and change of the set. AddServerHost holds it
        /// while ConnectServer takes the dictionary lock, so code needing both locks takes this one
        /// first.
        /// </summary>
        [NotNull, ItemNotNull, PublicAPI]
        protected ISet<UAServerHost> ServerHostSet { get; } = new HashSet<UAServerHost>(ReferenceEqualityComparer<UAServerHost>.Default);

        /// <summary>
        /// Created with the parameterless constructor on first access, so the engine never holds
        /// null parameters and reads them only on demand.
        /// </summary>
        [NotNull]
        private readonly Lazy<UAServerEngineParameters> _lazyServerEngineParameters = new Lazy<UAServerEngineParameters>();

        /// <summary>
        /// Maps each host whose SDK instance started successfully to that per-host instance. A host
        /// whose start failed has no entry, so DisconnectServer and OnDisconnected skip it. The
        /// dictionary is its own lock object.
        /// </summary>
        [NotNull, ElementsNotNull]
        private readonly Dictionary<UAServerHost, ApplicationInstance> _sdkServerApplicationInstanceDictionary = new Dictionary<UAServerHost, ApplicationInstance>(ReferenceEqualityComparer<UAServerHost>.Default);

        /// <summary>
        /// Set in InitializeSdk and removed from ToolkitLogger in FinalizeSdk. It is null before
        /// initialization and after finalization.
        /// </summary>
        [CanBeNull]
        private UAServerEngineLogger _serverEngineLogger;

        /// <summary>
        /// Initializes a new instance of this class using default <see cref="IServiceProvider"/>.
        /// </summary>
        [PublicAPI]
        public UAServerEngineBase()
            : this(NullServiceProvider.Instance)
        {
        }

        /// <summary>
        /// Initializes the server with given service provider.
        /// </summary>
        /// <param name="serviceProvider">The service provider to initialize this instance with.</param>
        [PublicAPI]
        public UAServerEngineBase([NotNull] IServiceProvider serviceProvider)
            : base(Check.PassThroughNonNull(serviceProvider, nameof(serviceProvider)))
        {
            // Every engine instance reports through the one static event source rather than
            // creating its own.
            EventSource = StaticEventSource;
        }

        /// <summary>
        /// Converts the policy's SDK security mode to the toolkit flag and intersects it with the
        /// modes the host allows. The policy is kept when the intersection is non-empty, so a host
        /// allowing only SignAndEncrypt keeps the SignAndEncrypt policy and rejects the None and
        /// Sign policies.
        /// </summary>
        private static bool IsAllowedSdkServerSecurityPolicy([NotNull] ServerSecurityPolicy sdkServerSecurityPolicy, [NotNull] UAServerHost serverHost)
        {
            UAMessageSecurityModes messageSecurityModes = serverHost.MessageSecurityModes;
            return (UAMessageSecurityModesUtilities.FromSdkMessageSecurityMode(sdkServerSecurityPolicy.SecurityMode) & messageSecurityModes) != UAMessageSecurityModes.None;
        }

        /// <summary>
        /// Gets the client-server engine parameters, which are the server engine parameters.
        /// </summary>
        [PublicAPI]
        public override UAClientServerEngineParameters ClientServerEngineParameters
        {
            // Returns the same lazily created object as ServerEngineParameters, so base-class code
            // and server code share one set of parameters.
            get { return ServerEngineParameters; }
        }

        [PublicAPI, InvalidValue(null, typeof(ArgumentNullException)), NotNull]
        public virtual UAServerEngineParameters ServerEngineParameters
        {
            // Reading this property forces creation of the lazy parameters object on first use.
            [Pure]
            get { return _lazyServerEngineParameters.Value; }
        }

        /// <summary>
        /// Makes the server visible.
        /// If the client connection is already open, this is what actually triggers
        /// the beginning of listening for client connections at the SDK level.
        /// </summary>
        [PublicAPI]
        public void AddServerHost([NotNull] UAServerHost serverHost)
        {
            // The lock makes the count check, the insertion and the connect step atomic with
            // respect to RemoveServerHost and OnConnected.
            lock (ServerHostSet)
            {
                // The count is taken before adding so that a later check can detect that this host
                // is the first one.
                int count = ServerHostSet.Count;
                ServerHostSet.AddNew(serverHost);
                // When the engine is already connected, the new host is started right away.
                // Otherwise it is only recorded, and OnConnected starts every recorded host.
                if (Connected)
                {
                    ConnectServer(serverHost);
                }
                // Only the first host triggers the external connect, so later hosts do not begin
                // another connection.
                if (count == 0)
                {
                    BeginExternalConnect(null);
                }
            }
        }

        /// <summary>
        /// Create application description of this server.
        /// </summary>
        [PublicAPI, NotNull]
        public ServerProperties MakeSdkServerProperties()
        {
            // Organization name, application name and product URI come from the effective
            // manifest. The version and build fields are computed by the Make helpers below.
            IUAReadOnlyApplicationManifest applicationManifest = EffectiveApplicationManifest;
            var serverProperties = new ServerProperties
            {
                ManufacturerName = applicationManifest.OrganizationName,
                ProductName = applicationManifest.ApplicationName,
                ProductUri = applicationManifest.ProductUriString,
                SoftwareVersion = MakeSoftwareVersion(),
                BuildNumber = MakeBuildNumber(),
                BuildDate = MakeBuildDate()
            };
            return serverProperties;
        }

        /// <summary>
        /// Makes the server no longer visible.
        /// </summary>
        [PublicAPI]
        public void RemoveServerHost([NotNull] UAServerHost serverHost)
        {
            // Same lock as AddServerHost, so removal cannot interleave with an addition or with
            // OnConnected starting hosts.
            lock (ServerHostSet)
            {
                ServerHostSet.RemoveExisting(serverHost);
                if (Connected)
                {
                    // DisconnectServer does nothing when the host never reached the dictionary,
                    // for example because its start failed.
                    DisconnectServer(serverHost);
                }
                // Once the set becomes empty, the external disconnect begins, mirroring the
                // first-host connect in AddServerHost.
                if (ServerHostSet.Count == 0)
                {
                    BeginExternalDisconnect(null);
                }
            }
        }

        protected override string AppConfigSectionName
        {
            get { return "UAServerEngine"; }
        }

        protected override UAApplicationTypes AutomaticApplicationType
        {
            get
            {
                // Adds the Server flag to whatever types the base engine declares, so a combined
                // client-server application keeps its client flag.
                return base.AutomaticApplicationType | UAApplicationTypes.Server;
            }
        }

        protected override StringCollection AutomaticServerCapabilities
        {
            get
            {
                // Appends the capabilities this engine supports to the base list and drops
                // duplicates. If the base list already contains "DA", the result holds it only
                // once.
                return new StringCollection(base.AutomaticServerCapabilities.Concat(SupportedServerCapabilities).Distinct());
            }
        }

        protected override UAClientServerEngineParameters EngineParameters
        {
            get { return ServerEngineParameters; }
        }

        protected override string EventSourceName
        {
            get { return StaticEventSourceName; }
        }

        protected override Assembly InternalConfigurationAssembly
        {
            // The internal configuration resource is looked up in the assembly holding this
            // engine, not in the application assembly.
            get { return Assembly.GetExecutingAssembly(); }
        }

        protected override string InternalConfigurationResourceName
        {
            get { return "BriviNex.EasyOpc.UA.Toolkit.Server.UAServerEngine.Config.xml"; }
        }

        protected override ApplicationType SdkApplicationType
        {
            get { return ApplicationType.Server; }
        }

        protected override void FinalizeSdk()
        {
            // The logger is removed before base finalization, which is the reverse of
            // InitializeSdk, where it is added after base initialization.
            ToolkitLogger.Remove(_serverEngineLogger);
            _serverEngineLogger = null;

            base.FinalizeSdk();
        }

        protected override StringCollection GetDefaultHostNames()
        {
            StringCollection hostNames = base.GetDefaultHostNames();
            // The dictionary lock keeps hosts from being added or removed while their addresses
            // are read.
            lock (_sdkServerApplicationInstanceDictionary)
            {
                foreach (ApplicationInstance sdkServerApplicationInstance in _sdkServerApplicationInstanceDictionary.Values)
                {
                    ServerConfiguration sdkServerConfiguration = sdkServerApplicationInstance.ApplicationConfiguration.ServerConfiguration;
                    hostNames.AddRange(sdkServerConfiguration.BaseAddresses.Select(UriUtilities.SafeExtractHost));
                    hostNames.AddRange(sdkServerConfiguration.AlternateBaseAddresses.Select(UriUtilities.SafeExtractHost));
                }
            }
            // Duplicates from the base list and the host addresses are removed, so "plant1" in the
            // example above appears once.
            return new StringCollection(hostNames.Distinct());
        }

        protected override void InitializeSdk()
        {
            // The base SDK is initialized first, so the logger registered next can attach to an
            // initialized toolkit.
            base.InitializeSdk();

            _serverEngineLogger = new UAServerEngineLogger(this);
            ToolkitLogger.Add(_serverEngineLogger);
        }

        protected override void OnConnected()
        {
            base.OnConnected();

            // Validate/create certificates
            ApplicationInstance sdkApplicationInstance = GetSdkApplicationInstance();
            // On failure the exception is stored as the engine exception and the method returns,
            // so no host is started and no endpoint opens.
            Exception? sdkException = ValidateOrCreateInstanceCertificatePack(sdkApplicationInstance, "");
            if (sdkException is not null)
            {
                EngineException = sdkException;
                return;
            }

            // Preload private keys (so that it does not happen in the SDK internals - not really necessary, but may have some logging value)
            foreach (CertificateIdentifier sdkApplicationCertificateIdentifier in sdkApplicationInstance.ApplicationConfiguration.SecurityConfiguration.GetApplicationCertificates())
            {
                // Each application certificate gets its own password provider. A failed key load
                // also stops the method before any host starts.
                ICertificatePasswordProvider? sdkCertificatePasswordProvider = GetSdkCertificatePasswordProvider("", sdkApplicationCertificateIdentifier);
                // The asynchronous load is waited on synchronously, so each certificate is fully
                // loaded before the next one or before listening begins.
                sdkException = PerformSdkAction(UASdkCallType.External, "CertificateIdentifier.LoadPrivateKeyExAsync", () => sdkApplicationCertificateIdentifier.LoadPrivateKeyExAsync(sdkCertificatePasswordProvider).Wait());
                if (sdkException is not null)
                {
                    EngineException = sdkException;
                    return;
                }
            }

            // Start listening
            lock (ServerHostSet)
            {
                // Starts every host recorded so far, including hosts added before the engine
                // connected. A host whose start fails simply gets no dictionary entry.
                foreach (UAServerHost serverHost in ServerHostSet)
                {
                    ConnectServer(serverHost);
                }
            }
        }

        protected override void OnDisconnected()
        {
            // Every started host is stopped under the dictionary lock, so ConnectServer and
            // DisconnectServer cannot change the map during the loop.
            lock (_sdkServerApplicationInstanceDictionary)
            {
                foreach (KeyValuePair<UAServerHost, ApplicationInstance> item in _sdkServerApplicationInstanceDictionary)
                {
                    UAServerHost serverHost = item.Key;
                    ApplicationInstance sdkServerApplicationInstance = item.Value;

                    // Stop listening
                    InternalDisconnectServer(serverHost, sdkServerApplicationInstance);
                }

                // Clearing the map afterwards, rather than removing entries inside the loop,
                // avoids modifying the dictionary while enumerating it.
                _sdkServerApplicationInstanceDictionary.Clear();
            }
            // The base disconnect runs only after every per-host server has been stopped.
            base.OnDisconnected();
        }

        protected override bool? SdkAcceptInstanceCertificate(ServiceResult sdkError, IPkiCertificate pkiCertificate, ApplicationConfiguration sdkApplicationConfiguration, UACertificateAcceptancePolicy certificateAcceptancePolicy, UAEndpointDescriptor endpointDescriptor)
        {
            // Delegates to the shared acceptance logic, passing null where an endpoint would go
            // and the server's user interaction parameters.
            return SdkAcceptInstanceCertificateCore(sdkError, pkiCertificate, sdkApplicationConfiguration, certificateAcceptancePolicy, null, ServerEngineParameters.UserInteractionParameters);
        }

        protected override Exception SetupSdkApplicationConfiguration(ApplicationConfiguration sdkApplicationConfiguration)
        {
            // Base setup runs first, and its exception, if any, is returned without installing the
            // certificate validator.
            Exception sdkException = base.SetupSdkApplicationConfiguration(sdkApplicationConfiguration);
            if (sdkException is not null)
            {
                return sdkException;
            }

            // Installs the certificate validator configured with the engine's acceptance policy.
            // Its result becomes this method's result.
            return ConfigureCertificateValidatorInSdkApplicationConfiguration(sdkApplicationConfiguration, EngineParameters.CertificateAcceptancePolicy, null);
        }

        protected override Exception SetupSdkServerConfiguration(ApplicationConfiguration sdkApplicationConfiguration, ServerConfiguration sdkServerConfiguration)
        {
            // If the base configuration fails, the endpoint and security policy steps are skipped.
            Exception sdkException = base.SetupSdkServerConfiguration(sdkApplicationConfiguration, sdkServerConfiguration);
            if (sdkException is not null)
            {
                return sdkException;
            }

            // Endpoints
            lock (ServerHostSet)
            {
                // The shared configuration gets the union of every host's endpoint URLs, alternate
                // URLs and host names, plus the application's host names. Per-host clones later
                // replace these with each host's own lists.
                SetupSdkBaseAndAlternateAddresses
                (
                    ServerHostSet.SelectMany(server => server.EndpointUrlStringList).ToList(),
                    ServerHostSet.SelectMany(server => server.AlternateEndpointUrlStringList).ToList(),
                    ServerHostSet.SelectMany(server => server.HostNameList).Concat(ApplicationParameters.HostNames).ToList(),
                    sdkServerConfiguration
                );
            }

            // Security policies
            StringCollection securityPolicyUris = EffectiveApplicationManifest.SecurityPolicyUriStrings;
            // A new collection replaces any policies already in the configuration, so only
            // policies listed in the manifest remain.
            var serverSecurityPolicies = new ServerSecurityPolicyCollection();
            foreach (string securityPolicyUri in securityPolicyUris)
            {
                // The None policy yields a single entry with message security mode None.
                if (securityPolicyUri == SecurityPolicies.None)
                {
                    serverSecurityPolicies.Add(new ServerSecurityPolicy
                    {
                        SecurityMode = MessageSecurityMode.None,
                        SecurityPolicyUri = SecurityPolicies.None
                    });
                }
                else
                {
                    // Any other policy is used only when at least one certificate type it needs is
                    // supported. Such a policy yields two entries, Sign and SignAndEncrypt. A
                    // manifest listing None and one supported policy therefore gives three
                    // entries, and an unsupported policy gives none.
                    if (UACertificateUtilities.GetCertificateTypeIdSetForSecurityPolicy(securityPolicyUri).Any(UACertificateUtilities.IsCertificateTypeIdSupported))
                    {
                        serverSecurityPolicies.Add(new ServerSecurityPolicy
                        {
                            SecurityMode = MessageSecurityMode.Sign,
                            SecurityPolicyUri = securityPolicyUri
                        });
                        serverSecurityPolicies.Add(new ServerSecurityPolicy
                        {
                            SecurityMode = MessageSecurityMode.SignAndEncrypt,
                            SecurityPolicyUri = securityPolicyUri
                        });
                    }
                }
            }
            // This full list is what each host's clone filters by its allowed message security
            // modes.
            sdkServerConfiguration.SecurityPolicies = serverSecurityPolicies;

            // All OK
            return null;
        }

        [CanBeNull]
        protected internal new UAServerEngineEventSource? EventSource
        {
            // The base event source is always set to the static server event source in the
            // constructor, so this cast returns it typed for the server-specific events.
            get { return (UAServerEngineEventSource?)base.EventSource; }
            protected set { base.EventSource = value; }
        }

        internal bool EnableEndpointControl
        {
            get { return true; }
        }

        [DebuggerBrowsable(DebuggerBrowsableState.Never), NotNull, ItemNotNull]
        public static readonly IReadOnlyList<string> SupportedServerCapabilities = new[] { "DA" };

        #region Internals

        internal int EndpointRetrialDelay
        {
            // The value passed as the delay of the timer that retries a failed endpoint in
            // StartEndpoint.
            get { return 60000; }
        }

        private void ConnectServer([NotNull] UAServerHost serverHost)
        {
            // A null result means the SDK start failed and the engine exception has been set. The
            // host is then left out of the map.
            ApplicationInstance? sdkServerApplicationInstance = InternalConnectServer(serverHost);
            if (sdkServerApplicationInstance is null)
            {
                return;
            }

            lock (_sdkServerApplicationInstanceDictionary)
            {
                // The entry is added under the dictionary lock, so GetDefaultHostNames and
                // OnDisconnected see either the whole entry or none.
                _sdkServerApplicationInstanceDictionary.AddNew(serverHost, sdkServerApplicationInstance);
            }
        }

        private void DisconnectServer([NotNull] UAServerHost serverHost)
        {
            lock (_sdkServerApplicationInstanceDictionary)
            {
                // Looks the instance up and removes it in one locked step, so a host cannot be
                // stopped twice by concurrent callers.
                if (_sdkServerApplicationInstanceDictionary.TryGetValue(serverHost, out ApplicationInstance? sdkServerApplicationInstance))
                {
                    InternalDisconnectServer(serverHost, sdkServerApplicationInstance);
                    _sdkServerApplicationInstanceDictionary.Remove(serverHost);
                }
            }
        }

        [CanBeNull]
        private Exception InnerOpenEndpoint([NotNull] UAServer server, [NotNull] ApplicationConfiguration sdkApplicationConfiguration, [NotNull] string baseAddress)
        {
            // Create the ServiceHost for the subscribing client
            ITransportListenerBindings listeners = TransportBindings.Listeners;
            // Builds the service host for one base address using the engine's transport listeners.
            // It also returns endpoint descriptions for the alternate addresses.
            Exception? sdkException = server.TryInitializeServiceHost(sdkApplicationConfiguration, baseAddress, listeners, out ServiceHost? serviceHost, out EndpointDescriptionCollection alternateAddressEndpointDescriptionCollection);
            if (sdkException is not null)
            {
                return sdkException;
            }

            // Check if there is a serviceHost
            if (serviceHost is null)
            {
                // An initialization that reports no exception but also no service host is still
                // treated as a failure, so OpenEndpoint reports it and StartEndpoint schedules a
                // retry.
                return new CustomException("No SDK service host could be initialized for base address \"" + baseAddress + "\".").SetErrorId("BriviNex.{E496DDAB}");
            }

            // Add endpoints of the newly created serviceHost do the set of endpoints of the server. If this is not done, the endpoints would not be signed
            // operation on outgoing messages even if they were created (viz ConfigureServiceHost/AddUnsecurePolicyEndpointsAndBinding).
            //
            List<EndpointDescription> newEndpoints = server.Endpoints.Concat(alternateAddressEndpointDescriptionCollection).ToList();
            // The server's current endpoints plus the alternate-address ones are replaced as a
            // whole with a read-only list.
            server.SetEndpoints(new ReadOnlyList<EndpointDescription>(newEndpoints));

            // The service host is recorded only after the endpoints are set, and only on success.
            server.ServiceHosts.Add(serviceHost);
            return null;
        }

        [CanBeNull]
        private ApplicationInstance InternalConnectServer([NotNull] UAServerHost serverHost)
        {
            // Make an own server instance for this server
            ApplicationInstance sdkServerApplicationInstance = MakeSdkServerApplicationInstance(serverHost);

            // Create the server instance
            var server = serverHost.CreateServer();

            // Start server
            Exception? sdkException = PerformSdkAction(UASdkCallType.External, "ApplicationInstance.StartAsync", () => sdkServerApplicationInstance.StartAsync(server).Wait());
            // On failure the exception becomes the engine exception and null is returned, so
            // ConnectServer does not record the host and no endpoints are opened.
            if (sdkException is not null)
            {
                EngineException = sdkException;
                return null;
            }

            // If we did not start MSDK with an app.config, do endpoint control now. If app.config is provided, control is left to MSDK.
            if (EnableEndpointControl)
            {
                // EnableEndpointControl is constantly true, so every started host opens its
                // base-address endpoints here.
                StartAllEndpoints(serverHost, sdkServerApplicationInstance, server);
            }

            return sdkServerApplicationInstance;
        }

        private void InternalDisconnectServer([NotNull] UAServerHost serverHost, [NotNull] ApplicationInstance sdkServerApplicationInstance)
        {
            // If we did not start MSDK with an app.config, do endpoint control now. If app.config is provided, control is left to MSDK.
            if (EnableEndpointControl)
            {
                // Disposes the host's pending endpoint retry timers, so no endpoint is reopened
                // for an instance that is being stopped.
                StopAllEndpoints(serverHost, sdkServerApplicationInstance);
            }

            // Stop server.
            PerformSdkAction(UASdkCallType.External, "ApplicationInstance.StopAsync", () => sdkServerApplicationInstance.StopAsync().GetAwaiter().GetResult());

            // Dispose the server, if it has one (this will also dispose some other things like channels, for instance)
            sdkServerApplicationInstance.Server?.Dispose();
        }

        [NotNull]
        private string MakeApplicationVersion()
        {
            // Tries three sources in order: the informational version, then the product version
            // from the version info, then "??" when both are empty or missing.
            string result = ApplicationInformationalVersion;
            if (!string.IsNullOrEmpty(result))
            {
                return result;
            }
            result = ApplicationVersionInfo?.ProductVersion ?? "";
            if (!string.IsNullOrEmpty(result))
            {
                return result;
            }
            return "??";
        }

        private DateTime MakeBuildDate()
        {
            if (ApplicationAssembly is null)
            {
                // Without an application assembly, the build date is DateTime.MinValue.
                return DateTime.MinValue;
            }
            DateTime creationTimeUtc = ApplicationAssembly.GetFileCreationTimeUtc();
            DateTime linkerTimestampUtc = ApplicationAssembly.GetLinkerTimestampUtc();
            // The linker timestamp is used when it lies within 12 hours of the file creation time,
            // and the creation time is used otherwise. A linker time of 10:00 and a creation time
            // of 15:00 differ by 5 hours, so 10:00 is used. A creation time 30 hours later wins
            // over the linker time.
            return Math.Abs((linkerTimestampUtc - creationTimeUtc).TotalHours) <= 12
                ? linkerTimestampUtc
                : creationTimeUtc;
        }

        [NotNull]
        private string MakeBuildNumber()
        {
            // Reads the file version attribute of the application assembly. An empty or missing
            // version becomes "??".
            string? userDefinedVersion = ApplicationAssembly?.GetCustomAttribute<AssemblyFileVersionAttribute>()?.Version;
            string userDefinedPart = userDefinedVersion.EmptyIfNull();
            if (userDefinedPart == "")
            {
                userDefinedPart = "??";
            }
            // With no application assembly, the timestamp part is 0.
            uint linkerTimeStampPart = ApplicationAssembly?.GetLinkerTimestampUInt32() ?? 0;
            // The timestamp is written as eight uppercase hex digits, zero-padded, with invariant
            // culture. With no assembly at all, the result is "??-00000000".
            return FormattableString.Invariant($"{userDefinedPart}-{linkerTimeStampPart:X8}");
        }

        [NotNull]
        private ApplicationInstance MakeSdkServerApplicationInstance([NotNull] UAServerHost serverHost)
        {
            // Shallow clones at each level, down to the individual security policies, give this
            // host its own configuration objects. Per-host filtering then does not change the
            // shared instance. Members not cloned here are still shared, except UserTokenPolicies,
            // which is copied when it is filtered per host.
            var sdkServerApplicationInstance = (ApplicationInstance)GetSdkApplicationInstance().MemberwiseClone();

            // The configuration is cloned and attached to the cloned instance, so the clone no
            // longer points at the shared configuration.
            ApplicationConfiguration sdkApplicationConfiguration = (ApplicationConfiguration)sdkServerApplicationInstance.ApplicationConfiguration.MemberwiseClone();
            sdkServerApplicationInstance.ApplicationConfiguration = sdkApplicationConfiguration;

            // The server configuration is cloned as well, so reassigning its lists affects only
            // this host.
            ServerConfiguration sdkServerServerConfiguration = (ServerConfiguration)sdkApplicationConfiguration.ServerConfiguration.MemberwiseClone();
            sdkApplicationConfiguration.ServerConfiguration = sdkServerServerConfiguration;

            ServerSecurityPolicyCollection securityPolicies = sdkServerServerConfiguration.SecurityPolicies;
            // Each policy is cloned into a new collection, so filtering by host leaves the shared
            // policy objects untouched.
            sdkServerServerConfiguration.SecurityPolicies = new ServerSecurityPolicyCollection(securityPolicies.Select(policy => policy.Clone()));

            // Applies this host's addresses, security modes, token types and LDS settings to the
            // cloned server configuration.
            SetupSdkServerServerConfiguration(serverHost, sdkServerServerConfiguration);
            return sdkServerApplicationInstance;
        }

        [NotNull]
        private string MakeSoftwareVersion()
        {
            string applicationVersion = MakeApplicationVersion();
            // The second part is the file version of this engine's assembly, or empty. With both
            // versions missing, the result is "?? / ".
            string briviNexVersion = Assembly.GetExecutingAssembly().GetCustomAttribute<AssemblyFileVersionAttribute>()?.Version ?? "";
            return applicationVersion + " / " + briviNexVersion;
        }

        [UsedImplicitly]
        private void ObjectInvariant()
        {
        }

        [CanBeNull]
        private Exception OpenEndpoint([NotNull] UAServerHost serverHost, [NotNull] UAServer server, [NotNull] ApplicationConfiguration sdkApplicationConfiguration, [NotNull] string baseAddress)
        {
            // The host is notified before the attempt, and then after it with either a failure
            // carrying the exception or a success.
            serverHost.ToolkitServiceHostEndpointCreating(baseAddress);

            Exception? sdkException = InnerOpenEndpoint(server, sdkApplicationConfiguration, baseAddress);
            if (sdkException is not null)
            {
                serverHost.ToolkitServiceHostEndpointFailure(baseAddress, sdkException);
                return sdkException;
            }

            serverHost.ToolkitServiceHostEndpointCreated(baseAddress);
            return null;
        }

        private void SetupSdkServerServerConfiguration([NotNull] UAServerHost serverHost, [NotNull] ServerConfiguration sdkServerServerConfiguration)
        {
            // Replaces the union of all hosts' addresses set on the shared configuration with this
            // host's own endpoint URLs, alternate URLs and host names.
            SetupSdkBaseAndAlternateAddresses(serverHost.EndpointUrlStringList, serverHost.AlternateEndpointUrlStringList, serverHost.HostNameList, sdkServerServerConfiguration);

            // The null-conditional comparison raises NoEndpoints only for an empty, non-null list.
            // A null list makes the comparison false.
            if (sdkServerServerConfiguration.BaseAddresses?.Count == 0)
            {
                EventSource?.NoEndpoints();
            }

            // Remove disallowed message security modes (from all continuous address spaces, even those defined by other servers on the host)
            int securityPolicyCountWithoutFilter = sdkServerServerConfiguration.SecurityPolicies.Count;
            // Keeps only the policies whose mode the host allows. If all are rejected, the event
            // below is raised, but configuration continues.
            sdkServerServerConfiguration.SecurityPolicies = new ServerSecurityPolicyCollection(sdkServerServerConfiguration.SecurityPolicies.Where(policy => IsAllowedSdkServerSecurityPolicy(policy, serverHost)));
            if (sdkServerServerConfiguration.SecurityPolicies.Count == 0)
            {
                EventSource?.NoSecurityPolicyAllowed(securityPolicyCountWithoutFilter, serverHost.MessageSecurityModes.ToString());
            }

            // Remove disallowed user identity token types
            UserTokenPolicyCollection userTokenPolicies = new UserTokenPolicyCollection(sdkServerServerConfiguration.UserTokenPolicies);
            sdkServerServerConfiguration.UserTokenPolicies = userTokenPolicies;
            // The index advances only when an entry is kept. After RemoveAt, the next entry moves
            // into the same index, so it is checked without skipping. A token type with no case
            // below keeps isAllowed false and is removed.
            for (int i = 0; i < userTokenPolicies.Count;)
            {
                UserTokenPolicy userTokenPolicy = userTokenPolicies[i];
                bool isAllowed = false;
                switch (userTokenPolicy.TokenType)
                {
                    case UserTokenType.Anonymous:
                        isAllowed = serverHost.UserIdentityTokenTypes.HasFlag(UserIdentityTokenTypes.Anonymous);
                        break;
                    case UserTokenType.UserName:
                        isAllowed = serverHost.UserIdentityTokenTypes.HasFlag(UserIdentityTokenTypes.UserName);
                        break;
                    case UserTokenType.Certificate:
                        isAllowed = serverHost.UserIdentityTokenTypes.HasFlag(UserIdentityTokenTypes.X509);
                        break;
                    case UserTokenType.IssuedToken:
                        isAllowed = serverHost.UserIdentityTokenTypes.HasFlag(UserIdentityTokenTypes.Token);
                        break;
                }
                if (isAllowed)
                {
                    i++;
                }
                else
                {
                    userTokenPolicies.RemoveAt(i);
                }
            }

            // Registration with LDS
            // (Replicates some of the logic in ServerBaseConfiguration.LoadCertificates, because unfortunately we need to do this sooner.)
            bool registerWithLds = serverHost.RegisterWithLds;
            // Registration is turned off whenever any of this host's base addresses uses port
            // 4840, even when the host asks for it.
            bool hasProtocolPort4840 = sdkServerServerConfiguration.BaseAddresses.Any(s => UriUtilities.SafeExtractPort(s) == 4840);
            if (registerWithLds && hasProtocolPort4840)
            {
                registerWithLds = false;
            }

            int maxRegistrationInterval = 0;
            EndpointDescription? registrationEndpoint = null;
            if (registerWithLds)
            {
                // 30 * 1000 gives 30000, which the SDK receives as the maximum registration
                // interval. A value of 0 means no registration.
                maxRegistrationInterval = 30 * 1000;
                // When registration is not secure, an explicit registration endpoint with no
                // message security is built for the first discovery URL formatted with
                // "localhost". When it is secure, the endpoint stays null.
                if (!serverHost.SecureLdsRegistration)
                {
                    registrationEndpoint = new EndpointDescription
                    {
                        EndpointUrl = Utils.Format(Utils.DiscoveryUrls[0], "localhost"),
                        SecurityLevel = 0,
                        SecurityMode = MessageSecurityMode.None,
                        SecurityPolicyUri = Opc.Ua.SecurityPolicies.None,
                        Server = { ApplicationType = ApplicationType.DiscoveryServer }
                    };
                }
            }

            sdkServerServerConfiguration.RegistrationEndpoint = registrationEndpoint;
            sdkServerServerConfiguration.MaxRegistrationInterval = maxRegistrationInterval;
            // The interval is the only signal used to choose which event is raised: 0 reports
            // registration disabled, otherwise enabled with the interval.
            if (maxRegistrationInterval == 0)
            {
                EventSource?.LdsRegistrationDisabled();
            }
            else
            {
                EventSource?.LdsRegistrationEnabled(maxRegistrationInterval);
            }
        }

        private void StartAllEndpoints([NotNull] UAServerHost serverHost, [NotNull] ApplicationInstance sdkServerApplicationInstance, [NotNull] UAServer server)
        {
            foreach (string baseAddress in sdkServerApplicationInstance.ApplicationConfiguration.ServerConfiguration.BaseAddresses)
            {
                // A null base address is passed on as an empty string, because the endpoint
                // methods require a non-null address.
                StartEndpoint(serverHost, server, sdkServerApplicationInstance, baseAddress ?? "");
            }
        }

        private void StartEndpoint([NotNull] UAServerHost serverHost, [NotNull] UAServer server, [NotNull] ApplicationInstance sdkServerApplicationInstance, [NotNull] string baseAddress)
        {
            var sdkApplicationConfiguration = sdkServerApplicationInstance.ApplicationConfiguration;
            Exception? sdkException = OpenEndpoint(serverHost, server, sdkApplicationConfiguration, baseAddress);
            // A failure does not stop the other base addresses from being opened.
            if (sdkException is not null)
            {
                // Try to re-open the baseAddress endpoint later...
                ITimerAbstraction timer = Timing.CreateTimer(_ => StartEndpoint(serverHost, server, sdkServerApplicationInstance, baseAddress), null, EndpointRetrialDelay);
                // Each retry timer is kept on the host so that StopAllEndpoints can dispose it.
                // Repeated failures add a new timer for every attempt.
                serverHost.EndpointReopenTimerList.Add(timer);
            }
        }

        private void StopAllEndpoints([NotNull] UAServerHost serverHost, [NotNull] ApplicationInstance sdkServerApplicationInstance)
        {
            // Disposes every pending retry timer and then empties the list, so a later start of
            // the host begins with no stale timers.
            serverHost.EndpointReopenTimerList.ForAll(timer => timer.Dispose());
            serverHost.EndpointReopenTimerList.Clear();
        }

        #endregion
    }
}
