/*
 * Builds and holds the UADP generator objects used to send PubSub data and metadata over a
 * transport, keyed by the writer group and dataset writer configuration objects. AddWriterGroup
 * creates, for each group, a network message generator paired with a dataset message generator.
 * When the transport has a MetaDataSource, it also creates a separate metadata network message
 * generator. AddDataSetWriter then attaches a per-writer data generator to its group's dataset
 * message generator and, with a MetaDataSource, creates a metadata message generator that feeds
 * the group's metadata network generator. The Create*SendObservable methods hand out these
 * generators as observables, and SendDataSets drives generation. A group must be added before its
 * writers, and all four dictionaries are guarded by one lock.
 */
using System;
using System.Collections.Generic;
using System.Threading;
using JetBrains.Annotations;
using Opc.Ua;
using BriviNex.BaseLib.Annotations;
using BriviNex.BaseLib.Collections.Generic.Internal;
using BriviNex.BaseLib.Collections.Generic.Internal.Extensions;
using BriviNex.BaseLib.Diagnostics;
using BriviNex.BaseLib.Extensions.Internal;
using BriviNex.BaseLib.OperationModel;
using BriviNex.BaseLib.OperationModel.Generic;
using BriviNex.BaseLib.Portable;
using BriviNex.BaseLib.Security.KeyManagement.Internal;
using BriviNex.BaseLib.Timing;
using BriviNex.EasyOpc.UA.Engine;
using BriviNex.EasyOpc.UA.Sdk.PubSub;
using BriviNex.EasyOpc.UA.Sdk.PubSub.Uadp;

namespace BriviNex.EasyOpc.UA.Toolkit.PubSub.Sdk.Uadp;

/// <summary>
/// Payload mapping for sending over MQTT using UADP protocol.
/// </summary>
internal class UadpSendMessageMapping :
    SendMessageMapping<UadpWriterGroupMessageDataType, UadpDataSetWriterMessageDataType>
{
    /// <summary>
    /// Constructor.
    /// </summary>
    public UadpSendMessageMapping([NotNull] ITiming timing, [NotNull] ISystemClock systemClock,
        [NotNull] ISecurityMethodsProvider securityMethodsProvider)
        : base(Check.PassThroughNonNull(timing, nameof(timing)), Check.PassThroughNonNull(systemClock, nameof(systemClock)))
    {
        // Passed to both formatter callbacks built in AddWriterGroup.
        _securityMethodsProvider = securityMethodsProvider;
    }

    /// <inheritdoc/>
    public override string OutputContentType
    {
        // The content type advertised for every message this mapping produces.
        get { return "application/opcua+uadp"; }
    }

    /// <inheritdoc/>
    public override ValueResult<IObservable<(byte[] networkMessageBuffer, IEnumerable<DataSetMessage> dataSetMessages)>> CreateDataSendObservable(WriterGroupDataType writerGroupData)
    {
        lock (_serialize)
        {
            // Fails with error 22101 when the group was never added or has already been removed.
            if (!_writerGroupDataSetMessageGeneratorDictionary.TryGetValue(writerGroupData,
                    out var writerGroupParameters))
            {
                return ValueResult.Failure<IObservable<(byte[] networkMessageBuffer, IEnumerable<DataSetMessage> dataSetMessages)>>(new UAEngineException(22101,
                    $"UADP message generators for writer group \"{writerGroupData.Name}\" are not available."));
            }

            // The network message generator is itself the observable, so every subscriber for a
            // group shares that single instance.
            return ValueResult.Success(
                (IObservable<(byte[] networkMessageBuffer, IEnumerable<DataSetMessage> dataSetMessages)>)
                writerGroupParameters.networkMessageGenerator);
        }
    }

    /// <inheritdoc/>
    public override ValueResult<IObservable<byte[]>> CreateMetaDataSendObservable(
        WriterGroupDataType writerGroupData, DataSetWriterDataType dataSetWriterData)
    {
        lock (_serialize)
        {
            // An entry exists only when the transport had a MetaDataSource when the writer was
            // added, and the writer has not been removed since.
            if (!_dataSetWriterMetaDataMessageGeneratorDictionary.TryGetValue(dataSetWriterData,
                    out var dataSetMetaDataMessageGenerator))
            {
                return ValueResult.Failure<IObservable<byte[]>>(new CustomException(
                        $"UADP MetaDataMessage generator for writer group \"{writerGroupData.Name}\" dataset " +
                        $"writer \"{dataSetWriterData.Name}\" is not available.")
                    .SetErrorId("BriviNex.{2283D95B}"));
            }

            return ValueResult.Success((IObservable<byte[]>)dataSetMetaDataMessageGenerator);
        }
    }

    /// <inheritdoc/>
    public override void RemoveDataSetWriter(WriterGroupDataType writerGroupData, DataSetWriterDataType dataSetWriterData)
    {
        lock (_serialize)
        {
            if (Transport.MetaDataSource != null)
                _dataSetWriterMetaDataMessageGeneratorDictionary.RemoveExisting(dataSetWriterData);
            // The data generator is detached from its group's dataset message generator before the
            // entry is dropped, so later SendDataSets calls for the group no longer include this
            // writer.
            if (_dataSetWriterDataSetMessageDataGeneratorDictionary.TryGetValue(dataSetWriterData,
                    out var dataSetDataGenerator))
            {
                if (_writerGroupDataSetMessageGeneratorDictionary.TryGetValue(writerGroupData,
                        out var writerGroupParameters))
                    writerGroupParameters.dataSetMessageGenerator.RemoveDataSetMessageGenerator(dataSetDataGenerator);
                _dataSetWriterDataSetMessageDataGeneratorDictionary.RemoveExisting(dataSetWriterData);
            }

            // The base removal runs while the lock is still held, so it completes before another
            // add or remove can start.
            base.RemoveDataSetWriter(writerGroupData, dataSetWriterData);
        }
    }

    /// <inheritdoc/>
    public override void RemoveWriterGroup(WriterGroupDataType writerGroupData)
    {
        // The base removal runs first and outside the lock. Dictionary.Remove does nothing when
        // the key is absent, so removing an unknown group is harmless here.
        base.RemoveWriterGroup(writerGroupData);
        lock (_serialize)
        {
            _writerGroupMetaDataNetworkMessageGeneratorDictionary.Remove(writerGroupData);
            _writerGroupDataSetMessageGeneratorDictionary.Remove(writerGroupData);
        }
    }

    /// <inheritdoc/>
    public override void SendDataSets(long currentTick, DateTimeOffset currentDateTimeOffset,
        WriterGroupDataType writerGroupData)
    {
        (UadpNetworkMessageGenerator networkMessageGenerator, UadpDataSetMessageGenerator dataSetMessageGenerator)
            writerGroupParameters;
        lock (_serialize)
        {
            // Only the lookup is done under the lock, and the tuple is copied into the local
            // variable.
            if (!_writerGroupDataSetMessageGeneratorDictionary.TryGetValue(writerGroupData, out writerGroupParameters))
                return;
        }

        // Generation runs outside the lock, so adds and removes on this mapping can proceed while
        // it is running.
        writerGroupParameters.dataSetMessageGenerator.Generate(currentTick, currentDateTimeOffset,
            writerGroupParameters.networkMessageGenerator);
    }

    /// <inheritdoc/>
    public override void TransportStarted(Transport transport)
    {
        base.TransportStarted(transport);
    }

    /// <inheritdoc/>
    public override void TransportStopping(Transport transport)
    {
        base.TransportStopping(transport);
    }

    /// <inheritdoc/>
    protected override void AddDataSetWriter(WriterGroupDataType writerGroupData,
        DataSetWriterDataType dataSetWriterData, UadpWriterGroupMessageDataType uadpWriterGroupMessageData,
        UadpDataSetWriterMessageDataType uadpDataSetWriterMessageData)
    {
        // The base is called first and outside the lock, matching AddWriterGroup.
        base.AddDataSetWriter(writerGroupData, dataSetWriterData, uadpWriterGroupMessageData,
            uadpDataSetWriterMessageData);

        lock (_serialize)
        {
            if (Transport.MetaDataSource != null)
            {
                var metaDataMessageGeneratorCallbacks = new ToolkitMetaDataMessageGeneratorCallbacks(
                    Transport.PubSubConnectionData, writerGroupData, dataSetWriterData, Transport.MetaDataSource);
                // This indexer throws if the group was not added while the MetaDataSource was
                // present, which is why writers must be added after their group.
                var networkMessageGenerator = _writerGroupMetaDataNetworkMessageGeneratorDictionary[writerGroupData];
                // Every metadata message generator draws from one shared announcement sequence
                // counter.
                var dataSetMetaDataMessageGenerator = new UadpMetaDataMessageGenerator(Timing, SystemClock,
                    metaDataMessageGeneratorCallbacks, networkMessageGenerator,
                    () => GetNextDiscoveryAnnouncementSequenceNumber);
                _dataSetWriterMetaDataMessageGeneratorDictionary.AddNew(dataSetWriterData,
                    dataSetMetaDataMessageGenerator);
            }

            // When the group has no entry, no data generator is created, although a metadata
            // generator may already have been registered above.
            if (!_writerGroupDataSetMessageGeneratorDictionary.TryGetValue(writerGroupData,
                    out var writerGroupParameters))
                return;
            var dataSetMessageGeneratorCallbacks = new ToolkitDataSetMessageGeneratorCallbacks(
                Transport.PubSubConnectionData, writerGroupData, dataSetWriterData,
                Transport.PublishedDataSetDataCollection, Transport.DataSource);
            var dataSetDataGeneratorCallbacks =
                new ToolkitUadpDataSetMessageDataGeneratorCallbacks(dataSetWriterData, uadpWriterGroupMessageData,
                    uadpDataSetWriterMessageData);
            // The same callbacks object fills both callback roles of the data generator.
            var dataSetDataGenerator = new UadpDataSetMessageDataGenerator(dataSetMessageGeneratorCallbacks,
                dataSetDataGeneratorCallbacks, dataSetDataGeneratorCallbacks);
            // AddNew is used with reference-keyed dictionaries, so a writer is registered once for
            // each configuration object instance.
            _dataSetWriterDataSetMessageDataGeneratorDictionary.AddNew(dataSetWriterData, dataSetDataGenerator);
            writerGroupParameters.dataSetMessageGenerator.AddDataSetMessageGenerator(dataSetDataGenerator);
        }
    }

    /// <inheritdoc/>
    protected override void AddWriterGroup(WriterGroupDataType writerGroupData,
        UadpWriterGroupMessageDataType uadpWriterGroupMessageData)
    {
        // The base registration runs before the generators are built, outside the lock.
        base.AddWriterGroup(writerGroupData, uadpWriterGroupMessageData);

        lock (_serialize)
        {
            if (Transport.MetaDataSource != null)
            {
                // The true argument here and the false argument below separate the metadata
                // chain's callbacks from the data chain's.
                var networkMessageGeneratorCallbacks = new ToolkitUadpNetworkMessageGeneratorCallbacks(
                    Transport.PubSubConnectionData, writerGroupData, uadpWriterGroupMessageData, true);
                // The metadata chain gets no data source and only the MetaDataSource, while the
                // data chain below is given the opposite pair.
                var metaDataNetworkMessageGeneratorCallbacks = new ToolkitNetworkMessageGeneratorCallbacks(
                    Transport.PubSubConnectionData, writerGroupData, null, Transport.MetaDataSource);
                var networkMessageFormatterCallbacks = new ToolkitUadpNetworkMessageFormatterCallbacks(writerGroupData,
                    true, _securityMethodsProvider);
                var networkMessageGenerator = new UadpNetworkMessageGenerator(metaDataNetworkMessageGeneratorCallbacks,
                    networkMessageGeneratorCallbacks, networkMessageFormatterCallbacks);
                _writerGroupMetaDataNetworkMessageGeneratorDictionary.AddNew(writerGroupData, networkMessageGenerator);
            }

            var networkMessageGeneratorCallbacks2 = new ToolkitUadpNetworkMessageGeneratorCallbacks(
                Transport.PubSubConnectionData, writerGroupData, uadpWriterGroupMessageData, false);
            var dataSetNetworkMessageGeneratorCallbacks = new ToolkitNetworkMessageGeneratorCallbacks(
                Transport.PubSubConnectionData, writerGroupData, Transport.DataSource, null);
            var networkMessageFormatterCallbacks2 = new ToolkitUadpNetworkMessageFormatterCallbacks(writerGroupData,
                false, _securityMethodsProvider);
            var networkMessageGenerator2 = new UadpNetworkMessageGenerator(dataSetNetworkMessageGeneratorCallbacks,
                networkMessageGeneratorCallbacks2, networkMessageFormatterCallbacks2);
            // The dataset message generator collects the per-writer data generators added later
            // and emits through networkMessageGenerator2 when SendDataSets calls Generate.
            var dataSetMessageGenerator = new UadpDataSetMessageGenerator(
                new ToolkitUadpDataSetMessageGeneratorCallbacks(writerGroupData, uadpWriterGroupMessageData));
            _writerGroupDataSetMessageGeneratorDictionary.AddNew(writerGroupData,
                (networkMessageGenerator2, dataSetMessageGenerator));
        }
    }

    private ushort GetNextDiscoveryAnnouncementSequenceNumber
    {
        // Interlocked.Increment keeps concurrent callers from receiving the same value, and the
        // first value is 1. The cast to ushort wraps, so 65536 becomes 0 and 65537 becomes 1.
        get { return (ushort)Interlocked.Increment(ref _discoveryAnnouncementSequenceNumber); }
    }

    // Discovery AnnouncementSequenceNumber
    private int _discoveryAnnouncementSequenceNumber;

    [NotNull] private readonly ISecurityMethodsProvider _securityMethodsProvider;

    // DataSetWriter DataSet generator
    [NotNull]
    [ElementsNotNull]
    private readonly Dictionary<DataSetWriterDataType, UadpDataSetMessageDataGenerator>
        _dataSetWriterDataSetMessageDataGeneratorDictionary =
            new(ReferenceEqualityComparer<DataSetWriterDataType>.Default);

    // DataSetWriter MetaData message generator
    [NotNull]
    [ElementsNotNull]
    private readonly Dictionary<DataSetWriterDataType, UadpMetaDataMessageGenerator>
        _dataSetWriterMetaDataMessageGeneratorDictionary = new(ReferenceEqualityComparer<DataSetWriterDataType>
            .Default);

    /// <summary>
    /// The single lock guarding all four generator dictionaries.
    /// </summary>
    [NotNull] private readonly object _serialize = new();

    // WriterGroup network message generator
    [NotNull]
    private readonly
        Dictionary<WriterGroupDataType, (UadpNetworkMessageGenerator networkMessageGenerator,
            UadpDataSetMessageGenerator
            dataSetMessageGenerator)> _writerGroupDataSetMessageGeneratorDictionary =
            new(ReferenceEqualityComparer<
                WriterGroupDataType>.Default);

    // WriterGroup network message generator
    [NotNull]
    [ElementsNotNull]
    private readonly Dictionary<WriterGroupDataType, UadpNetworkMessageGenerator>
        _writerGroupMetaDataNetworkMessageGeneratorDictionary = new(ReferenceEqualityComparer<
            WriterGroupDataType>.Default);
}
