using JetBrains.Annotations;

using Opc.Ua;

using BriviNex.BaseLib.Annotations;
using BriviNex.BaseLib.Collections.Generic.Internal;
using BriviNex.BaseLib.Collections.Generic.Internal.Extensions;
using BriviNex.BaseLib.Diagnostics;
using BriviNex.BaseLib.Extensions.Internal;
using BriviNex.BaseLib.IO.Compression;
using BriviNex.BaseLib.OperationModel.Generic;
using BriviNex.BaseLib.Timing;
using BriviNex.EasyOpc.UA.Sdk;
using BriviNex.EasyOpc.UA.Sdk.PubSub;
using BriviNex.EasyOpc.UA.Toolkit.PubSub.Sdk.Extensions;
using BriviNex.EasyOpc.UA.Sdk.PubSub.Internal;

namespace BriviNex.EasyOpc.UA.Toolkit.PubSub.Sdk;

/// <summary>
/// Message-oriented transport.
/// </summary>
[ExceptionContractAnnotation(true)]
[ExceptionContractVerification(true)]
internal abstract class MessageTransport<TReceiveTopicDescriptor, TSendTopicDescriptor, TReceiveMessage, TSendMessage> :
    TopicalizedTransport<TReceiveTopicDescriptor, TSendTopicDescriptor>
    where TReceiveTopicDescriptor : class
    where TSendTopicDescriptor : class
{
    #region Constructors and destructor

    /// <summary>
    /// Initializes a new instance of the transport.
    /// </summary>
    [ThrowsNothing]
    protected MessageTransport([NotNull] ITiming timing, [NotNull] ISystemClock systemClock,
        [NotNull] DataTypeSchemaHeader dataTypeSchemaHeader, [NotNull] PubSubConnectionDataType pubSubConnectionData,
        [NotNull, ItemCanBeNull] PublishedDataSetDataTypeCollection publishedDataSetDataCollection,
        [NotNull] IServiceProvider serviceProvider,
        [NotNull] IReceiveMessageMapping receiveMessageMapping,
        [NotNull] ISendMessageMapping sendMessageMapping)
        : base(
            Check.PassThroughNonNull(timing, nameof(timing)),
            Check.PassThroughNonNull(systemClock, nameof(systemClock)),
            Check.PassThroughNonNull(dataTypeSchemaHeader, nameof(dataTypeSchemaHeader)),
            Check.PassThroughNonNull(pubSubConnectionData, nameof(pubSubConnectionData)),
            Check.PassThroughNonNull(publishedDataSetDataCollection, nameof(publishedDataSetDataCollection)),
            Check.PassThroughNonNull(serviceProvider, nameof(serviceProvider)))
    {
        // Either mapping may be null. Every member that uses one checks for null first and skips
        // the work that needs it.
        ReceiveMessageMapping = receiveMessageMapping;
        SendMessageMapping = sendMessageMapping;
    }

    #endregion

    #region Public methods

    /// <summary>
    /// Starts the transport.
    /// </summary>
    /// <exception cref="InvalidOperationException">
    /// The transport has already been started.
    /// </exception>
    [Throws(typeof(InvalidOperationException))]
    public override void Start()
    {
        // This is here on purpose; so that subclasses can initialize themselves using DefaultAutoDecompressGZip.
        _autoDecompressGZip =
            ToolkitPubSubConnectionDataCustomProperties.AutoDecompressGZip ??
            DefaultAutoDecompressGZip;

        // Mappings are told about the start only after the base start has completed.
        base.Start();

        ReceiveMessageMapping?.TransportStarted(this);
        SendMessageMapping?.TransportStarted(this);
    }

    /// <summary>
    /// Stops the transport.
    /// </summary>
    /// <exception cref="InvalidOperationException">
    /// The transport is not open (started).
    /// </exception>
    [Throws(typeof(InvalidOperationException))]
    public override void Stop()
    {
        // The mappings are notified in the reverse order of Start, and before base.Stop, so they
        // still see the transport running.
        SendMessageMapping?.TransportStopping(this);
        ReceiveMessageMapping?.TransportStopping(this);

        base.Stop();

        // Cancel all current subscriptions.
        //   This prevents the Unsubscription methods (which are called by the OnCompleted message)
        //   from operating on disposed objects (and clearing the collections).
        _dataSetReaderSubscriptionListDictionary.Values.ForAll(subscriptionList =>
            subscriptionList.ForAll(subscription => subscription.Dispose()));
        // Observers are dropped here without OnCompleted, unlike in DisjoinDataSetReader, which
        // completes each observer.
        _dataSetReaderSubscriptionListDictionary.Clear();
        _observerListDictionary.Clear();
        _dataSetWriterSubscriptionDictionary.Values.ForAll(subscription => subscription.Dispose());
        _dataSetWriterSubscriptionDictionary.Clear();
        _writerGroupSubscriptionDictionary.Values.ForAll(subscription => subscription.Dispose());
        _writerGroupSubscriptionDictionary.Clear();
    }

    #endregion

    #region Protected properties

    // Properties initialized based on the arguments

    [CanBeNull]
    [ThrowsNothing]
    protected IReceiveMessageMapping ReceiveMessageMapping { get; }

    [CanBeNull]
    [ThrowsNothing]
    protected ISendMessageMapping SendMessageMapping { get; }

    /// <summary>
    /// This is recomputed from PubSubConnectionData on every access. Start reads it once and keeps
    /// the result.
    /// </summary>
    [NotNull]
    [ThrowsNothing]
    protected ToolkitPubSubConnectionDataCustomProperties ToolkitPubSubConnectionDataCustomProperties =>
        PubSubConnectionData.GetToolkitPubSubConnectionDataCustomProperties(DataTypeSchemaHeader);

    #endregion

    #region Protected slots - abstract

    /// <summary>
    /// Determines whether the transport is open.
    /// </summary>
    [ThrowsNothing]
    protected abstract bool IsOpen { get; }

    /// <summary>
    /// Subscribes to receive messages.
    /// </summary>
    [ThrowsNothing]
    [NotNull]
    protected abstract IDisposable SubscribeToReceive([NotNull] IObserver<(long tick, DateTimeOffset dateTimeOffset, TReceiveMessage maybeReceiveMessage, bool isLastMessage)> observer);

    /// <summary>
    /// Subscribes to observable that supplies messages to send.
    /// </summary>
    [ThrowsNothing]
    [NotNull]
    protected abstract IDisposable SubscribeToSend([NotNull] IObservable<TSendMessage> observable);

    /// <summary>
    /// Transforms a receive message to an object-well-known topology payload bytes pair.
    /// </summary>
    [ThrowsNothing]
    protected abstract (object objectTopologyHandle, byte[] payload, bool isLastMessage) TransformReceiveMessage(
        [NotNull] TReceiveMessage receiveMessage);

    /// <summary>
    /// Transforms a payload bytes array to a send message.
    /// </summary>
    [ThrowsNothing]
    [NotNull]
    protected abstract TSendMessage TransformDataSendMessage([NotNull] WriterGroupDataType writerGroupData,
        [CanBeNull] object dataSendTopicHandle, [NotNull] byte[] payload,
        [NotNull] IEnumerable<DataSetMessage> dataSetMessages);

    /// <summary>
    /// Transforms a payload bytes array to a send message.
    /// </summary>
    [ThrowsNothing]
    [NotNull]
    protected abstract TSendMessage TransformMetaDataSendMessage([NotNull] WriterGroupDataType writerGroupData,
        [NotNull] DataSetWriterDataType dataSetWriterData, [CanBeNull] object metaDataSendTopicHandle,
        [NotNull] byte[] payload);

    #endregion

    #region Protected slots - virtual

    /// <summary>
    /// Default automatic decompression of GZip when `true`.
    /// </summary>
    [ThrowsNothing]
    protected virtual bool DefaultAutoDecompressGZip => false;

    /// <summary>
    /// Disjoins a specified data set reader.
    /// </summary>
    /// <remarks>
    /// This override unsubscribes any subscriptions associated with the data set reader.
    /// </remarks>
    [ThrowsNothing]
    protected override void DisjoinDataSetReader(ReaderGroupDataType readerGroupData,
        DataSetReaderDataType dataSetReaderData, TransportTopicHandles? receiveTopicHandles)
    {
        // When the transport is not open, JoinDataSetReader creates no observers or subscriptions,
        // so there is nothing to release. The base disjoin still runs in every case.
        if (IsOpen)
        {
            if (ReceiveMessageMapping != null &&
                _dataSetReaderSubscriptionListDictionary.TryGetValue(dataSetReaderData,
                    out var subscriptionList))
            {
                // The entry is removed before disposing and completing. Any call that re-enters
                // during OnCompleted for the same reader therefore finds nothing and cannot
                // dispose twice.
                _dataSetReaderSubscriptionListDictionary.RemoveExisting(dataSetReaderData);
                subscriptionList.ForAll(subscription => subscription.Dispose());
                // JoinDataSetReader always adds the observer list and the subscription list
                // together, so when the subscription list was found the indexer finds the observer
                // list too.
                _observerListDictionary[dataSetReaderData].ForAll(observer => observer.OnCompleted());
                _observerListDictionary.RemoveExisting(dataSetReaderData);
            }
        }

        base.DisjoinDataSetReader(readerGroupData, dataSetReaderData, receiveTopicHandles);
    }

    /// <summary>
    /// Disjoins a specified data set writer.
    /// </summary>
    /// <remarks>
    /// This override unsubscribes any subscriptions associated with the data set writer.
    /// </remarks>
    [Throws(typeof(ArgumentNullException))]
    [Throws(typeof(InvalidOperationException))]
    protected override void DisjoinDataSetWriter(WriterGroupDataType writerGroupData,
        DataSetWriterDataType dataSetWriterData, object metaDataSendTopicHandle)
    {
        if (IsOpen)
        {
            if (SendMessageMapping != null)
            {
                // The mapping forgets the writer before its send subscription is disposed; joining
                // does the reverse, adding to the mapping first and then subscribing.
                SendMessageMapping.RemoveDataSetWriter(writerGroupData, dataSetWriterData);
                // An entry exists only if MetaDataSource was non-null and the metadata observable
                // could be created at join time, so a missing entry is normal.
                if (_dataSetWriterSubscriptionDictionary.TryGetValue(dataSetWriterData,
                        out var subscription))
                {
                    subscription.Dispose();
                    _dataSetWriterSubscriptionDictionary.RemoveExisting(dataSetWriterData);
                }
            }
        }

        base.DisjoinDataSetWriter(writerGroupData, dataSetWriterData, metaDataSendTopicHandle);
    }

    /// <summary>
    /// Disjoins a specified writer group.
    /// </summary>
    /// <remarks>
    /// This override unsubscribes any subscriptions associated with the writer group.
    /// </remarks>
    [Throws(typeof(ArgumentNullException))]
    [Throws(typeof(InvalidOperationException))]
    protected override void DisjoinWriterGroup(WriterGroupDataType writerGroupData, object dataSendTopicHandle)
    {
        if (IsOpen)
        {
            if (SendMessageMapping != null)
            {
                SendMessageMapping.RemoveWriterGroup(writerGroupData);
                // An entry exists only if GetDataSendObservable returned an observable at join
                // time, so a missing entry is normal.
                if (_writerGroupSubscriptionDictionary.TryGetValue(writerGroupData,
                        out var subscription))
                {
                    subscription.Dispose();
                    _writerGroupSubscriptionDictionary.RemoveExisting(writerGroupData);
                }
            }
        }

        base.DisjoinWriterGroup(writerGroupData, dataSendTopicHandle);
    }

    /// <summary>
    /// Extracts receive topic state out of a specified message.
    /// </summary>
    /// <remarks>
    /// Messages that contain an object topologies reference are filtered against corresponding topic states.
    /// The default implementation always returns null, which means that this particular transport does not support filtering by object topologies.
    /// </remarks>
    [ThrowsNothing]
    [CanBeNull]
    protected virtual ReceiveTopicState ExtractReceiveTopicState(
        [NotNull] TReceiveMessage receiveMessage) => null;

    /// <summary>
    /// Decides whether to filter a received message out or not.
    /// </summary>
    /// <remarks>
    /// The default implementation returns true, which means the messages are not filtered out.
    /// </remarks>
    [ThrowsNothing]
    protected virtual bool FilterReceiveMessage([NotNull] TReceiveMessage receiveMessage) => true;

    /// <summary>
    /// Gets observable that supplies message data to send.
    /// </summary>
    /// <remarks>
    /// This observable is subscribed as long as a transport is open.
    /// <para>
    /// Returned object is null if the observable could not be produced (an error).
    /// </para>
    /// </remarks>
    [ThrowsNothing]
    [CanBeNull]
    protected virtual IObservable<(byte[] payload, IEnumerable<DataSetMessage> dataSetMessages)> GetDataSendObservable([NotNull] WriterGroupDataType writerGroupData)
    {
        // Only called after JoinWriterGroup has checked that SendMessageMapping is non-null.
        var resultCreateDataSendObservable = SendMessageMapping.CreateDataSendObservable(writerGroupData);
        if (!resultCreateDataSendObservable.Succeeded)
        {
            // The failure is reported at writer-group level, so no data set writer is passed.
            SourceFailure(resultCreateDataSendObservable, writerGroupData, null);
            return null;
        }

        return resultCreateDataSendObservable.Value;
    }

    /// <summary>
    /// Gets observable that supplies message data to send.
    /// </summary>
    /// <remarks>
    /// This observable is subscribed as long as a transport is open.
    /// <para>
    /// Do not call before `JoinConfigurationData` is called.
    /// </para>
    /// <para>
    /// Returned object is null if the observable could not be produced (an error).
    /// </para>
    /// </remarks>
    [ThrowsNothing]
    [CanBeNull]
    protected virtual IObservable<byte[]> GetMetaDataSendObservable([NotNull] WriterGroupDataType writerGroupData,
        [NotNull] DataSetWriterDataType dataSetWriterData)
    {
        var resultCreateMetaDataSendObservable = SendMessageMapping.CreateMetaDataSendObservable(writerGroupData,
            dataSetWriterData);
        if (!resultCreateMetaDataSendObservable.Succeeded)
        {
            SourceFailure(resultCreateMetaDataSendObservable, writerGroupData, dataSetWriterData);
            return null;
        }

        return resultCreateMetaDataSendObservable.Value;
    }

    /// <summary>
    /// Determines whether a specified message is considered compressed or not.
    /// </summary>
    [ThrowsNothing]
    protected virtual bool IsReceiveMessageCompressed([NotNull] TReceiveMessage receiveMessage, [NotNull] byte[] messagePayload)
    {
        // Both conditions are required. Before Start, _autoDecompressGZip is false, so no payload
        // is treated as compressed.
        return _autoDecompressGZip && CompressionUtilities.HasGZipHeader(messagePayload);
    }

    /// <summary>
    /// Joins a specified data set reader.
    /// </summary>
    /// <remarks>
    /// This override additionally subscribes to the appropriate (data-plane, metadata-plane, both or neither) observables.
    /// </remarks>
    [Throws(typeof(ArgumentNullException))]
    [Throws(typeof(InvalidOperationException))]
    protected override void JoinDataSetReader(ReaderGroupDataType readerGroupData, DataSetReaderDataType dataSetReaderData,
        TransportTopicStates<ReceiveTopicState>? receiveTopicStates)
    {
        base.JoinDataSetReader(readerGroupData, dataSetReaderData, receiveTopicStates);

        // When not open, only the base join is done. No observers, activation values or
        // subscriptions are created, and no dictionary entries are added.
        if (!IsOpen)
        {
            return;
        }

        // Now create the observer(s).
        List<IObserver<(long tick, DateTimeOffset dateTimeOffset, TReceiveMessage maybeReceiveMessage, bool isLastMessage)>>
            observerList = new(); // Expected Count == 2
        var toolkitDataSetReaderDataCustomProperties =
            new ToolkitDataSetReaderDataCustomProperties(DataTypeSchemaHeader, dataSetReaderData);
        var observerDataPlane = CreateDataPlaneObserver(readerGroupData, dataSetReaderData,
            toolkitDataSetReaderDataCustomProperties,
            receiveTopicStates.GetValueOrDefault());
        // Each observer is null when there is no receive mapping or its processor could not be
        // created; the failure has already been reported. The list may therefore hold zero, one or
        // two observers.
        if (observerDataPlane != null)
        {
            observerList.Add(observerDataPlane);
        }
        // The data-plane observer watches the Data and MetaData topic states. The discovery
        // observer watches Application, Connection, Endpoints and Status.
        var observerDiscovery = CreateDiscoveryObserver(readerGroupData, dataSetReaderData, receiveTopicStates.GetValueOrDefault());
        if (observerDiscovery != null)
        {
            observerList.Add(observerDiscovery);
        }

        // This is the activation value: the current tick and UTC time, a default message and
        // isLastMessage false. It is pushed to every observer before any receive subscription
        // exists, so each processor sees it before any real message. Later stages recognise it
        // only by the message being equal to default(TReceiveMessage).
        var activationValue = (Timing.GetTickCount64(), SystemClock.UtcNow, maybeReceiveMessage: default(TReceiveMessage),
            false);
        observerList.ForEach(observer =>
            observer.OnNext(activationValue)); // The "activation" value goes to all observers.

        // Merge the observables and remember the resulting "merge" subscription.
        _observerListDictionary.AddNew(dataSetReaderData, observerList);
        // ToList makes SubscribeToReceive run now, once per observer, so every subscription exists
        // before the list is stored. If both observers were null, empty lists are stored, and
        // disjoining then has nothing to dispose or complete.
        var subscriptionList = observerList.Select(SubscribeToReceive).ToList();
        _dataSetReaderSubscriptionListDictionary.AddNew(dataSetReaderData, subscriptionList);
    }

    /// <summary>
    /// Joins a specified data set writer.
    /// </summary>
    /// <remarks>
    /// This override also creates a data set writer on any associated network message mapping,
    /// subscribes to metadata-send message observable if the mode of operation calls for it.
    /// </remarks>
    [Throws(typeof(ArgumentNullException))]
    [Throws(typeof(InvalidOperationException))]
    protected override void JoinDataSetWriter(WriterGroupDataType writerGroupData, DataSetWriterDataType dataSetWriterData,
        object metaDataSendTopicHandle)
    {
        base.JoinDataSetWriter(writerGroupData, dataSetWriterData, metaDataSendTopicHandle);

        if (SendMessageMapping == null)
        {
            return;
        }

        SendMessageMapping.AddDataSetWriter(writerGroupData, dataSetWriterData);

        // The following must come after creating the network message processor.
        if (MetaDataSource != null)
        {
            var observable = GetMetaDataSendObservable(writerGroupData, dataSetWriterData);
            if (observable == null) // Something failed, reporting was done already by the called method
            {
                return;
            }
            // Each metadata payload becomes a send message addressed with this writer's metadata
            // topic handle. The subscription lasts until DisjoinDataSetWriter or Stop disposes it.
            var subscription = SubscribeToSend(
                observable.SimpleSelect(tuple =>
                    TransformMetaDataSendMessage(
                        writerGroupData,
                        dataSetWriterData,
                        metaDataSendTopicHandle,
                        tuple)));
            _dataSetWriterSubscriptionDictionary.AddNew(dataSetWriterData, subscription);
        }
    }
    
    /// <summary>
    /// Joins a specified writer group.
    /// </summary>
    /// <remarks>
    /// This override also creates a writer group writer on any associated network message mapping,
    /// subscribes to data-send message observable if the mode of operation calls for it.
    /// </remarks>
    [Throws(typeof(ArgumentNullException))]
    [Throws(typeof(InvalidOperationException))]
    protected override void JoinWriterGroup(WriterGroupDataType writerGroupData, object dataSendTopicHandle)
    {
        base.JoinWriterGroup(writerGroupData, dataSendTopicHandle);

        if (SendMessageMapping == null)
        {
            return;
        }

        SendMessageMapping.AddWriterGroup(writerGroupData);

        // The following must come after creating the network message processor.
        var observable = GetDataSendObservable(writerGroupData);
        if (observable == null) // Something failed, reporting was done already by the called method
        {
            return;
        }
        // Each payload and its data set messages become one send message addressed with the
        // group's data topic handle. The subscription lasts until DisjoinWriterGroup or Stop
        // disposes it.
        var subscription = SubscribeToSend(
            observable.SimpleSelect(tuple =>
                TransformDataSendMessage(
                    writerGroupData,
                    dataSendTopicHandle,
                    tuple.payload,
                    tuple.dataSetMessages)));
        _writerGroupSubscriptionDictionary.AddNew(writerGroupData, subscription);
    }

    /// <summary>
    /// Call back method, called back when sending of all data sets is requested.
    /// </summary>
    [Throws(typeof(ArgumentNullException))]
    protected override void SendDataSets(long currentTick, DateTimeOffset currentDateTimeOffset,
        WriterGroupDataType writerGroupData)
    {
        SendMessageMapping.SendDataSets(currentTick, currentDateTimeOffset, writerGroupData);
    }

    #endregion

    #region Private methods

    [ThrowsNothing]
    [CanBeNull]
    private IObserver<(long tick, DateTimeOffset dateTimeOffset, TReceiveMessage maybeReceiveMessage, bool isLastMessage)>
        CreateDataPlaneObserver([NotNull] ReaderGroupDataType readerGroupData,
            [NotNull] DataSetReaderDataType dataSetReaderData,
            [NotNull] ToolkitDataSetReaderDataCustomProperties toolkitDataSetReaderDataCustomProperties,
            TransportTopicStates<ReceiveTopicState> receiveTopicStates)
    {
        if (ReceiveMessageMapping == null)
        {
            return null;
        }

        // The promoted-fields filter and capture mode are read from the reader's own custom
        // properties. The capture mode is shared by the processor and the timeout callbacks.
        var promotedFieldFilter = toolkitDataSetReaderDataCustomProperties.PromotedFieldsFilter;
        var captureMode = toolkitDataSetReaderDataCustomProperties.CaptureMode;
        var resultDataPlaneNetworkMessageProcessor =
            ReceiveMessageMapping.CreateDataPlaneNetworkMessageProcessor(readerGroupData, dataSetReaderData,
                promotedFieldFilter, captureMode);
        if (!resultDataPlaneNetworkMessageProcessor.Succeeded)
        {
            SinkFailure(resultDataPlaneNetworkMessageProcessor, readerGroupData, dataSetReaderData);
            return null;
        }

        var transportReceiveMessageProcessor = resultDataPlaneNetworkMessageProcessor.Value;

        // Wrap the processor in a `MessageReceiveTimeoutImposingNetworkMessageProcessor`,
        var callbacks = new ToolkitMessageReceiveTimeoutCallbacks(this, readerGroupData, dataSetReaderData, captureMode);
        // The mapping's processor is the inner one. The timeout wrapper sits outside it and is
        // what the observer feeds. The same capture mode goes to the callbacks and to the
        // processor.
        var messageReceiveTimeoutImposingTransportReceiveMessageProcessor =
            new MessageReceiveTimeoutImposingNetworkMessageProcessor(transportReceiveMessageProcessor, Timing,
                callbacks);

        // Create the observer.
        return CreateObserver(messageReceiveTimeoutImposingTransportReceiveMessageProcessor,
            receiveTopicStates.Data,
            receiveTopicStates.MetaData);
    }

    [ThrowsNothing]
    [CanBeNull]
    private IObserver<(long tick, DateTimeOffset dateTimeOffset, TReceiveMessage maybeReceiveMessage, bool isLastMessage)>
        CreateDiscoveryObserver([NotNull] ReaderGroupDataType readerGroupData,
            [NotNull] DataSetReaderDataType dataSetReaderData,
            TransportTopicStates<ReceiveTopicState> receiveTopicStates)
    {
        if (ReceiveMessageMapping == null)
        {
            return null;
        }

        var resultDiscoveryNetworkMessageProcessor =
            ReceiveMessageMapping.CreateDiscoveryNetworkMessageProcessor(readerGroupData, dataSetReaderData);
        if (!resultDiscoveryNetworkMessageProcessor.Succeeded)
        {
            SinkFailure(resultDiscoveryNetworkMessageProcessor, readerGroupData, dataSetReaderData);
            return null;
        }

        var transportReceiveMessageProcessor = resultDiscoveryNetworkMessageProcessor.Value;

        // Create the observer.
        return CreateObserver(transportReceiveMessageProcessor,
            receiveTopicStates.Application,
            receiveTopicStates.Connection,
            receiveTopicStates.Endpoints,
            receiveTopicStates.Status);
    }

    [ThrowsNothing]
    [NotNull]
    private IObserver<(long tick, DateTimeOffset dateTimeOffset, TReceiveMessage maybeReceiveMessage, bool isLastMessage)>
        CreateObserver(
            [NotNull] INetworkMessageProcessor networkMessageProcessor,
            [NotNull, ItemCanBeNull] params object[] receiveTopicStateArray)
    {
        // A message equal to default is the activation value. It is mapped to a null handle and a
        // null payload, with decompressed false, and TransformReceiveMessage is never called for
        // it. Any real message that compares equal to default would be treated the same way.
        var transformedObserver = networkMessageProcessor
            .Transformed(((long tick, DateTimeOffset dateTimeOffset, TReceiveMessage maybeReceiveMessage, bool isLastMessage) tuple) => (
                tuple.tick,
                tuple.dateTimeOffset,
                maybeReceiveMessageTransformed: Equals(tuple.maybeReceiveMessage, default(TReceiveMessage))
                    ? (objectTopologyHandle: null, payload: null, isLastMessage: false,
                        decompressed: false)
                    : TransformAndDecompressReceiveMessage(tuple.maybeReceiveMessage)));
        // Without ChannelTopics every message reaches the processor unfiltered. With it, the
        // activation value always passes. Real messages must match one of this observer's topic
        // states and also pass FilterReceiveMessage.
        return ChannelTopics == null
            ? transformedObserver
            : transformedObserver.Filtered(tuple => IsActivationOrOurTopics(tuple, receiveTopicStateArray) &&
                                                    (Equals(tuple.maybeReceiveMessage, default(TReceiveMessage)) ||
                                                     FilterReceiveMessage(tuple.maybeReceiveMessage)));
    }

    [ThrowsNothing]
    private bool IsActivationOrOurTopics(
        (long tick, DateTimeOffset dateTimeOffset, TReceiveMessage maybeReceiveMessage, bool isLastMessage) tuple,
        [NotNull, ItemCanBeNull] object[] receiveTopicStateArray)
    {
        if (Equals(tuple.maybeReceiveMessage, default(TReceiveMessage)))
        {
            return true;
        }
        var receiveTopicState = ExtractReceiveTopicState(tuple.maybeReceiveMessage);
        // When ChannelTopics is set, a real message passes only if the state it yields is the very
        // same object as one of the non-null states in the array. The default
        // ExtractReceiveTopicState returns null, which never matches, so such a transport drops
        // every real message unless it overrides that method.
        var matched = receiveTopicStateArray.Any(state => state != null && ReferenceEquals(receiveTopicState, state));
        if (!matched)
        {
            return false;
        }
        return true;
    }

    /// <summary>
    /// Transforms a receive message to an object-well-known topology payload bytes pair and decompresses the payload.
    /// </summary>
    [ThrowsNothing]
    private (object objectTopologyHandle, byte[] payload, bool isLastMessage, bool decompressed)
        TransformAndDecompressReceiveMessage([NotNull] TReceiveMessage receiveMessage)
    {
        var result = TransformReceiveMessage(receiveMessage);

        var objectTopologyHandle = result.objectTopologyHandle;
        var payload = result.payload;
        var isLastMessage = result.isLastMessage;

        // The returned decompressed flag reports whether the payload was judged compressed, not
        // whether decompression worked. A null result from TryDecompressWithGZip is taken as
        // success. On any other result the original bytes are passed on and the flag is still
        // true.
        var isCompressed = IsReceiveMessageCompressed(receiveMessage, payload);
        if (isCompressed)
        {
            if (CompressionUtilities.TryDecompressWithGZip(payload, out var decompressedPayload) == null)
            {
                payload = decompressedPayload;
            }
        }

        return (objectTopologyHandle, payload, isLastMessage, isCompressed);
    }
    #endregion

    #region Private fields - dictionaries

    /// <summary>
    /// All four dictionaries are keyed by reference. Two configuration objects with equal contents
    /// are separate keys, so joining and disjoining must pass the same instance.
    /// </summary>
    [ElementsNotNull]
    [NotNull]
    private readonly Dictionary<DataSetReaderDataType, IReadOnlyList<IObserver<(long tick, DateTimeOffset dateTimeOffset, TReceiveMessage maybeReceiveMessage, bool isLastMessage)>>>
        _observerListDictionary = new(ReferenceEqualityComparer<DataSetReaderDataType>.Default);

    /// <summary>
    /// Subscriptions created by subscribing to the above observers.
    /// </summary>
    [ElementsNotNull]
    [NotNull]
    private readonly Dictionary<DataSetReaderDataType, IReadOnlyList<IDisposable>>
        _dataSetReaderSubscriptionListDictionary = new(ReferenceEqualityComparer<DataSetReaderDataType>.Default);

    /// <summary>
    /// Holds an entry only for writers whose metadata send subscription was actually created.
    /// </summary>
    [ElementsNotNull]
    [NotNull]
    private readonly Dictionary<DataSetWriterDataType, IDisposable> _dataSetWriterSubscriptionDictionary = new(
        ReferenceEqualityComparer<DataSetWriterDataType>.Default);

    /// <summary>
    /// Holds an entry only for groups whose data send subscription was actually created.
    /// </summary>
    [ElementsNotNull]
    [NotNull]
    private readonly Dictionary<WriterGroupDataType, IDisposable>
        _writerGroupSubscriptionDictionary = new(ReferenceEqualityComparer<WriterGroupDataType>.Default);

    /// <summary>
    /// Set only in Start, from the connection's custom property or else DefaultAutoDecompressGZip;
    /// false until then.
    /// </summary>
    private bool _autoDecompressGZip;
    #endregion
}
