using System;
using JetBrains.Annotations;
using Microsoft.Extensions.Logging;
using BriviNex.BaseLib.Configuration.Abstract.Internal;
using BriviNex.BaseLib.Diagnostics;
using BriviNex.BaseLib.Extensions.Internal;
using BriviNex.BaseLib.OperationModel;
using BriviNex.BaseLib.OperationModel.Generic;
using BriviNex.BaseLib.Timing;
using BriviNex.EasyOpc.UA.Sdk.PubSub;
using BriviNex.EasyOpc.UA.Sdk.PubSub.Json;
using Opc.Ua;
using BriviNex.BaseLib.Testing;

namespace BriviNex.EasyOpc.UA.Toolkit.PubSub.Sdk.Json;

/// <summary>
/// Mapping of data packed into a UA Pub/Sub JSON messages to corresponding PubSub data type.
/// (Our own implementation, v2, to make it flexible with the <c>ServiceMessageContext</c>.)
/// </summary>
internal class JsonReceiveMessageMapping : ReceiveMessageMapping<JsonDataSetReaderMessageDataType>, IConfigurablePart
{
    #region Public and internal methods

    /// <summary>
    /// Initializes a new instance of the <see cref="JsonReceiveMessageMapping"/> class.
    /// </summary>
    public JsonReceiveMessageMapping([NotNull] ITiming timing, [NotNull] ISystemClock systemClock)
        : base(timing.PassThroughNonNull(nameof(timing)), systemClock.PassThroughNonNull(nameof(systemClock)))
    {
    }

    #endregion

    #region Public and internal properties

    /// <summary>
    /// Gets or sets the message parsing parameters.
    /// </summary>
    [InvalidValue(null, typeof(ArgumentNullException))]
    [NotNull]
#pragma warning disable JAAS0001 // A public or internal member with a read/write/init accessor should return an object not matching the accessor type
    public JsonMessageParsingParameters MessageParsingParameters
    {
        get => _messageParsingParameters;
        set => _messageParsingParameters = value;
    }
    /// <summary>
    /// The setter stores null unchecked. The InvalidValue attribute declares null as invalid, so
    /// callers must not assign it.
    /// </summary>
    [NotNull] private JsonMessageParsingParameters _messageParsingParameters = new();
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
    public Type PartType => this.GetStaticType<JsonReceiveMessageMapping>();

    #endregion

    #region Overridden methods

    /// <summary>
    /// Accepts the input encoding name, since we know how to receive JSON messages in UTF-8.
    /// </summary>
    public override bool AcceptInputEncodingName(string inputEncodingName)
    {
        // A null or empty name counts as UTF-8. Any other spelling, including a different letter
        // case, is rejected because the comparison is ordinal.
        return string.IsNullOrEmpty(inputEncodingName) || string.Equals(inputEncodingName, "utf-8");
    }

    /// <summary>
    /// Creates "data-plane" <see cref="INetworkMessageProcessor"/>, a processor for UA PubSub network messages,
    /// that filters and translates them into data items resulting from data points in PubSub datasets.
    /// </summary>
    /// <param name="readerGroupData"></param>
    /// <param name="dataSetReaderData"></param>
    /// <param name="jsonDataSetReaderMessageData"></param>
    /// <param name="promotedFieldsFilter"></param>
    /// <param name="captureMode"></param>
    /// <returns>Network message processor.</returns>
    protected override ValueResult<INetworkMessageProcessor> CreateDataPlaneNetworkMessageProcessor(ReaderGroupDataType readerGroupData,
        DataSetReaderDataType dataSetReaderData, JsonDataSetReaderMessageDataType jsonDataSetReaderMessageData,
        KeyValuePairCollection promotedFieldsFilter, bool captureMode)
    {
        // In capture mode the data and metadata sinks are withheld and only the capture sink is
        // set. In normal mode it is the reverse, so received data goes to exactly one destination.
        var dataPlaneJsonMessageParserCallbacks = new ToolkitDataPlaneJsonProcessorCallbacks(Transport,
            readerGroupData, dataSetReaderData.DataSetReaderProperties, dataSetReaderData,
            captureMode ? null : Transport.DataSink, captureMode ? null : Transport.MetaDataSink,
            captureMode ? Transport.CaptureSink : null, captureMode);
        var networkMessageParserCallbacks = new ToolkitNetworkMessageParserCallbacks(Transport.DataTypeSchemaHeader, readerGroupData, dataSetReaderData);
        var networkMessageCallbacks = new ToolkitDataPlaneJsonMessageParserCallbacks(Transport.DataTypeSchemaHeader,
            readerGroupData, dataSetReaderData, jsonDataSetReaderMessageData, captureMode);
        // In capture mode no metadata provider is given, so capture does not depend on or feed
        // stored metadata.
        var metaDataCallback = new ToolkitDataSetMetaDataCallback(Transport, Transport.DataTypeSchemaHeader,
            Transport.PubSubConnectionData, dataSetReaderData,
            captureMode ? null : Transport.MetaDataProvider, "Json");

        // One callbacks object fills three roles here: the network message processor, the data
        // message callbacks and the discovery callbacks. The current parsing parameters are copied
        // into the processor at creation, so a later reassignment of the property does not reach
        // processors already built.
        return ValueResult.Success((INetworkMessageProcessor)new JsonUAMessageProcessor(dataPlaneJsonMessageParserCallbacks,
            networkMessageParserCallbacks, networkMessageCallbacks, dataPlaneJsonMessageParserCallbacks,
            dataPlaneJsonMessageParserCallbacks, metaDataCallback) { MessageParsingParameters = MessageParsingParameters });
    }

    /// <summary>
    /// Creates "discovery" <see cref="INetworkMessageProcessor"/>, a processor for UA PubSub network messages,
    /// that disassembles them into meta-data, or filters and digests them into discovery output.
    /// </summary>
    /// <param name="readerGroupData"></param>
    /// <param name="dataSetReaderData"></param>
    /// <param name="jsonDataSetReaderMessageData"></param>
    /// <returns>Network message processor.</returns>
    protected override ValueResult<INetworkMessageProcessor> CreateDiscoveryNetworkMessageProcessor(
        ReaderGroupDataType readerGroupData, DataSetReaderDataType dataSetReaderData,
        JsonDataSetReaderMessageDataType jsonDataSetReaderMessageData)
    {
        var discoveryNetworkMessageProcessorCallbacks = new ToolkitDiscoveryNetworkMessageProcessorCallbacks(Transport.PubSubConnectionData, Transport.DiscoverySink);
        var discoveryJsonMessageParserCallbacks = new ToolkitDiscoveryJsonProcessorCallbacks(Transport.PubSubConnectionData, Transport.DiscoverySink);
        var networkMessageParserCallbacks = new ToolkitNetworkMessageParserCallbacks(Transport.DataTypeSchemaHeader, readerGroupData, dataSetReaderData);
        var networkMessageCallbacks =  new ToolkitDiscoveryJsonMessageParserCallbacks(Transport.DataTypeSchemaHeader,
            readerGroupData, dataSetReaderData, jsonDataSetReaderMessageData);

        // Discovery processors use shared dummy instances for data and metadata callbacks, so
        // dataset payloads are not delivered as data.
        return ValueResult.Success((INetworkMessageProcessor)new JsonUAMessageProcessor(discoveryNetworkMessageProcessorCallbacks,
            networkMessageParserCallbacks, networkMessageCallbacks, DummyJsonDataMessageProcessorCallbacks.Instance,
            discoveryJsonMessageParserCallbacks, DummyDataSetMetaDataCallback.Instance) { MessageParsingParameters = MessageParsingParameters });
    }



    #endregion

    /// <summary>
    /// Object invariant.
    /// </summary>
    [UsedImplicitly]
    private void ObjectInvariant()
    {
        Assert.SpecifiedObject(Timing, "Timing");
    }
}
