/*
 * Implements an OPC UA client that forwards browse, read, write, method-call, subscription and
 * discovery requests to the process-wide EasyUAEngine singleton, which each instance registers
 * with on construction and unregisters from on disposal. Every public instance operation runs
 * inside DisposeGuard, which holds a read lock on _disposeLock so that Dispose, taking the write
 * lock, waits for in-flight calls and later calls fail with ObjectDisposedException. Operations
 * use EffectiveAdaptableParameters, which is either the engine's shared set or this instance's own
 * set depending on Isolated. Subscriptions are mirrored in a per-instance handle-to-arguments
 * dictionary so that unsubscribing all items or disposing can release exactly what this client
 * subscribed. Static members first hook engine log and state events, once per process, so tracing
 * and the LogEntry event work whichever member is touched first.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Diagnostics;
using System.Globalization;
using System.Linq;
using System.Threading;
using JetBrains.Annotations;
using BriviNex.BaseLib.Collections.Generic.Extensions;
using BriviNex.BaseLib.Collections.Specialized;
using BriviNex.BaseLib.Execution;
using BriviNex.BaseLib.Reflection.Extensions;
using BriviNex.EasyOpc.UA.AddressSpace;
using BriviNex.EasyOpc.UA.Discovery;
using BriviNex.EasyOpc.UA.Engine;
using BriviNex.EasyOpc.UA.Gds.AddressSpace;
using BriviNex.EasyOpc.UA.OperationModel;
using BriviNex.EasyOpc.UA.Toolkit;

namespace BriviNex.EasyOpc.UA.Implementations.NetSdk
{
/// <summary>
/// OPC UA client based on OPC Foundation SDK.
/// </summary>
[Description("OPC UA client based on OPC Foundation SDK.")]
internal sealed partial class NetSdkEasyUAClient: IDisposable, IEasyUAClient, IServiceProvider, IEasyUAClientSettings
{
    /// <summary>
    /// Hooks the static handlers before touching the engine, then registers this instance so the
    /// engine can attribute subscriptions to it; InternalDispose undoes the registration.
    /// </summary>
    public NetSdkEasyUAClient()
    {
        EnsureHookStaticEventHandlers();
        _engine = EasyUAEngine.Instance;
        _engine.RegisterClient(this);
    }

    /// <summary>
    /// Adaptable parameters for non-isolated client objects.
    /// </summary>
    [Description("Adaptable parameters for non-isolated client objects.")]
    [global::BriviNex.BaseLib.Testing.InvalidValueAttribute((string)null, typeof(global::System.ArgumentNullException))]
    [global::JetBrains.Annotations.NotNullAttribute]
    public static global::BriviNex.EasyOpc.UA.Engine.EasyUAAdaptableParameters AdaptableParameters
    {
        get
        {
            // Every static entry point calls this first, so the engine's log and state events are
            // forwarded no matter which static member is used before any instance exists.
            EnsureHookStaticEventHandlers();
            return EasyUAEngine.Instance.AdaptableParameters;
        }
        set
        {
            EnsureHookStaticEventHandlers();
            // This sets the engine's shared adaptable set, which every instance with Isolated
            // false reads through EffectiveAdaptableParameters.
            EasyUAEngine.Instance.AdaptableParameters = value;
        }
    }

    /// <summary>
    /// Parameters that are always shared by all instances of the component.
    /// </summary>
    [Description("Parameters that are always shared by all instances of the component.")]
    [global::BriviNex.BaseLib.Testing.InvalidValueAttribute((string)null, typeof(global::System.ArgumentNullException))]
    [global::JetBrains.Annotations.NotNullAttribute]
    [global::BriviNex.BaseLib.Testing.PropertyBehaviorAttribute(true)]
    public static global::BriviNex.EasyOpc.UA.Engine.EasyUASharedParameters SharedParameters
    {
        get
        {
            EnsureHookStaticEventHandlers();
            return EasyUAEngine.Instance.SharedParameters;
        }
        set
        {
            EnsureHookStaticEventHandlers();
            // Shared parameters live on the engine singleton, so a change here is seen by every
            // client instance in the process.
            EasyUAEngine.Instance.SharedParameters = value;
        }
    }

    /// <summary>
    /// Log event.
    /// </summary>
    [field: NonSerialized]
    public static event global::BriviNex.BaseLib.Instrumentation.LogEntryEventHandler LogEntry;

    /// <summary>
    /// Clears collection of validated certificates.
    /// </summary>
    public static void ClearValidatedCertificates()
    {
        EnsureHookStaticEventHandlers();
        EasyUAEngine.Instance.ClearValidatedCertificates();
    }

    /// <summary>
    /// Forces that all storages are closed.
    /// </summary>
    /// <remarks>
    /// All storages are closed the next time they are inspected.
    /// </remarks>
    public static void CloseAll()
    {
        EnsureHookStaticEventHandlers();
        EasyUAEngine.Instance.ForceClosure();
    }

    /// <summary>
    /// Installs the application to the local system.
    /// </summary>
    public static void Install()
    {
        EnsureHookStaticEventHandlers();
        // The engine reports install failure as a returned exception rather than throwing, so it
        // is wrapped here into a UAException with code -1.
        Exception e = EasyUAEngine.Instance.InstallApplication();
        if (e != null)
        {
            throw OperationModel.UAException.Create(-1, e);
        }
    }

    /// <summary>
    /// Forces that all closed storages are re-open.
    /// </summary>
    /// <remarks>
    /// Closed storages are re-opened the next time they are inspected.
    /// </remarks>
    public static void RetryAll()
    {
        EnsureHookStaticEventHandlers();
        EasyUAEngine.Instance.ForceRetrial();
    }

    /// <summary>
    /// Uninstalls (removes) the application from the local system.
    /// </summary>
    public static void Uninstall()
    {
        EnsureHookStaticEventHandlers();
        EasyUAEngine.Instance.UninstallApplication();
    }

    /// <summary>
    /// Per-instance settings object; the setter replaces the reference, unlike IsolatedParameters,
    /// whose object is never replaced.
    /// </summary>
    [DesignerSerializationVisibility(DesignerSerializationVisibility.Content)]
    [global::BriviNex.BaseLib.Testing.InvalidValueAttribute((string)null, typeof(global::System.ArgumentNullException))]
    [global::BriviNex.BaseLib.Testing.PropertyBehaviorAttribute(true)]
    [global::BriviNex.BaseLib.Testing.ValidValuesAttribute("BriviNex.EasyOpcFactory.UA.Engine.EasyUAInstanceParametersInstances, BriviNex.EasyOpcFactory, Version=5.53.405.1, Culture=neutral, PublicKeyToken=6faddca41dacb409")]
    [global::BriviNex.BaseLib.Testing.ValidValuesAttribute(typeof(EasyUAInstanceParameters))]
    public EasyUAInstanceParameters InstanceParameters
    {
        get { return _instanceParameters; }
        set { _instanceParameters = value; }
    }

    /// <summary>
    /// When true, operations use this instance's IsolatedParameters; when false, the engine-wide
    /// AdaptableParameters shared by all non-isolated clients.
    /// </summary>
    [global::BriviNex.BaseLib.Testing.PropertyBehaviorAttribute(true)]
    [global::BriviNex.BaseLib.Testing.ValidValueAttribute(false)]
    [global::BriviNex.BaseLib.Testing.ValidValueAttribute(true)]
    public bool Isolated { get; set; }

    [DesignerSerializationVisibility(DesignerSerializationVisibility.Content)]
    [global::BriviNex.BaseLib.Testing.InvalidValueAttribute((string)null, typeof(global::System.ArgumentNullException))]
    [global::BriviNex.BaseLib.Testing.PropertyBehaviorAttribute(true)]
    [global::BriviNex.BaseLib.Testing.ValidValuesAttribute("BriviNex.EasyOpcFactory.UA.Engine.EasyUAAdaptableParametersInstances, BriviNex.EasyOpcFactory, Version=5.53.405.1, Culture=neutral, PublicKeyToken=6faddca41dacb409")]
    [global::BriviNex.BaseLib.Testing.ValidValuesAttribute(typeof(EasyUAAdaptableParameters))]
    public EasyUAAdaptableParameters IsolatedParameters
    {
        get { return _isolatedParameters; }
        // The backing field is readonly, so assignment does not swap the object; value is handed
        // to Reflected.PropertiesAssign with the existing object as target, and references taken
        // earlier stay the same instance.
        set { Reflected.PropertiesAssign(_isolatedParameters, value); }
    }

    [NotNull]
    internal EasyUAAdaptableParameters EffectiveAdaptableParameters
    {
        // Read at the moment each operation is invoked, so toggling Isolated takes effect on the
        // next call without re-creating the client.
        get
        {
            if (!Isolated)
                return _engine.AdaptableParameters;
            return _isolatedParameters;
        }
    }

    /// <summary>
    /// Guarded by SerializeStaticEventHandlers; once set, HookStaticEventHandlers is not called
    /// again in this process.
    /// </summary>
    private static bool _staticEventHandlersHooked;

    [NotNull]
    private static readonly object SerializeStaticEventHandlers = new object();

    /// <summary>
    /// Kept as an int rather than a bool so Interlocked.Exchange can flip it 0 to 1 atomically; any
    /// nonzero value means disposal has started.
    /// </summary>
    private int _disposed;

    [NonSerialized]
    [NotNull]
    private readonly IEasyUAEngine _engine;

    /// <summary>
    /// Guarded operations take the read lock and Dispose takes the write lock; recursion support
    /// lets a guarded call on the same thread acquire the read lock again without deadlocking.
    /// </summary>
    [NotNull]
    private readonly ReaderWriterLockSlim _disposeLock = new ReaderWriterLockSlim(LockRecursionPolicy.SupportsRecursion);

    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    [NotNull]
    private EasyUAInstanceParameters _instanceParameters = new EasyUAInstanceParameters();

    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    [NotNull]
    private readonly EasyUAAdaptableParameters _isolatedParameters = new EasyUAAdaptableParameters();

    /// <summary>
    /// Maps each subscription handle returned by the engine to the arguments it was created with;
    /// filled by subscribe, trimmed by unsubscribe, emptied on unsubscribe-all and disposal.
    /// </summary>
    [NotNull]
    private readonly EasyUAMonitoredItemArgumentsDictionary _monitoredItemArgumentDictionary = new EasyUAMonitoredItemArgumentsDictionary();

    [UsedImplicitly]
    private static void ClassInvariant()
    {
    }

    private static void EnsureHookStaticEventHandlers()
    {
        // The lock makes the check-and-set atomic, so two threads touching static members at once
        // cannot both subscribe the handlers and cause duplicate log forwarding.
        lock (SerializeStaticEventHandlers)
        {
            if (!_staticEventHandlersHooked)
            {
                _staticEventHandlersHooked = true;
                HookStaticEventHandlers();
            }
        }
    }

    /// <summary>
    /// Forwards toolkit log entries to the static LogEntry event and subscribes to engine state
    /// changes for tracing only.
    /// </summary>
    private static void HookStaticEventHandlers()
    {
        global::BriviNex.EasyOpc.UA.Toolkit.Diagnostics.UAEngineEventSource.Log.LogEntry += LogOnLogEntry;

        EasyUAEngine.Instance.EngineExceptionChanged += InstanceOnEngineExceptionChanged;
        EasyUAEngine.Instance.ConnectedChanged += InstanceOnConnectedChanged;
    }

    /// <summary>
    /// Named after the class, described by its Description attribute, and off by default, so the
    /// handlers below write nothing unless the switch is raised to Info or higher in configuration.
    /// </summary>
    [NotNull]
    internal static readonly TraceSwitch TraceSwitch = new TraceSwitch("NetSdkEasyUAClient", typeof(NetSdkEasyUAClient).SelectSingleCustomAttribute<DescriptionAttribute>().Description, TraceLevel.Off.ToString());

    private static void InstanceOnConnectedChanged([NotNull] object sender, [NotNull] EventArgs eventArgs)
    {
        // The cast relies on the sender being the EasyUAEngine singleton, which is the only source
        // these handlers are hooked to.
        if (TraceSwitch.TraceInfo)
        {
            EasyUAEngine engine = (EasyUAEngine) sender;
            Trace.WriteLine(string.Format(CultureInfo.InvariantCulture, "EasyUAClient connected changed: {0}", engine.Connected));
        }
    }

    private static void InstanceOnEngineExceptionChanged([NotNull] object sender, [NotNull] EventArgs eventArgs)
    {
        if (TraceSwitch.TraceInfo)
        {
            EasyUAEngine engine = (EasyUAEngine) sender;
            // Traces true when the engine has no pending exception, so a transition back to
            // success is visible as well as a failure.
            Trace.WriteLine(string.Format(CultureInfo.InvariantCulture, "engine exception changed, success: {0}", engine.EngineException == null));
        }
    }

    private static void LogOnLogEntry([NotNull] object sender, [NotNull] global::BriviNex.BaseLib.Instrumentation.LogEntryEventArgs logEntryEventArgs)
    {
        // The null-conditional invoke makes log entries arriving with no subscribers a no-op
        // rather than a NullReferenceException.
        LogEntry?.Invoke(sender, logEntryEventArgs);
    }

    /// <summary>
    /// Standard destructor.
    /// </summary>
    ~NetSdkEasyUAClient()
    {
        // The finalizer runs the same single-shot Dispose path, so a client that was never
        // disposed still unsubscribes and unregisters from the engine when collected.
        Dispose(false);
    }

    /// <summary>
    /// Standard Dispose pattern.
    /// </summary>
    public void Dispose()
    {
        Dispose(true);
        // Suppressing finalization after explicit disposal avoids a second, redundant pass through
        // Dispose on the finalizer thread.
        GC.SuppressFinalize(this);
    }

    /// <summary>
    /// Performs a Browse operation on multiple nodes.
    /// </summary>
    [global::JetBrains.Annotations.NotNullAttribute()]
    public UANodeElementCollectionResult[] BrowseMultiple([NotNull] UABrowseArguments[] browseArgumentsArray)
    {
        // Entries whose browse parameters imply an empty result never reach the engine; see
        // InternalBrowseMultipleNodes.
        return DisposeGuardNotNull(
            () => InternalBrowseMultipleNodes(browseArgumentsArray)
        );
    }

    /// <summary>
    /// Calls multiple methods.
    /// </summary>
    [global::JetBrains.Annotations.NotNullAttribute()]
    public global::BriviNex.BaseLib.OperationModel.ValueArrayResult[] CallMultipleMethods([NotNull] global::BriviNex.EasyOpc.UA.OperationModel.UACallArguments[] callArgumentsArray)
    {
        return DisposeGuardNotNull(
            () => _engine.CallMethods(callArgumentsArray, EffectiveAdaptableParameters)
        );
    }

    /// <summary>
    /// Changes subscriptions of multiple monitored items.
    /// </summary>
    public void ChangeMultipleMonitoredItemSubscriptions([NotNull] global::BriviNex.EasyOpc.UA.OperationModel.EasyUASubscriptionChangeArguments[] subscriptionChangeArgumentsArray)
    {
        // Unlike subscribe and unsubscribe, this path leaves _monitoredItemArgumentDictionary
        // unchanged, so stored arguments keep their values as originally subscribed.
        DisposeGuard(
            () => _engine.ChangeMonitoredItems(this, subscriptionChangeArgumentsArray)
        );
    }

    /// <summary>
    /// Performs discovery.
    /// </summary>
    [global::JetBrains.Annotations.NotNullAttribute()]
    public UADiscoveryElementCollection Discover([NotNull] UADiscoveryQuery discoveryQuery)
    {
        return DisposeGuardNotNull(
            () => InternalDiscoverApplications(discoveryQuery)
        );
    }

    /// <summary>
    /// Gets arguments of subscribed monitored item.
    /// </summary>
    [global::JetBrains.Annotations.NotNullAttribute()]
    public EasyUAMonitoredItemArguments GetMonitoredItemArguments(int handle)
    {
        // The returned arguments come from the engine's record of the item found for this client
        // and handle, not from the local dictionary.
        return DisposeGuardNotNull(
            () => InternalGetMonitoredItemArguments(handle)
        );
    }

    /// <summary>
    /// Gets dictionary of arguments of subscribed monitored items.
    /// </summary>
    [global::JetBrains.Annotations.NotNullAttribute()]
    public EasyUAMonitoredItemArgumentsDictionary GetMonitoredItemArgumentsDictionary()
    {
        // Returns the live dictionary object itself, so callers see later subscribe and
        // unsubscribe changes and a change they make alters this client's bookkeeping.
        return DisposeGuardNotNull(
            () => (_monitoredItemArgumentDictionary)
        );
    }

    /// <summary>
    /// Gets a service of a particular service type.
    /// </summary>
    [CanBeNull]
    public object GetService([NotNull] Type serviceType)
    {
        // A null serviceType matches neither comparison and yields null; only these two interfaces
        // resolve, both to this instance.
        if (serviceType == typeof(IEasyUAClient))
            return this;
        if (serviceType == typeof(IEasyUAClientSettings))
            return this;

        return null;
    }

    /// <summary>
    /// Reads multiple attributes.
    /// </summary>
    [global::JetBrains.Annotations.NotNullAttribute()]
    public UAAttributeDataResult[] ReadMultiple([NotNull] UAReadArguments[] readArgumentsArray)
    {
        return DisposeGuardNotNull(
            () => _engine.ReadAttributes(readArgumentsArray, EffectiveAdaptableParameters)
        );
    }

    /// <summary>
    /// Subscribes to multiple monitored items in multiple monitored item groups.
    /// </summary>
    [global::JetBrains.Annotations.NotNullAttribute()]
    public int[] SubscribeMultipleMonitoredItems([NotNull] EasyUAMonitoredItemArguments[] monitoredItemArgumentsArray)
    {
        // The returned handles are also recorded locally so later unsubscribe calls and disposal
        // can release them.
        return DisposeGuardNotNull(
            () => InternalSubscribeMultipleMonitoredItems(monitoredItemArgumentsArray)
        );
    }

    /// <summary>
    /// Pulls the next data change notification from the internal cache, if any, up to a specified time-out.
    /// </summary>
    public EasyUADataChangeNotificationEventArgs PullDataChangeNotification(int millisecondsTimeout)
    {
        throw new NotSupportedException();
    }

    /// <summary>
    /// Pulls the next event notification from the internal cache, if any, up to a specified time-out.
    /// </summary>
    public EasyUAEventNotificationEventArgs PullEventNotification(int millisecondsTimeout)
    {
        throw new NotSupportedException();
    }

    /// <summary>
    /// Pulls all available data change notifications from the internal cache, if any, up to a specified time-out.
    /// </summary>
    public EasyUADataChangeNotificationEventArgs[] PullMultipleDataChangeNotifications(int millisecondsTimeout)
    {
        throw new NotSupportedException();
    }

    /// <summary>
    /// Pulls all available event notifications from the internal cache, if any, up to a specified time-out.
    /// </summary>
    public EasyUAEventNotificationEventArgs[] PullMultipleEventNotifications(int millisecondsTimeout)
    {
        throw new NotSupportedException();
    }

    /// <summary>
    /// Pulls all available server condition changed event arguments from the internal cache, if any,
    /// up to a specified time-out.
    /// </summary>
    public EasyUAServerConditionChangedEventArgs[] PullMultipleServerConditionChanges(int millisecondsTimeout)
    {
        throw new NotSupportedException();
    }

    /// <summary>
    /// Pulls the next server condition change notification from the internal cache, if any, up to a specified time-out.
    /// </summary>
    public EasyUAServerConditionChangedEventArgs PullServerConditionChanged(int millisecondsTimeout)
    {
        throw new NotSupportedException();
    }

    /// <summary>
    /// Unsubscribes multiple monitored items by their handles.
    /// </summary>
    public void UnsubscribeMultipleMonitoredItems([NotNull] IEnumerable<int> handlesToUnsubscribe)
    {
        DisposeGuard(
            () => InternalUnsubscribeMultipleMonitoredItems(handlesToUnsubscribe)
        );
    }

    /// <summary>
    /// Unsubscribes all monitored items subscribed previously with this client object.
    /// </summary>
    public void UnsubscribeAllMonitoredItems()
    {
        // Releases only items recorded by this instance, leaving other clients' subscriptions on
        // the shared engine untouched.
        DisposeGuard(
            () => InternalUnsubscribeAllMonitoredItems()
        );
    }

    /// <summary>
    /// Performs a Write operation on multiple values.
    /// </summary>
    [global::JetBrains.Annotations.NotNullAttribute()]
    public UAWriteResult[] WriteMultiple([NotNull] UAWriteArguments[] writeArgumentsArray)
    {
        return DisposeGuardNotNull(
            () => _engine.WriteAttributes(writeArgumentsArray, EffectiveAdaptableParameters)
        );
    }

    // Helpers

    private void Dispose(bool disposing)
    {
        // Using interlocked stuff to aid multi-threaded situations (such as finalization by multiple threads at once)
        if (Interlocked.Exchange(ref _disposed, 1) == 0)
        {
            try
            {
                // Blocks until every guarded call currently holding the read lock has finished, so
                // teardown never runs while an operation is mid-flight.
                _disposeLock.EnterWriteLock();
                InternalDispose(disposing);
            }
            finally
            {
                // Checked because EnterWriteLock or InternalDispose may throw; exiting a lock that
                // is not held would throw and mask the original exception.
                if (_disposeLock.IsWriteLockHeld)
                    _disposeLock.ExitWriteLock();

                // After the lock is disposed, a later guarded call fails in EnterReadLock with
                // ObjectDisposedException, before it reaches the _disposed check below.
                _disposeLock.Dispose();
            }
        }
    }

    [CanBeNull]
    private TResult DisposeGuard<TResult>([NotNull] Func<TResult> func)
    {
        try
        {
            // The read lock is taken before testing _disposed, so a call that passes the test
            // cannot have disposal start underneath it until the finally block releases the lock.
            _disposeLock.EnterReadLock();

            if (_disposed != 0)
            {
                throw new ObjectDisposedException(GetType().FullName);
            }

            return func();
        }
        finally
        {
            // Only releases when the lock was actually acquired, so a failed EnterReadLock does
            // not lead to a second exception from ExitReadLock.
            if (_disposeLock.IsReadLockHeld)
                _disposeLock.ExitReadLock();
        }
    }

    private void DisposeGuard([NotNull] Action action)
    {
        // Adapts an action to the generic guard by returning a dummy null result, so both shapes
        // share one locking path.
        DisposeGuard<object>(() =>
        {
            action();
            return null;
        });
    }

    [NotNull]
    private TResult DisposeGuardNotNull<TResult>([NotNull] Func<TResult> func)
    {
        // Plain forwarder; the non-null guarantee is only an annotation and rests on func itself
        // returning non-null.
        return DisposeGuard(func);
    }

    [NotNull]
    private UADiscoveryElementCollection DiscoverGlobalApplications([NotNull] UAGlobalApplicationDiscoveryQuery globalApplicationDiscoveryQuery)
    {
        // Discovers servers registered with a Global Discovery Server by calling its Directory
        // QueryServers method through this client's own CallMethod.
        UAEndpointDescriptor gdsEndpointDescriptor = globalApplicationDiscoveryQuery.GdsEndpointDescriptor;
        UAQueryApplicationsFilter queryApplicationsFilter = globalApplicationDiscoveryQuery.QueryApplicationsFilter;

        UANodeId objectNodeId = GdsObjectIds.Directory;
        UANodeId methodNodeId = GdsMethodIds.Directory_QueryServers;
        // Wrapping in a StringSet before ToArray passes the capability filter as a string array in
        // the shape the method input expects.
        var serverCapabilities = new StringSet(queryApplicationsFilter.ServerCapabilities);
        // Inputs are positional and must follow the method's argument order: the two zeros, then
        // name, application URI, product URI and capability filter.
        object[] inputValues =
            {
                0U,
                0U,
                queryApplicationsFilter.ApplicationName,
                queryApplicationsFilter.ApplicationUriString,
                queryApplicationsFilter.ProductUriString,
                serverCapabilities.ToArray(),
            };
        // The cast selects the interface's CallMethod on this instance; with the recursive lock
        // policy, a nested guarded call on the same thread can take the read lock again.
        object[] outputValues = ((IEasyUAClient) this).CallMethod(gdsEndpointDescriptor, objectNodeId, methodNodeId, inputValues);

        // Each output is checked by position; a wrong type raises UAMethodResultException carrying
        // the method node and the offending output index, 0 here and 1 below.
        if (!(outputValues[0] is DateTime))
        {
            throw UAException.Create(new UAMethodResultException(methodNodeId, 0));
        }
        if (!(outputValues[1] is object[]))
        {
            throw UAException.Create(new UAMethodResultException(methodNodeId, 1));
        }

        Opc.Ua.ServerOnNetwork[] servers;
        try
        {
            // Cast enumerates lazily, so ToArray forces every element through the cast inside the
            // try and any non-ServerOnNetwork element surfaces as the InvalidCastException handled
            // below.
            servers = ((object[]) outputValues[1]).Cast<Opc.Ua.ServerOnNetwork>().ToArray();
        }
        catch (InvalidCastException invalidCastException)
        {
            throw UAException.Create(new UAMethodResultException(Resource1.NetSdkEasyUAClient_GlobalDiscoverApplications_NotAServerOnNetwork, invalidCastException, methodNodeId, 1));
        }

        string discoveryUriString = gdsEndpointDescriptor.UrlString;
        // The GDS endpoint URL is passed along as the discovery URI for building the result
        // elements.
        return UADiscoverySession.MakeDiscoveryElementCollection(UADiscoverySession.MakeSdkServerOnNetworkDictionary(servers, true, discoveryUriString));
    }

    [NotNull]
    private UANodeElementCollectionResult[] InternalBrowseMultipleNodes([NotNull] UABrowseArguments[] browseArgumentsArray)
    {
        // Splits the input by ImplyEmptyResult: matching entries get an empty collection carrying
        // their own State without a server round trip, the rest go to the engine in one batch.
        // With three arguments where one implies empty, the engine receives two.
        return browseArgumentsArray.IfThenElse(
            (arguments) => arguments.BrowseParameters.ImplyEmptyResult,
            (list) => list.Select((arguments) => new UANodeElementCollectionResult(arguments.State, UANodeElementCollection.Empty)),
            (list) => _engine.BrowseNodes(list.ToArray(), EffectiveAdaptableParameters)
        );
    }

    [NotNull]
    private UADiscoveryElementCollection InternalDiscoverApplications([NotNull] UADiscoveryQuery discoveryQuery)
    {
        // Dispatches on the runtime query type; a null query or a query type not listed falls
        // through to NotSupportedException.
        switch (discoveryQuery)
        {
            case null:
                break;
            case UALocalApplicationDiscoveryQuery localApplicationDiscoveryQuery:
                return DiscoverLocalApplications(localApplicationDiscoveryQuery);
            case UALocalEndpointDiscoveryQuery localEndpointDiscoveryQuery:
                return DiscoverLocalEndpoints(localEndpointDiscoveryQuery);
            case UANetworkServerDiscoveryQuery networkServerDiscoveryQuery:
                return DiscoverNetworkServers(networkServerDiscoveryQuery);
            case UAGlobalApplicationDiscoveryQuery globalApplicationDiscoveryQuery:
                return DiscoverGlobalApplications(globalApplicationDiscoveryQuery);
        }
            
        throw new NotSupportedException();
    }

    private void InternalDispose(bool disposing)
    {
        // Unsubscribing comes before unregistering so the engine still knows this client when its
        // items are released.
        InternalUnsubscribeAllMonitoredItems();
        _engine.UnregisterClient(this);
    }

    [NotNull]
    private EasyUAMonitoredItemArguments InternalGetMonitoredItemArguments(int handle)
    {
        return new EasyUAMonitoredItemArguments(_engine.FindMonitoredItem(this, handle).MonitoredItemArguments);
    }

    [NotNull]
    private int[] InternalSubscribeMultipleMonitoredItems([NotNull] EasyUAMonitoredItemArguments[] monitoredItemArgumentsArray)
    {
        // Handle i corresponds to monitoredItemArgumentsArray[i]; the loop relies on the engine
        // returning one handle per argument in input order.
        int[] handlesArray = _engine.SubscribeMonitoredItems(this, monitoredItemArgumentsArray, EffectiveAdaptableParameters);
        
        for (int i = 0; i < monitoredItemArgumentsArray.Length; i++)
        {
            int handle = handlesArray[i];
            _monitoredItemArgumentDictionary.AddNew(handle, monitoredItemArgumentsArray[i]);
        }

        return handlesArray;
    }

    private void InternalUnsubscribeMultipleMonitoredItems([NotNull] IEnumerable<int> handlesToUnsubscribe)
    {
        // Materialises the sequence once, so a lazy enumerable is not enumerated twice, and the
        // engine call and the removal loop see the same handles.
        int[] handles = handlesToUnsubscribe as int[] ?? handlesToUnsubscribe.ToArray();

        // The engine is called before local removal, so if it throws, the dictionary still holds
        // every handle that was passed in.
        _engine.UnsubscribeMonitoredItems(this, handles.ToArray());

        foreach (int handle in handles)
            _monitoredItemArgumentDictionary.RemoveExisting(handle);
    }

    private void InternalUnsubscribeAllMonitoredItems()
    {
        // When the engine is already disposed there is nothing to release remotely, but the
        // dictionary is still cleared so the client ends with no recorded subscriptions.
        if (!_engine.IsDisposed)
            _engine.UnsubscribeMonitoredItems(this, _monitoredItemArgumentDictionary.Keys.ToArray());
        _monitoredItemArgumentDictionary.Clear();
    }

    [NotNull]
    private UADiscoveryElementCollection DiscoverLocalApplications([NotNull] UALocalApplicationDiscoveryQuery localApplicationDiscoveryQuery)
    {
        // Exactly one mode must be chosen: a non-empty DiscoveryHost or at least one discovery
        // URI; for example, a host plus one URI, or neither, throws.
        bool explicitDiscovery = !string.IsNullOrEmpty(localApplicationDiscoveryQuery.DiscoveryHost);
        bool implicitDiscovery = localApplicationDiscoveryQuery.DiscoveryUriStrings.Count != 0;

        if (explicitDiscovery == implicitDiscovery)
            throw UAException.Create(new ArgumentException(Resource1.NetSdkEasyUAClient_LocalDiscoverApplications_InvalidQuery, nameof(localApplicationDiscoveryQuery)));

        if (explicitDiscovery)
        {
            // The engine returns a failure as an exception value instead of throwing, so the
            // result is checked and converted to a UAException with a matching error code.
            Exception exception = _engine.DiscoverApplications(localApplicationDiscoveryQuery.DiscoveryHost, EffectiveAdaptableParameters.HostParameters, EffectiveAdaptableParameters.DiscoveryParameters, 
                localApplicationDiscoveryQuery.ApplicationTypes,
                localApplicationDiscoveryQuery.Flat, out UADiscoveryElementCollection discoveryData);

            if (exception != null)
                throw UAException.Create(UAUtilities.GetErrorCodeForException(exception), exception);

            return discoveryData;
        }
        else
        {
            // URI-based lookup does not take host parameters; only the discovery parameters apply.
            Exception exception = _engine.FindApplications(localApplicationDiscoveryQuery.DiscoveryUriStrings, EffectiveAdaptableParameters.DiscoveryParameters,
                localApplicationDiscoveryQuery.ApplicationTypes,
                localApplicationDiscoveryQuery.Flat, out UADiscoveryElementCollection discoveryData);

            if (exception != null)
                throw UAException.Create(UAUtilities.GetErrorCodeForException(exception), exception);

            return discoveryData;
        }
    }

    [NotNull]
    private UADiscoveryElementCollection DiscoverLocalEndpoints([NotNull] UALocalEndpointDiscoveryQuery localEndpointDiscoveryQuery)
    {
        // Errors are reported through the returned exception and wrapped the same way as in
        // application discovery.
        Exception exception = _engine.GetEndpoints(localEndpointDiscoveryQuery.DiscoveryUriStrings,
            localEndpointDiscoveryQuery.TransportProfileUriStringFilter,
            EffectiveAdaptableParameters.DiscoveryParameters, localEndpointDiscoveryQuery.MatchDiscoveryUriSchemes, out UADiscoveryElementCollection discoveryData);

        if (exception != null)
            throw UAException.Create(UAUtilities.GetErrorCodeForException(exception), exception);

        return discoveryData;
    }

    [NotNull]
    private UADiscoveryElementCollection DiscoverNetworkServers([NotNull] UANetworkServerDiscoveryQuery networkServerDiscoveryQuery)
    {
        // If the requested types include neither Server nor DiscoveryServer, an empty collection
        // is returned without any network traffic, since only those kinds are looked up here.
        if ((networkServerDiscoveryQuery.ApplicationTypes & (UAApplicationTypes.Server | UAApplicationTypes.DiscoveryServer)) == 0)
            return new UADiscoveryElementCollection();

        // The engine's flag is the inverse of the query's Flat setting.
        Exception exception = _engine.DiscoverApplicationsOnNetwork(networkServerDiscoveryQuery.DiscoveryHost, networkServerDiscoveryQuery.ServerCapabilityFilter, 
            EffectiveAdaptableParameters.HostParameters, EffectiveAdaptableParameters.DiscoveryParameters, !networkServerDiscoveryQuery.Flat, out UADiscoveryElementCollection discoveryData);

        if (exception != null)
            throw UAException.Create(UAUtilities.GetErrorCodeForException(exception), exception);

        // Narrows the engine's result to the requested types: a query for Server alone drops
        // elements whose ApplicationType is only DiscoveryServer.
        return new UADiscoveryElementCollection(discoveryData.Where(element => (element.ApplicationType & networkServerDiscoveryQuery.ApplicationTypes) != 0));
    }

    [UsedImplicitly]
    private void ObjectInvariant()
    {
    }
}
}
