using System.ComponentModel;
using System.Diagnostics;
using System.Runtime.InteropServices;
using System.Threading;
using JetBrains.Annotations;
using BriviNex.BaseLib.Annotations;
using BriviNex.BaseLib.Collections.Generic.Internal.Extensions;
using BriviNex.BaseLib.Diagnostics;
using BriviNex.BaseLib.Internal;
using BriviNex.BaseLib.OperationModel;
using BriviNex.BaseLib.Threading.Tasks;
using BriviNex.EasyOpc.UA.PubSub;
using BriviNex.EasyOpc.UA.Sdk.PubSub;
using BriviNex.EasyOpc.UA.Sdk.PubSub.Configuration;
using BriviNex.EasyOpc.UA.Sdk.PubSub.Utilities;
using PubSubConnectionDataType = Opc.Ua.PubSubConnectionDataType;
using PubSubState = Opc.Ua.PubSubState;

namespace BriviNex.EasyOpc.UA.Toolkit.PubSub;

/// <summary>
/// An engine supporting shared smart connections and smart resolvers.
/// </summary>
[CLSCompliant(false)]
[ComVisible(false)]
[Description("OPC UA PubSub smart engine.")]
public class UAPubSubSmartEngine : UAPubSubEngine
{
    /// <summary>
    /// A private data item providing mutual exclusion.
    /// </summary>
    [NotNull]
    protected internal object SmartSerialize { get; } = new();

    #region Private Fields

    /// <summary>
    /// Only written through the EngineResult setter, so that every change gets pushed down to
    /// resolvers and connections.
    /// </summary>
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    [NotNull]
    private OperationResult _engineResult = OperationResult.Success;

    /// <summary>
    /// Holds one resolver per distinct key. Entries are added and removed only while this
    /// dictionary is locked.
    /// </summary>
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    [ElementsNotNull]
    [NotNull]
    private readonly Dictionary<UAPubSubSmartResolverKey, UAPubSubSmartResolver> _smartResolverDictionary = new();

    /// <summary>
    /// Holds one connection per distinct key. Each entry stays here from its first request until
    /// its usage count drops back to zero.
    /// </summary>
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    [ElementsNotNull]
    [NotNull]
    private readonly Dictionary<UAPubSubSmartConnectionKey, UAPubSubSmartConnection> _smartConnectionDictionary = new();

    #endregion

    /// <summary>
    /// Constructor with full initialization.
    /// </summary>
    /// <param name="serviceProvider">Service provider.</param>
    /// <param name="forSubscribe">If true, engine will be used for subscribing.</param>
    /// <param name="forDiscovery">If true, engine will be used for discovery.</param>
    /// <param name="forPublish">If true, engine will be used for publishing.</param>
    /// <param name="forCapture">If true, engine will be used for capturing.</param>
    public UAPubSubSmartEngine([NotNull] IServiceProvider serviceProvider,
        bool forSubscribe, bool forDiscovery, bool forPublish, bool forCapture)
        : base(serviceProvider.PassThroughNonNull(),
            forSubscribe, forDiscovery, forPublish, forCapture)
    {
    }

    /// <summary>
    /// Constructor.
    /// </summary>
    public UAPubSubSmartEngine()
        : this(NullServiceProvider.Instance,
            false, false, false, false)
    {
    }

    #region Public Properties

    /// <summary>
    /// Result of the engine. If the <see cref="OperationResult.Status" /> is other than <b>Success</b>,
    /// the engine encountered a critical problem.
    /// </summary>
    [NotNull]
    public OperationResult EngineResult
    {
        get => _engineResult;
        private set
        {
            // Equal values are skipped, so assigning the same result again does not trigger
            // another cascade to the children.
            if (value == _engineResult)
                return;
            OperationResult oldValue = _engineResult;
            _engineResult = value;
            // The field is updated before the change handler runs, so the handler reads the new
            // value through EngineResult.
            OnEngineResultChange(oldValue);
        }
    }

    #endregion

    #region Public Methods

    /// <summary>
    /// A collection of connections that this engine is supporting.
    /// </summary>
    /// <remarks>
    /// This is not a reference to the actual collection,
    /// it is a copy created each time this property is accessed.
    /// </remarks>
    [NotNull]
    public IEnumerable<UAPubSubSmartConnection> SmartConnections
    {
        get
        {
            // Taking a snapshot under the lock lets callers enumerate the connections while others
            // are requested or released at the same time.
            lock (_smartConnectionDictionary)
            {
                return _smartConnectionDictionary.Values.ToList();
            }
        }
    }

    /// <summary>
    /// A collection of resolvers that this engine is supporting.
    /// </summary>
    /// <remarks>
    /// This is not a reference to the actual collection,
    /// it is a copy created each time this property is accessed.
    /// </remarks>
    [NotNull]
    public IEnumerable<UAPubSubSmartResolver> SmartResolvers
    {
        get
        {
            // Taking a snapshot under the lock lets callers enumerate the resolvers while others
            // are requested or released at the same time.
            lock (_smartResolverDictionary)
            {
                return _smartResolverDictionary.Values.ToList();
            }
        }
    }

    #endregion

    #region Internal Methods

    /// <summary>
    /// Release a usage of the provided smart connection.
    /// </summary>
    /// <param name="smartConnection">The connection to release.</param>
    public void ReleaseSmartConnection([NotNull] UAPubSubSmartConnection smartConnection)
    {
        Always.RequiresNotNull(smartConnection);
        // Only the engine that created and set up a connection may release it. After teardown
        // SmartEngine is null, so this check rejects a second release of the same connection.
        Always.Requires(smartConnection.SmartEngine == this, "smartConnection.SmartEngine");

        // The key is read before teardown, because teardown clears the connection's engine link
        // and the key is needed afterwards to remove the entry.
        UAPubSubSmartConnectionKey key = smartConnection.SmartConnectionKey;
        
        lock (_smartConnectionDictionary)
        {
            // Decrement the usage count
            int usageCount = --smartConnection.UsageCount;

            // If still in use, return
            if (usageCount != 0) return;

            // Otherwise, remove it and destroy it. The count, removal and destruction happen under
            // the same lock that RequestSmartConnection takes, so a concurrent request cannot get
            // this connection while it is being torn down.
            _smartConnectionDictionary.RemoveExisting(key);
            DestroySmartConnection(smartConnection);
        }
    }

    /// <summary>
    /// Release a usage of the provided smart resolver.
    /// </summary>
    /// <param name="smartResolver">The resolver to release.</param>
    public void ReleaseSmartResolver([NotNull] UAPubSubSmartResolver smartResolver)
    {
        // The same rules apply here as for ReleaseSmartConnection: the resolver must belong to
        // this engine, and its key is read before it is removed.
        Always.RequiresNotNull(smartResolver);
        Always.Requires(smartResolver.SmartEngine == this, "smartResolver.SmartEngine");

        UAPubSubSmartResolverKey key = smartResolver.SmartResolverKey;

        lock (_smartResolverDictionary)
        {
            // Decrement the usage count
            int usageCount = --smartResolver.UsageCount;

            // If still in use, return
            if (usageCount != 0) return;

            // Otherwise, remove it and destroy it. The count, removal and destruction happen under
            // the same lock that RequestSmartResolver takes.
            _smartResolverDictionary.RemoveExisting(key);
            DestroySmartResolver(smartResolver);
        }
    }

    /// <summary>
    /// Request a new smart connection with the settings specified in the parameters.
    /// This may involve creating a new smart connection,
    /// or incrementing the usage count on an existing smart connection.
    /// Must be followed by a call to <see cref="ReleaseSmartConnection" />
    /// when this smart connection is no longer needed.
    /// </summary>
    [NotNull]
    public UAPubSubSmartConnection RequestSmartConnection([NotNull] UAPubSubSmartConnectionKey smartConnectionKey)
    {
        Always.RequiresNotNull(smartConnectionKey);

        // Creation and setup run inside the lock, so two callers asking for the same key always
        // share one connection. Example: two requests followed by one release leave UsageCount at
        // 1, and the connection stays alive.
        lock (_smartConnectionDictionary)
        {
            // Get existing or create new, and add
            if (!_smartConnectionDictionary.TryGetValue(smartConnectionKey, out UAPubSubSmartConnection? smartConnection))
            {
                smartConnection = CreateSmartConnection(smartConnectionKey);
                // Fails if the key is already present. The TryGetValue check above rules that out
                // while the lock is held.
                _smartConnectionDictionary.AddNew(smartConnectionKey, smartConnection);
            }
            // Increment the usage count
            smartConnection.UsageCount++;
            // Return
            return smartConnection;
        }
    }

    /// <summary>
    /// Request a new smart resolver with the settings specified in the parameters.
    /// This may involve creating a new smart resolver,
    /// or incrementing the usage count on an existing smart resolver.
    /// Must be followed by a call to <see cref="ReleaseSmartResolver" />
    /// when this smart resolver is no longer needed.
    /// </summary>
    [NotNull]
    public UAPubSubSmartResolver RequestSmartResolver([NotNull] UAPubSubSmartResolverKey smartResolverKey)
    {
        Always.RequiresNotNull(smartResolverKey);

        // Creation and setup run inside the lock, so each key maps to exactly one resolver, and
        // that resolver is shared by reference counting.
        lock (_smartResolverDictionary)
        {
            // Get existing or create new, and add
            if (!_smartResolverDictionary.TryGetValue(smartResolverKey, out UAPubSubSmartResolver? smartResolver))
            {
                smartResolver = CreateSmartResolver(smartResolverKey);
                _smartResolverDictionary.AddNew(smartResolverKey, smartResolver);
            }
            // Increment the usage count
            smartResolver.UsageCount++;
            // Return
            return smartResolver;
        }
    }

    /// <summary>
    /// Creates the SDK connection data from the settings.
    /// </summary>
    [CanBeNull]
    protected Exception? CreateSdkPubSubConnectionData([NotNull] UAPubSubSmartConnectionKey smartConnectionKey,
        [CanBeNull] out PubSubConnectionDataType? sdkPubSubConnectionData) =>
        CreateSdkPubSubConnectionData(smartConnectionKey.PassThroughNonNull().ConnectionDescriptor,
            out sdkPubSubConnectionData);

    /// <summary>
    /// Creates a new UA smart connection.
    /// </summary>
    [NotNull]
    protected virtual UAPubSubSmartConnection NewSmartConnection([NotNull] UAPubSubSmartConnectionKey smartConnectionKey)
    {
        return new UAPubSubSmartConnection(smartConnectionKey.PassThroughNonNull());
    }

    /// <summary>
    /// On capture error (connection level).
    /// </summary>
    protected override void OnCaptureError(OperationResult operationResult, PubSubConnection? pubSubConnection,
        PubSubLocators sdkPubSubLocators)
    {
        Always.RequiresNotNull(operationResult);
        Always.RequiresNotNull(sdkPubSubLocators);

        // Call the base
        base.OnCaptureError(operationResult, pubSubConnection, sdkPubSubLocators);

        // Call the new method
        UAPubSubSmartConnection? smartConnection = (UAPubSubSmartConnection?) pubSubConnection?.State;
        // The SDK connection's State holds the smart connection that SetupSmartConnection stored
        // there. A null connection sends the error to the engine-level result.
        OnCaptureError(operationResult, smartConnection, sdkPubSubLocators.CreateFrom());
    }

    /// <summary>
    /// On capture error (connection level).
    /// </summary>
    protected virtual void OnCaptureError([NotNull] OperationResult operationResult,
        [CanBeNull] UAPubSubSmartConnection? smartConnection, [NotNull] UAPubSubLocators pubSubLocators)
    {
        Always.RequiresNotNull(operationResult);
        Always.RequiresNotNull(pubSubLocators);

        // The error goes to the narrowest level that is known: the connection if there is one,
        // otherwise the whole engine.
        if (smartConnection is not null)
        {
            // Connection
            smartConnection.InternalResult = operationResult;
        }
        else
        {
            // Engine-level
            EngineResult = operationResult;
        }
    }

    /// <summary>
    /// On publisher state changed.
    /// </summary>
    protected sealed override void OnPublisherStateChanged(PubSubConnection pubSubConnection, object publisherId,
        PubSubState sdkPublisherState, DateTime timestamp, string messageMappingName)
    {
        Always.RequiresNotNull(pubSubConnection);
        Always.RequiresNotNull(publisherId);
        Always.RequiresNotNull(messageMappingName);

        // Call the base
        base.OnPublisherStateChanged(pubSubConnection, publisherId, sdkPublisherState, timestamp, messageMappingName);

        // Call the new method
        UAPubSubSmartConnection smartConnection =
            (UAPubSubSmartConnection) pubSubConnection.State;
        // This cast depends on SetupSmartConnection having set State before the connection was
        // enabled.
        OnPublisherStateChanged(smartConnection, publisherId, sdkPublisherState, timestamp, messageMappingName);
    }

    /// <summary>
    /// On publisher state changed.
    /// </summary>
    protected virtual void OnPublisherStateChanged([NotNull] UAPubSubSmartConnection smartConnection,
        [NotNull] object publisherId,
        PubSubState sdkPublisherState, DateTime timestamp, [NotNull] string messageMappingName)
    {
        Always.RequiresNotNull(smartConnection);
        Always.RequiresNotNull(publisherId);
        Always.RequiresNotNull(messageMappingName);
    }

    /// <summary>
    /// On reader got capture.
    /// </summary>
    protected sealed override void OnReaderCapture(PubSubConnection pubSubConnection,
        ReaderGroup readerGroup, DataSetReader dataSetReader,
        CaptureNotification sdkCaptureNotification)
    {
        Always.RequiresNotNull(pubSubConnection);
        Always.RequiresNotNull(readerGroup);
        Always.RequiresNotNull(dataSetReader);
        Always.RequiresNotNull(sdkCaptureNotification);

        // Call the base
        base.OnReaderCapture(pubSubConnection, readerGroup, dataSetReader, sdkCaptureNotification);

        // Call the new method
        UAPubSubSmartConnection smartConnection =
            (UAPubSubSmartConnection) pubSubConnection.State;
        // Reader groups and data set readers are expected to carry their smart counterparts in
        // State, just as connections do.
        UAPubSubSmartReaderGroup smartReaderGroup =
            (UAPubSubSmartReaderGroup) readerGroup.State;
        UAPubSubSmartDataSetReader smartDataSetReader =
            (UAPubSubSmartDataSetReader) dataSetReader.State;
        OnReaderCapture(smartConnection, smartReaderGroup, smartDataSetReader, sdkCaptureNotification);
    }

    /// <summary>
    /// On reader got capture.
    /// </summary>
    protected virtual void OnReaderCapture([NotNull] UAPubSubSmartConnection smartConnection,
        [NotNull] UAPubSubSmartReaderGroup smartReaderGroup, [NotNull] UAPubSubSmartDataSetReader smartDataSetReader,
        [NotNull] CaptureNotification sdkCaptureNotification)
    {
        Always.RequiresNotNull(smartConnection);
        Always.RequiresNotNull(smartReaderGroup);
        Always.RequiresNotNull(smartDataSetReader);
        Always.RequiresNotNull(sdkCaptureNotification);

        // A capture that arrives is taken as proof the reader is working again, so any earlier
        // error on this reader is cleared.
        smartDataSetReader.InternalResult = OperationResult.Success;
    }

    /// <summary>
    /// On reader data set.
    /// </summary>
    protected sealed override void OnReaderDataSet(PubSubConnection pubSubConnection, ReaderGroup readerGroup,
        DataSetReader dataSetReader, DataSetNotification sdkDataSetNotification, bool canBeDataMessage,
        bool canBeEventMessage, bool isDeltaFrame)
    {
        Always.RequiresNotNull(pubSubConnection);
        Always.RequiresNotNull(readerGroup);
        Always.RequiresNotNull(dataSetReader);
        Always.RequiresNotNull(sdkDataSetNotification);

        // Call the base
        base.OnReaderDataSet(pubSubConnection, readerGroup, dataSetReader, sdkDataSetNotification, canBeDataMessage,
            canBeEventMessage, isDeltaFrame);

        // Call the new method
        UAPubSubSmartConnection smartConnection =
            (UAPubSubSmartConnection) pubSubConnection.State;
        UAPubSubSmartReaderGroup smartReaderGroup =
            (UAPubSubSmartReaderGroup) readerGroup.State;
        UAPubSubSmartDataSetReader smartDataSetReader =
            (UAPubSubSmartDataSetReader) dataSetReader.State;
        OnReaderDataSet(smartConnection, smartReaderGroup, smartDataSetReader, sdkDataSetNotification,
            canBeDataMessage, canBeEventMessage, isDeltaFrame);
    }

    /// <summary>
    /// On reader data set.
    /// </summary>
    protected virtual void OnReaderDataSet([NotNull] UAPubSubSmartConnection smartConnection,
        [NotNull] UAPubSubSmartReaderGroup smartReaderGroup, [NotNull] UAPubSubSmartDataSetReader smartDataSetReader,
        [NotNull] DataSetNotification sdkDataSetNotification, bool canBeDataMessage, bool canBeEventMessage,
        bool isDeltaFrame)
    {
        Always.RequiresNotNull(smartConnection);
        Always.RequiresNotNull(smartReaderGroup);
        Always.RequiresNotNull(smartDataSetReader);
        Always.RequiresNotNull(sdkDataSetNotification);

        // A data set that arrives clears any earlier error on this reader, the same way a capture
        // does.
        smartDataSetReader.InternalResult = OperationResult.Success;
    }

    /// <summary>
    /// On reader error. Only called for really serious errors (not data serialization errors, etc).
    /// </summary>
    protected sealed override void OnReaderError(OperationResult operationResult,
        PubSubConnection? pubSubConnection, ReaderGroup? readerGroup, DataSetReader? dataSetReader,
        PubSubLocators pubSubLocators)
    {
        Always.RequiresNotNull(operationResult);
        Always.RequiresNotNull(pubSubLocators);

        // Call the base
        base.OnReaderError(operationResult, pubSubConnection, readerGroup, dataSetReader, pubSubLocators);

        // Call the new method
        UAPubSubSmartConnection? smartConnection = (UAPubSubSmartConnection?) pubSubConnection?.State;
        UAPubSubSmartReaderGroup? smartReaderGroup = (UAPubSubSmartReaderGroup?) readerGroup?.State;
        UAPubSubSmartDataSetReader? smartDataSetReader = (UAPubSubSmartDataSetReader?) dataSetReader?.State;
        // Each missing level becomes null here, and the overload below uses that to decide which
        // level takes the error.
        OnReaderError(operationResult, smartConnection, smartReaderGroup, smartDataSetReader,
            pubSubLocators.CreateFrom());
    }

    /// <summary>
    /// On reader error. Only called for really serious errors (not data serialization errors, etc).
    /// </summary>
    protected virtual void OnReaderError([NotNull] OperationResult operationResult,
        [CanBeNull] UAPubSubSmartConnection smartConnection,
        [CanBeNull] UAPubSubSmartReaderGroup smartReaderGroup, [CanBeNull] UAPubSubSmartDataSetReader smartDataSetReader,
        [NotNull] UAPubSubLocators pubSubLocators)
    {
        Always.RequiresNotNull(operationResult);
        Always.RequiresNotNull(pubSubLocators);

        // The error is recorded on the deepest level that is known, with checks running from data
        // set reader up to engine. Only one level is set. Parent levels pass their result down
        // through ParentResult.
        if (smartDataSetReader is not null)
        {
            // DataSetReader
            smartDataSetReader.InternalResult = operationResult;
        }
        else if (smartReaderGroup is not null)
        {
            // ReaderGroup
            smartReaderGroup.InternalResult = operationResult;
        }
        else if (smartConnection is not null)
        {
            // Connection
            smartConnection.InternalResult = operationResult;
        }
        else
        {
            // Engine-level
            EngineResult = operationResult;
        }
    }

    /// <summary>
    /// Creates a new UA smart resolver.
    /// </summary>
    [NotNull]
    protected virtual UAPubSubSmartResolver NewSmartResolver([NotNull] UAPubSubSmartResolverKey smartResolverKey)
    {
        // Resolvers share this engine's timing and clock sources.
        return new UAPubSubSmartResolver(Timing, SystemClock,
            smartResolverKey.PassThroughNonNull());
    }

    /// <summary>
    /// On engine result change.
    /// </summary>
    protected virtual void OnEngineResultChange([NotNull] OperationResult oldValue)
    {
        Always.RequiresNotNull(oldValue);

        // Engine result is the parent result of:
        //  smart resolvers
        //  smart connections
        // And their children cascade further.

        ParallelUtilities.OptimizedForEach(SmartResolvers,
            resolver => { resolver.ParentResult = EngineResult; });

        ParallelUtilities.OptimizedForEach(SmartConnections,
            connection => { connection.ParentResult = EngineResult; });
    }

    /// <summary>
    /// Setup the smart connection. This method is called just after the smart connection is created.
    /// </summary>
    protected virtual void SetupSmartConnection([NotNull] UAPubSubSmartConnection smartConnection)
    {
        // Setup is allowed only on a connection that is not yet attached to an engine. SmartEngine
        // is assigned further down, which marks the connection as set up.
        Always.RequiresNotNull(smartConnection);
        Always.Requires(smartConnection.SmartEngine is null, "smartConnection.SmartEngine");

        // The Enabled flag from the configuration is remembered here, because the SDK copy is
        // forced to disabled until setup is finished.
        bool pubSubConnectionEnabled = false;
        PubSubConnection? pubSubConnection = null;

        // Create the SDK connection data
        Exception? operationFailure = CreateSdkPubSubConnectionData(smartConnection.SmartConnectionKey,
            out PubSubConnectionDataType? sdkPubSubConnectionData);
        // If building the connection data fails, the connection is still registered, but it has no
        // SDK connection and carries the failure as its own result.
        if (operationFailure is null)
        {
            pubSubConnectionEnabled = sdkPubSubConnectionData.Enabled;
            // The connection is added to the configuration disabled, so no events arrive before
            // State and the engine links below are set.
            sdkPubSubConnectionData.Enabled = false; // Workaround the issue of events getting raised even when disabling the connection
            PubSubConfiguration.AddConnectionData(sdkPubSubConnectionData);
            pubSubConnection = PubSubConfiguration.GetConnection(sdkPubSubConnectionData);
            // The event handlers above cast State to UAPubSubSmartConnection, so State must be set
            // before the connection can raise events.
            pubSubConnection.State = smartConnection;
        }
        else
        {
            smartConnection.InternalResult = OperationResult.Failure(operationFailure);
        }

        // Needs to be here in case the code uses this new object captured elsewhere
        smartConnection.PubSubConnection = pubSubConnection;
        smartConnection.SmartEngine = this;
        // The connection starts out holding the engine's current result as its parent result.
        // Later changes come through OnEngineResultChange.
        smartConnection.ParentResult = EngineResult;

        // Enable the PubSub connection only at the very end, so synchronous event handlers
        // will find all supporting data items already initialized.
        if (pubSubConnection is not null && pubSubConnectionEnabled)
        {
            // A connection that was configured as disabled is left disabled.
            pubSubConnection.Status.Enable();
        }
    }

    /// <summary>
    /// Setup the smart resolver. This method is called just after the smart resolver is created.
    /// </summary>
    protected virtual void SetupSmartResolver([NotNull] UAPubSubSmartResolver smartResolver)
    {
        Always.RequiresNotNull(smartResolver);
        // Setup is allowed only on a resolver that is not yet attached to an engine.
        Always.Requires(smartResolver.SmartEngine is null, "smartResolver.SmartEngine");

        // Needs to be here in case the code uses this new object captured elsewhere
        smartResolver.PubSubConfiguration = PubSubConfiguration;
        smartResolver.SmartEngine = this;
    }

    /// <summary>
    /// Teardown the smart connection. This method is called when the smart connection is destroyed.
    /// </summary>
    protected virtual void TeardownSmartConnection([NotNull] UAPubSubSmartConnection smartConnection)
    {
        Always.RequiresNotNull(smartConnection);
        // Teardown is allowed only on a connection that belongs to this engine.
        Always.Requires(smartConnection.SmartEngine == this, "smartConnection");

        // First disable the PubSub connection
        PubSubConnection? pubSubConnection = smartConnection.PubSubConnection;
        if (pubSubConnection is not null)
        {
            // The connection is disabled before it is removed from the configuration, so events
            // stop first.
            pubSubConnection.Status.Disable();
            PubSubConfiguration.RemoveConnectionData(pubSubConnection.Data);
        }

        // Important - as the last thing here, dissociate from the engine
        // so smart connection will not be accessed elsewhere
        smartConnection.PubSubConnection = null;
        // A later release or teardown now fails the engine check. This is what prevents double
        // destruction.
        smartConnection.SmartEngine = null;
    }


    /// <summary>
    /// Teardown the smart resolver. This method is called when the smart resolver is destroyed.
    /// </summary>
    private void TeardownSmartResolver([NotNull] UAPubSubSmartResolver smartResolver)
    {
        // Nothing
    }

    #endregion

    /// <summary>
    /// Returns whether the engine is currently inside a <see cref="SmartSerialize" />-synchronized piece of code.
    /// </summary>
    [MustUseReturnValue]
    [Pure]
    protected internal bool IsSmartSerialized() => Monitor.IsEntered(SmartSerialize);

    [NotNull]
    private UAPubSubSmartConnection CreateSmartConnection([NotNull] UAPubSubSmartConnectionKey smartConnectionKey)
    {
        // The key is copied, so the stored connection does not share the key instance the caller
        // passed in.
        UAPubSubSmartConnection smartConnection = NewSmartConnection(new UAPubSubSmartConnectionKey(smartConnectionKey));
        SetupSmartConnection(smartConnection);
        return smartConnection;
    }

    [NotNull]
    private UAPubSubSmartResolver CreateSmartResolver([NotNull] UAPubSubSmartResolverKey smartResolverKey)
    {
        // The key is copied, so the stored resolver does not share the key instance the caller
        // passed in.
        UAPubSubSmartResolver smartResolver = NewSmartResolver(new UAPubSubSmartResolverKey(smartResolverKey));
        SetupSmartResolver(smartResolver);
        return smartResolver;
    }

    private void DestroySmartConnection([NotNull] UAPubSubSmartConnection smartConnection)
    {
        TeardownSmartConnection(smartConnection);
    }

    private void DestroySmartResolver([NotNull] UAPubSubSmartResolver smartResolver)
    {
        TeardownSmartResolver(smartResolver);
    }

    #region Object Invariant

    [UsedImplicitly]
    private void ObjectInvariant()
    {
    }

    #endregion
}
