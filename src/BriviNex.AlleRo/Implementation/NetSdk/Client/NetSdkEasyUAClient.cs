/*
 * Adapts a process-wide OPC UA client engine singleton to a per-instance client object. Each
 * instance registers itself with the engine and forwards read, write, browse, method-call,
 * subscription and discovery requests to it. The engine delivers data change, event and server
 * condition notifications back through the internal Raise methods. A lock-guarded one-time static
 * activation prepares the SDK and hooks log and engine events before the engine is first touched.
 * The Isolated flag chooses, on every call, between this instance's own parameters and alias
 * resolver and the engine-wide parameters. Subscribed items are mirrored in a local handle
 * dictionary so that disposal can unsubscribe them before unregistering from the engine.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Diagnostics;
using System.Diagnostics.CodeAnalysis;
using System.Globalization;
using System.Linq;

using JetBrains.Annotations;

using BriviNex.BaseLib;
using BriviNex.BaseLib.Aliasing;
using BriviNex.BaseLib.Aliasing.Internal;
using BriviNex.BaseLib.Annotations;
using BriviNex.BaseLib.Collections.Generic.Extensions;
using BriviNex.BaseLib.Collections.Generic.Internal;
using BriviNex.BaseLib.Collections.Generic.Internal.Extensions;
using BriviNex.BaseLib.Collections.Specialized;
using BriviNex.BaseLib.ComponentModel;
using BriviNex.BaseLib.Diagnostics;
using BriviNex.BaseLib.Diagnostics.Extensions;
using BriviNex.BaseLib.Diagnostics.Managed;
using BriviNex.BaseLib.Diagnostics.Managed.Extensions;
using BriviNex.BaseLib.Execution;
using BriviNex.BaseLib.Extensions.Internal;
using BriviNex.BaseLib.Instrumentation;
using BriviNex.BaseLib.Internal;
using BriviNex.BaseLib.OperationModel;
using BriviNex.BaseLib.Testing;
using BriviNex.BaseLib.Utilities.Internal;

using BriviNex.EasyOpc.UA.AddressSpace;
using BriviNex.EasyOpc.UA.Application;
using BriviNex.EasyOpc.UA.Application.Extensions;
using BriviNex.EasyOpc.UA.Discovery;
using BriviNex.EasyOpc.UA.Discovery.Extensions;
using BriviNex.EasyOpc.UA.OperationModel;
using BriviNex.EasyOpc.UA.Services;
using BriviNex.EasyOpc.UA.Stack;
using BriviNex.EasyOpc.UA.Sdk.Utilities;
using BriviNex.EasyOpc.UA.Toolkit.Client;

using NotNullAttribute = JetBrains.Annotations.NotNullAttribute;

namespace BriviNex.EasyOpc.UA.Implementation.NetSdk.Client
{

////////////////////////////////////////////////////////////////////////////////////////////////////
/// <summary>
/// OPC UA client based on OPC Foundation SDK.
/// </summary>
////////////////////////////////////////////////////////////////////////////////////////////////////

[Designable(false)]
[Description("OPC UA client based on OPC Foundation SDK.")]
internal sealed class NetSdkEasyUAClient : FinalizableDisposableObject,
    IEasyUAClient, IEasyUAClientConnectionMonitoring, IEasyUAClientSettings
{
    [UsedImplicitly]
    private static void ClassInvariant()
    {
        // This is here because of .NET code contracts.
    }


    // Trace source
    [SwitchDefault(TraceSourceName, "Error")]
    [TraceSource(TraceSourceName)]
    [Switch(TraceSourceName, typeof(SourceSwitch), SwitchDescription = "OPC UA client based on OPC Foundation SDK.")]
    [NotNull]
    internal static TraceSource TraceSource { get; } =
        TraceSourceManager.Instance.ProtectedGetTraceSource(TraceSourceName);

    /// <summary>
    /// Read once per constructor call to decide whether the client/server application object gets
    /// its Trace() wrapper; the declared default "0" leaves that tracing off.
    /// </summary>
    [NotNull]
    [Switch(ClientServerApplicationSwitchName, typeof(BooleanSwitch),
        SwitchDescription = "Trace client/server application in .NET SDK OPC UA client.")]
    [SwitchDefault(ClientServerApplicationSwitchName, "0")]
    private static BooleanSwitch ClientServerApplicationSwitch { get; } =
        SwitchManager.Instance.ProtectedGetBooleanSwitch(ClientServerApplicationSwitchName);

    /// <summary>
    /// Adaptable parameters for non-isolated client objects.
    /// </summary>
    [InvalidValue(null, typeof(ArgumentNullException))]
    [NotNull]
    [Description("Adaptable parameters for non-isolated client objects.")]

    public static Engine.EasyUAClientAdaptableParameters AdaptableParameters
    {
        get
        {
            // Activation runs before the engine singleton is read, so the SDK is prepared and the
            // static handlers are hooked even when this property is the first thing a program
            // touches.
            EnsureStaticActivation();
            return UAEasyClientEngine.Instance.AdaptableParameters;
        }
        set
        {
            EnsureStaticActivation();
            // Assigning here changes the parameters of every non-isolated instance at once,
            // because EffectiveAdaptableParameters fetches them from the engine on each access
            // rather than caching them.
            UAEasyClientEngine.Instance.AdaptableParameters = value;
        }
    }

    // External event to which a user may subscribe.
    [field:NonSerialized]
    public static event LogEntryEventHandler LogEntry;

    /// <summary>
    /// Lock object that serializes the one-time static activation across threads.
    /// </summary>
    [NotNull]
    private static readonly object SerializeStaticActivation = new();

    /// <summary>
    /// Written inside the lock just before StaticActivate runs and read only under that lock.
    /// </summary>
    private static bool _staticActivated;

    /// <summary>
    /// The engine singleton captured at construction; every instance operation goes through it, and
    /// FreeUnmanagedObjects uses it to undo the registration.
    /// </summary>
    private readonly UAEasyClientEngine _clientEngine;

    /// <summary>
    /// Built from the constructor's alias provider and handed to the engine only while Isolated is
    /// true; otherwise the engine receives null.
    /// </summary>
    [NotNull]
    private readonly AliasResolver<BriviNex.BaseLib.IdentityModel.Subject.UserIdentityInfo> _aliasResolver;

    /// <summary>
    /// The connection control, node registration and stack access helpers are created with a
    /// reference back to this client and handed out by InternalGetService for their interface
    /// types.
    /// </summary>
    [NotNull]
    private readonly NetSdkEasyUAClientConnectionControl _clientConnectionControl;

    [NotNull]
    private readonly NetSdkEasyUAClientNodeRegistration _clientNodeRegistration;

    /// <summary>
    /// Wraps the engine's shared SDK client/server application, bound to the outer client when one
    /// was given, optionally decorated for tracing.
    /// </summary>
    [NotNull]
    private readonly IEasyUAClientServerApplication _clientServerApplication;

    [NotNull]
    private readonly NetSdkEasyUAClientStackAccess _clientStackAccess;

    /// <summary>
    /// Per-instance settings whose setter replaces this reference outright, unlike the isolated
    /// parameters below.
    /// </summary>
    [NotNull]
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    private Engine.EasyUAClientInstanceParameters _instanceParameters = new();

    /// <summary>
    /// Readonly, so the IsolatedParameters setter cannot swap the object; it passes this instance
    /// as the target of Reflected.PropertiesAssign instead.
    /// </summary>
    [NotNull]
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    private readonly Engine.EasyUAClientAdaptableParameters _isolatedParameters = new();

    private int _pullDataChangeNotificationQueueCapacity;

    private int _pullEventNotificationQueueCapacity;

    private int _pullServerConditionChangedQueueCapacity;

    /// <summary>
    /// Maps each handle this instance obtained from the engine to the arguments it subscribed with;
    /// filled after SubscribeMonitoredItems succeeds, trimmed on unsubscribe, and used to drop all
    /// subscriptions on disposal.
    /// </summary>
    [ElementsNotNull]
    [NotNull]
    private readonly EasyUAMonitoredItemArgumentsDictionary _monitoredItemArgumentDictionary = new();

    /// <summary>
    /// Without an outer client the client/server application binds to this instance, and aliases
    /// come from the empty repository.
    /// </summary>
    public NetSdkEasyUAClient()
        : this(null, EmptyAliasRepository.Instance)
    {
    }

    /// <summary>
    /// Static activation must come first so the engine is ready; _clientEngine must be assigned
    /// before RegisterClient and CreateClientServerApplication, because both reach it through the
    /// ClientEngine property.
    /// </summary>
    [SuppressMessage("ReSharper", "PossiblyImpureMethodCallOnReadonlyVariable")]
    public NetSdkEasyUAClient([CanBeNull] IEasyUAClient outerClient, [NotNull] IAliasProvider aliasProvider)
    {
        EnsureStaticActivation();

        _aliasResolver = new AliasResolver<BriviNex.BaseLib.IdentityModel.Subject.UserIdentityInfo>(aliasProvider);
        _clientEngine = UAEasyClientEngine.Instance; // dependency
        // Paired with UnregisterClient and UnlockAllConnections in FreeUnmanagedObjects.
        ClientEngine.RegisterClient(this);

        _clientConnectionControl = new NetSdkEasyUAClientConnectionControl(this);
        _clientNodeRegistration = new NetSdkEasyUAClientNodeRegistration(this);
        _clientStackAccess = new NetSdkEasyUAClientStackAccess(this);

        // The application object is bound to the outer client when there is one, otherwise to this
        // instance; with the switch enabled the Trace() wrapper is stored instead of the plain
        // object.
        _clientServerApplication = CreateClientServerApplication(outerClient ?? this, ClientServerApplicationSwitch.Enabled);
    }



    /// <summary>
    /// Clears the cache of validated certificates for all instances of the component.
    /// </summary>

    public static void ClearValidatedCertificates()
    {
        EnsureStaticActivation();
        UAEasyClientEngine.Instance.ClearValidatedCertificates();
    }

    public static void CloseAll()
    {
        // Acts on the engine singleton, so it affects every client instance, not a single one; the
        // same holds for RetryAll below.
        EnsureStaticActivation();
        UAEasyClientEngine.Instance.ForceClosure();
    }

    public static void Install()
    {
        EnsureStaticActivation();
        // The engine reports failure by returning an exception rather than throwing; a non-null
        // result is wrapped in UAException and thrown here.
        Exception exception = UAEasyClientEngine.Instance.InstallApplication();
        if (exception != null)
            throw UAException.Create(exception);
    }

    public static void RetryAll()
    {
        EnsureStaticActivation();
        UAEasyClientEngine.Instance.ForceRetrial();
    }

    public static void Uninstall()
    {
        EnsureStaticActivation();
        UAEasyClientEngine.Instance.UninstallApplication();
    }

    private static void EasyClientEngineOnConnectedChanged([NotNull] object sender, [NotNull] EventArgs eventArgs)
    {
        // The unchecked cast holds because these two handlers are attached only to the engine
        // singleton, in HookStaticEventHandlers.
        var easyClientEngine = (UAEasyClientEngine) sender;
        TraceSource.SafeTraceInformation("{0} connected changed: {1}",
            nameof(NetSdkEasyUAClient), easyClientEngine.Connected);
    }

    private static void EasyClientEngineOnEngineExceptionChanged([NotNull] object sender, [NotNull] EventArgs eventArgs)
    {
        var easyClientEngine = (UAEasyClientEngine) sender;
        TraceSource.SafeTraceInformation("{0} engine exception changed, success: {1}",
            nameof(NetSdkEasyUAClient), easyClientEngine.EngineException != null);
    }

    // Enhance local discovery exception
    private static void EnhanceLocalDiscoveryException([NotNull] Exception exception)
    {
        // Only service exceptions receive an extra detail; anything else passes through unchanged,
        // and the caller wraps it in UAException either way.
        if (exception is UAServiceException uaServiceException)
        {
            // Casting the service result to code bits allows direct comparison with the named
            // status codes.
            var statusCode = (UACodeBits)uaServiceException.ServiceResult;

            if (statusCode == UACodeBits.BadRequestTimeout)
                uaServiceException.AddDetail("It is possible that neither LDS nor LDS-ME is installed on the discovery host, or that its ports are blocked by the firewall.");
        }
    }

    // Enhance network discovery exception
    private static void EnhanceNetworkDiscoveryException([NotNull] Exception exception)
    {
        if (exception is UAServiceException uaServiceException)
        {
            var statusCode = (UACodeBits)uaServiceException.ServiceResult;

            // Network discovery also recognizes a closed secure channel, which the detail text
            // attributes to a host running LDS but not LDS-ME.
            if (statusCode == UACodeBits.BadRequestTimeout)
                uaServiceException.AddDetail("It is possible that neither LDS nor LDS-ME is installed on the discovery host, or that its ports are blocked by the firewall.");
            else if (statusCode == UACodeBits.BadSecureChannelClosed)
                uaServiceException.AddDetail("It is possible that the discovery server installed on the host is LDS but not LDS-ME.");
        }
    }

    private static void EnsureStaticActivation()
    {
        lock (SerializeStaticActivation)
        {
            // The flag is set before StaticActivate runs, so a reentrant call on the same thread
            // (the lock is reentrant) returns at once instead of activating twice; it also means
            // an exception thrown by StaticActivate is not retried by later calls.
            if (!_staticActivated)
            {
                _staticActivated = true;
                StaticActivate();
            }
        }
    }

    [SuppressMessage("Microsoft.Performance", "CA1811:AvoidUncalledPrivateCode")]
    private static void HookStaticEventHandlers()
    {
        // The library's event source and the engine's static event source feed the same forwarder,
        // so LogEntry subscribers see entries from both.
        BriviNexEventSource.Log.LogEntry += LogOnLogEntry;
        UAClientEngineBase.StaticEventSource.LogEntry += LogOnLogEntry;

        // Engine connection and exception changes are only traced at information level; no
        // instance event is raised for them.
        UAEasyClientEngine.Instance.ConnectedChanged +=EasyClientEngineOnConnectedChanged;
        UAEasyClientEngine.Instance.EngineExceptionChanged += EasyClientEngineOnEngineExceptionChanged;
    }

    private static void LogOnLogEntry([NotNull] object sender, [NotNull] LogEntryEventArgs logEntryEventArgs)
    {
        // The event is static, so subscribers receive the Type object of this class as sender
        // rather than an instance; nothing happens when there are no subscribers.
        LogEntry?.Invoke(typeof(NetSdkEasyUAClient), logEntryEventArgs);
    }

    private static void StaticActivate()
    {
        // SDK preparation runs before any engine handlers are attached.
        GlobalUtilities.PrepareSdk();

        HookStaticEventHandlers();
    }


    #region Implementation of abstract or placed-on-me members

    public int PullDataChangeNotificationQueueCapacity
    {
        get => _pullDataChangeNotificationQueueCapacity;
        set => _pullDataChangeNotificationQueueCapacity = value;
    }

    public int PullEventNotificationQueueCapacity
    {
        get => _pullEventNotificationQueueCapacity;
        set => _pullEventNotificationQueueCapacity = value;
    }

    public UANodeElementCollectionResult[] BrowseMultiple(UABrowseArguments[] browseArgumentsArray)
    {
        return DisposeGuardNotNull(() => InternalBrowseMultipleNodes(browseArgumentsArray));
    }

    public ValueArrayResult[] CallMultipleMethods(UACallArguments[] callArgumentsArray)
    {
        // EffectiveAdaptableParameters and EffectiveAliasResolver are evaluated on every call, so
        // changing Isolated takes effect on the next operation.
        return DisposeGuardNotNull(() => ClientEngine.CallMethods(callArgumentsArray, EffectiveAdaptableParameters, EffectiveAliasResolver));
    }

    public void ChangeMultipleMonitoredItemSubscriptions(EasyUASubscriptionChangeArguments[] subscriptionChangeArgumentsArray)
    {
        // Changes go straight to the engine; _monitoredItemArgumentDictionary keeps the arguments
        // recorded at subscription time.
        DisposeGuard(() => ClientEngine.ChangeMonitoredItems(this, subscriptionChangeArgumentsArray));
    }

    public UADiscoveryElementCollection Discover(UADiscoveryQuery discoveryQuery)
    {
        return DisposeGuardNotNull(() => InternalDiscoverApplications(discoveryQuery));
    }

    public EasyUAMonitoredItemArguments GetMonitoredItemArguments(int handle)
    {
        // Answered from the engine's entry for this client and handle, not from the local
        // dictionary.
        return DisposeGuardNotNull(() => InternalGetMonitoredItemArguments(handle));
    }

    public EasyUAMonitoredItemArgumentsDictionary GetMonitoredItemArgumentsDictionary()
    {
        // Returns the live internal dictionary, not a copy, so later subscriptions and
        // unsubscriptions show through it.
        return DisposeGuardNotNull(() => _monitoredItemArgumentDictionary);
    }

    public bool IsKnownMonitoredItemSubscriptionHandle(int handle)
    {
        // Asks the engine rather than the local dictionary.
        return DisposeGuardNotNull(() => InternalIsKnownMonitoredItemSubscriptionHandle(handle));
    }

    [CanBeNull]
    public object GetService([NotNull] Type serviceType)
    {
        // Returns null for an unrecognized type, unlike GetRequiredService, and runs outside the
        // dispose guard.
        return InternalGetService(serviceType);
    }

    [NotNull]
    public object GetRequiredService([NotNull] Type serviceType)
    {
        object service = InternalGetService(serviceType);
        // Reached for any type outside the list in InternalGetService; for example, asking for
        // string throws here.
        if (service == null)
            throw new InvalidOperationException(
                $"Required service of type \"{serviceType}\" is not available from the .NET SDK OPC UA client.").SetErrorId("BriviNex.{D1DAE6C4}");
        return service;
    }

    public UAAttributeDataResult[] ReadMultiple(UAReadArguments[] readArgumentsArray)
    {
        return DisposeGuardNotNull(() => ClientEngine.ReadAttributes(readArgumentsArray, EffectiveAdaptableParameters, EffectiveAliasResolver));
    }

    public int[] SubscribeMultipleMonitoredItems(EasyUAMonitoredItemArguments[] monitoredItemArgumentsArray)
    {
        return DisposeGuardNotNull(() => InternalSubscribeMultipleMonitoredItems(monitoredItemArgumentsArray));
    }

    [Throws(typeof(ArgumentOutOfRangeException))]
    public EasyUADataChangeNotificationEventArgs[] PullMultipleDataChangeNotifications(
        [ValueLimits(1, int.MaxValue)] int maximumCount, [ValueLimits(-1, int.MaxValue)] int millisecondsTimeout)
    {
        // This client offers no pull access: the call throws whatever the arguments, and
        // notifications arrive only through the events and per-item callbacks. The same applies to
        // the other Pull methods.
        throw new NotSupportedException().SetErrorId("BriviNex.{F801C456}");
    }

    [Throws(typeof(ArgumentOutOfRangeException))]
    public EasyUAEventNotificationEventArgs[] PullMultipleEventNotifications(
        [ValueLimits(1, int.MaxValue)] int maximumCount, [ValueLimits(-1, int.MaxValue)] int millisecondsTimeout)
    {
        throw new NotSupportedException().SetErrorId("BriviNex.{8F330F06}");
    }

    public void UnsubscribeMultipleMonitoredItems(IEnumerable<int> handlesToUnsubscribe)
    {
        DisposeGuard(() => InternalUnsubscribeMultipleMonitoredItems(handlesToUnsubscribe));
    }

    public void UnsubscribeAllMonitoredItems()
    {
        DisposeGuard(InternalUnsubscribeAllMonitoredItems);
    }

    public UAWriteResult[] WriteMultiple(UAWriteArguments[] writeArgumentsArray)
    {
        return DisposeGuardNotNull(() => ClientEngine.WriteAttributes(writeArgumentsArray, EffectiveAdaptableParameters, EffectiveAliasResolver));
    }

    [field:NonSerialized]
    public event EasyUADataChangeNotificationEventHandler DataChangeNotification;

    [field:NonSerialized]
    public event EasyUAEventNotificationEventHandler EventNotification;

    [field:NonSerialized]
    public event FailureEventHandler EventingFailure;

    public int PullServerConditionChangedQueueCapacity
    {
        get => _pullServerConditionChangedQueueCapacity;
        set => _pullServerConditionChangedQueueCapacity = value;
    }

    [Throws(typeof(ArgumentOutOfRangeException))]
    public EasyUAServerConditionChangedEventArgs[] PullMultipleServerConditionChanges(
        [ValueLimits(1, int.MaxValue)] int maximumCount, [ValueLimits(-1, int.MaxValue)] int millisecondsTimeout)
    {
        throw new NotSupportedException().SetErrorId("BriviNex.{9E49B44C}");
    }

    [field:NonSerialized]
    public event EasyUAServerConditionChangedEventHandler ServerConditionChanged;
    #endregion

    #region Implementation of added members

    [InvalidValue(null, typeof(ArgumentNullException))]
    [NotNull]
    [ValidValues("BriviNex.EasyOpcFactory.UA.Engine.EasyUAClientInstanceParametersInstances, BriviNex.EasyOpcFactory, Version=5.84.374.1, Culture=neutral, PublicKeyToken=c45dd07c296c13ff")]
    [ValidValues(typeof(Engine.EasyUAClientInstanceParameters))]
    [PropertyBehavior(usePropertyEditor: true)]
    [DesignerSerializationVisibility(DesignerSerializationVisibility.Content)]
    public Engine.EasyUAClientInstanceParameters InstanceParameters
    {
        get => _instanceParameters;
        // Replaces the reference; the previous parameters object is left untouched.
        set => _instanceParameters = value;
    }

    [ValidValue(false)]
    [ValidValue(true)]
    [PropertyBehavior(usePropertyEditor: true)]
    public bool Isolated { get; set;}

    [InvalidValue(null, typeof(ArgumentNullException))]
    [NotNull]
    [ValidValues("BriviNex.EasyOpcFactory.UA.Engine.EasyUAClientAdaptableParametersInstances, BriviNex.EasyOpcFactory, Version=5.84.374.1, Culture=neutral, PublicKeyToken=c45dd07c296c13ff")]
    [ValidValues(typeof(Engine.EasyUAClientAdaptableParameters))]
    [PropertyBehavior(usePropertyEditor: true)]
    [DesignerSerializationVisibility(DesignerSerializationVisibility.Content)]
    public Engine.EasyUAClientAdaptableParameters IsolatedParameters
    {
        get => _isolatedParameters;
        // The incoming value's properties are assigned onto the existing object rather than
        // replacing it.
        set => Reflected.PropertiesAssign(_isolatedParameters, value);
    }

    /// <summary>
    /// Parameters that are always shared by all instances of the component.
    /// </summary>
    [InvalidValue(null, typeof(ArgumentNullException))]
    [NotNull]
    [Description("Parameters that are always shared by all instances of the component.")]
    [PropertyBehavior(usePropertyEditor: true)]
    public static Engine.EasyUAClientSharedParameters SharedParameters
    {
        get
        {
            EnsureStaticActivation();
            return UAEasyClientEngine.Instance.SharedParameters;
        }
        set
        {
            EnsureStaticActivation();
            UAEasyClientEngine.Instance.SharedParameters = value;
        }
    }

    [NotNull]
    internal UAEasyClientEngine ClientEngine
    {
        [Pure]
        get => _clientEngine;
    }

    /// <summary>
    /// Chosen on every access: with Isolated true this instance's own parameters are used, with
    /// false the engine-wide set that the static AdaptableParameters also exposes.
    /// </summary>
    [NotNull]
    internal Engine.EasyUAClientAdaptableParameters EffectiveAdaptableParameters => Isolated ?
        _isolatedParameters : ClientEngine.AdaptableParameters;

    /// <summary>
    /// Only isolated instances supply their alias resolver; non-isolated ones pass null to the
    /// engine.
    /// </summary>
    [CanBeNull]
    internal AliasResolver<BriviNex.BaseLib.IdentityModel.Subject.UserIdentityInfo> EffectiveAliasResolver => Isolated ? _aliasResolver : null;


    internal void RaiseDataChangeNotification(
        [NotNull] EasyUADataChangeNotificationEventArgs eventArgs)
    {
        EasyUAMonitoredItemArguments monitoredItemArguments = eventArgs.Arguments;

        TraceSource.SafeTraceEvent(TraceEventType.Verbose, 0,
            "Raising data change notification for {0}: {1}", 
            string.Format(CultureInfo.InvariantCulture,
                monitoredItemArguments.AttributeId == UAAttributeId.Value ? "\"{0}\", \"{1}\"" : "\"{0}\", \"{1}\", \"{2}\"",
                monitoredItemArguments.EndpointDescriptor, monitoredItemArguments.NodeDescriptor, monitoredItemArguments.AttributeId),
            eventArgs);

        // The per-item callback runs before the instance-wide DataChangeNotification event; both
        // receive this instance as sender, and each is skipped when null.
        RaiseDataChangeNotification(monitoredItemArguments.DataChangeCallback, eventArgs);
        RaiseDataChangeNotification(DataChangeNotification, eventArgs);
    }

    internal void RaiseEventNotification(
        [NotNull] EasyUAEventNotificationEventArgs eventArgs)
    {
        EasyUAMonitoredItemArguments monitoredItemArguments = eventArgs.Arguments;

        TraceSource.SafeTraceEvent(TraceEventType.Verbose, 0,
            "Raising event notification for {0}: {1}",
            string.Format(CultureInfo.InvariantCulture,
                monitoredItemArguments.AttributeId == UAAttributeId.EventNotifier ? "\"{0}\", \"{1}\"" : "\"{0}\", \"{1}\", \"{2}\"",
                monitoredItemArguments.EndpointDescriptor, monitoredItemArguments.NodeDescriptor, monitoredItemArguments.AttributeId),
            eventArgs);

        // The item's EventCallback runs first, then the instance-wide EventNotification event.
        RaiseEventNotification(monitoredItemArguments.EventCallback, eventArgs);
        RaiseEventNotification(EventNotification, eventArgs);
    }

    internal void RaiseServerConditionChanged(
        [NotNull] EasyUAServerConditionChangedEventArgs eventArgs)
    {
        TraceSource.SafeTraceInformation("Raising server condition changed: {0}", eventArgs);
        // Condition changes have no per-item callback; only the instance event is raised.
        ServerConditionChanged?.Invoke(this, eventArgs);
    }

    #endregion

    [SuppressMessage("Microsoft.Design", "CA1031:DoNotCatchGeneralExceptionTypes")]
    [SuppressMessage("ReSharper", "RedundantNameQualifier")]
    protected override void FreeUnmanagedObjects()
    {
        // Subscriptions are dropped while the client is still registered; then its connections are
        // unlocked and the registration made in the constructor is removed.
        InternalUnsubscribeAllMonitoredItems();

        var clientEngine = ClientEngine;
        if (clientEngine != null)
        {
            clientEngine.UnlockAllConnections(this);
            clientEngine.UnregisterClient(this);
        }
    }

    [NotNull]
    [SuppressMessage("ReSharper", "UnusedMember.Local")]
    [ThrowsNothing]
    private IEasyUAClientServerApplication CreateClientServerApplication([NotNull] IEasyUAClient client, bool trace)
    {
        // Binds the engine's shared SDK application to the given client.
        IEasyUAClientServerApplication result = new NetSdkEasyUAClientServerApplication(client, ClientEngine.SdkClientServerApplication);
        if (trace)
            result = result.Trace();
        return result;
    }

    [NotNull]
    [ItemNotNull]
    [SuppressMessage("ReSharper", "UnusedMember.Local")]
    private UADiscoveryElementCollection DiscoverFlatGlobalApplicationsUsingQueryServers([NotNull] UAEndpointDescriptor gdsEndpointDescriptor, [NotNull] UAQueryApplicationsFilter queryApplicationsFilter)
    {
        // HasFlag on a combined filter is true for each requested bit; when both Server and
        // DiscoveryServer are requested, the filter below keeps an element that is either one.
        bool mustBeServer = queryApplicationsFilter.ApplicationTypes.HasFlag(UAApplicationTypes.Server);
        bool mustBeDiscoveryServer = queryApplicationsFilter.ApplicationTypes.HasFlag(UAApplicationTypes.DiscoveryServer);

        // Capabilities are turned into a set before the query; only the last out array, the server
        // records, is kept.
        StringSet serverCapabilities = new StringSet(queryApplicationsFilter.ServerCapabilities);
        this.AsGlobalDiscoveryClient().QueryServers(gdsEndpointDescriptor, 0, 0, queryApplicationsFilter.ApplicationName, queryApplicationsFilter.ApplicationUriString, queryApplicationsFilter.ProductUriString, serverCapabilities, out _, out var ladArray);

        // The GDS endpoint URL is used as the discovery URI both for the session and for the
        // server-on-network dictionary that is flattened into elements.
        string discoveryUriString = gdsEndpointDescriptor.UrlString;
        var discoverySession = new UADiscoverySession(discoveryUriString);
        var discoveryElementCollection = UADiscoverySession.MakeDiscoveryElementCollection(discoverySession.MakeServerOnNetworkDictionary(ladArray, true, discoveryUriString));

        // With neither Server nor DiscoveryServer requested, the collection is returned
        // unfiltered.
        if (mustBeServer || mustBeDiscoveryServer)
        {
            discoveryElementCollection = new UADiscoveryElementCollection(discoveryElementCollection.Where(discoveryElement =>
            {
                // An element counts as a discovery server only when it reports the "LDS"
                // capability; a null answer makes it a server. Example: a filter asking only for
                // DiscoveryServer keeps elements whose check is true and drops those with false or
                // null.
                bool isDiscoveryServer = discoveryElement.HasCapability("LDS") ?? false;
                bool isServer = !isDiscoveryServer;
                if (mustBeServer && isServer)
                    return true;
                if (mustBeDiscoveryServer && isDiscoveryServer)
                    return true;
                return false;
            }));
        }

        return discoveryElementCollection;
    }

    [NotNull]
    [ItemNotNull]
    [SuppressMessage("ReSharper", "UnusedMember.Local")]
    private List<UAApplicationDescription> DiscoverGlobalApplicationsUsingQueryApplications([NotNull] UAEndpointDescriptor gdsEndpointDescriptor, [NotNull] UAQueryApplicationsFilter queryApplicationsFilter)
    {
        // Unlike QueryServers, this query returns application descriptions, and the
        // ApplicationTypes filter is passed to the GDS instead of being applied locally.
        var serverCapabilities = new StringSet(queryApplicationsFilter.ServerCapabilities);
        this.AsGlobalDiscoveryClient().QueryApplications(gdsEndpointDescriptor, 0, 0,
            queryApplicationsFilter.ApplicationName, queryApplicationsFilter.ApplicationUriString,
            queryApplicationsFilter.ApplicationTypes, queryApplicationsFilter.ProductUriString, serverCapabilities,
            out _, out _, out var aadArray);
        return UADiscoverySession.MakeFlatApplicationDescriptionList(aadArray, true);             // they should be either servers or clients, LDS is not expected here
    }

    [NotNull]
    [ItemNotNull]
    [SuppressMessage("ReSharper", "UnusedMember.Local")]
    private UADiscoveryElementCollection DiscoverGlobalApplications([NotNull] UAGlobalApplicationDiscoveryQuery globalApplicationDiscoveryQuery)
    {
        UAEndpointDescriptor gdsEndpointDescriptor = globalApplicationDiscoveryQuery.GdsEndpointDescriptor;
        var queryApplicationsFilter = globalApplicationDiscoveryQuery.QueryApplicationsFilter;
        // sign tracks the QueryServers step: Zero when it is skipped because the filter includes
        // Client, Positive on success, Negative on failure. hasExceptionSign does the same for
        // QueryApplications, and each failure adds its inner exception to the list.
        var discoveryElementCollection = new UADiscoveryElementCollection();
        var exceptions = new List<Exception>();
        Sign sign = Sign.Zero;
        if (!queryApplicationsFilter.ApplicationTypes.HasFlag(UAApplicationTypes.Client))       // NOTE: For client applications, we cannot query servers -- even if the manager software "registers" them there. This is not even by design of the specification. 
        {
            try
            {
                discoveryElementCollection = DiscoverFlatGlobalApplicationsUsingQueryServers(gdsEndpointDescriptor, queryApplicationsFilter);
                sign = Sign.Positive;
            }
            catch (UAException uaException)
            {
                exceptions.Add(uaException.InnerException);
                sign = Sign.Negative;
            }
        }

        // Stays null when QueryApplications fails; it is read only inside the success branch
        // below.
        List<UAApplicationDescription> aadList = null;

        Sign hasExceptionSign;
        try
        {
            aadList = this.DiscoverGlobalApplicationsUsingQueryApplications(gdsEndpointDescriptor, queryApplicationsFilter);
            hasExceptionSign = Sign.Positive;
        }
        catch (UAException uaException)
        {
            exceptions.Add(uaException.InnerException);
            hasExceptionSign = Sign.Negative;
        }

        // If QueryServers was skipped or failed, the collection is still empty, so the loop does
        // nothing and every description is appended afterwards.
        if (hasExceptionSign == Sign.Positive)
        {
            // With the first try (when querying servers), the collection was fully formed. Now, we just complement it
            // with information about the gateway servers.
            // Alternatively, when we were not able to query servers, now we have both the URL and the gateway server (plus perhaps more info), but not the URIs.
            foreach (var discoveryElement in discoveryElementCollection)
            {
                var discoveryUriString = discoveryElement.DiscoveryUriString;
                if (string.IsNullOrEmpty(discoveryUriString))
                    continue;
                // Matching rule: the description's first discovery URI equals the element's, or
                // equals it once a slash is appended. For example, description "X" matches element
                // "X/", but description "X/" does not match element "X".
                var matchingDescription = aadList.FirstOrDefault(
                    // We are not sure whether the URIString stored in the description is the same as the one in the query, so we do not compare for equality.
                    // ReSharper disable once AccessToModifiedClosure
                    description => description.DiscoveryUriStrings.Count > 0 && (description.DiscoveryUriStrings[0] == discoveryUriString || description.DiscoveryUriStrings[0] + "/" == discoveryUriString));
                if (matchingDescription != null)
                {
                    discoveryElement.ApplicationUriString = matchingDescription.ApplicationUriString;
                    discoveryElement.ProductUriString = matchingDescription.ProductUriString;
                    // OR-ing keeps the type bits found by QueryServers and adds those of the
                    // description instead of replacing them.
                    discoveryElement.ApplicationType |= matchingDescription.ApplicationType;       // Add the gateway server type to the application type
                    discoveryElement.DiscoveryProfileUriString = matchingDescription.DiscoveryProfileUriString;
                    discoveryElement.GatewayServerUriString = matchingDescription.GatewayServerUriString;
                    // Every matching description is removed, not just the first, so matched
                    // applications are not appended again below as separate elements.
                    aadList.RemoveAll(description => description.DiscoveryUriStrings.Count > 0 && (description.DiscoveryUriStrings[0] == discoveryUriString || description.DiscoveryUriStrings[0] + "/" == discoveryUriString));
                }
            }

            // The remainder (or all if there was no DiscoveryUrlString) of the list converted to an UAApplicationElementCollection object.
            discoveryElementCollection.AddRange(aadList.Select(UADiscoverySession.MakeDiscoveryElement));
        }

        // Throws only when neither step succeeded, and a skipped QueryServers does not count as
        // success. With Client in the filter, a failed QueryApplications therefore throws. When
        // one step fails and the other succeeds, the failure is dropped: if QueryServers fails and
        // QueryApplications succeeds, the result holds only the appended descriptions.
        if (sign != Sign.Positive && hasExceptionSign != Sign.Positive)
            throw UAException.Create(ExceptionUtilities.SingleOrAggregate(exceptions));

        // A flat query returns the list as built; otherwise DeepenByApplicationOrServerName
        // regroups it.
        return globalApplicationDiscoveryQuery.Flat ? discoveryElementCollection : UADiscoveryElementCollection.DeepenByApplicationOrServerName(discoveryElementCollection);
    }

    [NotNull]
    [ItemNotNull]
    private UANodeElementCollectionResult[] InternalBrowseMultipleNodes([ItemNotNull] [NotNull] UABrowseArguments[] browseArgumentsArray)
    {
        // Arguments whose browse parameters imply an empty result get an empty node collection
        // carrying their State without reaching the engine; the remaining ones go to BrowseNodes
        // together as one array.
        return browseArgumentsArray.IfThenElse(
            _ => _.BrowseParameters.ImplyEmptyResult,
            list => list.Select(arguments => new UANodeElementCollectionResult(arguments.State, UANodeElementCollection.Empty)),
            list => ClientEngine.BrowseNodes(list.ToArray(), EffectiveAdaptableParameters, EffectiveAliasResolver));
    }

    [NotNull]
    [ItemNotNull]
    private UADiscoveryElementCollection InternalDiscoverApplications([NotNull] UADiscoveryQuery discoveryQuery)
    {
        // Dispatches on the runtime query type; any query type not listed throws
        // NotSupportedException.
        switch (discoveryQuery)
        {
            case UALocalApplicationDiscoveryQuery localApplicationDiscoveryQuery:
                return DiscoverLocalApplications(localApplicationDiscoveryQuery);
            case UALocalEndpointDiscoveryQuery localEndpointDiscoveryQuery:
                return DiscoverLocalEndpoints(localEndpointDiscoveryQuery);
            case UANetworkServerDiscoveryQuery networkServerDiscoveryQuery:
                return DiscoverNetworkServers(networkServerDiscoveryQuery);
            case UAGlobalApplicationDiscoveryQuery globalApplicationDiscoveryQuery:
                return DiscoverGlobalApplications(globalApplicationDiscoveryQuery);
            default:
                throw new NotSupportedException().SetErrorId("BriviNex.{56E03152}");
        }
    }

    [NotNull]
    private EasyUAMonitoredItemArguments InternalGetMonitoredItemArguments(int handle)
    {
        // Builds a new arguments object from the engine's entry for this client and handle.
        return new EasyUAMonitoredItemArguments(ClientEngine.GetMonitoredItemEntry(this, handle).MonitoredItemArguments);
    }

    private bool InternalIsKnownMonitoredItemSubscriptionHandle(int handle)
    {
        return ClientEngine.HasMonitoredItemEntry(this, handle);
    }

    [NotNull]
    private int[] InternalSubscribeMultipleMonitoredItems([ItemNotNull] [NotNull] EasyUAMonitoredItemArguments[] monitoredItemArgumentsArray)
    {
        // The loop pairs handlesArray[i] with monitoredItemArgumentsArray[i], so it relies on the
        // engine returning one handle per argument, in the same order.
        var handlesArray =
            ClientEngine.SubscribeMonitoredItems(this, monitoredItemArgumentsArray, EffectiveAdaptableParameters,  EffectiveAliasResolver);

        for (int i = 0; i < monitoredItemArgumentsArray.Length; i++)
        {
            int handle = handlesArray[i];
            _monitoredItemArgumentDictionary.AddNew(handle, monitoredItemArgumentsArray[i]);
        }

        return handlesArray;
    }

    private void InternalUnsubscribeMultipleMonitoredItems([NotNull] IEnumerable<int> handlesToUnsubscribe)
    {
        // Materialized once, with an existing array reused as is, so a lazy sequence is enumerated
        // a single time for both the engine call and the local removal.
        int[] handles = handlesToUnsubscribe as int[] ?? handlesToUnsubscribe.ToArray();

        // When the engine is already disposed, the engine call is skipped but the local entries
        // are still removed.
        if (!ClientEngine.IsDisposed)
            ClientEngine.UnsubscribeMonitoredItems(this, handles.ToArray());

        foreach (int handle in handles)
            _monitoredItemArgumentDictionary.RemoveExisting(handle);
    }

    private void InternalUnsubscribeAllMonitoredItems()
    {
        // The property pattern also treats a null engine as disposed; Keys are copied to an array
        // before Clear, so the engine receives a snapshot.
        if (ClientEngine is {IsDisposed: false})
            ClientEngine.UnsubscribeMonitoredItems(this, _monitoredItemArgumentDictionary.Keys.ToArray());
        _monitoredItemArgumentDictionary.Clear();
    }

    [NotNull]
    [ItemNotNull]
    [SuppressMessage("ReSharper", "UnusedMember.Local")]
    private UADiscoveryElementCollection DiscoverLocalApplications([NotNull] UALocalApplicationDiscoveryQuery localApplicationDiscoveryQuery)
    {
        // Valid means exactly one source is given. Empty host with 2 URIs gives true == true,
        // which is valid; a host with 0 URIs gives false == false, also valid. A host together
        // with URIs, or neither, fails.
        static bool IsValid(UALdsDiscoveryQuery query) => string.IsNullOrEmpty(query.DiscoveryHost) == query.DiscoveryUriStrings.Count > 0;

        if (!IsValid(localApplicationDiscoveryQuery))
        {
            // The two invalid combinations are reported with distinct messages and error ids.
            if (string.IsNullOrEmpty(localApplicationDiscoveryQuery.DiscoveryHost) && localApplicationDiscoveryQuery.DiscoveryUriStrings.Count == 0)
                throw UAException.Create(new ArgumentException("There is no discovery host and there are no discovery URI strings in the OPC UA local application discovery query.", nameof(localApplicationDiscoveryQuery)).SetErrorId("BriviNex.{0B763096}"));

            if (!string.IsNullOrEmpty(localApplicationDiscoveryQuery.DiscoveryHost) && localApplicationDiscoveryQuery.DiscoveryUriStrings.Count != 0)
                throw UAException.Create(new ArgumentException("The OPC UA local application discovery query contains both the discovery host and the discovery endpoint URIs.", nameof(localApplicationDiscoveryQuery)).SetErrorId("BriviNex.{D692148B}"));

            throw UAException.Create(new ArgumentException("The OPC UA local application discovery query is not valid.", nameof(localApplicationDiscoveryQuery)).SetErrorId("BriviNex.{7ADBD737}"));
        }

        // The host path passes host and discovery parameters to DiscoverApplications; the URI path
        // passes only discovery parameters to FindApplications. Both return a failure instead of
        // throwing.
        if (!string.IsNullOrEmpty(localApplicationDiscoveryQuery.DiscoveryHost))
        {
            var exception = ClientEngine.DiscoverApplications(localApplicationDiscoveryQuery.DiscoveryHost, EffectiveAdaptableParameters.HostParameters, EffectiveAdaptableParameters.DiscoveryParameters,
                localApplicationDiscoveryQuery.ApplicationTypes, localApplicationDiscoveryQuery.Flat,
                out var result);

            if (exception != null)
            {
                // The detail is added to the engine's exception before it is wrapped, so it
                // travels inside the thrown UAException.
                EnhanceLocalDiscoveryException(exception);
                throw UAException.Create(exception);
            }

            return result;
        }
        else
        {
            var exception = ClientEngine.FindApplications(localApplicationDiscoveryQuery.DiscoveryUriStrings,
                EffectiveAdaptableParameters.DiscoveryParameters, localApplicationDiscoveryQuery.ApplicationTypes, localApplicationDiscoveryQuery.Flat,
                out var result);

            if (exception != null)
            {
                EnhanceLocalDiscoveryException(exception);
                throw UAException.Create(exception);
            }

            return result;
        }
    }

    [NotNull]
    [ItemNotNull]
    [SuppressMessage("ReSharper", "UnusedMember.Local")]
    private UADiscoveryElementCollection DiscoverLocalEndpoints([NotNull] UALocalEndpointDiscoveryQuery localEndpointDiscoveryQuery)
    {
        // Endpoints are requested from the given discovery URIs with the transport profile filter;
        // MatchDiscoveryUriSchemes is handed to the engine unchanged.
        var exception = ClientEngine.GetEndpoints(localEndpointDiscoveryQuery.DiscoveryUriStrings, localEndpointDiscoveryQuery.TransportProfileUriStringFilter, EffectiveAdaptableParameters.DiscoveryParameters, localEndpointDiscoveryQuery.MatchDiscoveryUriSchemes,
            out var result);

        if (exception != null)
        {
            EnhanceLocalDiscoveryException(exception);
            throw UAException.Create(exception);
        }

        return result;
    }

    [NotNull]
    [ItemNotNull]
    [SuppressMessage("ReSharper", "UnusedMember.Local")]
    private UADiscoveryElementCollection DiscoverNetworkServers([NotNull] UANetworkServerDiscoveryQuery networkServerDiscoveryQuery)
    {
        // Asking for neither servers nor discovery servers, for example Client only, returns an
        // empty collection without any network call.
        if ((networkServerDiscoveryQuery.ApplicationTypes & (UAApplicationTypes.Server | UAApplicationTypes.DiscoveryServer)) == 0)
            return new UADiscoveryElementCollection();

        // The engine takes a "deep" flag, hence the negated Flat; the server capability filter is
        // applied by the engine.
        var exception = ClientEngine.DiscoverApplicationsOnNetwork(networkServerDiscoveryQuery.DiscoveryHost, networkServerDiscoveryQuery.ServerCapabilityFilter,
            EffectiveAdaptableParameters.HostParameters, EffectiveAdaptableParameters.DiscoveryParameters,
            !networkServerDiscoveryQuery.Flat, out var discoveryElementCollection);

        if (exception != null)
        {
            EnhanceNetworkDiscoveryException(exception);
            throw UAException.Create(exception);
        }

        // The final filter keeps elements that share at least one type bit with the query. For
        // example, a query for Server alone drops an element typed only DiscoveryServer.
        return new UADiscoveryElementCollection(discoveryElementCollection.Where(
            element => (element.ApplicationType & networkServerDiscoveryQuery.ApplicationTypes) != 0));
    }

    [CanBeNull]
    private object InternalGetService([NotNull] Type serviceType)
    {
        // Three of the interfaces are implemented by this class itself and return this; the others
        // map to helper objects created in the constructor.
        if (serviceType == typeof(IEasyUAClient))
            return this;
        if (serviceType == typeof(IEasyUAClientConnectionControl))
            return _clientConnectionControl;
        if (serviceType == typeof(IEasyUAClientConnectionMonitoring))
            return this;
        if (serviceType == typeof(IEasyUAClientNodeRegistration))
            return _clientNodeRegistration;
        if (serviceType == typeof(IEasyUAClientSettings))
            return this;
        if (serviceType == typeof(IEasyUAClientServerApplication))
            return _clientServerApplication;
        if (serviceType == typeof(IUAClientStackAccess))
            return _clientStackAccess;
        // Follows Isolated the same way as EffectiveAdaptableParameters, using the static
        // AdaptableParameters getter for the shared case.
        if (serviceType == typeof(Engine.UAClientAdaptableParameters))
            return Isolated ? (Engine.UAClientAdaptableParameters)IsolatedParameters : AdaptableParameters;
        return null;
    }

    [UsedImplicitly]
    private void ObjectInvariant()
    {
    }

    private void RaiseDataChangeNotification(
        [CanBeNull] EasyUADataChangeNotificationEventHandler handler,
        [NotNull] EasyUADataChangeNotificationEventArgs eventArgs)
    {
        // With no subscriber, or no per-item callback, raising is a no-op.
        handler?.Invoke(this, eventArgs);
    }

    private void RaiseEventNotification(
        [CanBeNull] EasyUAEventNotificationEventHandler handler,
        [NotNull] EasyUAEventNotificationEventArgs eventArgs)
    {
        handler?.Invoke(this, eventArgs);
    }

    /// <summary>
    /// The switch name is the trace source name with a suffix, so both share one configuration
    /// prefix.
    /// </summary>
    private const string TraceSourceName = "BriviNex.EasyOpc.UA.NetSdkEasyUAClient";
    private const string ClientServerApplicationSwitchName = "BriviNex.EasyOpc.UA.NetSdkEasyUAClient.ClientServerApplication";
}

}
