/*
 * Implements the OPC UA client on top of one process-wide client engine. The engine holds
 * sessions, subscriptions and discovery, and every instance registers with it and forwards reads,
 * writes, method calls, browsing and monitored-item changes to it. Static members run a one-time
 * activation under a lock before touching the engine, and that activation hooks engine and log
 * events into this class's trace source and static `LogEntry` event. Each instance keeps a
 * dictionary from subscription handles to the arguments it subscribed with. It releases those
 * handles and unregisters from the engine when disposed. Discovery queries are dispatched by query
 * type to local, endpoint, network or global discovery routines, which attach extra detail to
 * selected service errors before wrapping them in `UAException`.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Diagnostics;
using System.Globalization;
using System.Linq;
using Diagnostics1 = BriviNex.EasyOpc.UA.Toolkit.Diagnostics;

using JetBrains.Annotations;
using BriviNex.BaseLib;
using BriviNex.BaseLib.Annotations;
using BriviNex.BaseLib.Collections.Generic;
using BriviNex.BaseLib.Collections.Generic.Extensions;
using BriviNex.BaseLib.Collections.Specialized;
using BriviNex.BaseLib.Diagnostics.Extensions;
using BriviNex.BaseLib.Diagnostics.Managed;
using BriviNex.BaseLib.Diagnostics.Managed.Extensions;
using BriviNex.BaseLib.Execution;
using BriviNex.BaseLib.Extensions.Internal;
using BriviNex.BaseLib.Instrumentation;
using BriviNex.BaseLib.OperationModel;
using BriviNex.BaseLib.Testing;
using BriviNex.BaseLib.Utilities;
using BriviNex.EasyOpc.UA.AddressSpace;
using BriviNex.EasyOpc.UA.Application;
using BriviNex.EasyOpc.UA.Application.Extensions;
using BriviNex.EasyOpc.UA.Discovery;
using BriviNex.EasyOpc.UA.Engine;
using BriviNex.EasyOpc.UA.Gds;
using BriviNex.EasyOpc.UA.Gds.Extensions;
using BriviNex.EasyOpc.UA.OperationModel;
using BriviNex.EasyOpc.UA.Sdk.Utilities;
using BriviNex.EasyOpc.UA.Stack;
using BriviNex.EasyOpc.UA.Toolkit.ClientServer;

namespace BriviNex.EasyOpc.UA.Implementation.NetSdk.ClientServer
{
    /// <summary>
    /// OPC UA client based on OPC Foundation SDK.
    /// </summary>
    [Description("OPC UA client based on OPC Foundation SDK.")]
    internal sealed class NetSdkEasyUAClient : DisposableObject, IEasyUAClient, IServiceProvider, IEasyUAClientSettings
    {
        #region Construction

        /// <summary>
        /// Passes a null outer client, so the client application object is built with this instance
        /// as its owner.
        /// </summary>
        public NetSdkEasyUAClient()
            : this(null)
        {
        }

        /// <summary>
        /// `outerClient` lets a wrapping client be reported as the owner of the client application;
        /// when it is null, this instance takes that role.
        /// </summary>
        public NetSdkEasyUAClient([CanBeNull] IEasyUAClient outerClient)
        {
            // Activation must run before `EasyUAClientEngine.Instance` is read, because it
            // prepares the SDK and hooks the static engine handlers.
            EnsureStaticActivation();

            this._clientEngine = EasyUAClientEngine.Instance;

            // Registration comes before the stack access and application objects are built.
            // `FreeUnmanagedObjects` later undoes it with `UnregisterClient`.
            this.ClientEngine.RegisterClient(this);

            this._clientStackAccess = new NetSdkEasyUAClientStackAccess(this);
            // The application object is bound to the engine's shared SDK client application, so
            // every client instance sees the same underlying application.
            IEasyUAClientApplication clientApplication = new NetSdkEasyUAClientApplication(outerClient ?? this, this.ClientEngine.SdkClientApplication);
            // The switch is off by default (its default value is "0"). When it is enabled, the
            // application is wrapped by `Trace()` before it is stored, so all later calls through
            // `GetService` go through the traced wrapper.
            if (ClientApplicationSwitch.Enabled)
                clientApplication = clientApplication.Trace();
            this._clientApplication = clientApplication;
        }

        #endregion // PubConstruction

        #region Shared properties

        /// <summary>
        /// Reads and writes the engine's adaptable parameters. These are the parameters that
        /// `EffectiveAdaptableParameters` returns for every instance whose `Isolated` is false, so
        /// a change here affects all such clients at once.
        /// </summary>
        [Description("Adaptable parameters for non-isolated client objects.")]
        [InvalidValue(null, typeof(ArgumentNullException))]
        [NotNull]
        public static EasyUAAdaptableParameters AdaptableParameters
        {
            get
            {
                EnsureStaticActivation();
                return EasyUAClientEngine.Instance.AdaptableParameters;
            }
            set
            {
                EnsureStaticActivation();
                EasyUAClientEngine.Instance.AdaptableParameters = value;
            }
        }

        #endregion // Shared properties

        /// <summary>
        /// Delegates to the singleton engine after activation. The value applies to every instance
        /// because it lives on the engine rather than on the client.
        /// </summary>
        [Description("Parameters that are always shared by all instances of the component.")]
        [InvalidValue(null, typeof(ArgumentNullException))]
        [NotNull]
        [PropertyBehavior(isRuntimeBuildable: true)]
        public static EasyUASharedParameters SharedParameters
        {
            get
            {
                EnsureStaticActivation();
                return EasyUAClientEngine.Instance.SharedParameters;
            }
            set
            {
                EnsureStaticActivation();
                EasyUAClientEngine.Instance.SharedParameters = value;
            }
        }

        #region Shared methods

        /// <summary>
        /// Forwards to the engine after making sure static activation has run. The engine owns the
        /// certificate validation cache, so it is cleared for all instances.
        /// </summary>
        public static void ClearValidatedCertificates()
        {
            EnsureStaticActivation();

            EasyUAClientEngine.Instance.ClearValidatedCertificates();
        }

        /// <summary>
        /// Asks the engine to force closure of its connections. The call is engine-wide, not
        /// limited to this client's subscriptions.
        /// </summary>
        public static void CloseAll()
        {
            EnsureStaticActivation();

            EasyUAClientEngine.Instance.ForceClosure();
        }

        /// <summary>
        /// Installs the OPC stack application.
        /// </summary>
        public static void Install()
        {
            EnsureStaticActivation();

            // The engine reports failure by returning an exception instead of throwing, so a
            // non-null result is wrapped and thrown here.
            Exception exception = EasyUAClientEngine.Instance.InstallApplication();
            if (exception != null)
                throw UAException.Create(exception);
        }

        /// <summary>
        /// Asks the engine to force a retrial. Like `CloseAll`, this is process-wide and needs no
        /// instance.
        /// </summary>
        public static void RetryAll()
        {
            EnsureStaticActivation();

            EasyUAClientEngine.Instance.ForceRetrial();
        }

        /// <summary>
        /// Uninstalls the OPC stack application.
        /// </summary>
        public static void Uninstall()
        {
            EnsureStaticActivation();

            EasyUAClientEngine.Instance.UninstallApplication();
        }

        #endregion // Shared methods

        #region Private methods

        /// <summary>
        /// Adds a hint to the exception only when it is a `UAServiceException` whose service
        /// result, cast to int, equals 32901. Any other exception passes through unchanged, and the
        /// caller still throws it.
        /// </summary>
        private static void EnhanceLocalDiscoveryException([NotNull] Exception exception)
        {
            var uaServiceException = exception as UAServiceException;
            if (uaServiceException != null)
            {
                if ((int)uaServiceException.ServiceResult == 32901)
                {
                    uaServiceException.AddDetail("It is possible that neither LDS nor LDS-ME is installed on the discovery host, or that its ports are blocked by the firewall.");
                }
            }
        }

        /// <summary>
        /// Like `EnhanceLocalDiscoveryException`, but it also handles service result 32902 with a
        /// different hint. Non-service exceptions and other codes are left untouched.
        /// </summary>
        private static void EnhanceNetworkDiscoveryException([NotNull] Exception exception)
        {
            var uaServiceException = exception as UAServiceException;
            if (uaServiceException != null)
            {
                switch ((int)uaServiceException.ServiceResult)
                {
                    case 32901:
                    {
                        uaServiceException.AddDetail("It is possible that neither LDS nor LDS-ME is installed on the discovery host, or that its ports are blocked by the firewall.");
                        break;
                    }
                    case 32902:
                    {
                        uaServiceException.AddDetail("It is possible that the discovery server installed on the host is LDS but not LDS-ME.");
                        break;
                    }
                }
            }
        }

        #endregion // Private methods

        #region Implementation of IEasyUAClient

        /// <summary>
        /// Elements whose browse parameters imply an empty result are answered locally in
        /// `InternalBrowseMultipleNodes`, without an engine call.
        /// </summary>
        public UANodeElementCollectionResult[] BrowseMultiple(UABrowseArguments[] browseArgumentsArray)
        {
            return DisposeGuardNotNull(
                () => this.InternalBrowseMultipleNodes(browseArgumentsArray));
        }

        /// <summary>
        /// Method calls go straight to the engine, using either the isolated or the shared
        /// parameters as chosen by `EffectiveAdaptableParameters`.
        /// </summary>
        public ValueArrayResult[] CallMultipleMethods(UACallArguments[] callArgumentsArray)
        {
            return DisposeGuardNotNull(
                () => this.ClientEngine.CallMethods(callArgumentsArray, this.EffectiveAdaptableParameters));
        }

        /// <summary>
        /// Passes this client so the engine can resolve the handles among this client's own
        /// monitored items.
        /// </summary>
        public void ChangeMultipleMonitoredItemSubscriptions(EasyUASubscriptionChangeArguments[] subscriptionChangeArgumentsArray)
        {
            DisposeGuard(
                () =>
                {
                    this.ClientEngine.ChangeMonitoredItems(this, subscriptionChangeArgumentsArray);
                });
        }

        /// <summary>
        /// Dispatches on the runtime type of the query in `InternalDiscoverApplications`. An
        /// unrecognized query type ends in `NotSupportedException`.
        /// </summary>
        public UADiscoveryElementCollection Discover(UADiscoveryQuery discoveryQuery)
        {
            return DisposeGuardNotNull(
                () => this.InternalDiscoverApplications(discoveryQuery));
        }

        /// <summary>
        /// Returns a new arguments object built from the engine's entry for the handle, not the
        /// object held in the local dictionary.
        /// </summary>
        public EasyUAMonitoredItemArguments GetMonitoredItemArguments(int handle)
        {
            return DisposeGuardNotNull(
                () => this.InternalGetMonitoredItemArguments(handle));
        }

        /// <summary>
        /// Returns the instance's own dictionary object rather than a copy. Subscribe and
        /// unsubscribe calls change the same dictionary.
        /// </summary>
        public EasyUAMonitoredItemArgumentsDictionary GetMonitoredItemArgumentsDictionary()
        {
            return DisposeGuardNotNull(
                () => this._monitoredItemArgumentDictionary);
        }

        /// <summary>
        /// Asks the engine, not the local dictionary, whether the handle belongs to this client.
        /// </summary>
        public bool IsKnownMonitoredItemSubscriptionHandle(int handle)
        {
            return DisposeGuardNotNull(
                () => this.InternalIsKnownMonitoredItemSubscriptionHandle(handle));
        }

        #endregion

        #region Implementation of IServiceProvider

        /// <summary>
        /// Answers the four kinds of service this client provides. Any other type yields null, as
        /// `IServiceProvider` allows.
        /// </summary>
        [CanBeNull]
        public object GetService([NotNull] Type serviceType)
        {
            if (serviceType == typeof(IEasyUAClient))
                return this;
            if (serviceType == typeof(IEasyUAClientSettings))
                return this;
            // All four application interface types, including the COM-visible ones, resolve to the
            // same stored application object. That object may be the traced wrapper chosen in the
            // constructor.
            if (serviceType == typeof(IEasyUAApplication) ||
                serviceType == typeof(IEasyUAClientApplication) ||
                serviceType == typeof(Application.ComTypes._EasyUAApplication) ||
                serviceType == typeof(Application.ComTypes._EasyUAClientApplication))
                    return this._clientApplication;
            if (serviceType == typeof(IUAClientStackAccess))
                return this._clientStackAccess;

            return null;
        }

        #endregion

        #region Implementation of IEasyUAClientSettings

        /// <summary>
        /// A plain field-backed property; the setter stores the given reference as is.
        /// </summary>
        [DesignerSerializationVisibility(System.ComponentModel.DesignerSerializationVisibility.Content)]
        [InvalidValue(null, typeof(ArgumentNullException))]
        [PropertyBehavior(isRuntimeBuildable: true)]
        [ValidValues("BriviNex.EasyOpcFactory.UA.Engine.EasyUAInstanceParametersInstances, BriviNex.EasyOpcFactory, Version=5.61.343.1, Culture=neutral, PublicKeyToken=c45dd07c296c13ff")]
        [ValidValues(typeof(EasyUAInstanceParameters))]
        public EasyUAInstanceParameters InstanceParameters
        {
            get
            {
                return this._instanceParameters;
            }
            set
            {
                this._instanceParameters = value;
            }
        }

        /// <summary>
        /// Chooses which adaptable parameters every operation uses. When true,
        /// `_isolatedParameters` is used; when false, the engine-wide `AdaptableParameters` is
        /// used.
        /// </summary>
        [PropertyBehavior(isRuntimeBuildable: true)]
        [ValidValue(false)]
        [ValidValue(true)]
        public bool Isolated { get; set; }

        [DesignerSerializationVisibility(System.ComponentModel.DesignerSerializationVisibility.Content)]
        [InvalidValue(null, typeof(ArgumentNullException))]
        [PropertyBehavior(isRuntimeBuildable: true)]
        [ValidValues("BriviNex.EasyOpcFactory.UA.Engine.EasyUAAdaptableParametersInstances, BriviNex.EasyOpcFactory, Version=5.61.343.1, Culture=neutral, PublicKeyToken=c45dd07c296c13ff")]
        [ValidValues(typeof(EasyUAAdaptableParameters))]
        public EasyUAAdaptableParameters IsolatedParameters
        {
            get
            {
                return this._isolatedParameters;
            }
            set
            {
                // `_isolatedParameters` is readonly, so the setter hands the existing object and
                // the new value to `Reflected.PropertiesAssign` instead of replacing the
                // reference.
                Reflected.PropertiesAssign(this._isolatedParameters, value);
            }
        }

        #endregion

        #region Implementation of IEasyUASubscribingObject

        /// <summary>
        /// Raised after the per-item `DataChangeCallback`, for every data change delivered to this
        /// client.
        /// </summary>
        [field: NonSerialized]
        public event EasyUADataChangeNotificationEventHandler DataChangeNotification;

        /// <summary>
        /// Raised after the per-item `EventCallback` of the monitored item that produced the
        /// notification.
        /// </summary>
        [field: NonSerialized]
        public event EasyUAEventNotificationEventHandler EventNotification;

        [field: NonSerialized]
        public event FailureEventHandler EventingFailure;

        /// <summary>
        /// Handles returned here are also recorded in `_monitoredItemArgumentDictionary`, and
        /// unsubscribing relies on that record.
        /// </summary>
        public int[] SubscribeMultipleMonitoredItems(EasyUAMonitoredItemArguments[] monitoredItemArgumentsArray)
        {
            return DisposeGuardNotNull(
                () => this.InternalSubscribeMultipleMonitoredItems(monitoredItemArgumentsArray));
        }

        /// <summary>
        /// This client delivers notifications only through callbacks and events, so pull-style
        /// retrieval is not supported.
        /// </summary>
        public EasyUADataChangeNotificationEventArgs[] PullMultipleDataChangeNotifications(int maximumCount, int millisecondsTimeout)
        {
            throw new NotSupportedException();
        }

        public EasyUAEventNotificationEventArgs[] PullMultipleEventNotifications(int maximumCount, int millisecondsTimeout)
        {
            throw new NotSupportedException();
        }

        /// <summary>
        /// Removes the handles both from the engine and from the local dictionary, in that order.
        /// </summary>
        public void UnsubscribeMultipleMonitoredItems(IEnumerable<int> handlesToUnsubscribe)
        {
            DisposeGuard(
                () =>
                {
                   this.InternalUnsubscribeMultipleMonitoredItems(handlesToUnsubscribe);
                });
        }

        /// <summary>
        /// Unsubscribes every handle recorded in the local dictionary and then empties the
        /// dictionary.
        /// </summary>
        public void UnsubscribeAllMonitoredItems()
        {
            DisposeGuard(
                () =>
                {
                    this.InternalUnsubscribeAllMonitoredItems();
                });
        }

        #endregion

        #region Implementation of IEasyUAServerConditionSubscribingObject

        /// <summary>
        /// Raised by `RaiseServerConditionChanged`. No per-item callback takes part here.
        /// </summary>
        [field: NonSerialized]
        public event EasyUAServerConditionChangedEventHandler ServerConditionChanged;

        /// <summary>
        /// Server condition changes are delivered only through `ServerConditionChanged`; pulling
        /// them is not supported.
        /// </summary>
        public EasyUAServerConditionChangedEventArgs[] PullMultipleServerConditionChanges(int maximumCount, int millisecondsTimeout)
        {
            throw new NotSupportedException();
        }

        #endregion

        #region Implementation of IEasyUAClientReadWrite

        /// <summary>
        /// Executes several attribute read operations on multiple remote OPC UA servers.
        /// </summary>
        /// <param name="readArgumentsArray">An array of <see cref="UAReadArguments"/> containing the
        /// information about each attribute read operation to execute.</param>
        public UAAttributeDataResult[] ReadMultiple(UAReadArguments[] readArgumentsArray)
        {
            // Each element of the result matches one read argument, and the whole batch goes to
            // the engine in a single call.
            return DisposeGuardNotNull(
                () => this.ClientEngine.ReadAttributes(readArgumentsArray, this.EffectiveAdaptableParameters));
        }

        /// <summary>
        /// Executes several attribute write operations on multiple remote OPC UA servers.
        /// </summary>
        /// <param name="writeArgumentsArray">An array of <see cref="UAWriteArguments"/> containing the
        /// information about each attribute write operation to execute.</param>
        public UAWriteResult[] WriteMultiple(UAWriteArguments[] writeArgumentsArray)
        {
            // Forwards the batch to the engine with the effective parameters. This instance keeps
            // no state from writes.
            return DisposeGuardNotNull(
                () => this.ClientEngine.WriteAttributes(writeArgumentsArray, this.EffectiveAdaptableParameters));
        }

        #endregion // Implementation of IEasyUAClientReadWrite

        #region Internal methods

        /// <summary>
        /// Delivers one data change to two targets: first the callback stored in the monitored
        /// item's arguments, then the client-wide `DataChangeNotification` event.
        /// </summary>
        internal void RaiseDataChangeNotification([NotNull] EasyUADataChangeNotificationEventArgs eventArgs)
        {
            EasyUAMonitoredItemArguments arguments = eventArgs.Arguments;

            // When the attribute is Value, the trace names only the endpoint and node. For any
            // other attribute, the attribute id is added as a third quoted field.
            TraceSource.SafeTraceEvent(TraceEventType.Verbose, 0, "Raising data change notification for {0}: {1}", string.Format(CultureInfo.InvariantCulture, arguments.AttributeId == UAAttributeId.Value ? "\"{0}\", \"{1}\"" : "\"{0}\", \"{1}\", \"{2}\"", arguments.EndpointDescriptor, arguments.NodeDescriptor, arguments.AttributeId), eventArgs);

            // The per-item callback runs first. If it throws, the client-wide event for this
            // notification is not raised.
            this.RaiseDataChangeNotification(arguments.DataChangeCallback, eventArgs);
            this.RaiseDataChangeNotification(this.DataChangeNotification, eventArgs);
        }

        /// <summary>
        /// Mirrors `RaiseDataChangeNotification` for events: the item's `EventCallback` runs first,
        /// then the `EventNotification` event.
        /// </summary>
        internal void RaiseEventNotification([NotNull] EasyUAEventNotificationEventArgs eventArgs)
        {
            EasyUAMonitoredItemArguments arguments = eventArgs.Arguments;

            // Here the short two-field trace form applies when the attribute is EventNotifier
            // rather than Value.
            TraceSource.SafeTraceEvent(TraceEventType.Verbose, 0, "Raising event notification for {0}: {1}", string.Format(CultureInfo.InvariantCulture, arguments.AttributeId == UAAttributeId.EventNotifier ? "\"{0}\", \"{1}\"" : "\"{0}\", \"{1}\", \"{2}\"", arguments.EndpointDescriptor, arguments.NodeDescriptor, arguments.AttributeId), eventArgs);

            this.RaiseEventNotification(arguments.EventCallback, eventArgs);
            this.RaiseEventNotification(this.EventNotification, eventArgs);
        }

        /// <summary>
        /// Copies the delegate to a local before the null check, so a handler removed between the
        /// check and the call cannot cause a null invocation.
        /// </summary>
        internal void RaiseServerConditionChanged([NotNull] EasyUAServerConditionChangedEventArgs eventArgs)
        {
            TraceSource.SafeTraceInformation("Raising server condition changed: {0}", eventArgs);

            EasyUAServerConditionChangedEventHandler handler = this.ServerConditionChanged;
            if (handler != null)
                handler(this, eventArgs);
        }

        #endregion

        #region Overrides of DisposableObject

        /// <summary>
        /// Runs the base cleanup first, then releases this client's engine-side state.
        /// </summary>
        protected override void FreeUnmanagedObjects()
        {
            base.FreeUnmanagedObjects();

            // Unsubscribing must precede unregistration, because the engine identifies monitored
            // items by the client passed in.
            this.InternalUnsubscribeAllMonitoredItems();
            this.ClientEngine.UnregisterClient(this);
        }

        #endregion // Overrides of DisposableObject

        #region Private methods

        /// <summary>
        /// Uses the GDS QueryServers service, then turns the servers found into discovery elements.
        /// Server-type filtering is applied afterwards.
        /// </summary>
        [NotNull]
        [ElementsNotNull]
        private UADiscoveryElementCollection DiscoverFlatGlobalApplicationsUsingQueryServers(
            [NotNull] UAEndpointDescriptor gdsEndpointDescriptor, [NotNull] UAQueryApplicationsFilter queryApplicationsFilter)
        {
            // The filter's application types are tested bit by bit. Example: a filter of Server
            // alone sets `mustBeServer` true and `mustBeDiscoveryServer` false.
            var mustBeServer = (queryApplicationsFilter.ApplicationTypes & UAApplicationTypes.Server) != 0;
            var mustBeDiscoveryServer = (queryApplicationsFilter.ApplicationTypes & UAApplicationTypes.DiscoveryServer) != 0;

            // Both zero arguments passed to `QueryServers` below come before the name and URI
            // filters. The capability filter is turned into a `StringSet` before the call.
            var serverCapabilities = new StringSet(queryApplicationsFilter.ServerCapabilities);

            // Perform a query.
            IEasyUAGlobalDiscoveryClient globalDiscoveryClient = this.AsGlobalDiscoveryClient();
            UAServerOnNetwork[] serversOnNetwork;
            DateTime lastCounterResetTime;
            globalDiscoveryClient.QueryServers(
                gdsEndpointDescriptor, 0, 0,
                queryApplicationsFilter.ApplicationName,
                queryApplicationsFilter.ApplicationUriString,
                queryApplicationsFilter.ProductUriString,
                serverCapabilities,
                out lastCounterResetTime,
                out serversOnNetwork);

            // Convert the returned list to dictionary and then to a discovery elements collection.
            string referralUri = gdsEndpointDescriptor.UrlString;
            // The GDS endpoint URL is passed as the referral URI, so every element records which
            // GDS reported it.
            var serversOnNetworkDictionary = UADiscoverySession.MakeServerOnNetworkDictionary(serversOnNetwork, true, referralUri);
            var discoveryElementCollection = UADiscoverySession.MakeDiscoveryElementCollection(serversOnNetworkDictionary);

            // Filter (if required).
            if (mustBeServer || mustBeDiscoveryServer)
            {
                // An element counts as a discovery server when its capabilities contain "LDS", and
                // otherwise as a real server. Example: with only `mustBeServer` set, an element
                // advertising "LDS" is dropped and one without it is kept.
                discoveryElementCollection = new UADiscoveryElementCollection(
                    from discoveryElement in discoveryElementCollection
                    let isDiscoveryServer = discoveryElement.ServerCapabilities.Contains("LDS")
                    let isRealServer = !isDiscoveryServer
                    where (mustBeServer && isRealServer) || (mustBeDiscoveryServer && isDiscoveryServer)
                    select discoveryElement);
            }

            return discoveryElementCollection;
        }

        /// <summary>
        /// Uses the GDS QueryApplications service, which can also return clients. It returns a flat
        /// list of descriptions for `DiscoverGlobalApplications` to merge.
        /// </summary>
        [NotNull]
        [ElementsNotNull]
        private List<UAApplicationDescription> DiscoverGlobalApplicationsUsingQueryApplications(
            [NotNull] UAEndpointDescriptor gdsEndpointDescriptor, [NotNull] UAQueryApplicationsFilter queryApplicationsFilter)
        {
            // Unlike the QueryServers path, the application types filter is passed to the server
            // here, not applied afterwards.
            var serverCapabilities = new StringSet(queryApplicationsFilter.ServerCapabilities);

            // Perform a query.
            IEasyUAGlobalDiscoveryClient globalDiscoveryClient = this.AsGlobalDiscoveryClient();
            UAApplicationDescription[] applicationDescriptions;
            DateTime lastCounterResetTime;
            long nextRecordId;
            globalDiscoveryClient.QueryApplications(
                gdsEndpointDescriptor, 0, 0,
                queryApplicationsFilter.ApplicationName,
                queryApplicationsFilter.ApplicationUriString,
                queryApplicationsFilter.ApplicationTypes,
                queryApplicationsFilter.ProductUriString,
                serverCapabilities,
                out lastCounterResetTime,
                out nextRecordId,
                out applicationDescriptions);

            // Convert the returned list to a discovery elements collection.
            var flatApplicationDescriptionList = UADiscoverySession.MakeFlatApplicationDescriptionList(applicationDescriptions, true);

            return flatApplicationDescriptionList;
        }

        /// <summary>
        /// Combines two GDS queries. QueryServers gives the base elements, and QueryApplications
        /// adds application details and any applications that were not matched. The call fails only
        /// if neither query succeeds.
        /// </summary>
        [NotNull]
        [ElementsNotNull]
        private UADiscoveryElementCollection DiscoverGlobalApplications(
            [NotNull] UAGlobalApplicationDiscoveryQuery globalApplicationDiscoveryQuery)
        {
            UAEndpointDescriptor gdsEndpointDescriptor = globalApplicationDiscoveryQuery.GdsEndpointDescriptor;
            UAQueryApplicationsFilter queryApplicationsFilter = globalApplicationDiscoveryQuery.QueryApplicationsFilter;

            // The flat version of the discovery...
            var flatDiscoveryElementCollection = new UADiscoveryElementCollection();
            // ...which uses the globally named method.

            // Collection to receive the exceptions that occurred.
            var exceptions = new List<Exception>();

            // Try first...
            Sign haveFlatGlobalApplicationsUsingQueryServers = Sign.Zero;

            // Do not use this method if we want only clients. There is no filter which explicitly identifies discovery clients.
            if ((queryApplicationsFilter.ApplicationTypes & UAApplicationTypes.Client) == 0)
            {
                // The tri-state flag records three outcomes: Zero means the query was skipped
                // because the filter includes clients, Positive means it succeeded, and Negative
                // means it failed.
                try
                {
                    flatDiscoveryElementCollection = this.DiscoverFlatGlobalApplicationsUsingQueryServers(gdsEndpointDescriptor, queryApplicationsFilter);
                    haveFlatGlobalApplicationsUsingQueryServers = Sign.Positive;
                }
                catch (UAException R_Exception)
                {
                    // Only the inner exception is kept, so the final aggregate holds the
                    // underlying causes rather than the wrappers.
                    exceptions.Add(R_Exception.InnerException);
                    haveFlatGlobalApplicationsUsingQueryServers = Sign.Negative;
                }
            }

            // Then QueryApplications.
            List<UAApplicationDescription> applicationDescriptions = null;
            // Left unassigned here; both branches of the try below assign it, which satisfies
            // definite assignment.
            Sign haveGlobalApplicationsUsingQueryApplications;
            try
            {
                // If this throws, `applicationDescriptions` stays null. The merge below is skipped
                // because the flag is then Negative.
                applicationDescriptions = this.DiscoverGlobalApplicationsUsingQueryApplications(gdsEndpointDescriptor, queryApplicationsFilter);
                haveGlobalApplicationsUsingQueryApplications = Sign.Positive;
            }
            catch (UAException r_Exception)
            {
                exceptions.Add(r_Exception.InnerException);
                haveGlobalApplicationsUsingQueryApplications = Sign.Negative;
            }

            // Enhance the flat list with application type and discovery URI.
            if (haveGlobalApplicationsUsingQueryApplications == Sign.Positive)
            {
                // Merges the two results. Each flat element with a discovery URI looks for a
                // description whose first discovery URI matches it.
                foreach (var discoveryElement in flatDiscoveryElementCollection)
                {
                    var discoveryUriString = discoveryElement.DiscoveryUriString;
                    if (!String.IsNullOrEmpty(discoveryUriString))
                    {
                        // Also matches when the element's URI is the description's URI with one
                        // trailing slash added. Example: a description URI "X" matches an element
                        // URI "X/", but not the reverse.
                        var applicationDescription = applicationDescriptions.FirstOrDefault(
                            description =>
                            description.DiscoveryUriStrings.Count != 0 &&
                            (description.DiscoveryUriStrings[0] == discoveryUriString ||
                            description.DiscoveryUriStrings[0] + "/" == discoveryUriString));
                        if (applicationDescription != null)
                        {
                            discoveryElement.ApplicationUriString = applicationDescription.ApplicationUriString;
                            discoveryElement.ProductUriString = applicationDescription.ProductUriString;
                            // The application type is combined with OR, so bits already present on
                            // the element are kept.
                            discoveryElement.ApplicationType |= applicationDescription.ApplicationType;
                            discoveryElement.DiscoveryProfileUriString = applicationDescription.DiscoveryProfileUriString;
                            discoveryElement.GatewayServerUriString = applicationDescription.GatewayServerUriString;
                            // All descriptions with the same matching URI are removed, not just
                            // the first. This stops them from being added again as separate
                            // elements below.
                            applicationDescriptions.RemoveAll(
                                description =>
                                description.DiscoveryUriStrings.Count != 0 &&
                                (description.DiscoveryUriStrings[0] == discoveryUriString ||
                                description.DiscoveryUriStrings[0] + "/" == discoveryUriString));
                        }
                    }
                }
                // Descriptions left unmatched become new elements. When QueryServers was skipped,
                // the flat collection starts empty, so every description ends up here.
                flatDiscoveryElementCollection.AddRange(applicationDescriptions.Select(UADiscoverySession.MakeDiscoveryElement));
            }

            // Maybe throw...
            if (haveFlatGlobalApplicationsUsingQueryServers != Sign.Positive &&
                haveGlobalApplicationsUsingQueryApplications != Sign.Positive)
            {
                // Reached when neither query succeeded, including the case where QueryServers was
                // skipped and QueryApplications failed; the exception list then holds a single
                // cause.
                throw UAException.Create(ExceptionUtilities.SingleOrAggregate(exceptions));
            }

            // For a non-flat query, the merged flat list is regrouped by application or server
            // name.
            UADiscoveryElementCollection result = globalApplicationDiscoveryQuery.Flat
                ? flatDiscoveryElementCollection
                : UADiscoveryElementCollection.DeepenByApplicationOrServerName(flatDiscoveryElementCollection);
            return result;
        }

        [NotNull]
        [ElementsNotNull]
        private UANodeElementCollectionResult[] InternalBrowseMultipleNodes([NotNull] [ElementsNotNull] UABrowseArguments[] browseArgumentsArray)
        {
            // The first lambda selects the arguments whose browse parameters imply an empty
            // result. Those get an empty node collection that carries their `State`; the rest go
            // to the engine in one batch.
            return browseArgumentsArray.IfThenElse(
                (arguments) => arguments.BrowseParameters.ImplyEmptyResult,
                (list) => list.Select(
                    (arguments) => new UANodeElementCollectionResult(arguments.State, UANodeElementCollection.Empty)),
                (list) => this.ClientEngine.BrowseNodes(list.ToArray(), this.EffectiveAdaptableParameters));
        }

        [NotNull]
        private UADiscoveryElementCollection InternalDiscoverApplications(
            [NotNull] UADiscoveryQuery discoveryQuery)
        {
            // Each query type is tried in turn with `as`. The first type that matches decides
            // which discovery routine runs.
            var localApplicationDiscoveryQuery = discoveryQuery as UALocalApplicationDiscoveryQuery;
            if (localApplicationDiscoveryQuery != null)
                return this.DiscoverLocalApplications(localApplicationDiscoveryQuery);

            var localEndpointDiscoveryQuery = discoveryQuery as UALocalEndpointDiscoveryQuery;
            if (localEndpointDiscoveryQuery != null)
                return this.DiscoverLocalEndpoints(localEndpointDiscoveryQuery);

            var networkServerDiscoveryQuery = discoveryQuery as UANetworkServerDiscoveryQuery;
            if (networkServerDiscoveryQuery != null)
                return this.DiscoverNetworkServers(networkServerDiscoveryQuery);

            var globalApplicationDiscoveryQuery = discoveryQuery as UAGlobalApplicationDiscoveryQuery;
            if (globalApplicationDiscoveryQuery != null)
                return this.DiscoverGlobalApplications(globalApplicationDiscoveryQuery);

            // Reached for a null query or for a query type other than the four handled above.
            throw new NotSupportedException();
        }

        [NotNull]
        private EasyUAMonitoredItemArguments InternalGetMonitoredItemArguments(int handle)
        {
            // The returned arguments are a new object built from the engine entry, so changes to
            // them do not reach the stored entry.
            var entry = this.ClientEngine.GetMonitoredItemEntry(this, handle);
            return new EasyUAMonitoredItemArguments(entry.MonitoredItemArguments);
        }

        private bool InternalIsKnownMonitoredItemSubscriptionHandle(int handle)
        {
            return this.ClientEngine.HasMonitoredItemEntry(this, handle);
        }

        [NotNull]
        private int[] InternalSubscribeMultipleMonitoredItems(
            [NotNull, ElementsNotNull] EasyUAMonitoredItemArguments[] monitoredItemArgumentsArray)
        {
            var handles = this.ClientEngine.SubscribeMonitoredItems(this, monitoredItemArgumentsArray,
                this.EffectiveAdaptableParameters);
            // Assumes the engine returns one handle per argument, in the same order. Example: for
            // two arguments, `handles[0]` is recorded with the first and `handles[1]` with the
            // second.
            for (var callCounter = 0; callCounter < monitoredItemArgumentsArray.Length; callCounter++)
            {
                var handle = handles[callCounter];
                // `AddNew` records each new handle so that `InternalUnsubscribeAllMonitoredItems`
                // can find it later.
                this._monitoredItemArgumentDictionary.AddNew(handle, monitoredItemArgumentsArray[callCounter]);
            }
            return handles;
        }

        private void InternalUnsubscribeMultipleMonitoredItems([NotNull] IEnumerable<int> handlesToUnsubscribe)
        {
            // Avoids enumerating the sequence twice: an array is used as is, and any other
            // sequence is materialized once.
            var handlesToUnsubscribeArray = handlesToUnsubscribe as int[] ?? handlesToUnsubscribe.ToArray();
            this.ClientEngine.UnsubscribeMonitoredItems(this, handlesToUnsubscribeArray.ToArray());
            // Local entries are removed only after the engine call returns. If the engine throws,
            // the dictionary keeps these handles.
            foreach (int handle in handlesToUnsubscribeArray)
            {
                this._monitoredItemArgumentDictionary.RemoveExisting(handle);
            }
        }

        private void InternalUnsubscribeAllMonitoredItems()
        {
            // During disposal the engine may already be disposed. In that case the engine call is
            // skipped, but the local dictionary is still cleared.
            if (!this.ClientEngine.IsDisposed)
            {
                this.ClientEngine.UnsubscribeMonitoredItems(this, this._monitoredItemArgumentDictionary.Keys.ToArray());
            }
            this._monitoredItemArgumentDictionary.Clear();
        }

        [NotNull]
        [ElementsNotNull]
        private UADiscoveryElementCollection DiscoverLocalApplications(
            [NotNull] UALocalApplicationDiscoveryQuery localApplicationDiscoveryQuery)
        {
            // A query is valid when it has exactly one of a discovery host or discovery URI
            // strings. Example: a host with zero URIs gives true != false, which is valid.
            bool IsValid(UALdsDiscoveryQuery query)
            {
                bool hasDiscoveryHost = !String.IsNullOrEmpty(query.DiscoveryHost);
                bool hasDiscoveryUriStrings = query.DiscoveryUriStrings.Count != 0;
                return hasDiscoveryHost != hasDiscoveryUriStrings;
            }

            // Each invalid case gets its own message: neither value given, or both given.
            if (!IsValid(localApplicationDiscoveryQuery))
            {
                if (String.IsNullOrEmpty(localApplicationDiscoveryQuery.DiscoveryHost) &&
                    localApplicationDiscoveryQuery.DiscoveryUriStrings.Count == 0)
                {
                    throw UAException.Create(new System.ArgumentException(
                        "There is no discovery host and there are no discovery URI strings in the OPC UA local application discovery query.", nameof(localApplicationDiscoveryQuery)));
                }
                if (!String.IsNullOrEmpty(localApplicationDiscoveryQuery.DiscoveryHost) &&
                    localApplicationDiscoveryQuery.DiscoveryUriStrings.Count != 0)
                {
                    throw UAException.Create(new System.ArgumentException(
                        "The OPC UA local application discovery query contains both the discovery host and the discovery endpoint URIs.", nameof(localApplicationDiscoveryQuery)));
                }
                throw UAException.Create(new System.ArgumentException(
                    Resource1.NetSdkEasyUAClient_LocalDiscoverApplications_InvalidQuery, nameof(localApplicationDiscoveryQuery)));
            }

            // A host means discovery through the engine's host-based `DiscoverApplications`.
            // Otherwise the given URI strings go to `FindApplications`.
            if (!string.IsNullOrEmpty(localApplicationDiscoveryQuery.DiscoveryHost))
            {
                // The engine returns any failure as an exception and fills `result` through the
                // out parameter. The result is used only when no exception is returned.
                Exception exception = this.ClientEngine.DiscoverApplications(
                    localApplicationDiscoveryQuery.DiscoveryHost,
                    this.EffectiveAdaptableParameters.HostParameters,
                    this.EffectiveAdaptableParameters.DiscoveryParameters,
                    localApplicationDiscoveryQuery.ApplicationTypes,
                    localApplicationDiscoveryQuery.Flat,
                    out UADiscoveryElementCollection result);
                if (exception != null)
                {
                    EnhanceLocalDiscoveryException(exception);
                    throw UAException.Create(exception);
                }
                return result;
            }

            // Only discovery parameters are passed here, because no host name has to be resolved.
            Exception exception2 = this.ClientEngine.FindApplications(
                localApplicationDiscoveryQuery.DiscoveryUriStrings,
                this.EffectiveAdaptableParameters.DiscoveryParameters,
                localApplicationDiscoveryQuery.ApplicationTypes,
                localApplicationDiscoveryQuery.Flat,
                out UADiscoveryElementCollection result2);
            if (exception2 != null)
            {
                EnhanceLocalDiscoveryException(exception2);
                throw UAException.Create(exception2);
            }
            return result2;
        }

        [NotNull]
        [ElementsNotNull]
        private UADiscoveryElementCollection DiscoverLocalEndpoints(
            [NotNull] UALocalEndpointDiscoveryQuery localEndpointDiscoveryQuery)
        {
            // Errors are enhanced with the same local-discovery hint as application discovery,
            // then wrapped and thrown.
            Exception exception = this.ClientEngine.GetEndpoints(
                localEndpointDiscoveryQuery.DiscoveryUriStrings,
                localEndpointDiscoveryQuery.TransportProfileUriStringFilter,
                this.EffectiveAdaptableParameters.DiscoveryParameters,
                localEndpointDiscoveryQuery.MatchDiscoveryUriSchemes,
                out UADiscoveryElementCollection result);
            if (exception != null)
            {
                EnhanceLocalDiscoveryException(exception);
                throw UAException.Create(exception);
            }
            return result;
        }

        [NotNull]
        [ElementsNotNull]
        private UADiscoveryElementCollection DiscoverNetworkServers(
            [NotNull] UANetworkServerDiscoveryQuery networkServerDiscoveryQuery)
        {
            // Returns an empty collection, without any network call, when the requested types
            // include neither Server nor DiscoveryServer. Example: a Client-only query.
            if ((networkServerDiscoveryQuery.ApplicationTypes & (UAApplicationTypes.Server | UAApplicationTypes.DiscoveryServer)) == 0)
            {
                return new UADiscoveryElementCollection();
            }

            // The fifth argument is the negation of `Flat`, so the engine builds the deep
            // structure only for non-flat queries.
            Exception exception = this.ClientEngine.DiscoverApplicationsOnNetwork(
                networkServerDiscoveryQuery.DiscoveryHost,
                networkServerDiscoveryQuery.ServerCapabilityFilter,
                this.EffectiveAdaptableParameters.HostParameters,
                this.EffectiveAdaptableParameters.DiscoveryParameters,
                !networkServerDiscoveryQuery.Flat,
                out UADiscoveryElementCollection result);
            if (exception != null)
            {
                EnhanceNetworkDiscoveryException(exception);
                throw UAException.Create(exception);
            }

            // Keeps elements whose application type shares at least one bit with the requested
            // types. Example: a DiscoveryServer element survives a Server|DiscoveryServer query.
            IEnumerable<UADiscoveryElement> filteredResult =
                from element in result
                where ((element.ApplicationType & networkServerDiscoveryQuery.ApplicationTypes) != 0)
                select element;
            return new UADiscoveryElementCollection(filteredResult);
        }

        #endregion // Private methods

        #region Type invariant

        /// <summary>
        /// Read in the constructor to decide whether the client application gets wrapped for
        /// tracing. Its default of "0" leaves tracing off.
        /// </summary>
        [UsedImplicitly]
        [NotNull]
        [System.Diagnostics.SwitchAttribute("BriviNex.EasyOpc.UA.NetSdkEasyUAClient.ClientApplication", typeof(System.Diagnostics.BooleanSwitch), SwitchDescription = "Trace client application in .NET SDK OPC UA client.")]
        [SwitchDefault("BriviNex.EasyOpc.UA.NetSdkEasyUAClient.ClientApplication", "0")]
        private static System.Diagnostics.BooleanSwitch ClientApplicationSwitch { get; }
            = SwitchManager.Instance.ProtectedGetBooleanSwitch("BriviNex.EasyOpc.UA.NetSdkEasyUAClient.ClientApplication");

        /// <summary>
        /// The default level is Error, so the Verbose and Information traces raised in this class
        /// appear only when the switch is set to a more detailed level.
        /// </summary>
        [UsedImplicitly]
        [NotNull]
        [System.Diagnostics.Switch("BriviNex.EasyOpc.UA.NetSdkEasyUAClient", typeof(System.Diagnostics.SourceSwitch), SwitchDescription = "OPC UA client based on OPC Foundation SDK.")]
        [SwitchDefault("BriviNex.EasyOpc.UA.NetSdkEasyUAClient", "Error")]
        [TraceSource("BriviNex.EasyOpc.UA.NetSdkEasyUAClient")]
        internal static System.Diagnostics.TraceSource TraceSource { get; } = TraceSourceManager.Instance.ProtectedGetTraceSource("BriviNex.EasyOpc.UA.NetSdkEasyUAClient");

        /// <summary>
        /// Serializes the static activation of the class.
        /// </summary>
        [NotNull]
        [UsedImplicitly]
        private static readonly object SerializeStaticActivation = new object();

        private const string TraceSourceName = "BriviNex.EasyOpc.UA.NetSdkEasyUAClient";

        /// <summary>
        /// Receives entries from `UAEngineEventSource` through `LogOnLogEntry`, which passes the
        /// class type as the sender because the event is static.
        /// </summary>
        [field: NonSerialized]
        public static event LogEntryEventHandler @LogEntry;

        [JetBrains.Annotations.UsedImplicitly]
        private static void ClassInvariant()
        {
        }

        [UsedImplicitly]
        private void ObjectInvariant()
        {
        }

        /// <summary>
        /// Matches the switch name used in the attributes of `ClientApplicationSwitch`.
        /// </summary>
        private const string ClientApplicationSwitchName = TraceSourceName + ".ClientApplication";

        /// <summary>
        /// Indicates whether the class was statically activated.
        /// </summary>
        private static bool _staticActivated;

        #endregion // Type invariant

        #region Static methods

        /// <summary>
        /// Checks that the class is statically activated in a thread-safe way,
        /// performing the activation if necessary.
        /// </summary>
        private static void EnsureStaticActivation()
        {
            // Every static member and constructor calls this method. The lock makes sure the SDK
            // preparation and handler hooking run only once per process.
            lock (SerializeStaticActivation)
            {
                if (!_staticActivated)
                {
                    // The flag is set before activation runs. If `StaticActivate` throws, later
                    // calls do not retry, and a reentrant call on the same thread does not
                    // recurse.
                    _staticActivated = true;
                    StaticActivate();
                }
            }
        }

        /// <summary>
        /// The handlers attach to the singleton engine and the engine event source, so they are
        /// shared by all instances.
        /// </summary>
        private static void HookStaticEventHandlers()
        {
            Diagnostics1.UAEngineEventSource.Log.LogEntry += LogOnLogEntry;

            EasyUAClientEngine.Instance.EngineExceptionChanged += InstanceOnEngineExceptionChanged;
            EasyUAClientEngine.Instance.ConnectedChanged += InstanceOnConnectedChanged;
        }

        private static void InstanceOnConnectedChanged([NotNull] object sender, [NotNull] EventArgs eventArgs)
        {
            // The sender is cast directly to `EasyUAClientEngine`, which assumes the event is
            // raised only by the engine it was hooked to.
            var engine = (EasyUAClientEngine)sender;
            TraceSource.SafeTraceInformation("{0} connected changed: {1}", nameof(NetSdkEasyUAClient), engine.Connected);
        }

        private static void InstanceOnEngineExceptionChanged([NotNull] object sender, [NotNull] EventArgs eventArgs)
        {
            var engine = (EasyUAClientEngine)sender;
            TraceSource.SafeTraceInformation("{0} engine exception changed, success: {1}", nameof(NetSdkEasyUAClient), engine.EngineException != null);
        }

        /// <summary>
        /// Forwards the log entry unchanged. Nothing is forwarded when no static handler is
        /// attached.
        /// </summary>
        private static void LogOnLogEntry([NotNull] object sender, [NotNull] LogEntryEventArgs logEntryEventArgs)
        {
            LogEntry?.Invoke(typeof(NetSdkEasyUAClient), logEntryEventArgs);
        }

        /// <summary>
        /// Performs the static activation of the class.
        /// </summary>
        private static void StaticActivate()
        {
            // The SDK is prepared before the handlers are hooked; `HookStaticEventHandlers` reads
            // `EasyUAClientEngine.Instance`.
            GlobalUtilities.PrepareSdk();
            HookStaticEventHandlers();
        }

        #endregion // Static methods

        #region Non-public members

        /// <summary>
        /// Replaced as a whole by the `InstanceParameters` setter, unlike `_isolatedParameters`,
        /// whose contents are assigned in place.
        /// </summary>
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        [NotNull]
        private EasyUAInstanceParameters _instanceParameters = new EasyUAInstanceParameters();

        /// <summary>
        /// Readonly, so its identity stays fixed for the instance's lifetime.
        /// `EffectiveAdaptableParameters` returns it when `Isolated` is true.
        /// </summary>
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        [NotNull]
        private readonly EasyUAAdaptableParameters _isolatedParameters = new EasyUAAdaptableParameters();

        /// <summary>
        /// Maps each subscription handle of this client to the arguments it was subscribed with.
        /// Subscribe adds entries, unsubscribe removes them, and disposal clears them.
        /// </summary>
        [NotNull]
        [ElementsNotNull]
        private readonly EasyUAMonitoredItemArgumentsDictionary _monitoredItemArgumentDictionary =
            new EasyUAMonitoredItemArgumentsDictionary();

        #endregion // NonPublic members

        #region Implementation

        // Construction - destruction
        [NotNull]
        private readonly EasyUAClientEngine _clientEngine; // EasyUA (client) engine

        [NotNull]
        private readonly IEasyUAClientApplication _clientApplication;
	    [NotNull]
	    private readonly NetSdkEasyUAClientStackAccess _clientStackAccess;

        // Methods
        [NotNull]
        internal EasyUAClientEngine ClientEngine
        {
            [Pure]
            get { return this._clientEngine; }
        }

        /// <summary>
        /// Read by every engine operation, so switching `Isolated` changes the parameters used by
        /// later calls, not by calls already made.
        /// </summary>
        [NotNull]
        internal EasyUAAdaptableParameters EffectiveAdaptableParameters
        {
            get
            {
                return this.Isolated
                    ? this._isolatedParameters
                    : this.ClientEngine.AdaptableParameters;
            }
        }

        /// <summary>
        /// Used for both the per-item callback and the class event. A null handler is skipped.
        /// </summary>
        private void RaiseDataChangeNotification([CanBeNull] EasyUADataChangeNotificationEventHandler handler, [NotNull] EasyUADataChangeNotificationEventArgs eventArgs)
        {
            handler?.Invoke(this, eventArgs);
        }

        private void RaiseEventNotification([CanBeNull] EasyUAEventNotificationEventHandler handler, [NotNull] EasyUAEventNotificationEventArgs eventArgs)
        {
            handler?.Invoke(this, eventArgs);
        }

        #endregion // Implementation
    }
}
