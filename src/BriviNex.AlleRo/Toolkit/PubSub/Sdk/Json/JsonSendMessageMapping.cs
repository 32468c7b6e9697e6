using System;
using System.Collections.Generic;
using JetBrains.Annotations;
using BriviNex.BaseLib.Annotations;
using BriviNex.BaseLib.Collections.Generic.Internal;
using BriviNex.BaseLib.Collections.Generic.Internal.Extensions;
using BriviNex.BaseLib.Configuration.Abstract.Internal;
using BriviNex.BaseLib.Diagnostics;
using BriviNex.BaseLib.Extensions.Internal;
using BriviNex.BaseLib.OperationModel;
using BriviNex.BaseLib.OperationModel.Generic;
using BriviNex.BaseLib.Portable;
using BriviNex.BaseLib.Testing;
using BriviNex.BaseLib.Timing;
using BriviNex.EasyOpc.UA.Sdk.PubSub;
using BriviNex.EasyOpc.UA.Sdk.PubSub.Json;
using Opc.Ua;
using BriviNex.EasyOpc.UA.Toolkit.PubSub.Sdk.Extensions;

namespace BriviNex.EasyOpc.UA.Toolkit.PubSub.Sdk.Json;

/// <summary>
/// Mapping of PubSub data types to corresponding data items packed into UA Pub/Sub JSON messages.
/// (Our own implementation, v2, to make it flexible with the <c>ServiceMessageContext</c>.)
/// </summary>
internal class JsonSendMessageMapping : SendMessageMapping<JsonWriterGroupMessageDataType, JsonDataSetWriterMessageDataType>, IConfigurablePart
{
    #region Private fields

    /// <summary>
    /// All four dictionaries use reference equality, so two structurally equal configuration
    /// objects are kept as separate entries.
    /// </summary>
    [ElementsNotNull]
    [NotNull]
    readonly Dictionary<DataSetWriterDataType, JsonDataSetMessageGenerator> _dataSetWriterDataSetMessageGeneratorDictionary = new(ReferenceEqualityComparer<DataSetWriterDataType>.Default);

    [ElementsNotNull]
    [NotNull]
    readonly Dictionary<DataSetWriterDataType, JsonMetaDataMessageGenerator> _dataSetWriterMetaDataMessageGeneratorDictionary = new(ReferenceEqualityComparer<DataSetWriterDataType>.Default);

#pragma warning disable JAAS0001 // A public or internal member with a read/write/init accessor should return an object not matching the accessor type
    [NotNull] private JsonMessageFormattingParameters _messageFormattingParameters = new();
#pragma warning restore JAAS0001 // A public or internal member with a read/write/init accessor should return an object not matching the accessor type
    /// <summary>
    /// Every dictionary access and generator registration happens under this lock.
    /// </summary>
    [NotNull]
    private readonly object _serialize = new();

    [ElementsNotNull]
    [NotNull]
    readonly Dictionary<WriterGroupDataType, JsonNetworkMessageGenerator> _writerGroupDataNetworkMessageGeneratorDictionary = new(ReferenceEqualityComparer<WriterGroupDataType>.Default);

    [ElementsNotNull]
    [NotNull]
    readonly Dictionary<WriterGroupDataType, JsonNetworkMessageGenerator> _writerGroupMetaDataNetworkMessageGeneratorDictionary = new(ReferenceEqualityComparer<WriterGroupDataType>.Default);

    #endregion

    #region Constructors

    /// <summary>
    /// Initializes a new instance of the <see cref="JsonSendMessageMapping"/> class.
    /// </summary>
    public JsonSendMessageMapping([NotNull] ITiming timing, [NotNull] ISystemClock systemClock)
        : base(timing.PassThroughNonNull(nameof(timing)), systemClock.PassThroughNonNull(nameof(systemClock)))
    {
    }

    #endregion

    #region Public and internal methods

    /// <summary>
    /// Returns the nominal content type of the object.
    /// </summary>
    public override string OutputContentType => "application/json";

    /// <summary>
    /// Returns the nominal encoding name of the string.
    /// </summary>
    public override string? OutputEncodingName => "utf-8";

    #endregion

    #region Public and internal properties

    /// <summary>
    /// Gets the message formatting parameters.
    /// </summary>
    [InvalidValue(null, typeof(ArgumentNullException))]
    [NotNull]
#pragma warning disable JAAS0001 // A public or internal member with a read/write/init accessor should return an object not matching the accessor type
    public JsonMessageFormattingParameters MessageFormattingParameters
    {
        // The setter does not check for null. Generators created earlier keep the old parameters
        // because the value is copied into them at creation.
        get => _messageFormattingParameters;
        set => _messageFormattingParameters = value;
    }
#pragma warning restore JAAS0001 // A public or internal member with a read/write/init accessor should return an object not matching the accessor type

    #endregion

    #region Implementation of IConfigurablePart

    /// <summary>
    /// Returns the configurable object behind the configurable part.
    /// </summary>
    public object ConfigurableObject => this;

    /// <summary>
    /// Gets the configurable part type.
    /// </summary>
    public Type PartType => this.GetStaticType<JsonSendMessageMapping>();

    #endregion

    #region Overridden methods

    /// <summary>
    /// Creates a send observable for the data sets of the specified writer group - an observable that provides network message
    /// binary representation and corresponding <see cref="DataSetMessage"/>(s).
    /// </summary>
    public override ValueResult<IObservable<(byte[] networkMessageBuffer, IEnumerable<DataSetMessage> dataSetMessages)>> CreateDataSendObservable(WriterGroupDataType writerGroupData)
    {
        lock (_serialize)
        {
            // Get the network message generator.
            if (!_writerGroupDataNetworkMessageGeneratorDictionary.TryGetValue(writerGroupData, out var networkMessageGenerator))
            {
                // This fails when AddWriterGroup has not run for this exact instance or the group
                // has been removed.
                return ValueResult.Failure<IObservable<(byte[] networkMessageBuffer, IEnumerable<DataSetMessage> dataSetMessages)>>(
                    new CustomException($"JSON NetworkMessage generator for writer group \"{writerGroupData.Name}\" is not available.")
                        .SetErrorId("BriviNex.{D274E2D6}"));
            }

            return ValueResult.Success((IObservable<(byte[] networkMessageBuffer, IEnumerable<DataSetMessage> dataSetMessages)>)networkMessageGenerator);
        }
    }

    /// <summary>
    /// Creates a send observable for the meta-data of the specified writer group and data set - an observable that provides network message
    /// binary representation.
    /// </summary>
    public override ValueResult<IObservable<byte[]>> CreateMetaDataSendObservable(WriterGroupDataType writerGroupData, DataSetWriterDataType dataSetWriterData)
    {
        lock (_serialize)
        {
            // Get the network message generator.
            if (!_dataSetWriterMetaDataMessageGeneratorDictionary.TryGetValue(dataSetWriterData, out var messageGenerator))
            {
                return ValueResult.Failure<IObservable<byte[]>>(
                    new CustomException($"JSON MetaDataMessage generator for writer group \"{writerGroupData.Name}\" dataset writer \"{dataSetWriterData.Name}\" is not available.")
                        .SetErrorId("BriviNex.{7518578C}"));
            }

            return ValueResult.Success((IObservable<byte[]>)messageGenerator);
        }
    }

    /// <summary>
    /// Removes the data set writer.
    /// </summary>
    /// <param name="writerGroupData">The writer group.</param>
    /// <param name="dataSetWriterData">The data set writer.</param>
    public override void RemoveDataSetWriter(WriterGroupDataType writerGroupData, DataSetWriterDataType dataSetWriterData)
    {
        lock (_serialize)
        {
            // Metadata generators exist only when a metadata source is present. RemoveExisting is
            // guarded the same way as the add, otherwise it would be removing an entry that was
            // never added.
            if (Transport.MetaDataSource != null)
            {
                _dataSetWriterMetaDataMessageGeneratorDictionary.RemoveExisting(dataSetWriterData);
            }

            if (_dataSetWriterDataSetMessageGeneratorDictionary.TryGetValue(dataSetWriterData, out var dataSetMessageGenerator))
            {
                // The dataset generator is detached from its group's network generator before the
                // dictionary entry goes, so the group stops producing it.
                if (_writerGroupDataNetworkMessageGeneratorDictionary.TryGetValue(writerGroupData, out var networkMessageGenerator))
                {
                    networkMessageGenerator.RemoveDataSetMessageGenerator(dataSetMessageGenerator);
                }

                _dataSetWriterDataSetMessageGeneratorDictionary.RemoveExisting(dataSetWriterData);
            }

            base.RemoveDataSetWriter(writerGroupData, dataSetWriterData);
        }
    }

    /// <summary>
    /// Remove a writer group.
    /// </summary>
    public override void RemoveWriterGroup(WriterGroupDataType writerGroupData)
    {
        // Unlike RemoveDataSetWriter, the base class is called before the lock is taken. Remove
        // tolerates missing keys, so a group without a metadata generator is fine.
        base.RemoveWriterGroup(writerGroupData);

        lock (_serialize)
        {
            _writerGroupMetaDataNetworkMessageGeneratorDictionary.Remove(writerGroupData);
            _writerGroupDataNetworkMessageGeneratorDictionary.Remove(writerGroupData);
        }
    }

    /// <summary>
    /// Sends the data sets of the specified writer group.
    /// </summary>
    /// <param name="currentTick">The shared current tick.</param>
    /// <param name="currentDateTimeOffset">The shared current date and time offset with respect to UTC.</param>
    /// <param name="writerGroupData">The writer group.</param>
    /// <remarks>The data sets are sent if the condition is satisfied, which typically depends on the publishing interval and time for which it is getting sent.
    /// Otherwise, nothing is sent.</remarks>
    public override void SendDataSets(long currentTick, DateTimeOffset currentDateTimeOffset, WriterGroupDataType writerGroupData)
    {
        JsonNetworkMessageGenerator? networkMessageGenerator;
        // Only the lookup is locked. Generate runs outside the lock, so generation may overlap
        // with concurrent add or remove calls.
        lock (_serialize)
        {
            if (!_writerGroupDataNetworkMessageGeneratorDictionary.TryGetValue(writerGroupData, out networkMessageGenerator))
            {
                return;
            }
        }

        networkMessageGenerator.Generate(currentTick, currentDateTimeOffset);
    }

    /// <summary>
    /// Notifies the object of the transport being started.
    /// </summary>
    public override void TransportStarted(Transport transport)
    {
        base.TransportStarted(transport);
        // No other action needed right now.
    }

    /// <summary>
    /// Notifies the object of the transport being stopped.
    /// </summary>
    public override void TransportStopping(Transport transport)
    {
        // No other action needed right now.
        base.TransportStopping(transport);
    }

    #endregion


    /// <summary>
    /// Adds the data set writer data for the specified writer group.
    /// </summary>
    /// <param name="writerGroupData">The writer group data.</param>
    /// <param name="dataSetWriterData">The data set writer data.</param>
    /// <param name="jsonWriterGroupMessageData"></param>
    /// <param name="jsonDataSetWriterMessageData"></param>
    protected override void AddDataSetWriter(WriterGroupDataType writerGroupData, DataSetWriterDataType dataSetWriterData, JsonWriterGroupMessageDataType jsonWriterGroupMessageData, JsonDataSetWriterMessageDataType jsonDataSetWriterMessageData)
    {
        base.AddDataSetWriter(writerGroupData, dataSetWriterData, jsonWriterGroupMessageData, jsonDataSetWriterMessageData);

        lock (_serialize)
        {
            {
                // The metadata generator is registered even when the writer group has no network
                // generator, because the early return below happens after this step.
                if (Transport.MetaDataSource != null)
                {
                    var metaDataMessageGeneratorCallbacks = new ToolkitMetaDataMessageGeneratorCallbacks(
                        Transport.PubSubConnectionData, writerGroupData, dataSetWriterData, Transport.MetaDataSource);
                    var metaDataMessageGenerator = new JsonMetaDataMessageGenerator(Timing, SystemClock, metaDataMessageGeneratorCallbacks);
                    _dataSetWriterMetaDataMessageGeneratorDictionary.AddNew(dataSetWriterData, metaDataMessageGenerator);
                }
            }

            // This returns without a data generator when the group was never added. A dataset
            // writer added before its group therefore produces no data messages.
            if (!_writerGroupDataNetworkMessageGeneratorDictionary.TryGetValue(writerGroupData, out var networkMessageGenerator))
            {
                return;
            }

            var dataSetMessageGeneratorCallbacks = new ToolkitDataSetMessageGeneratorCallbacks(
                Transport.PubSubConnectionData, writerGroupData, dataSetWriterData,
                Transport.PublishedDataSetDataCollection, Transport.DataSource);
            var jsonMessageGeneratorCallbacks = new ToolkitJsonDataSetMessageGeneratorCallbacks(Transport.PubSubConnectionData,
                writerGroupData, jsonDataSetWriterMessageData);
            // The dataset generator shares the group network generator's callbacks, so it sees the
            // group's NetworkMessageContentMask.
            var jsonMessageGenerator = new JsonDataSetMessageGenerator(dataSetMessageGeneratorCallbacks,
                networkMessageGenerator.JsonNetworkMessageGeneratorCallbacks, jsonMessageGeneratorCallbacks)
            { MessageFormattingParameters = MessageFormattingParameters };
            // AddNew is used here, so adding the same dataset writer instance twice without
            // removing it first is not allowed.
            _dataSetWriterDataSetMessageGeneratorDictionary.AddNew(dataSetWriterData, jsonMessageGenerator);
            networkMessageGenerator.AddDataSetMessageGenerator(jsonMessageGenerator);
        }
    }

    /// <summary>
    /// Adds the writer group data.
    /// </summary>
    /// <param name="writerGroupData">The writer group data.</param>
    /// <param name="jsonWriterGroupMessageData"></param>
    protected override void AddWriterGroup(WriterGroupDataType writerGroupData, JsonWriterGroupMessageDataType jsonWriterGroupMessageData)
    {
        base.AddWriterGroup(writerGroupData, jsonWriterGroupMessageData);

        lock (_serialize)
        {
            // The metadata and data network generators share one callbacks instance built from the
            // same group message settings.
            var networkMessageCallbacks = new ToolkitJsonNetworkMessageGeneratorCallbacks(jsonWriterGroupMessageData);

            // Metadata network message generator and generator.
            {
                if (Transport.MetaDataSource != null)
                {
                    var metaDataNetworkMessageGeneratorCallbacks = new ToolkitNetworkMessageGeneratorCallbacks(Transport.PubSubConnectionData,
                        writerGroupData, null, Transport.MetaDataSource);
                    var metaDataNetworkMessageGenerator = new JsonNetworkMessageGenerator(metaDataNetworkMessageGeneratorCallbacks, networkMessageCallbacks)
                        { MessageFormattingParameters = MessageFormattingParameters };
                    _writerGroupMetaDataNetworkMessageGeneratorDictionary.AddNew(writerGroupData, metaDataNetworkMessageGenerator);
                }
            }

            // Data network message generator and generator.
            {
                var networkMessageGeneratorCallbacks = new ToolkitNetworkMessageGeneratorCallbacks(Transport.PubSubConnectionData,
                    writerGroupData, Transport.DataSource, null);
                var networkMessageGenerator = new JsonNetworkMessageGenerator(networkMessageGeneratorCallbacks, networkMessageCallbacks)
                    { MessageFormattingParameters = MessageFormattingParameters };
                // AddNew means each writer group instance may be added only once until
                // RemoveWriterGroup is called.
                _writerGroupDataNetworkMessageGeneratorDictionary.AddNew(writerGroupData, networkMessageGenerator);
            }
        }
    }

    /// <summary>
    /// Object invariant.
    /// </summary>
    [UsedImplicitly]
    private void ObjectInvariant()
    {
        Assert.SpecifiedObject(Timing, "Timing");
    }
}
