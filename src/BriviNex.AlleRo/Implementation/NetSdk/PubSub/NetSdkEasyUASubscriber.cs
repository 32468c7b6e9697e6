/*
 * Connects one subscriber object to the process-wide pub-sub engine. The constructor registers the
 * instance with UAEasyPubSubEngine.Instance, and each subscribe, change or unsubscribe call is
 * passed to that engine with this object as the owner. The engine's subscriptions are mirrored in
 * a local dictionary that maps each returned handle to a cloned copy of the arguments. The engine
 * calls back through RaiseDataSetMessage, RaiseResolverAccess and RaiseSubscriptionResolved.
 * One-time static activation, guarded by a lock, prepares the SDK and routes SDK and engine log
 * entries into the static LogEntry event. The pull methods check their arguments and then always
 * throw NotSupportedException.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Diagnostics;
using System.Runtime.InteropServices;
using BriviNex.BaseLib.Aliasing;
using BriviNex.BaseLib.Annotations;
using BriviNex.BaseLib.Collections.Generic.Internal;
using BriviNex.EasyOpc.UA.PubSub;
using JetBrains.Annotations;
using BriviNex.BaseLib;
using BriviNex.BaseLib.Diagnostics;
using BriviNex.BaseLib.Diagnostics.Extensions;
using BriviNex.BaseLib.Diagnostics.Managed;
using BriviNex.BaseLib.Execution;
using BriviNex.BaseLib.Extensions.Internal;
using BriviNex.BaseLib.Internal;
using BriviNex.BaseLib.Testing;
using BriviNex.BaseLib.Threading.Utilities;
using BriviNex.EasyOpc.UA.Sdk.PubSub.Configuration;
using BriviNex.EasyOpc.UA.Sdk.Utilities;
using BriviNex.EasyOpc.UA.Toolkit.PubSub;
using BriviNex.EasyOpc.UA.Toolkit.PubSub.Discovery;
using BriviNex.EasyOpc.UA.PubSub.Engine;
using BriviNex.EasyOpc.UA.PubSub.OperationModel;
using BriviNex.EasyOpc.UA.PubSub.Services;
using BriviNex.EasyOpc.UA.PubSub.Services.Implementation;
using BriviNex.EasyOpc.UA.PubSub.Services.OperationModel;
using BriviNex.BaseLib.Instrumentation;
using DisposableObject = BriviNex.BaseLib.DisposableObject;

namespace BriviNex.EasyOpc.UA.Implementation.NetSdk.PubSub;

/// <summary>
/// OPC UA subscriber based on .NET SDK.
/// </summary>
[Description("OPC UA subscriber based on .NET SDK.")]
[DesignableAttribute(false)]
[ComVisible(false)]
public sealed class NetSdkEasyUASubscriber
    : DisposableObject,
        IEasyUASubscriber,
        IEasyUASubscriberSettings
{
    #region Life

    /// <summary>
    /// Initializes a new instance of the <see cref="NetSdkEasyUASubscriber" /> class.
    /// </summary>
    /// <overloads>Initializes a new instance of the <see cref="NetSdkEasyUASubscriber" /> class.</overloads>
    public NetSdkEasyUASubscriber([NotNull] IAliasProvider aliasProvider)
    {
        // The check runs first so that a null provider fails before any static activation or
        // engine registration takes place.
        Always.RequiresNotNull(aliasProvider, nameof(aliasProvider));
            
        // Static activation must finish before the engine is touched, so the SDK is prepared and
        // the static log handlers are hooked before the first registration.
        EnsureStaticActivation();

        AliasProvider = aliasProvider;
        // The sniffer is not built until GetService is first asked for IUAPubSubSniffer. Every
        // later request returns that same instance from the Lazy.
        _lazySniffer = new Lazy<NetSdkUAPubSubSniffer>(() => new NetSdkUAPubSubSniffer(this));
        // Every instance points at the same engine singleton. Parameters and subscriptions stored
        // in the engine are therefore shared state, and this object only owns its own handles.
        SubscriberEngine = UAEasyPubSubEngine.Instance;
        SubscriberEngine.RegisterSubscriber(this);
    }

    #endregion

    #region Statics

    /// <summary>Adaptable parameters for non-isolated subscriber objects.</summary>
    /// <remarks>
    /// Initially, the type is initialized to an instance of the <see cref="EasyUASubscriberAdaptableParameters" /> type with
    /// values as their initial ("constructed") values.
    /// </remarks>
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    [Description("Adaptable parameters for non-isolated subscriber objects.")]
    [InvalidValue(null, typeof(ArgumentNullException))]
    [NotNull]
    public static EasyUASubscriberAdaptableParameters AdaptableParameters
    {
        get
        {
            // Every static accessor activates first, so reading parameters can be the first thing
            // a program does.
            EnsureStaticActivation();

            // The value lives in the engine, and this property only passes it through.
            // Non-isolated instances pick it up through EffectiveAdaptableParameters.
            return UAEasyPubSubEngine.Instance.AdaptableParameters;
        }

        set
        {
            // The value is validated before activation so that null never reaches the engine.
            Always.RequiresNotNull(value, nameof(value));
                
            EnsureStaticActivation();

            // The engine's object is replaced. Subscriptions that non-isolated instances make
            // afterwards use the new object, because the effective parameters are read when
            // SubscribeDataSet runs.
            UAEasyPubSubEngine.Instance.AdaptableParameters = value;
        }
    }

    /// <summary>Parameters that are always shared by all instances of the component.</summary>
    /// <remarks>
    /// Initially, the type is initialized to an instance of the <see cref="EasyUASubscriberSharedParameters" /> type with
    /// values as their initial ("constructed") values.
    /// </remarks>
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    [Description("Parameters that are always shared by all instances of the component.")]
    [InvalidValue(null, typeof(ArgumentNullException))]
    [PropertyBehavior(testCategory: true)]
    [NotNull]
    public static EasyUASubscriberSharedParameters SharedParameters
    {
        get
        {
            // The pattern matches AdaptableParameters: activate, then read from the engine
            // singleton.
            EnsureStaticActivation();

            return UAEasyPubSubEngine.Instance.SharedParameters;
        }

        set
        {
            // Null is rejected here, before activation and before the engine's object is replaced.
            Always.RequiresNotNull(value, nameof(value));
                
            EnsureStaticActivation();

            UAEasyPubSubEngine.Instance.SharedParameters = value;
        }
    }

    /// <summary>
    /// Occurs when a log entry is emitted by the underlying components.
    /// </summary>
    [field: NonSerialized]
    public static event LogEntryEventHandler LogEntry;

    /// <summary>
    /// This is the lock object for EnsureStaticActivation. It serializes the first activation
    /// across threads.
    /// </summary>
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    [NotNull]
    private static readonly object SerializeStaticActivation = new();

    /// <summary>
    /// The flag is only read and written inside the lock, and once set to true it is not reset
    /// anywhere in this class.
    /// </summary>
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    private static bool _staticActivated;

    /// <summary>
    /// The lock is taken on every call. The flag is set before StaticActivate runs, so if
    /// activation throws it is not retried. A reentrant call on the same thread returns at once
    /// instead of recursing.
    /// </summary>
    internal static void EnsureStaticActivation()
    {
        lock (SerializeStaticActivation)
        {
            if (!_staticActivated)
            {
                _staticActivated = true;
                StaticActivate();
            }
        }
    }

    private static void EasyPubSubEngineOnConnectedChanged([NotNull] object sender, [NotNull] EventArgs eventArgs)
    {
        // The sender is cast to the engine type because this handler is attached only to
        // UAEasyPubSubEngine.Instance in HookStaticEventHandlers.
        var engine = (UAEasyPubSubEngine)sender;
        TraceSource.SafeTraceInformation("{0} connected changed: {1}", nameof(NetSdkEasyUASubscriber), engine.Connected);
    }

    private static void EasyPubSubEngineOnEngineExceptionChanged([NotNull] object sender, [NotNull] EventArgs eventArgs)
    {
        var engine = (UAEasyPubSubEngine)sender;
        // The value traced is whether EngineException is currently non-null.
        TraceSource.SafeTraceInformation("{0} engine exception changed, success: {1}", nameof(NetSdkEasyUASubscriber), engine.EngineException is not null);
    }

    /// <summary>
    /// These handlers are attached once by StaticActivate and are not removed anywhere in this
    /// class, so they stay attached to the static sources and the singleton.
    /// </summary>
    private static void HookStaticEventHandlers()
    {
        BriviNexEventSource.Log.LogEntry += LogOnLogEntry;
        // Both log sources feed the same handler, so clients see a single static LogEntry stream.
        UAPubSubEngine.StaticEventSource.LogEntry += LogOnLogEntry;

        UAEasyPubSubEngine.Instance.ConnectedChanged += EasyPubSubEngineOnConnectedChanged;
        UAEasyPubSubEngine.Instance.EngineExceptionChanged += EasyPubSubEngineOnEngineExceptionChanged;
    }

    private static void LogOnLogEntry([NotNull] object sender, [NotNull] LogEntryEventArgs logEntryEventArgs)
    {
        // The event is static, so the sender is replaced by this class's type. With no subscribers
        // the null-conditional makes this a no-op.
        LogEntry?.Invoke(typeof(NetSdkEasyUASubscriber), logEntryEventArgs);
    }

    private static void StaticActivate()
    {
        // The SDK is prepared before the handlers are hooked, so no engine events are observed
        // before that step.
        GlobalUtilities.PrepareSdk();
        HookStaticEventHandlers();
    }

    /// <summary>
    /// Gets the trace source of this class.
    /// </summary>
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    [NotNull]
    [Switch(TraceSourceName, typeof(SourceSwitch), SwitchDescription = "OPC UA subscriber based on .NET SDK.")]
    [SwitchDefault(TraceSourceName, "Error")]
    [TraceSourceAttribute(TraceSourceName)]
    internal static TraceSource TraceSource { get; } = TraceSourceManager.Instance.ProtectedGetTraceSource(
        "BriviNex.EasyOpc.UA.NetSdkEasyUASubscriber");
    /// <summary>
    /// The trace attributes on TraceSource refer to this constant, and the initializer above passes
    /// the same text as a literal.
    /// </summary>
    private const string TraceSourceName = "BriviNex.EasyOpc.UA.NetSdkEasyUASubscriber";

    #endregion

    #region Interface IServiceProvider

    /// <inheritdoc />
    [CanBeNull]
    public object? GetService([NotNull] Type serviceType)
    {
        // Requests for either subscriber interface return this object. The sniffer interface
        // returns the lazily created sniffer, and any other type gives null rather than an
        // exception.
        Always.RequiresNotNull(serviceType, nameof(serviceType));

        if (serviceType == typeof(IEasyUASubscriber))
        {
            return this;
        }

        if (serviceType == typeof(IEasyUASubscriberSettings))
        {
            return this;
        }

        if (serviceType == typeof(IUAPubSubSniffer))
        {
            // The first request here constructs the sniffer with this subscriber as its owner.
            return _lazySniffer.Value;
        }

        return null;
    }

    #endregion

    #region Interface IEasyUASubscriber

    /// <inheritdoc />
    public int PullDataSetMessageQueueCapacity
    {
        get => _pullDataSetMessageQueueCapacity;

        set
        {
            // Zero is allowed and negative values are rejected. Within this class, the three
            // capacities are only stored and read back by their getters.
            Always.Requires(value >= 0, nameof(value));

            _pullDataSetMessageQueueCapacity = value;
        }
    }

    /// <inheritdoc />
    public int PullResolverAccessQueueCapacity
    {
        get => _pullResolverAccessQueueCapacity;

        set
        {
            Always.Requires(value >= 0, nameof(value));

            _pullResolverAccessQueueCapacity = value;
        }
    }

    /// <inheritdoc />
    public int PullSubscriptionResolvedQueueCapacity
    {
        get => _pullSubscriptionResolvedQueueCapacity;

        set
        {
            Always.Requires(value >= 0, nameof(value));

            _pullSubscriptionResolvedQueueCapacity = value;
        }
    }

    /// <inheritdoc />
    public void ChangeDataSetSubscription(EasyUADataSetSubscriptionChangeArguments dataSetSubscriptionChangeArguments)
    {
        Always.RequiresNotNull(dataSetSubscriptionChangeArguments, nameof(dataSetSubscriptionChangeArguments));

        // The change goes straight to the engine. The local dictionary is not updated, so its
        // stored arguments can differ from the engine's after a change.
        DisposeGuard(() => SubscriberEngine.ChangeDataSet(this, dataSetSubscriptionChangeArguments));
    }

    /// <inheritdoc />
    public EasyUASubscribeDataSetArguments GetSubscribeDataSetArguments(int dataSetHandle)
    {
        // The answer comes from the engine's entry, not from the local dictionary, and is returned
        // as a new copy.
        return DisposeGuardNotNull(() => InternalGetSubscribeDataSetArguments(dataSetHandle));
    }

    /// <inheritdoc />
    /// <remarks>
    /// This method is thread-safe with respect to the fact that the dictionary may be modified during its execution.
    /// </remarks>
    public bool IsKnownDataSetSubscriptionHandle(int dataSetHandle)
    {
        // This asks the engine rather than the local dictionary, which gives the thread-safety
        // described in the remarks.
        return DisposeGuardNotNull(() => InternalIsKnownDataSetSubscriptionHandle(dataSetHandle));
    }

    /// <inheritdoc />
    /// <remarks>
    /// The returned object is the same as the object logically contained by the subscriber object. It is not a copy.
    /// This is so in order to let the users freely iterate and examine its contents in the same way as they can with any dictionary.
    /// However, it is not thread-safe with respect to the subscriber possibly modifying its contents from another thread — see 
    /// <see cref="IsKnownDataSetSubscriptionHandle" /> method for a thread-safe means to quickly determine whether the subscriber
    /// currently knows about a subscription.
    /// </remarks>
    public EasyUASubscribeDataSetArgumentsDictionary GetSubscribeDataSetArgumentsDictionary()
    {
        // The live internal dictionary is returned. Callers see later subscribe and unsubscribe
        // calls reflected in it.
        return DisposeGuardNotNull(() => _subscribeDataSetArgumentsDictionary);
    }

    /// <inheritdoc />
    /// <exception cref="NotSupportedException">Not supported for Pubsub subscriber.</exception>
    [Throws(typeof(ArgumentOutOfRangeException))]
    public EasyUADataSetMessageEventArgs[] PullMultipleDataSetMessages([ValueLimits(1, int.MaxValue)] int maximumCount, [ValueLimits(-1, int.MaxValue)] int millisecondsTimeout)
    {
        // The arguments are validated first, so a bad count or timeout gives
        // ArgumentOutOfRangeException rather than NotSupportedException. A timeout of -1 is within
        // the declared limits.
        Always.Requires<ArgumentOutOfRangeException>(maximumCount >= 1, nameof(maximumCount));
        Always.Requires<ArgumentOutOfRangeException>(TimeoutUtilities.IsValidTimeout(millisecondsTimeout), nameof(millisecondsTimeout));

        // Always throw "not supported" exception.
        throw new NotSupportedException().SetErrorId("BriviNex.{7963000E}");
    }

    /// <inheritdoc />
    /// <exception cref="NotSupportedException">Not supported for Pubsub subscriber.</exception>
    [Throws(typeof(ArgumentOutOfRangeException))]
    public EasyUAResolverAccessEventArgs[] PullMultipleResolverAccesses([ValueLimits(1, int.MaxValue)] int maximumCount, [ValueLimits(-1, int.MaxValue)] int millisecondsTimeout)
    {
        Always.Requires<ArgumentOutOfRangeException>(maximumCount >= 1, nameof(maximumCount));
        Always.Requires<ArgumentOutOfRangeException>(TimeoutUtilities.IsValidTimeout(millisecondsTimeout), nameof(millisecondsTimeout));

        // Always throw "not supported" exception.
        throw new NotSupportedException().SetErrorId("BriviNex.{1C6A2644}");
    }

    /// <inheritdoc />
    /// <exception cref="NotSupportedException">Not supported for Pubsub subscriber.</exception>
    [Throws(typeof(ArgumentOutOfRangeException))]
    public EasyUASubscriptionResolvedEventArgs[] PullMultipleSubscriptionResolvedNotifications([ValueLimits(1, int.MaxValue)] int maximumCount, [ValueLimits(-1, int.MaxValue)] int millisecondsTimeout)
    {
        Always.Requires<ArgumentOutOfRangeException>(maximumCount >= 1, nameof(maximumCount));
        Always.Requires<ArgumentOutOfRangeException>(TimeoutUtilities.IsValidTimeout(millisecondsTimeout), nameof(millisecondsTimeout));

        // Always throw "not supported" exception.
        throw new NotSupportedException().SetErrorId("BriviNex.{9BF17135}");
    }

    /// <inheritdoc />
    public int SubscribeDataSet(EasyUASubscribeDataSetArguments subscribeDataSetArguments)
    {
        Always.RequiresNotNull(subscribeDataSetArguments, nameof(subscribeDataSetArguments));

        // The handle returned by the engine is passed back to the caller and also becomes the key
        // in the local dictionary.
        return DisposeGuard(() => InternalSubscribeDataSet(subscribeDataSetArguments));
    }

    /// <inheritdoc />
    public void UnsubscribeAllDataSets()
    {
        // Passing the method group keeps the whole loop and the clear inside one dispose-guarded
        // call.
        DisposeGuard(InternalUnsubscribeAllDataSets);
    }

    /// <inheritdoc />
    public void UnsubscribeDataSet(int dataSetHandle)
    {
        DisposeGuard(() => InternalUnsubscribeDataSet(dataSetHandle));
    }

    /// <inheritdoc />
    [field: NonSerialized]
    public event EasyUADataSetMessageEventHandler DataSetMessage;

    /// <inheritdoc />
    [field: NonSerialized]
    public event FailureEventHandler EventingFailure;

    /// <inheritdoc />
    [field: NonSerialized]
    public event EasyUAResolverAccessEventHandler ResolverAccess;

    /// <inheritdoc />
    [field: NonSerialized]
    public event EasyUASubscriptionResolvedEventHandler SubscriptionResolved;

    #endregion
        
    #region Interface IEasyUASubscriberSettings

    /// <inheritdoc />
    [DesignerSerializationVisibility(DesignerSerializationVisibility.Content)]
    [InvalidValue(null, typeof(ArgumentNullException))]
    [PropertyBehavior(testCategory: true)]
    [ValidValues(typeof(EasyUASubscriberInstanceParameters))]
    public EasyUASubscriberInstanceParameters InstanceParameters
    {
        // The setter replaces the reference. IsolatedParameters instead copies values into its
        // fixed object.
        get => _instanceParameters;

        set
        {
            Always.RequiresNotNull(value, nameof(value));

            _instanceParameters = value;
        }
    }
        
    /// <inheritdoc />
    [PropertyBehavior(testCategory: true)]
    [ValidValue(false)]
    [ValidValue(true)]
    public bool Isolated { get; set; }

    /// <inheritdoc />
    [DesignerSerializationVisibility(DesignerSerializationVisibility.Content)]
    [InvalidValue(null, typeof(ArgumentNullException))]
    [PropertyBehavior(testCategory: true)]
    [ValidValues(typeof(EasyUASubscriberAdaptableParameters))]
    public EasyUASubscriberAdaptableParameters IsolatedParameters
    {
        get => _isolatedParameters;
        set
        {
            Always.RequiresNotNull(value, nameof(value));

            // Property values are copied into the existing readonly object rather than replacing
            // it. EffectiveAdaptableParameters therefore keeps returning that same instance, and a
            // caller's object is never aliased.
            Reflected.PropertiesAssign(_isolatedParameters, value);
        }
    }

    #endregion

    #region Internals

    [NotNull]
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    private readonly Lazy<NetSdkUAPubSubSniffer> _lazySniffer;

    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    private int _pullDataSetMessageQueueCapacity;

    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    private int _pullResolverAccessQueueCapacity;

    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    private int _pullSubscriptionResolvedQueueCapacity;

    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    [NotNull]
    private EasyUASubscriberInstanceParameters _instanceParameters = new();

    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    [NotNull]
    private readonly EasyUASubscriberAdaptableParameters _isolatedParameters = new();

    /// <summary>
    /// This maps each handle from SubscribeDataSet to the cloned arguments given to the engine.
    /// Entries are removed only by the unsubscribe methods.
    /// </summary>
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    [ElementsNotNull]
    [NotNull]
    private readonly EasyUASubscribeDataSetArgumentsDictionary _subscribeDataSetArgumentsDictionary = new();

    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    [NotNull]
    internal IAliasProvider AliasProvider { get; }

    /// <summary>
    /// The choice is made on every read. When Isolated is true the instance's own parameters are
    /// used; otherwise the engine's shared ones are.
    /// </summary>
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    [NotNull]
    internal EasyUASubscriberAdaptableParameters EffectiveAdaptableParameters =>
        Isolated ? _isolatedParameters : SubscriberEngine.AdaptableParameters;

    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    [NotNull]
    internal UAEasyPubSubEngine SubscriberEngine { get; }

    /// <summary>
    /// The per-subscription Callback from the arguments runs first, and then the DataSetMessage
    /// event. A null handler in either place is skipped by the private overload.
    /// </summary>
    internal void RaiseDataSetMessage([NotNull] EasyUADataSetMessageEventArgs eventArgs)
    {
        // Invoke callback delegate.
        EasyUASubscribeDataSetArguments subscribeDataSetArguments = eventArgs.Arguments;
        RaiseDataSetMessage(subscribeDataSetArguments.Callback, eventArgs);

        // Raise event.
        RaiseDataSetMessage(DataSetMessage, eventArgs);
    }

    internal void RaiseResolverAccess([NotNull] EasyUAResolverAccessEventArgs eventArgs)
    {
        ResolverAccess?.Invoke(this, eventArgs);
    }

    internal void RaiseSubscriptionResolved([NotNull] EasyUASubscriptionResolvedEventArgs eventArgs)
    {
        SubscriptionResolved?.Invoke(this, eventArgs);
    }

    /// <summary>
    /// Gets the list of the event arguments of the State Changed events for the given pubsub connection.
    /// Empty list is returned if there is no discovery and metadata provider.
    /// </summary>
    [NotNull, ItemNotNull]
    internal IReadOnlyList<PublisherStateChangedEventArgs> GetPublisherStateRefreshEventArgsList([NotNull] UAPubSubSmartConnection pubSubSmartConnection)
    {
        // The provider can be null, and then the result is an empty array instead of an exception.
        PubSubDiscoveryAndMetaDataProvider provider = SubscriberEngine.DiscoveryAndMetaDataProvider;
        if (provider is null)
        {
            return Array.Empty<PublisherStateChangedEventArgs>();
        }

        PubSubConnection pubSubConnection = pubSubSmartConnection.PubSubConnection;
        // Only the connection's Data is passed to the provider to build the not-operational state
        // events.
        return provider.GetConnectionPublisherStateNotOperationalEventArgsList(pubSubConnection.Data);
    }

    [NotNull]
    [Throws(typeof(ArgumentNullException))]
    [Throws(typeof(ArgumentException))]
    private EasyUASubscribeDataSetArguments InternalGetSubscribeDataSetArguments(int dataSetHandle)
    {
        // Entries of any other type lead to ArgumentException, because only Easy dataset entries
        // carry subscribe arguments.
        var entry = SubscriberEngine.GetDataSetEntry(this, dataSetHandle);
        if (entry.DataSetSubscriptionEntry is not EasyUADataSetSubscriptionEntry easyUADataSetSubscriptionEntry)
        {
            throw new ArgumentException("Subscription handle is not for a dataset subscription.", nameof(dataSetHandle)).SetErrorId("BriviNex.{7E871F3B}");
        }

        // A copy is returned, so a caller that edits it does not change what the engine holds.
        return new EasyUASubscribeDataSetArguments(easyUADataSetSubscriptionEntry.EasySubscribeDataSetArguments);
    }

    private bool InternalIsKnownDataSetSubscriptionHandle(int dataSetHandle)
    {
        return SubscriberEngine.HasDataSetEntry(this, dataSetHandle);
    }

    private int InternalSubscribeDataSet([NotNull] EasyUASubscribeDataSetArguments subscribeDataSetArguments)
    {
        // The caller's object is cloned once. The same clone is handed to the engine and stored
        // locally, so later edits by the caller affect neither.
        var clonedArguments = new EasyUASubscribeDataSetArguments(subscribeDataSetArguments);            
        // The effective parameters are fixed when this line runs. Toggling Isolated later does not
        // change existing subscriptions.
        int resultHandle = SubscriberEngine.SubscribeDataSet(this, clonedArguments, EffectiveAdaptableParameters, AliasProvider);
        // The local entry is added only after the engine succeeds, so an engine exception leaves
        // the dictionary unchanged.
        _subscribeDataSetArgumentsDictionary.AddNew(resultHandle, clonedArguments);
        return resultHandle;
    }

    private void InternalUnsubscribeAllDataSets()
    {
        // Note that the engine may have already been destroyed. 
        if (!SubscriberEngine.IsDisposed)
        {
            // Each locally known handle is unsubscribed from the engine one at a time.
            foreach (int dataSetHandle in _subscribeDataSetArgumentsDictionary.Keys)
            {
                SubscriberEngine.UnsubscribeDataSet(this, dataSetHandle);
            }
        }
        // The local map is cleared even when the engine is already disposed, so the dictionary
        // ends up empty either way.
        _subscribeDataSetArgumentsDictionary.Clear();
    }

    private void InternalUnsubscribeDataSet(int handleToUnsubscribe)
    {
        // The engine is called first. If it throws, the local entry stays and the handle is still
        // listed.
        SubscriberEngine.UnsubscribeDataSet(this, handleToUnsubscribe);
        _subscribeDataSetArgumentsDictionary.RemoveExisting(handleToUnsubscribe);
    }

    /// <summary>
    /// Does nothing.
    /// As a result has no debugger-observable side effects.
    /// </summary>
    [UsedImplicitly]
    private void ObjectInvariant()
    {
    }

    /// <summary>
    /// This shared helper invokes either the per-subscription callback or the event delegate, with
    /// this object as the sender.
    /// </summary>
    private void RaiseDataSetMessage([CanBeNull] EasyUADataSetMessageEventHandler? handler, [NotNull] EasyUADataSetMessageEventArgs eventArgs)
    {
        if (handler is not null)
        {
            handler(this, eventArgs);
        }
    }

    #endregion
}
