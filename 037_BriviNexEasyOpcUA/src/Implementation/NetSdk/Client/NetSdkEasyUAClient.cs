/*
 * Implements the OPC UA client interfaces by forwarding almost every operation to the process-wide
 * UAEasyClientEngine singleton, which each instance registers with in its constructor and
 * unregisters from when freed. Instance operations run inside DisposeGuard wrappers and pass the
 * engine either the instance's isolated parameters and alias resolver or the engine's shared
 * parameters and no resolver, depending on Isolated. Static members act on that same engine after
 * EnsureStaticActivation has prepared the SDK and hooked log and engine events, once per process.
 * Discovery queries are dispatched by their runtime type to local, endpoint, network or global
 * helpers, which turn returned exceptions into thrown UAException objects, sometimes with an added
 * diagnostic hint. Subscription handles returned by the engine are mirrored in a local dictionary
 * so that disposal can unsubscribe them, and the engine delivers notifications back through the
 * internal Raise methods.
 */
using System.Linq;

namespace BriviNex.EasyOpc.UA.Implementation.NetSdk.Client
{
using System.Collections.Generic;
using System.ComponentModel;
using System.Diagnostics;
using System.Globalization;
using JetBrains.Annotations;
using BriviNex.BaseLib;
using BriviNex.BaseLib.Aliasing;
using BriviNex.BaseLib.Aliasing.Internal;
using BriviNex.BaseLib.Collections.Generic;
using BriviNex.BaseLib.Collections.Generic.Extensions;
using BriviNex.BaseLib.Collections.Generic.Internal.Extensions;
using BriviNex.BaseLib.Collections.Specialized;
using BriviNex.BaseLib.Diagnostics;
using BriviNex.BaseLib.Diagnostics.Extensions;
using BriviNex.BaseLib.Diagnostics.Managed;
using BriviNex.BaseLib.Diagnostics.Managed.Extensions;
using BriviNex.BaseLib.Execution;
using BriviNex.BaseLib.Extensions.Internal;
using BriviNex.BaseLib.IdentityModel.User;
using BriviNex.BaseLib.Internal;
using BriviNex.BaseLib.Instrumentation;
using BriviNex.BaseLib.OperationModel;
using BriviNex.BaseLib.Testing;
using BriviNex.BaseLib.Utilities.Internal;
using BriviNex.EasyOpc.UA.AddressSpace;
using BriviNex.EasyOpc.UA.Application;
using BriviNex.EasyOpc.UA.Application.Extensions;
using BriviNex.EasyOpc.UA.Discovery;
using BriviNex.EasyOpc.UA.Discovery.Extensions;
using BriviNex.EasyOpc.UA.Engine;
using BriviNex.EasyOpc.UA.OperationModel;
using BriviNex.EasyOpc.UA.Services;
using BriviNex.EasyOpc.UA.Stack;
using BriviNex.EasyOpc.UA.Toolkit.Client;
using BriviNex.EasyOpc.UA.Sdk.Utilities;

using System;
using BriviNex.BaseLib.Annotations;
using BriviNex.BaseLib.Extensions;

    /// <summary>
    /// OPC UA client based on OPC Foundation SDK.
    /// </summary>
    [Description("OPC UA client based on OPC Foundation SDK.")]
    [DesignableAttribute(false)]
    internal sealed class NetSdkEasyUAClient : FinalizableDisposableObject, IEasyUAClient,
        IEasyUAClientConnectionMonitoring, IEasyUAClientSettings
    {
        #region Activating and deactivating

        /// <summary>
        /// Backing fields for the three Pull…QueueCapacity properties. The properties store and
        /// return whatever value is set, with no range check, and the matching Pull… methods throw
        /// regardless of these values.
        /// </summary>
        private int _pullDataChangeNotificationQueueCapacity;
        private int _pullEventNotificationQueueCapacity;
        private int _pullServerConditionChangedQueueCapacity;
        #endregion

        #region Construction and destruction

        /// <summary>
        /// Constructor.
        /// </summary>
        public NetSdkEasyUAClient() : this(outerClient: null, aliasProvider: EmptyAliasRepository.Instance)
        {
        }

        /// <summary>
        /// Constructor.
        /// </summary>
        public NetSdkEasyUAClient([CanBeNull] IEasyUAClient outerClient, [NotNull] IAliasProvider aliasProvider)
        {
            // Must run before anything touches the engine, so the SDK is prepared and static
            // handlers are hooked. Repeated calls from later instances find the flag already set
            // and do nothing.
            EnsureStaticActivation();

            // The resolver is built for every instance, but EffectiveAliasResolver hands it to the
            // engine only while Isolated is true. Otherwise the engine receives null.
            _aliasResolver = new AliasResolver<UserIdentity>(aliasProvider);
            // The engine is a singleton shared by all instances in the process. The field is
            // assigned before RegisterClient and before the helper objects below receive this,
            // because they may read ClientEngine.
            this._clientEngine = UAEasyClientEngine.Instance;
            // Paired with UnregisterClient in FreeUnmanagedObjects, so the engine's registration
            // of this instance lasts for the object's lifetime.
            this.ClientEngine.RegisterClient(this);
            // Each helper receives this instance, and GetService hands them out for their
            // interfaces. They are created once and never replaced.
            this._clientConnectionControl = new NetSdkEasyUAClientConnectionControl(this);
            this._clientNodeRegistration = new NetSdkEasyUAClientNodeRegistration(this);
            this._clientStackAccess = new NetSdkEasyUAClientStackAccess(this);
            // When a wrapping outer client is supplied, the server application object is bound to
            // it rather than to this inner object, so callers see the outer client. Tracing
            // depends on ClientServerApplicationSwitch, whose declared default of "0" leaves the
            // wrapper off unless configuration enables it.
            this._clientServerApplication = this.CreateClientServerApplication(outerClient ?? this,
                trace: ClientServerApplicationSwitch.Enabled);
        }

        #endregion

        #region Static properties

        /// <summary>
        /// Adaptable parameters for non-isolated client objects.
        /// </summary>
        [NotNull]
        [InvalidValue(null, typeof(ArgumentNullException))]
        [Description("Adaptable parameters for non-isolated client objects.")]
        public static EasyUAClientAdaptableParameters AdaptableParameters
        {
            // Non-isolated instances read this same engine object through
            // EffectiveAdaptableParameters, so the value returned here is what their operations
            // use.
            get
            {
                EnsureStaticActivation();
                return UAEasyClientEngine.Instance.AdaptableParameters;
            }
            set
            {
                EnsureStaticActivation();
                // Replacing the engine's parameters affects every non-isolated client in the
                // process at once. Isolated clients keep their own IsolatedParameters.
                UAEasyClientEngine.Instance.AdaptableParameters = value;
            }
        }

        /// <summary>
        /// Parameters that are always shared by all instances of the component.
        /// </summary>
        [NotNull]
        [InvalidValue(null, typeof(ArgumentNullException))]
        [Description("Parameters that are always shared by all instances of the component.")]
        [PropertyBehavior(true)]
        public static EasyUAClientSharedParameters SharedParameters
        {
            get
            {
                // Shared parameters live on the engine singleton. Unlike the adaptable ones, no
                // isolated copy exists, so every instance sees the same object.
                EnsureStaticActivation();
                return UAEasyClientEngine.Instance.SharedParameters;
            }
            set
            {
                EnsureStaticActivation();
                // The setter replaces the engine's shared parameters for the whole process.
                UAEasyClientEngine.Instance.SharedParameters = value;
            }
        }

        /// <summary>
        /// Clears the internal record of validated certificates.
        /// </summary>
        /// <remarks>
        /// <para>
        /// OPC UA client maintains an internal record of validated server certificates.
        /// This means that when a certificate is observed for the second time (regardless on which endpoint),
        /// it is, in certain situations, accepted as valid, without checking with the system certificate store.
        /// This clearing affects all client objects in the current process.</para>
        /// </remarks>
        public static void ClearValidatedCertificates()
        {
            EnsureStaticActivation();
            // The record is held by the engine singleton, so this clears it for every client in
            // the process.
            UAEasyClientEngine.Instance.ClearValidatedCertificates();
        }

        /// <summary>
        /// Closes all connections to OPC UA servers from this OPC UA client component.
        /// </summary>
        /// <remarks>
        /// <para>
        /// This method affects all client objects in the current process.</para>
        /// </remarks>
        public static void CloseAll()
        {
            EnsureStaticActivation();
            // The engine closes connections for all registered clients, not only for one instance.
            UAEasyClientEngine.Instance.ForceClosure();
        }

        /// <summary>
        /// Installs the SDK client application instance certificate in the local application's default directory.
        /// </summary>
        /// <remarks>
        /// <para>This method is useful if the local application is to be deployed.
        /// For example, if the local application is an OPC UA client, the issuing body
        /// such as certificate authority will typically want a predictable location of the software's
        /// certificate for verifying purposes.</para>
        /// </remarks>
        /// <exception cref="UAException"><see cref="UAException.InnerException"/> type: <see cref="ServiceResultException"/></exception>
        public static void Install()
        {
            EnsureStaticActivation();
            // InstallApplication reports failure as a returned exception rather than throwing. A
            // non-null result is wrapped in UAException and thrown here, and null means success.
            var exception = UAEasyClientEngine.Instance.InstallApplication();
            if (exception != null)
                throw UAException.Create(exception);
        }

        /// <summary>
        /// Forces retrial of connections to OPC UA servers based on their connection parameters
        /// (<see cref="EasyUAClientAdaptableParameters.ConnectionParameters"/>).
        /// </summary>
        /// <remarks>
        /// <para>
        /// This method affects all client objects in the current process.</para>
        /// </remarks>
        public static void RetryAll()
        {
            EnsureStaticActivation();
            // Retries are forced at engine level, so every client's connections are affected.
            UAEasyClientEngine.Instance.ForceRetrial();
        }

        /// <summary>
        /// Removes the SDK client application instance certificate from the local application's
        /// default directory.
        /// </summary>
        public static void Uninstall()
        {
            EnsureStaticActivation();
            // Activation runs first, as in every static entry point, then the engine removes the
            // certificate.
            UAEasyClientEngine.Instance.UninstallApplication();
        }

        /// <summary>
        /// Occurs when a log entry is generated.
        /// </summary>
        [field: NonSerialized]
        public static event LogEntryEventHandler LogEntry;

        #endregion

        #region Event receivers

        /// <summary>
        /// Hooked once in HookStaticEventHandlers. It only traces the engine's new Connected value
        /// at information level and changes no state.
        /// </summary>
        private static void EasyClientEngineOnConnectedChanged([NotNull] object sender, [NotNull] EventArgs eventArgs)
        {
            var engine = (UAEasyClientEngine)sender;
            TraceSource.SafeTraceInformation("{0} connected changed: {1}",
                nameof(NetSdkEasyUAClient), engine.Connected);
        }

        /// <summary>
        /// Traces whether the engine's exception has become null. For example, a reset
        /// EngineException logs "success: True".
        /// </summary>
        private static void EasyClientEngineOnEngineExceptionChanged([NotNull] object sender,
            [NotNull] EventArgs eventArgs)
        {
            var engine = (UAEasyClientEngine)sender;
            TraceSource.SafeTraceInformation("{0} engine exception changed, success: {1}",
                nameof(NetSdkEasyUAClient), engine.EngineException == null);
        }

        #endregion

        #region Utility constructs

        /// <summary>
        /// Mutates the exception in place, adding a hint when a service exception reports
        /// BadRequestTimeout. Any other exception type or status code is left untouched. Callers
        /// still wrap and throw the exception afterwards.
        /// </summary>
        private static void EnhanceLocalDiscoveryException([NotNull] Exception exception)
        {
            if (exception is UAServiceException serviceException)
            {
                // The status value is reinterpreted as UACodeBits inside unchecked, so the
                // conversion cannot raise an overflow even when the build enables checked
                // arithmetic.
                var serviceResult = unchecked((UACodeBits)serviceException.ServiceResult);
                if (serviceResult == UACodeBits.BadRequestTimeout)
                    serviceException.AddDetail("It is possible that neither LDS nor LDS-ME is installed on the discovery host, or that its ports are blocked by the firewall.");
            }
        }

        /// <summary>
        /// Same pattern as the local variant, with a second hint for BadSecureChannelClosed, which
        /// on the network path points to a discovery server that lacks the multicast extension.
        /// </summary>
        private static void EnhanceNetworkDiscoveryException([NotNull] Exception exception)
        {
            if (exception is UAServiceException serviceException)
            {
                var serviceResult = unchecked((UACodeBits)serviceException.ServiceResult);
                if (serviceResult == UACodeBits.BadRequestTimeout)
                    serviceException.AddDetail("It is possible that neither LDS nor LDS-ME is installed on the discovery host, or that its ports are blocked by the firewall.");
                else if (serviceResult == UACodeBits.BadSecureChannelClosed)
                    serviceException.AddDetail("It is possible that the discovery server installed on the host is LDS but not LDS-ME.");
            }
        }

        #endregion

        #region Private constants

        /// <summary>
        /// Used both to fetch the trace source and in the attributes that declare its switch and
        /// default level.
        /// </summary>
        private const string TraceSourceName = "BriviNex.EasyOpc.UA.NetSdkEasyUAClient";
        /// <summary>
        /// Names the boolean switch that decides, per constructed instance, whether the
        /// client/server application object is wrapped for tracing.
        /// </summary>
        private const string ClientServerApplicationSwitchName = "BriviNex.EasyOpc.UA.NetSdkEasyUAClient.ClientServerApplication";

        /// <summary>
        /// Trace source for diagnostics.
        /// </summary>
        [SwitchDefault(TraceSourceName, "Error")]
        [Switch(TraceSourceName, typeof(SourceSwitch), SwitchDescription = "OPC UA client based on OPC Foundation SDK.")]
        [TraceSource(TraceSourceName)]
        [NotNull]
        internal static TraceSource TraceSource { get; } =
            TraceSourceManager.Instance.ProtectedGetTraceSource(TraceSourceName);

        /// <summary>
        /// Declared default "0" means false, so the server application object is traced only when
        /// the switch is turned on in configuration.
        /// </summary>
        [SwitchDefault(ClientServerApplicationSwitchName, "0")]
        [Switch(ClientServerApplicationSwitchName, typeof(BooleanSwitch), SwitchDescription = "Trace client/server application in .NET SDK OPC UA client.")]
        [NotNull]
        private static BooleanSwitch ClientServerApplicationSwitch { get; } =
            SwitchManager.Instance.ProtectedGetBooleanSwitch(ClientServerApplicationSwitchName);

        #endregion

        #region Private fields

        /// <summary>
        /// Read and written only under the SerializeStaticActivation lock in
        /// EnsureStaticActivation.
        /// </summary>
        private static bool _staticActivated;
        /// <summary>
        /// Private lock object, so no outside code can lock on it and interfere with activation.
        /// </summary>
        [NotNull] private static readonly object SerializeStaticActivation = new object();

        #endregion

        #region Instance fields

        /// <summary>
        /// Held for the instance lifetime; exposed to the engine only through
        /// EffectiveAliasResolver when Isolated is true.
        /// </summary>
        [NotNull]
        private readonly AliasResolver<UserIdentity> _aliasResolver;

        /// <summary>
        /// Set once in the constructor to the engine singleton. FreeUnmanagedObjects and
        /// InternalUnsubscribeAllMonitoredItems still test it for null before use.
        /// </summary>
        private readonly UAEasyClientEngine _clientEngine;
        [NotNull] private readonly NetSdkEasyUAClientConnectionControl _clientConnectionControl;
        [NotNull] private readonly NetSdkEasyUAClientNodeRegistration _clientNodeRegistration;
        [NotNull] private readonly IEasyUAClientServerApplication _clientServerApplication;
        [NotNull] private readonly NetSdkEasyUAClientStackAccess _clientStackAccess;

        /// <summary>
        /// Maps each handle returned by the engine for this instance to the arguments it was
        /// subscribed with. Subscribe adds entries, unsubscribe removes them, and freeing the
        /// object clears it. GetMonitoredItemArgumentsDictionary returns this object itself.
        /// </summary>
        [ElementsNotNull]
        [NotNull]
        private readonly EasyUAMonitoredItemArgumentsDictionary _monitoredItemArgumentDictionary = new EasyUAMonitoredItemArgumentsDictionary();

        #endregion

        #region Private properties

        /// <summary>
        /// Client engine serving this client.
        /// </summary>
        [NotNull]
        internal UAEasyClientEngine ClientEngine
        {
            // Side-effect free getter, so callers may read it repeatedly.
            [Pure]
            get => this._clientEngine;
        }

        #endregion

        #region Utility constructs

        /// <summary>
        /// Ensures that the object has been static activated.
        /// </summary>
        private static void EnsureStaticActivation()
        {
            // The lock serializes first-time activation across threads. The flag is set before
            // StaticActivate runs, so a reentrant call on the same thread during activation sees
            // true and does not recurse. It also means a failing activation is not attempted again
            // by later calls.
            lock (SerializeStaticActivation)
            {
                if (!_staticActivated)
                {
                    _staticActivated = true;
                    StaticActivate();
                }
            }
        }

        /// <summary>
        /// Hooks the static event handlers.
        /// </summary>
        private static void HookStaticEventHandlers()
        {
            // Both log sources funnel into LogOnLogEntry and from there into the static LogEntry
            // event. Because activation is guarded, each handler is attached once per process.
            BriviNex.BaseLib.Internal.BriviNexEventSource.Log.LogEntry += LogOnLogEntry;
            UAClientEngineBase.StaticEventSource.LogEntry += LogOnLogEntry;
            // Engine state changes are only traced by the handlers below; they do not reach
            // instance events.
            UAEasyClientEngine.Instance.ConnectedChanged += EasyClientEngineOnConnectedChanged;
            UAEasyClientEngine.Instance.EngineExceptionChanged += EasyClientEngineOnEngineExceptionChanged;
        }

        /// <summary>
        /// Handles the log entry event.
        /// </summary>
        private static void LogOnLogEntry([NotNull] object sender, [NotNull] LogEntryEventArgs logEntryEventArgs)
        {
            // Re-raises with typeof(NetSdkEasyUAClient) as sender, replacing the original source.
            // With no subscribers nothing happens.
            LogEntry?.Invoke(typeof(NetSdkEasyUAClient), logEntryEventArgs);
        }

        /// <summary>
        /// Static activation.
        /// </summary>
        private static void StaticActivate()
        {
            // The SDK is prepared before the handlers are hooked, since hooking reaches
            // UAEasyClientEngine.Instance.
            GlobalUtilities.PrepareSdk();
            HookStaticEventHandlers();
        }

        #endregion

        #region IEasyUAClient implementation

        #region Properties

        /// <summary>
        /// Parameters characterizing initial setup of the component.
        /// </summary>
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Content)]
        [InvalidValue(null, typeof(ArgumentNullException))]
        [PropertyBehavior(true)]
        [ValidValues(typeof(EasyUAClientInstanceParameters))]
        [ValidValues("BriviNex.EasyOpcFactory.UA.Engine.EasyUAClientInstanceParametersInstances, BriviNex.EasyOpcFactory, Version=5.83.1181.1, Culture=neutral, PublicKeyToken=c45dd07c296c13ff")]
        // ReSharper disable once ConvertToAutoProperty
        public EasyUAClientInstanceParameters InstanceParameters
        {
            // Plain backing-field access. The initializer guarantees a default object before any
            // set.
            get => this._instanceParameters;
            set => this._instanceParameters = value;
        }
        /// <summary>
        /// Starts with a default parameter object so the getter never returns null on a fresh
        /// instance.
        /// </summary>
        [NotNull] [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private EasyUAClientInstanceParameters _instanceParameters = new EasyUAClientInstanceParameters();


        /// <summary>
        /// Determines whether the client object uses its own isolated parameters.
        /// </summary>
        [PropertyBehavior(true)]
        [ValidValue(false)]
        [ValidValue(true)]
        public bool Isolated { get; set; }

        /// <summary>
        /// Adaptable parameters for isolated client objects.
        /// </summary>
        [InvalidValue(null, typeof(ArgumentNullException))]
        [PropertyBehavior(true)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Content)]
        [ValidValues(typeof(EasyUAClientAdaptableParameters))]
        [ValidValues("BriviNex.EasyOpcFactory.UA.Engine.EasyUAClientAdaptableParametersInstances, BriviNex.EasyOpcFactory, Version=5.83.1181.1, Culture=neutral, PublicKeyToken=c45dd07c296c13ff")]
        public EasyUAClientAdaptableParameters IsolatedParameters
        {
            // Returns the same instance for the whole object lifetime, because the field is
            // readonly.
            get => this._isolatedParameters;
            // The readonly field cannot be replaced, so the setter hands the existing object and
            // the new value to Reflected.PropertiesAssign, and the getter keeps returning the
            // original instance.
            set => Reflected.PropertiesAssign(this._isolatedParameters, value);
        }
        /// <summary>
        /// Created with defaults and used by engine calls only while Isolated is true.
        /// </summary>
        [NotNull] [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private readonly EasyUAClientAdaptableParameters _isolatedParameters = new EasyUAClientAdaptableParameters();

        [CanBeNull]
        internal AliasResolver<UserIdentity> EffectiveAliasResolver
        {
            // Non-isolated clients pass null, so the instance's alias provider affects engine
            // calls only in isolated mode.
            get => this.Isolated ? this._aliasResolver : null;
        }

        [NotNull]
        internal EasyUAClientAdaptableParameters EffectiveAdaptableParameters
        {
            // Selects per call, so flipping Isolated takes effect on the next operation. Example:
            // Isolated false reads the engine's AdaptableParameters, the same object the static
            // AdaptableParameters property returns.
            get => this.Isolated ? this._isolatedParameters : this.ClientEngine.AdaptableParameters;
        }

        #endregion

        #region Events

        /// <summary>
        /// Handler of data-change notifications.
        /// </summary>
        [field: NonSerialized]
        public event EasyUADataChangeNotificationEventHandler DataChangeNotification;

        /// <summary>
        /// Handler of event notifications.
        /// </summary>
        [field: NonSerialized]
        public event EasyUAEventNotificationEventHandler EventNotification;

        /// <summary>
        /// Occurs when there is an error reported on the subscription stream used for eventing.
        /// </summary>
        [field: NonSerialized]
        public event FailureEventHandler EventingFailure;

        /// <summary>
        /// Handler of server condition changes.
        /// </summary>
        [field: NonSerialized]
        public event EasyUAServerConditionChangedEventHandler ServerConditionChanged;

        #endregion

        #region Methods

        /// <summary>
        /// Browses multiple nodes on OPC UA servers that correspond to the given browse arguments.
        /// </summary>
        /// <exception cref="UAException"><see cref="UAException.InnerException"/> type: <see cref="ServiceResultException"/></exception>
        public UANodeElementCollectionResult[] BrowseMultiple(UABrowseArguments[] browseArgumentsArray)
        {
            // Goes through InternalBrowseMultipleNodes rather than straight to the engine, so
            // arguments that imply an empty result skip the server.
            return this.DisposeGuardNotNull(() => this.InternalBrowseMultipleNodes(browseArgumentsArray));
        }

        /// <summary>
        /// Invokes multiple method calls on objects on OPC UA servers.
        /// </summary>
        /// <exception cref="UAException"><see cref="UAException.InnerException"/> type: <see cref="ServiceResultException"/></exception>
        public ValueArrayResult[] CallMultipleMethods(UACallArguments[] callArgumentsArray)
        {
            // Arguments pass to the engine unchanged, together with the parameters and resolver
            // chosen by Isolated at the moment of the call.
            return this.DisposeGuardNotNull(() => this.ClientEngine.CallMethods(callArgumentsArray,
                this.EffectiveAdaptableParameters, this.EffectiveAliasResolver));
        }

        /// <summary>
        /// Changes existing monitored item subscriptions according to the given arguments collection.
        /// </summary>
        public void ChangeMultipleMonitoredItemSubscriptions(EasyUASubscriptionChangeArguments[] subscriptionChangeArgumentsArray)
        {
            this.DisposeGuard(() =>
            {
                // Passes this so the engine can locate monitored items that belong to this client.
                this.ClientEngine.ChangeMonitoredItems(this, subscriptionChangeArgumentsArray);
            });
        }

        /// <summary>
        /// Discovers applications as specified by the discovery query.
        /// </summary>
        /// <exception cref="UAException"><see cref="UAException.InnerException"/> type: <see cref="ServiceResultException"/></exception>
        public UADiscoveryElementCollection Discover(UADiscoveryQuery discoveryQuery)
        {
            // Unsupported query types surface as NotSupportedException from
            // InternalDiscoverApplications.
            return this.DisposeGuardNotNull(() => this.InternalDiscoverApplications(discoveryQuery));
        }

        /// <summary>
        /// Returns arguments of the specified monitored item subscription.
        /// </summary>
        public EasyUAMonitoredItemArguments GetMonitoredItemArguments(int handle)
        {
            // Returns a new arguments object built from the engine's entry, so the engine is the
            // source of truth for the handle.
            return this.DisposeGuardNotNull(() => this.InternalGetMonitoredItemArguments(handle));
        }

        /// <summary>
        /// Returns a dictionary containing all active monitored item subscriptions and their arguments.
        /// </summary>
        public EasyUAMonitoredItemArgumentsDictionary GetMonitoredItemArgumentsDictionary()
        {
            // Hands out the live dictionary instance, so later subscribe and unsubscribe calls
            // change what a caller already holds.
            return this.DisposeGuardNotNull(() => this._monitoredItemArgumentDictionary);
        }

        /// <summary>
        /// Determines whether the given monitored item subscription handle is known (active) on the component.
        /// </summary>
        public bool IsKnownMonitoredItemSubscriptionHandle(int handle)
        {
            // Asks the engine rather than the local dictionary, so the answer reflects the
            // engine's records for this client.
            return this.DisposeGuardNotNull(() => this.InternalIsKnownMonitoredItemSubscriptionHandle(handle));
        }

        /// <summary>
        /// Gets the service object of the specified type.
        /// </summary>
        /// <param name="serviceType">The type of the service to get.</param>
        /// <remarks>
        /// <para>This is part of the standard IServiceProvider pattern.</para>
        /// </remarks>
        [CanBeNull]
        public object GetService([NotNull] Type serviceType)
        {
            // Not wrapped in DisposeGuard, so it still answers after disposal. Unknown types yield
            // null.
            return this.InternalGetService(serviceType);
        }

        /// <summary>
        /// Gets the service object of the specified type.
        /// </summary>
        /// <param name="serviceType">The type of the service to get.</param>
        /// <remarks>
        /// <para>This is similar to the standard IServiceProvider pattern, but throws an exception instead of returning
        /// null, if the service is not available.</para>
        /// </remarks>
        /// <exception cref="InvalidOperationException">Required service is not available.</exception>
        [NotNull]
        public object GetRequiredService([NotNull] Type serviceType)
        {
            // Same lookup as GetService, but null becomes an InvalidOperationException naming the
            // requested type.
            var serviceObject = this.InternalGetService(serviceType);
            if (serviceObject == null)
            {
                throw new InvalidOperationException(
                    $"Required service of type \"{serviceType}\" is not available from the .NET SDK OPC UA client.")
                    .SetErrorId("BriviNex.{D1DAE6C4}");
            }
            return serviceObject;
        }

        /// <summary>
        /// Reads multiple OPC UA attributes from OPC UA servers.
        /// </summary>
        /// <exception cref="UAException"><see cref="UAException.InnerException"/> type: <see cref="ServiceResultException"/></exception>
        public UAAttributeDataResult[] ReadMultiple(UAReadArguments[] readArgumentsArray)
        {
            // Reads go straight to the engine with the effective parameters and resolver.
            return this.DisposeGuardNotNull(() => this.ClientEngine.ReadAttributes(readArgumentsArray,
                this.EffectiveAdaptableParameters, this.EffectiveAliasResolver));
        }

        /// <summary>
        /// Sets subscriptions of multiple monitored items on the OPC UA servers.
        /// </summary>
        /// <exception cref="UAException"><see cref="UAException.InnerException"/> type: <see cref="ServiceResultException"/></exception>
        public int[] SubscribeMultipleMonitoredItems(EasyUAMonitoredItemArguments[] monitoredItemArgumentsArray)
        {
            // The helper records each returned handle in the local dictionary before handing the
            // array back.
            return this.DisposeGuardNotNull(() => this.InternalSubscribeMultipleMonitoredItems(monitoredItemArgumentsArray));
        }

        /// <summary>
        /// Pulls several data-change notifications.
        /// </summary>
        /// <remarks>
        /// <para>
        /// The data-change notification queue is not supported any longer, and this method always throws
        /// <see cref="NotSupportedException"/>. Notifications are delivered through callbacks and events.
        /// </para>
        /// </remarks>
        [Throws(typeof(ArgumentOutOfRangeException))]
        public EasyUADataChangeNotificationEventArgs[] PullMultipleDataChangeNotifications(
            [ValueLimits(1, Int32.MaxValue)] int maximumCount, [ValueLimits(-1, Int32.MaxValue)] int millisecondsTimeout)
        {
            // Thrown before any argument is looked at, so the declared value limits are never
            // checked here.
            throw new NotSupportedException().SetErrorId("BriviNex.{F801C456}");
        }

        /// <summary>
        /// Pulls several event notifications.
        /// </summary>
        /// <remarks>
        /// <para>
        /// The event notification queue is not supported any longer, and this method always throws
        /// <see cref="NotSupportedException"/>. Notifications are delivered through callbacks and events.
        /// </para>
        /// </remarks>
        [Throws(typeof(ArgumentOutOfRangeException))]
        public EasyUAEventNotificationEventArgs[] PullMultipleEventNotifications(
            [ValueLimits(1, Int32.MaxValue)] int maximumCount, [ValueLimits(-1, Int32.MaxValue)] int millisecondsTimeout)
        {
            // As with data changes, the call throws regardless of its arguments.
            throw new NotSupportedException().SetErrorId("BriviNex.{8F330F06}");
        }

        /// <summary>
        /// Unsubscribes handles of specified monitored item subscriptions.
        /// </summary>
        public void UnsubscribeMultipleMonitoredItems(IEnumerable<int> handlesToUnsubscribe)
        {
            // The guard keeps a disposed object from being used; the helper updates both the
            // engine and the local dictionary.
            this.DisposeGuard(() => this.InternalUnsubscribeMultipleMonitoredItems(handlesToUnsubscribe));
        }

        /// <summary>
        /// Unsubscribes all monitored item subscriptions.
        /// </summary>
        public void UnsubscribeAllMonitoredItems()
        {
            // Unsubscribes exactly the handles recorded in the local dictionary for this instance.
            this.DisposeGuard(() => this.InternalUnsubscribeAllMonitoredItems());
        }

        /// <summary>
        /// Writes multiple attributes to the OPC UA servers.
        /// </summary>
        /// <exception cref="UAException"><see cref="UAException.InnerException"/> type: <see cref="ServiceResultException"/></exception>
        public UAWriteResult[] WriteMultiple(UAWriteArguments[] writeArgumentsArray)
        {
            // Writes use the same effective parameters and resolver selection as reads.
            return this.DisposeGuardNotNull(() => this.ClientEngine.WriteAttributes(writeArgumentsArray,
                this.EffectiveAdaptableParameters, this.EffectiveAliasResolver));
        }

        #endregion

        #region Properties

        /// <summary>
        /// The <see cref="PullDataChangeNotificationQueueCapacity"/> property.
        /// </summary>
        public int PullDataChangeNotificationQueueCapacity
        {
            // Stores and returns the value as set; no range is enforced.
            get => this._pullDataChangeNotificationQueueCapacity;
            set => this._pullDataChangeNotificationQueueCapacity = value;
        }

        /// <summary>
        /// The <see cref="PullEventNotificationQueueCapacity"/> property.
        /// </summary>
        public int PullEventNotificationQueueCapacity
        {
            get => this._pullEventNotificationQueueCapacity;
            set => this._pullEventNotificationQueueCapacity = value;
        }

        /// <summary>
        /// The <see cref="PullServerConditionChangedQueueCapacity"/> property.
        /// </summary>
        public int PullServerConditionChangedQueueCapacity
        {
            get => this._pullServerConditionChangedQueueCapacity;
            set => this._pullServerConditionChangedQueueCapacity = value;
        }

        #endregion

        #region Methods

        /// <summary>
        /// Pulls several server condition changes.
        /// </summary>
        /// <remarks>
        /// <para>
        /// The server condition change queue is not supported any longer, and this method always throws
        /// <see cref="NotSupportedException"/>. Server condition changes are delivered through events.
        /// </para>
        /// </remarks>
        [Throws(typeof(ArgumentOutOfRangeException))]
        public EasyUAServerConditionChangedEventArgs[] PullMultipleServerConditionChanges(
            [ValueLimits(1, Int32.MaxValue)] int maximumCount, [ValueLimits(-1, Int32.MaxValue)] int millisecondsTimeout)
        {
            // Throws for every argument combination, like the other pull methods.
            throw new NotSupportedException().SetErrorId("BriviNex.{9E49B44C}");
        }

        #endregion

        #endregion

        #region Overridden class methods

        /// <summary>
        /// Frees unmanaged resources.
        /// </summary>
        protected override void FreeUnmanagedObjects()
        {
            // Subscriptions are removed while the instance is still registered with the engine,
            // then its connection locks are released, and unregistering comes last, so the engine
            // still recognises the client during cleanup.
            this.InternalUnsubscribeAllMonitoredItems();
            var engine = this.ClientEngine;
            // Guards against an unset engine field before using it.
            if (engine != null)
            {
                engine.UnlockAllConnections(this);
                engine.UnregisterClient(this);
            }
        }

        #endregion

        #region Raising events

        /// <summary>
        /// Raises a data-change notification event.
        /// </summary>
        internal void RaiseDataChangeNotification([NotNull] EasyUADataChangeNotificationEventArgs eventArgs)
        {
            // The trace label omits the attribute id when it is Value. Example: a Value item
            // traces as "E", "N", while another attribute traces as "E", "N", "A".
            var arguments = eventArgs.Arguments;
            TraceSource.SafeTraceEvent(TraceEventType.Verbose, 0, "Raising data change notification for {0}: {1}",
                String.Format(CultureInfo.InvariantCulture, arguments.AttributeId == UAAttributeId.Value ? "\"{0}\", \"{1}\"" : "\"{0}\", \"{1}\", \"{2}\"",
                    arguments.EndpointDescriptor, arguments.NodeDescriptor, arguments.AttributeId),
                eventArgs);
            // The per-item callback from the subscription arguments runs before the instance-wide
            // event, both with this as sender. If the callback throws, the event is not raised.
            this.RaiseDataChangeNotification(arguments.DataChangeCallback, eventArgs);
            this.RaiseDataChangeNotification(this.DataChangeNotification, eventArgs);
        }

        /// <summary>
        /// Raises an event notification event.
        /// </summary>
        internal void RaiseEventNotification([NotNull] EasyUAEventNotificationEventArgs eventArgs)
        {
            // Same formatting rule as data changes, with EventNotifier as the attribute that drops
            // the third part.
            var arguments = eventArgs.Arguments;
            TraceSource.SafeTraceEvent(TraceEventType.Verbose, 0, "Raising event notification for {0}: {1}",
                 String.Format(CultureInfo.InvariantCulture, arguments.AttributeId == UAAttributeId.EventNotifier ? "\"{0}\", \"{1}\"" : "\"{0}\", \"{1}\", \"{2}\"",
                    arguments.EndpointDescriptor, arguments.NodeDescriptor, arguments.AttributeId),
                eventArgs);
            // Per-item event callback first, then the EventNotification event.
            this.RaiseEventNotification(arguments.EventCallback, eventArgs);
            this.RaiseEventNotification(this.EventNotification, eventArgs);
        }

        /// <summary>
        /// Raises a server condition changed event.
        /// </summary>
        internal void RaiseServerConditionChanged([NotNull] EasyUAServerConditionChangedEventArgs eventArgs)
        {
            // No per-item callback exists for condition changes; only the instance event is
            // raised, and nothing happens without subscribers.
            TraceSource.SafeTraceInformation("Raising server condition changed: {0}", eventArgs);
            this.ServerConditionChanged?.Invoke(this, eventArgs);
        }

        #endregion

        #region Implementation overrides

        [NotNull]
        [ThrowsNothing]
        private IEasyUAClientServerApplication
            CreateClientServerApplication([NotNull] IEasyUAClient client, bool trace)
        {
            // Wraps the engine's SDK application object together with the client it should act
            // for.
            IEasyUAClientServerApplication result =
                new NetSdkEasyUAClientServerApplication(client, this.ClientEngine.SdkClientServerApplication);
            // With tracing on, the object is replaced by its traced wrapper, so GetService hands
            // out the wrapper.
            if (trace)
                result = result.Trace();
            return result;
        }

        [ItemNotNull, NotNull]
        private UADiscoveryElementCollection DiscoverFlatGlobalApplicationsUsingQueryServers(
            [NotNull] UAEndpointDescriptor gdsEndpointDescriptor, [NotNull] UAQueryApplicationsFilter queryApplicationsFilter)
        {
            // Each flag is a bit test. Example: ApplicationTypes = Server | DiscoveryServer sets
            // both, and the filter below keeps an element that passes either test.
            var mustBeServer = (queryApplicationsFilter.ApplicationTypes & UAApplicationTypes.Server) != 0;
            var mustBeDiscoveryServer = (queryApplicationsFilter.ApplicationTypes & UAApplicationTypes.DiscoveryServer) != 0;

            // The filter's capability list becomes the required capability set for the server
            // query.
            var requiredServerCapabilities = new StringSet(queryApplicationsFilter.ServerCapabilities);
            DateTime lastCounterResetTime;
            UAServerOnNetwork[] servers;
            // Asks the GDS for servers matching name, application URI, product URI and
            // capabilities. Under the OPC UA QueryServers service the two zero values are the
            // starting record id and maximum record count, where zero means no limit. The counter
            // reset time is received but not used.
            this.AsGlobalDiscoveryClient().QueryServers(gdsEndpointDescriptor, 0L, 0L,
                queryApplicationsFilter.ApplicationName, queryApplicationsFilter.ApplicationUriString,
                queryApplicationsFilter.ProductUriString, requiredServerCapabilities, out lastCounterResetTime, out servers);
            // The GDS URL is recorded as the origin of every element built from this response.
            var from = gdsEndpointDescriptor.UrlString;
            var discoverySession = new UADiscoverySession(from);
            var discoveryElements = UADiscoverySession.MakeDiscoveryElementCollection(discoverySession.MakeServerOnNetworkDictionary(servers, true, from));
            // Without either bit, every returned element is kept.
            if (mustBeServer || mustBeDiscoveryServer)
            {
                discoveryElements = new UADiscoveryElementCollection(discoveryElements
                    .Where(discoveryElement =>
                    {
                        // An element whose capability answer is null counts as not having LDS.
                        // Example: with only the Server bit set, such an element is kept, while
                        // one reporting LDS is dropped.
                        var hasLdsCapability = discoveryElement.HasCapability("LDS") ?? false;
                        var mayBeServer = !hasLdsCapability;
                        // Requiring Server excludes elements that have the LDS capability. If both
                        // bits are set, an element is kept when it passes either test.
                        if (mustBeServer && mayBeServer)
                            return true;
                        if (mustBeDiscoveryServer && hasLdsCapability)
                            return true;
                        return false;
                    }));
            }
            return discoveryElements;
        }

        [ItemNotNull, NotNull]
        private List<UAApplicationDescription> DiscoverGlobalApplicationsUsingQueryApplications(
            [NotNull] UAEndpointDescriptor gdsEndpointDescriptor, [NotNull] UAQueryApplicationsFilter queryApplicationsFilter)
        {
            // Same capability conversion as the QueryServers path.
            var requiredServerCapabilities = new StringSet(queryApplicationsFilter.ServerCapabilities);
            UAApplicationDescription[] applicationDescriptions;
            DateTime lastCounterResetTime;
            long nextRecordId;
            // Unlike QueryServers, this query also filters by application type, so client
            // applications can be returned. The reset time and next record id are received but not
            // used.
            this.AsGlobalDiscoveryClient().QueryApplications(gdsEndpointDescriptor, 0L, 0L,
                queryApplicationsFilter.ApplicationName, queryApplicationsFilter.ApplicationUriString,
                queryApplicationsFilter.ApplicationTypes, queryApplicationsFilter.ProductUriString,
                requiredServerCapabilities, out lastCounterResetTime, out nextRecordId, out applicationDescriptions);
            // Flattens the descriptions into a list that DiscoverGlobalApplications edits by
            // removing matched entries.
            return UADiscoverySession.MakeFlatApplicationDescriptionList(applicationDescriptions, true);
        }

        [ItemNotNull, NotNull]
        private UADiscoveryElementCollection DiscoverGlobalApplications(
            [NotNull] UAGlobalApplicationDiscoveryQuery globalApplicationDiscoveryQuery)
        {
            // Runs QueryServers and QueryApplications against the same GDS and merges the results;
            // the call fails only if neither query succeeds.
            var gdsEndpointDescriptor = globalApplicationDiscoveryQuery.GdsEndpointDescriptor;
            var queryApplicationsFilter = globalApplicationDiscoveryQuery.QueryApplicationsFilter;

            var flatDiscoveryElementList = new UADiscoveryElementCollection();
            var exceptions = new List<Exception>();
            // Sign records each query's outcome: Zero means not tried, Positive success, Negative
            // failure.
            Sign queryServersSuccessSign = Sign.Zero; // Zero = not tried, Positive = success, Negative = failure
            // QueryServers is skipped whenever the Client bit is set, leaving QueryServers at Zero
            // and the flat list empty, so results then come only from QueryApplications.
            if ((queryApplicationsFilter.ApplicationTypes & UAApplicationTypes.Client) == 0)
            {
                try
                {
                    flatDiscoveryElementList =
                        this.DiscoverFlatGlobalApplicationsUsingQueryServers(gdsEndpointDescriptor,
                        queryApplicationsFilter);
                    queryServersSuccessSign = Sign.Positive;
                }
                catch (UAException ex)
                {
                    // The inner exception is kept so the final error carries the underlying cause
                    // rather than a second wrapping.
                    exceptions.Add(ex.InnerException);
                    queryServersSuccessSign = Sign.Negative;
                }
            }
            // Stays null when QueryApplications fails; the merge below is skipped in that case, so
            // it is never dereferenced.
            var applicationDescriptions = null as List<UAApplicationDescription>;
            Sign queryApplicationsSuccessSign;
            try
            {
                applicationDescriptions = this.DiscoverGlobalApplicationsUsingQueryApplications(gdsEndpointDescriptor,
                    queryApplicationsFilter);
                queryApplicationsSuccessSign = Sign.Positive;
            }
            catch (UAException ex)
            {
                exceptions.Add(ex.InnerException);
                queryApplicationsSuccessSign = Sign.Negative;
            }
            // Merges only after a successful QueryApplications. If only QueryServers worked, its
            // elements are returned without application details.
            if (queryApplicationsSuccessSign == Sign.Positive)
            {
                foreach (var discoveryElement in flatDiscoveryElementList)
                {
                    string discoveryUriString = discoveryElement.DiscoveryUriString;
                    if (!String.IsNullOrEmpty(discoveryUriString))
                    {
                        // Matches on the description's first discovery URI, either exactly or with
                        // a trailing slash added. Example: a description URI U matches an element
                        // URI U or U/. Descriptions with no discovery URI never match.
                        var applicationDescription = applicationDescriptions.FirstOrDefault(description =>
                        {
                            if (description.DiscoveryUriStrings.Count == 0)
                                return false;
                            var descriptionUriString = description.DiscoveryUriStrings[0];
                            return descriptionUriString == discoveryUriString || descriptionUriString + "/" == discoveryUriString;
                        });
                        if (applicationDescription != null)
                        {
                            // Fills in application details from the matched description. The
                            // application type is OR-combined so bits already set by QueryServers
                            // are kept.
                            discoveryElement.ApplicationUriString = applicationDescription.ApplicationUriString;
                            discoveryElement.ProductUriString = applicationDescription.ProductUriString;
                            discoveryElement.ApplicationType |= applicationDescription.ApplicationType;
                            discoveryElement.DiscoveryProfileUriString = applicationDescription.DiscoveryProfileUriString;
                            discoveryElement.GatewayServerUriString = applicationDescription.GatewayServerUriString;
                            // Removes every description with the same first URI, not just the
                            // matched one, so none of them is added again as a separate element
                            // below.
                            applicationDescriptions.RemoveAll(description =>
                            {
                                if (description.DiscoveryUriStrings.Count == 0)
                                    return false;
                                var descriptionUriString = description.DiscoveryUriStrings[0];
                                return descriptionUriString == discoveryUriString || descriptionUriString + "/" == discoveryUriString;
                            });
                        }
                    }
                }
                // Descriptions that matched no server element are appended as elements of their
                // own.
                flatDiscoveryElementList.AddRange(applicationDescriptions
                    .Select(UADiscoverySession.MakeDiscoveryElement));
            }
            // Throws only if no query succeeded; a skipped QueryServers (Zero) counts as not
            // successful. One collected exception or several are combined by SingleOrAggregate.
            if (queryServersSuccessSign != Sign.Positive && queryApplicationsSuccessSign != Sign.Positive)
                throw UAException.Create(ExceptionUtilities.SingleOrAggregate(exceptions));

            // Flat returns the merged list itself; otherwise it is regrouped by application or
            // server name.
            return globalApplicationDiscoveryQuery.Flat
                ? flatDiscoveryElementList
                : UADiscoveryElementCollection.DeepenByApplicationOrServerName(flatDiscoveryElementList);
        }

        [ItemNotNull, NotNull]
        private UANodeElementCollectionResult[] InternalBrowseMultipleNodes([ItemNotNull, NotNull] UABrowseArguments[] browseArgumentsArray)
        {
            // Arguments whose browse parameters imply an empty result get an empty collection with
            // their own State and never reach the server. The rest go to the engine in one
            // BrowseNodes call with the effective parameters and resolver.
            return browseArgumentsArray.IfThenElse(arguments => arguments.BrowseParameters.ImplyEmptyResult,
                list => list
                    .Select(arguments => new UANodeElementCollectionResult(arguments.State, UANodeElementCollection.Empty)),
                list => this.ClientEngine.BrowseNodes(list.ToArray(), this.EffectiveAdaptableParameters, this.EffectiveAliasResolver));
        }

        [ItemNotNull, NotNull]
        private UADiscoveryElementCollection InternalDiscoverApplications(
            [NotNull] UADiscoveryQuery discoveryQuery)
        {
            // Type patterns pick the helper for each query kind. A null query matches no case and
            // reaches the NotSupportedException, as does any other query type.
            switch (discoveryQuery)
            {
                case UALocalApplicationDiscoveryQuery localApplicationDiscoveryQuery:
                    return this.DiscoverLocalApplications(localApplicationDiscoveryQuery);
                case UALocalEndpointDiscoveryQuery localEndpointDiscoveryQuery:
                    return this.DiscoverLocalEndpoints(localEndpointDiscoveryQuery);
                case UANetworkServerDiscoveryQuery networkServerDiscoveryQuery:
                    return this.DiscoverNetworkServers(networkServerDiscoveryQuery);
                case UAGlobalApplicationDiscoveryQuery globalApplicationDiscoveryQuery:
                    return this.DiscoverGlobalApplications(globalApplicationDiscoveryQuery);
            }
            throw new NotSupportedException()
                .SetErrorId("BriviNex.{56E03152}");
        }

        [NotNull]
        private EasyUAMonitoredItemArguments InternalGetMonitoredItemArguments(int handle)
        {
            // Builds a new arguments object from the engine's entry for this client and handle
            // instead of returning the entry's own object.
            return new EasyUAMonitoredItemArguments(this.ClientEngine.GetMonitoredItemEntry(this, handle).MonitoredItemArguments);
        }

        private bool InternalIsKnownMonitoredItemSubscriptionHandle(int handle)
        {
            // Asks the engine for an entry scoped to this client, so a handle owned by another
            // instance is not reported as known here.
            return this.ClientEngine.HasMonitoredItemEntry(this, handle);
        }

        [NotNull]
        private int[] InternalSubscribeMultipleMonitoredItems(
            [ItemNotNull, NotNull] EasyUAMonitoredItemArguments[] monitoredItemArgumentsArray)
        {
            // Subscribes through the engine, which returns handles index-aligned with the
            // arguments array.
            var handlesArray = this.ClientEngine.SubscribeMonitoredItems(this, monitoredItemArgumentsArray,
                this.EffectiveAdaptableParameters, this.EffectiveAliasResolver);
            // Records each handle with its arguments so that unsubscribe-all and disposal can find
            // everything this instance created.
            for (var index = 0; index < monitoredItemArgumentsArray.Length; index++)
            {
                var handle = handlesArray[index];
                this._monitoredItemArgumentDictionary.AddNew(handle,
                    monitoredItemArgumentsArray[index]);
            }
            return handlesArray;
        }

        private void InternalUnsubscribeMultipleMonitoredItems(
            [NotNull] IEnumerable<int> handlesToUnsubscribe)
        {
            // Materializes the sequence once so the engine call and the local removal see the same
            // handles, and an int[] is reused rather than copied.
            var handlesArray = handlesToUnsubscribe as int[] ?? handlesToUnsubscribe.ToArray();
            // After the engine is disposed the engine call is skipped, but local entries are still
            // removed so the dictionary does not keep stale handles.
            if (!this.ClientEngine.IsDisposed)
                this.ClientEngine.UnsubscribeMonitoredItems(this, handlesArray.ToArray());
            foreach (var handle in handlesArray)
                this._monitoredItemArgumentDictionary.RemoveExisting(handle);
        }

        private void InternalUnsubscribeAllMonitoredItems()
        {
            // The null-conditional comparison skips the engine when it is either null or disposed.
            // The dictionary is cleared in every case, so repeated calls are harmless.
            if (this.ClientEngine?.IsDisposed == false)
                this.ClientEngine.UnsubscribeMonitoredItems(this, this._monitoredItemArgumentDictionary.Keys.ToArray());
            this._monitoredItemArgumentDictionary.Clear();
        }

        [ItemNotNull, NotNull]
        private UADiscoveryElementCollection DiscoverLocalApplications(
            [NotNull] UALocalApplicationDiscoveryQuery localApplicationDiscoveryQuery)
        {
            // A query is valid when exactly one of the two sources is given. Example: host set
            // with no URIs is valid; both set, or neither, is not.
            bool IsValid(UALdsDiscoveryQuery query)
            {
                var hasDiscoveryHost = !String.IsNullOrEmpty(query.DiscoveryHost);
                var hasDiscoveryUriStrings = query.DiscoveryUriStrings.Count != 0;
                return hasDiscoveryHost != hasDiscoveryUriStrings;
            }

            // The two checks below cover the two ways the rule can fail, each with its own message
            // and error id.
            if (!IsValid(localApplicationDiscoveryQuery))
            {
                if (String.IsNullOrEmpty(localApplicationDiscoveryQuery.DiscoveryHost) && localApplicationDiscoveryQuery.DiscoveryUriStrings.Count == 0)
                {
                    throw UAException.Create(new ArgumentException("There is no discovery host and there are no discovery URI strings in the OPC UA local application discovery query.",
                            nameof(localApplicationDiscoveryQuery))
                            .SetErrorId("BriviNex.{0B763096}"));
                }

                if (!String.IsNullOrEmpty(localApplicationDiscoveryQuery.DiscoveryHost) && localApplicationDiscoveryQuery.DiscoveryUriStrings.Count != 0)
                {
                    throw UAException.Create(new ArgumentException("The OPC UA local application discovery query contains both the discovery host and the discovery endpoint URIs.",
                            nameof(localApplicationDiscoveryQuery))
                            .SetErrorId("BriviNex.{D692148B}"));
                }

                throw UAException.Create(new ArgumentException("The OPC UA local application discovery query is not valid.",
                        nameof(localApplicationDiscoveryQuery))
                        .SetErrorId("BriviNex.{7ADBD737}"));
            }

            // A host leads to DiscoverApplications, which also takes the host parameters;
            // otherwise the explicit URIs go to FindApplications without them.
            if (!String.IsNullOrEmpty(localApplicationDiscoveryQuery.DiscoveryHost))
            {
                // The engine reports failure by returning an exception; it is given a timeout hint
                // when it applies and then thrown as UAException.
                var exception = this.ClientEngine.DiscoverApplications(
                    localApplicationDiscoveryQuery.DiscoveryHost,
                    this.EffectiveAdaptableParameters.HostParameters,
                    this.EffectiveAdaptableParameters.DiscoveryParameters,
                    localApplicationDiscoveryQuery.ApplicationTypes,
                    localApplicationDiscoveryQuery.Flat, out var discoveryElementCollection);
                if (exception != null)
                {
                    EnhanceLocalDiscoveryException(exception);
                    throw UAException.Create(exception);
                }
                return discoveryElementCollection;
            }

            {
                // The URI-based path uses the same exception handling as the host path.
                var exception = this.ClientEngine.FindApplications(
                    localApplicationDiscoveryQuery.DiscoveryUriStrings,
                    this.EffectiveAdaptableParameters.DiscoveryParameters,
                    localApplicationDiscoveryQuery.ApplicationTypes,
                    localApplicationDiscoveryQuery.Flat, out var discoveryElementCollection);
                if (exception != null)
                {
                    EnhanceLocalDiscoveryException(exception);
                    throw UAException.Create(exception);
                }
                return discoveryElementCollection;
            }
        }

        [ItemNotNull, NotNull]
        private UADiscoveryElementCollection DiscoverLocalEndpoints(
            [NotNull] UALocalEndpointDiscoveryQuery localEndpointDiscoveryQuery)
        {
            // Fetches endpoints from the given discovery URIs, filtered by transport profile and
            // optionally by URI scheme. Failures get the local discovery hint before being thrown.
            var exception = this.ClientEngine.GetEndpoints(
                localEndpointDiscoveryQuery.DiscoveryUriStrings,
                localEndpointDiscoveryQuery.TransportProfileUriStringFilter,
                this.EffectiveAdaptableParameters.DiscoveryParameters,
                localEndpointDiscoveryQuery.MatchDiscoveryUriSchemes,
                out var discoveryElementCollection);
            if (exception != null)
            {
                EnhanceLocalDiscoveryException(exception);
                throw UAException.Create(exception);
            }
            return discoveryElementCollection;
        }

        [ItemNotNull, NotNull]
        private UADiscoveryElementCollection DiscoverNetworkServers(
            [NotNull] UANetworkServerDiscoveryQuery networkServerDiscoveryQuery)
        {
            // Returns an empty collection without any network call when the query asks for neither
            // servers nor discovery servers. Example: ApplicationTypes = Client yields an empty
            // result.
            if ((networkServerDiscoveryQuery.ApplicationTypes & (UAApplicationTypes.Server | UAApplicationTypes.DiscoveryServer)) == 0)
                return new UADiscoveryElementCollection();

            // The engine expects a deep flag, so Flat is negated. Its failures get the
            // network-specific hints.
            var exception = this.ClientEngine.DiscoverApplicationsOnNetwork(
                networkServerDiscoveryQuery.DiscoveryHost,
                networkServerDiscoveryQuery.ServerCapabilityFilter,
                this.EffectiveAdaptableParameters.HostParameters,
                this.EffectiveAdaptableParameters.DiscoveryParameters,
                !networkServerDiscoveryQuery.Flat,
                out var discoveryElementCollection);
            if (exception != null)
            {
                EnhanceNetworkDiscoveryException(exception);
                throw UAException.Create(exception);
            }
            // We have to sift through the returned list, since the LDS may return applications of other types!
            return new UADiscoveryElementCollection(discoveryElementCollection.Where(element => (element.ApplicationType & networkServerDiscoveryQuery.ApplicationTypes) != 0));
        }

        [CanBeNull]
        private object InternalGetService([NotNull] Type serviceType)
        {
            // Three interfaces are served by this object itself, and the rest by helper objects
            // created in the constructor. Any type not listed yields null.
            if (serviceType == typeof(IEasyUAClient))
                return this;
            if (serviceType == typeof(IEasyUAClientConnectionControl))
                return this._clientConnectionControl;
            if (serviceType == typeof(IEasyUAClientConnectionMonitoring))
                return this;
            if (serviceType == typeof(IEasyUAClientNodeRegistration))
                return this._clientNodeRegistration;
            if (serviceType == typeof(IEasyUAClientSettings))
                return this;
            if (serviceType == typeof(IEasyUAClientServerApplication))
                return this._clientServerApplication;
            if (serviceType == typeof(IUAClientStackAccess))
                return this._clientStackAccess;
            // Uses the same Isolated rule as EffectiveAdaptableParameters: the instance's own copy
            // when isolated, the static engine parameters otherwise.
            if (serviceType == typeof(UAClientAdaptableParameters))
                return this.Isolated ? this.IsolatedParameters : AdaptableParameters;
            return null;
        }

        #endregion

        #region Private methods

        /// <summary>
        /// Shared by both sources of data-change handlers. A null handler, meaning no callback or
        /// no subscribers, is skipped.
        /// </summary>
        private void RaiseDataChangeNotification([CanBeNull] EasyUADataChangeNotificationEventHandler handler,
            [NotNull] EasyUADataChangeNotificationEventArgs eventArgs)
        {
            if (handler != null)
                handler(this, eventArgs);
        }

        /// <summary>
        /// Same null-skipping rule for event-notification handlers, per-item callback or event.
        /// </summary>
        private void RaiseEventNotification([CanBeNull] EasyUAEventNotificationEventHandler handler,
            [NotNull] EasyUAEventNotificationEventArgs eventArgs)
        {
            if (handler != null)
                handler(this, eventArgs);
        }

        /// <summary>
        /// Object invariant.
        /// </summary>
        [UsedImplicitly]
        private void ObjectInvariant()
        {
        }

        /// <summary>
        /// Class invariant.
        /// </summary>
        [UsedImplicitly]
        private static void ClassInvariant()
        {
        }

        #endregion
    }
}
