using System;
using System.Collections.Generic;
using System.Diagnostics.CodeAnalysis;
using System.Diagnostics.Contracts;
using System.Linq;
using System.Security;

using JetBrains.Annotations;
using Opc.Ua.Client;
using BriviNex.BaseLib.Collections.Generic;
using BriviNex.BaseLib.Diagnostics;
using BriviNex.BaseLib.Diagnostics.Contracts;
using BriviNex.BaseLib.Identification;
using BriviNex.BaseLib.OperationModel;
using BriviNex.BaseLib.Testing;
using BriviNex.EasyOpc.UA.Discovery;
using BriviNex.EasyOpc.UA.Engine;
using BriviNex.EasyOpc.UA.Implementations.NetSdk.SdkEngine;
using BriviNex.EasyOpc.UA.Implementations.NetSdk.Subscription;
using BriviNex.EasyOpc.UA.OperationModel;
using BriviNex.EasyOpc.UA.Toolkit;
using EngineUtils=BriviNex.EasyOpc.UA.Engine.EngineUtils;

#pragma warning disable 1591
#pragma warning disable 419

namespace BriviNex.EasyOpc.UA.Implementations.NetSdk
{
    /// <summary>
    ///       Access to a shared OPC UA client engine.</summary>
    [SuppressMessage("Microsoft.Maintainability", "CA1506:AvoidExcessiveClassCoupling")]
    [SuppressMessage("Microsoft.Maintainability", "CA1501:AvoidExcessiveInheritance")]
    [Tester("BriviNex.UnitTestLib.Testers.DefaultCtorTester, BriviNex.UnitTestLib, Version=5.50.405.1, Culture=neutral, PublicKeyToken=6faddca41dacb409")]
    [SecuritySafeCritical]
    internal sealed class EasyUAEngine : EasyUAEngineBase, IEasyUAEngine
    {
        /// <summary>
        ///       Object used for thread synchronization.</summary>
        [NotNull]
        private static readonly Object SyncRoot = new Object();

        /// <summary>
        ///       Object used to isolate auto-constructing the auto-condition refresh subscription.</summary>
        [NotNull]
        private readonly Object _autoConditionRefreshSubscriptionIsolator;

        /// <summary>
        ///       Handle manager for monitored items.</summary>
        [NotNull]
        private readonly HandleManager<EasyUAMonitoredItem> _monitoredItemHandleManager;

        /// <summary>
        ///       Singleton/shared instance.</summary>
        [CanBeNull]
        private static volatile EasyUAEngine _instance;

        /// <summary>
        ///       HashSet of client instances that registered.</summary>
        [NotNull]
        private readonly HashSet<NetSdkEasyUAClient> _registeredClients;

        /// <summary>
        ///       Used to guard the registered event clients collection.</summary>
        [NotNull]
        private readonly Object _serializeClientsRegistrations;

        /// <summary>
        ///       Determines the effective subscription parameters to be used in methods that need to create new subscriptions.</summary>
        /// <param name="subscriptionParametersIn">
        ///    Subscription parameters, as provided by the caller.</param>
        /// <param name="monitoringParameters">
        ///    Monitoring parameters, provided by the caller.</param>
        /// <returns>
        ///    Effective subscription parameters.</returns>
        /// <remarks>
        ///    <para>
        ///       The user-provided subscription parameters are merged with the application 'global' settings,
        ///       with the user-provided parameters taking precedence.</para></remarks>
        [NotNull]
        private UASubscriptionParameters DetermineSubscriptionParameters([NotNull] UASubscriptionParameters subscriptionParametersIn, [NotNull] UAMonitoringParameters monitoringParameters)
        {
            ContractUtils.RequiresNotNull(subscriptionParametersIn, nameof(subscriptionParametersIn));
            ContractUtils.RequiresNotNull(monitoringParameters, nameof(monitoringParameters));
            ContractUtils.EnsuresNotNullResult<UASubscriptionParameters>();

            // Finds the isolator in the same order as GetSubscriptionIsolator: monitoring
            // endpoint, then named definition, then the general monitoring section.
            UASubscriptionParameters effectiveSubscriptionParameters = null;
            // Try finding by monitoring endpoint
            IUASessionIsolator subscriptionIsolator = null;
            IUAMonitoringEndpoint monitoringEndpoint = monitoringParameters.MonitoringEndpoint;
            if (monitoringEndpoint != null)
                subscriptionIsolator = monitoringEndpoint.Isolator;
            else
            {
                // See if description was specified
                string monitoringDescription = monitoringParameters.MonitoringDescription;
                if (monitoringDescription != null)
                {
                    // A description is split into parts, and only its Definition part is used to
                    // look up the configured monitoring definition.
                    MonitoringDescriptionParts monitoringDescriptionParts = new MonitoringDescriptionParts(monitoringDescription);
                    // Now search for the monitoring definition
                    EasyUASettingsSection alleRoSection = EasyUASettingsSection.CreateSection(true);
                    // The settings section may not exist. In that case the method falls through
                    // with no isolator rather than failing.
                    if (alleRoSection != null)
                    {
                        MonitoringDefinitionElement monitoringDefinitionElement = alleRoSection.Monitoring.Definitions.Find(monitoringDescriptionParts.Definition);
                        if (monitoringDefinitionElement != null)
                        {
                            // Found!
                            subscriptionIsolator = monitoringDefinitionElement.Isolator;
                        }
                    }
                }
                else
                {
                    // Fall back to general section settings
                    EasyUASettingsSection alleRoSection = EasyUASettingsSection.CreateSection();
                    // With neither an endpoint nor a description, the general monitoring isolator
                    // from the default section applies, if that section exists.
                    if (alleRoSection != null)
                    {
                        subscriptionIsolator = alleRoSection.Monitoring.Isolator;
                    }
                }
            }

            // Now merge the settings with any user-provided
            UASubscriptionParameters subscriptionParametersFromIsolator;
            if (subscriptionIsolator != null)
                subscriptionParametersFromIsolator = subscriptionIsolator.SubscriptionParameters;
            else
                subscriptionParametersFromIsolator = null;

            // The caller's object is cloned so that filling in a missing configuration reference
            // never changes the parameters the caller passed in.
            UASubscriptionParameters subscriptionParameters = (UASubscriptionParameters)subscriptionParametersIn.Clone();
            // Only an unset configuration reference is supplied. A reference given by the caller
            // is kept even when the isolator provides one, which gives the caller's parameters
            // precedence over the settings.
            if (subscriptionParameters.ConfigurationReference == null)
            {
                // If no isolator was found, or it has no configuration reference, the library-wide
                // default is used, so the result always carries a configuration reference.
                UAElementReference configurationReference = subscriptionParametersFromIsolator?.ConfigurationReference ?? UASubscriptionParameters.DefaultConfigurationReference;
                subscriptionParameters.ConfigurationReference = configurationReference;
            }

            effectiveSubscriptionParameters = subscriptionParameters;
            Contract.Assert(effectiveSubscriptionParameters != null);
            return effectiveSubscriptionParameters;
        }

        /// <summary>
        /// Picks the object that decides which subscription container a monitored item goes into.
        /// The monitoring endpoint wins, then a named monitoring definition from configuration,
        /// then the general monitoring section. A null result selects the shared non-isolating
        /// container, which happens only when no settings are found, the refresh method is Server,
        /// and auto-refresh is on.
        /// </summary>
        [CanBeNull]
        private Object GetSubscriptionIsolator([NotNull] UAMonitoringParameters monitoringParameters, bool autoConditionRefresh)
        {
            ContractUtils.RequiresNotNull(monitoringParameters, nameof(monitoringParameters));

            // Try finding by monitoring endpoint
            IUASessionIsolator subscriptionIsolator = null;
            IUAMonitoringEndpoint monitoringEndpoint = monitoringParameters.MonitoringEndpoint;
            if (monitoringEndpoint != null)
                subscriptionIsolator = monitoringEndpoint.Isolator;
            else
            {
                // See if description was specified
                string monitoringDescription = monitoringParameters.MonitoringDescription;
                if (monitoringDescription != null)
                {
                    MonitoringDescriptionParts monitoringDescriptionParts = new MonitoringDescriptionParts(monitoringDescription);
                    // Now search for the monitoring definition
                    EasyUASettingsSection alleRoSection = EasyUASettingsSection.CreateSection(true);
                    if (alleRoSection != null)
                    {
                        MonitoringDefinitionElement monitoringDefinitionElement = alleRoSection.Monitoring.Definitions.Find(monitoringDescriptionParts.Definition);
                        if (monitoringDefinitionElement != null)
                        {
                            // Found!
                            subscriptionIsolator = monitoringDefinitionElement.Isolator;
                        }
                    }
                }
                else
                {
                    // Fall back to general section settings
                    EasyUASettingsSection alleRoSection = EasyUASettingsSection.CreateSection();
                    if (alleRoSection != null)
                    {
                        subscriptionIsolator = alleRoSection.Monitoring.Isolator;
                    }
                }
            }

            // Find the right isolating object, if we know the monitoring definition
            if (subscriptionIsolator != null)
            {
                // A special subscription isolator will be used for the auto-condition refresh subscriptions,
                // so they will be accessible from 'better clients' (servers that support ConditionRefresh2).
                return (autoConditionRefresh) ? _autoConditionRefreshSubscriptionIsolator : subscriptionIsolator;
            }
            else
            {
                // Settings are not available - so we need a shared isolator
                // unless server-side refresh is available and AutoRefresh is true.
                if ((monitoringParameters.ConditionRefreshMethod == UAConditionRefreshMethod.Server) && (monitoringParameters.AutoConditionRefresh))
                {
                    // By returning null we specify that the shared non-isolating container will be used.
                    return null;
                }
                else
                {
                    // We need a shared isolator object. (It could be the singleton).
                    if (EasyUA.SharedIsolator != null)
                        return EasyUA.SharedIsolator;
                    else
                    {
                        // This is the second check of a double-checked creation. Another thread
                        // may have set the shared isolator between the unlocked test and taking
                        // the lock, and re-testing under the lock keeps concurrent callers from
                        // creating more than one default isolator.
                        lock (SyncRoot)
                        {
                            // The new isolator is stored through EngineUtils.DefaultIsolator while
                            // EasyUA.SharedIsolator is what gets tested, so the test only holds if
                            // the shared isolator reflects that default.
                            if (EasyUA.SharedIsolator == null)
                                return EngineUtils.DefaultIsolator = new UASessionIsolator();
                            else
                                return EasyUA.SharedIsolator;
                        }
                    }
                }
            }
        }

        [SuppressMessage("Microsoft.Performance", "CA1804:RemoveUnusedLocals")]
        private static void Write([NotNull] ICollection<KeyValuePair<EasyUASession, List<KeyValuePair<int, UAWriteArguments>>>> writeListDictionary, [NotNull] UAWriteResult[] writeResultArray)
        {
            #region Contract

            ContractUtils.RequiresNotNull(writeListDictionary, nameof(writeListDictionary));
            // Callers must group the work by session and pass at least one group. The result array
            // is indexed by the integer keys paired with each argument.
            Contract.Requires(writeListDictionary.Any(), "writeListDictionary.Any()");
            ContractUtils.RequiresNotNull(writeResultArray, nameof(writeResultArray));

            #endregion
        }

        [SuppressMessage("Microsoft.Performance", "CA1804:RemoveUnusedLocals")]
        private static void Read([NotNull] ICollection<KeyValuePair<EasyUASession, List<KeyValuePair<int, UAReadArguments>>>> readListDictionary, [NotNull] UAAttributeDataResult[] attributeDataResultArray)
        {
            #region Contract

            ContractUtils.RequiresNotNull(readListDictionary, nameof(readListDictionary));
            // At least one session group is required. The integer in each pair is the position in
            // attributeDataResultArray for that read.
            Contract.Requires(readListDictionary.Any(), "readListDictionary.Any()");
            ContractUtils.RequiresNotNull(attributeDataResultArray, nameof(attributeDataResultArray));

            #endregion
        }

        [SuppressMessage("Microsoft.Performance", "CA1804:RemoveUnusedLocals")]
        private static void Call([NotNull] ICollection<KeyValuePair<EasyUASession, List<KeyValuePair<int, UACallArguments>>>> callListDictionary, [NotNull] ValueArrayResult[] valueArrayResultArray)
        {
            #region Contract

            ContractUtils.RequiresNotNull(callListDictionary, nameof(callListDictionary));
            // At least one session group is required. The integer in each pair is the position in
            // valueArrayResultArray for that call.
            Contract.Requires(callListDictionary.Any(), "callListDictionary.Any()");
            ContractUtils.RequiresNotNull(valueArrayResultArray, nameof(valueArrayResultArray));

            #endregion
        }

        /// <summary>
        /// The constructor is private so that instances come only through Instance. The shared
        /// parameters start at their defaults and can be replaced later through SharedParameters.
        /// </summary>
        private EasyUAEngine()
        {
            // This is a plain private object whose only role is its identity. All
            // auto-condition-refresh subscriptions share it as their isolator, so they end up in
            // one container.
            this._autoConditionRefreshSubscriptionIsolator = new Object();
            this._monitoredItemHandleManager = new HandleManager<EasyUAMonitoredItem>();
            // Registration uses reference identity, so two client objects that compare equal by
            // value are still kept as separate entries.
            this._registeredClients = new HashSet<NetSdkEasyUAClient>(ReferenceEqualityComparer<NetSdkEasyUAClient>.Instance);
            this._serializeClientsRegistrations = new Object();
            this.SharedParameters = EasyUASharedParameters.Default;
        }

        /// <summary>
        ///    Gets an instance of <see cref="EasyUAEngine"/>.</summary>
        /// <value>
        ///    The instance.</value>
        [NotNull]
        [InvalidValue(null, typeof(ArgumentNullException))]
        public static EasyUAEngine Instance
        {
            get
            {
                ContractUtils.EnsuresNotNullResult<EasyUAEngine>();

                // This is the unlocked fast path. The volatile field lets a thread that sees a
                // non-null value also see the fully constructed engine, and the second test under
                // the lock allows only one construction.
                if (_instance == null)
                {
                    lock (SyncRoot)
                    {
                        if (_instance == null)
                            _instance = new EasyUAEngine();
                    }
                }
                Contract.Assert(_instance != null);
                return _instance;
            }
        }

        [ContractInvariantMethod]
        [UsedImplicitly]
        private static void ClassInvariant()
        {
            Contract.Invariant(SyncRoot != null);
        }

        /// <summary>
        ///    Gets or sets the adaptable parameters used by this engine.</summary>
        /// <value>
        ///    The adaptable parameters used by this engine.</value>
        [InvalidValue(null, typeof(ArgumentNullException))]
        public new EasyUAAdaptableParameters AdaptableParameters
        {
            get
            {
                return base.AdaptableParameters;
            }
            set
            {
                base.AdaptableParameters = value;
            }
        }

        /// <summary>
        ///    Gets or sets the shared/global parameters used by this engine.</summary>
        /// <value>
        ///    The shared/global parameters used by this engine.</value>
        [InvalidValue(null, typeof(ArgumentNullException))]
        public new EasyUASharedParameters SharedParameters
        {
            get
            {
                return base.SharedParameters;
            }
            set
            {
                base.SharedParameters = value;
            }
        }
        #region Discovery

        [SuppressMessage("Microsoft.Design", "CA1021:AvoidOutParameters")]
        public new Exception DiscoverApplications(string discoveryHost, UAHostParameters hostParameters, UADiscoveryParameters discoveryParameters, UAApplicationTypes applicationTypes, out UAApplicationElementCollection applicationElementCollection)
        {
            // These methods only forward to the base implementation. They report failure through
            // the returned exception instead of throwing, and the out collection is set by the
            // base method.
            return base.DiscoverApplications(discoveryHost, hostParameters, discoveryParameters, applicationTypes, out applicationElementCollection);
        }

        public new Exception DiscoverApplicationsOnNetwork(string discoveryHost, IEnumerable<string> serverCapabilityFilter, UAHostParameters hostParameters, UADiscoveryParameters discoveryParameters, out UAApplicationElementCollection applicationElementCollection)
        {
            return base.DiscoverApplicationsOnNetwork(discoveryHost, serverCapabilityFilter, hostParameters, discoveryParameters, out applicationElementCollection);
        }

        [SuppressMessage("Microsoft.Design", "CA1021:AvoidOutParameters")]
        public new Exception FindApplications(IEnumerable<string> discoveryUriStrings, UADiscoveryParameters discoveryParameters, UAApplicationTypes applicationTypes, out UAApplicationElementCollection applicationElementCollection)
        {
            return base.FindApplications(discoveryUriStrings, discoveryParameters, applicationTypes, out applicationElementCollection);
        }
        #endregion

        /// <summary>
        ///    Registers a <see cref="EasyUAClient"/> with the engine.</summary>
        /// <param name="easyClient">
        ///    The client to register.</param>
        /// <remarks>
        ///    <para>
        ///       Clients need to register with the engine in order to make the engine clean up when the client's "connection"
        ///       is "closed".
        ///       (The term "connection" for this purpose usually means what the engine considers a connection - see
        ///       <see cref="UASmartClientIsolator.TryCloseConnection"/>).</para></remarks>
        public void RegisterClient(NetSdkEasyUAClient easyClient)
        {
            // Adding and removing are serialized on a private lock object. A client that is
            // already present is not stored a second time.
            lock (_serializeClientsRegistrations)
            {
                _registeredClients.AddNew(easyClient);
            }
        }

        /// <summary>
        ///    Unregisters a <see cref="EasyUAClient"/> with the engine.</summary>
        /// <param name="easyClient">
        ///    The client to unregister.</param>
        public void UnregisterClient(NetSdkEasyUAClient easyClient)
        {
            lock (_serializeClientsRegistrations)
            {
                _registeredClients.RemoveExisting(easyClient);
            }
        }
        [NotNull]
        protected override UASmartClientIsolator CreateClientIsolator()
        {
            ContractUtils.EnsuresNotNullResult<UASmartClientIsolator>();
            // Each client isolator created by this engine is the SDK-specific type that NetSdk
            // sessions work with.
            return new NetSdkSmartClientIsolator();
        }

        [NotNull]
        [SuppressMessage("Microsoft.Reliability", "CA2000:Dispose objects before losing scope")]
        [SuppressMessage("BriviNex.Contracts", "CX5100:ArgumentNotNullRequires", MessageId="0#")]
        protected override UASmartSession NewSmartSession([NotNull] UASmartSessionDescriptor smartSessionDescriptor)
        {
            ContractUtils.EnsuresNotNullResult<UASmartSession>();
            // The cast requires descriptors passed to this engine to be NetSdk descriptors. Any
            // other descriptor type throws InvalidCastException.
            return new NetSdkSmartSession((NetSdkSmartSessionDescriptor)smartSessionDescriptor);
        }

        /// <summary>
        ///    Releases the resources used by the <see cref="EasyUAEngine"/>.</summary>
        /// <param name="disposing">
        ///    <b>true</b> if <see cref="Dispose()"/> was called, <b>false</b> if called from finalizer.</param>
        protected override void Dispose(bool disposing)
        {
            // The external disconnect runs only on explicit disposal. On the finalizer path, other
            // managed objects may already have been finalized and must not be touched.
            if (disposing)
            {
                ExternalDisconnect();
            }
            // The base cleanup runs last, after sessions have been disconnected, so it sees no
            // live external connections.
            base.Dispose(disposing);
        }

        internal void SessionServerConditionChanged([NotNull] EasyUASession easySession, [NotNull] EasyUAServerConditionChangedEventArgs serverConditionChangedEventArgs)
        {
            ContractUtils.RequiresNotNull(easySession, nameof(easySession));
            ContractUtils.RequiresNotNull(serverConditionChangedEventArgs, nameof(serverConditionChangedEventArgs));

            // The caller guarantees that the session has a smart session able to call
            // ConditionRefresh2 before it routes a server condition change here.
            Contract.Assert(easySession.SmartSession != null);
            Contract.Assert(easySession.SmartSession.ConditionRefresh2CallMethod != null);

            // The request handle carried by the server event is the key under which the monitored
            // item was registered with the handle manager. A handle with no live item gives null,
            // and the item step is then skipped.
            var requestHandle = serverConditionChangedEventArgs.ServerEventArgs.Character.RequestHandle;
            // An unknown or already released handle only skips the per-item notification;
            // registered clients are still notified below.
            EasyUAMonitoredItem easyMonitoredItem = _monitoredItemHandleManager.Find(requestHandle);
            if (easyMonitoredItem != null)
                easyMonitoredItem.ServerConditionChanged(serverConditionChangedEventArgs.ServerEventArgs);

            // Also forward the event to clients
            NetSdkEasyUAClient[] registeredClients;
            lock (_serializeClientsRegistrations)
            {
                registeredClients = _registeredClients.ToArray();
            }
            foreach (var client in registeredClients.Where(client => client.EffectiveAdaptableParameters == easySession.SmartSessionDescriptor.Isolator))
            {
                // Clients are matched by reference to the isolator of the session that raised the
                // event. Only clients sharing that session's settings receive it, and a client
                // registered more than once could not be notified twice, because the set holds
                // each reference once.
                client.SessionServerConditionChanged(serverConditionChangedEventArgs);
            }
        }

        #region Object Invariant - Conditions that will always be true for the object
        [ContractInvariantMethod]
        [UsedImplicitly]
        private void ObjectInvariant()
        {
            Contract.Invariant(_autoConditionRefreshSubscriptionIsolator != null);
            Contract.Invariant(_registeredClients != null);
            Contract.Invariant(_monitoredItemHandleManager != null);
            Contract.Invariant(_serializeClientsRegistrations != null);
        }
        #endregion
    }
}
