/*
 * Decodes the data of a UADP data delta frame message and reports the outcome through callbacks.
 * Each pair handed to the inherited observer reaches Process. Process wraps the message bytes in a
 * read-only stream and has the parser decode them, passing a function that fetches dataset
 * metadata on demand. It then reports either the decoded fields or a parse failure.
 */
using System;
using System.IO;

using JetBrains.Annotations;

using BriviNex.BaseLib.Diagnostics;
using BriviNex.BaseLib.Internal;
using BriviNex.BaseLib.OperationModel;
using BriviNex.EasyOpc.UA.Toolkit.PubSub;
using BriviNex.EasyOpc.UA.Sdk.PubSub.Internal;

namespace BriviNex.EasyOpc.UA.Sdk.PubSub.Uadp;

internal class UadpDataDeltaFrameMessageProcessor : UadpDataSetMessageProcessor
{
    /// <summary>
    /// Built around the CreateUadpDataDeltaFrameMessageParser factory. Every parser request goes
    /// through its Value, so a subclass that overrides the factory changes the parser that Process
    /// uses.
    /// </summary>
    [NotNull]
    private readonly Initialize<UadpDataDeltaFrameMessageDataParser> _initializeUadpDataDeltaFrameMessageParser;

    /// <summary>
    /// Each callback passes through Check.PassThroughNonNull before it reaches the base
    /// constructor, which stores the callbacks without checks of its own.
    /// </summary>
    public UadpDataDeltaFrameMessageProcessor(
        [NotNull] IDataSetMessageProcessorCallbacks dataSetMessageProcessorCallbacks,
        [NotNull] IUadpDataSetPayloadParserCallbacks uadpDataSetPayloadParserCallbacks,
        [NotNull] IUadpRawDataParserCallbacks uadpRawDataParserCallbacks,
        [NotNull] IUadpDataSetMessageProcessorCallbacks uadpDataSetMessageProcessorCallbacks,
        [NotNull] IDataSetMetaDataCallback dataSetMetaDataCallback)
        : base(
            dataSetMessageProcessorCallbacks: Check.PassThroughNonNull(dataSetMessageProcessorCallbacks, nameof(dataSetMessageProcessorCallbacks)),
            uadpDataSetPayloadParserCallbacks: Check.PassThroughNonNull(uadpDataSetPayloadParserCallbacks, nameof(uadpDataSetPayloadParserCallbacks)),
            uadpRawDataParserCallbacks: Check.PassThroughNonNull(uadpRawDataParserCallbacks, nameof(uadpRawDataParserCallbacks)),
            uadpDataSetMessageProcessorCallbacks: Check.PassThroughNonNull(uadpDataSetMessageProcessorCallbacks, nameof(uadpDataSetMessageProcessorCallbacks)),
            dataSetMetaDataCallback: Check.PassThroughNonNull(dataSetMetaDataCallback, nameof(dataSetMetaDataCallback)))
    {
        _initializeUadpDataDeltaFrameMessageParser = new Initialize<UadpDataDeltaFrameMessageDataParser>(
            CreateUadpDataDeltaFrameMessageParser);
    }

    /// <summary>
    /// Virtual so a derived processor can supply a different parser. Process reaches it only
    /// through the Initialize wrapper and never calls it directly.
    /// </summary>
    [NotNull]
    protected virtual UadpDataDeltaFrameMessageDataParser CreateUadpDataDeltaFrameMessageParser()
    {
        return new UadpDataDeltaFrameMessageDataParser();
    }

    [NotNull]
    protected UadpDataDeltaFrameMessageDataParser GetUadpDataDeltaFrameMessageParser()
    {
        return _initializeUadpDataDeltaFrameMessageParser.Value;
    }

    protected override void Process(UadpNetworkMessage uadpNetworkMessage, UadpDataSetMessage uadpDataSetMessage)
    {
        var messageData = uadpDataSetMessage.MessageData;
        // The stream does not allow writing to the message bytes and is disposed when Process
        // returns. After a failed parse, its position is handed to the failure path together with
        // the buffer.
        using var stream = new MemoryStream(messageData, false);
        var parser = GetUadpDataDeltaFrameMessageParser();
        // The metadata lambda below captures these locators, which are built from the publisher,
        // writer group and dataset writer identifiers.
        var pubSubLocators = new PubSubLocators(
            publisherId: uadpNetworkMessage.PublisherId,
            writerGroupId: uadpNetworkMessage.WriterGroupId,
            dataSetWriterId: uadpDataSetMessage.DataSetWriterId);
        // The metadata function runs only if the parser invokes it. Metadata is then requested by
        // origin, locators, dataset class and the message's major and minor metadata version.
        var result = parser.Parse(
            tickReceived: uadpNetworkMessage.TickReceivedOrGenerated,
            dateTimeOffsetReceived: uadpNetworkMessage.DateTimeOffsetReceivedOrGenerated,
            origin: uadpNetworkMessage.Origin,
            obtainDataSetMetaDataFunction: () => DataSetMetaDataCallback.ObtainDataSetMetaData(uadpNetworkMessage.Origin, pubSubLocators,
                uadpNetworkMessage.DataSetClassId,
                new ConfigurationVersionDataSelector(
                    uadpDataSetMessage.MetaDataVersionMajorVersion,
                    uadpDataSetMessage.MetaDataVersionMinorVersion,
                    false,
                    true,
                    false),
                false),
            encodingFlags: uadpDataSetMessage.EncodingFlags,
            timestamp: uadpDataSetMessage.Timestamp,
            picoseconds: uadpDataSetMessage.Picoseconds,
            status: uadpDataSetMessage.Status,
            stream: stream,
            uadpDataSetPayloadParserCallbacks: UadpDataSetPayloadParserCallbacks,
            uadpRawDataParserCallbacks: UadpRawDataParserCallbacks);
        if (!result.Succeeded)
        {
            // Attaches the raw buffer and the stream to the exception before reporting, so the
            // failure report carries the input the parser was reading.
            MessageProcessor.AddBufferAndBytesConsumed(result.Exception, messageData, stream);

            // The failure is reported with this processor as target and the parser as source. No
            // fields are delivered for this message.
            UadpDataSetMessageProcessorCallbacks.OnParseFailure(
                tick: uadpNetworkMessage.TickReceivedOrGenerated,
                dateTimeOffset: uadpNetworkMessage.DateTimeOffsetReceivedOrGenerated,
                target: this, source: parser, operationResult: result,
                pubSubLocators: new PubSubLocators(
                    publisherId: uadpNetworkMessage.PublisherId,
                    writerGroupId: uadpNetworkMessage.WriterGroupId,
                    dataSetWriterId: uadpDataSetMessage.DataSetWriterId));
            return;
        }

        var fieldsData = result.Value;
        // On success, the decoded fields go to the callbacks together with both the network
        // message and the dataset message.
        UadpDataSetMessageProcessorCallbacks.OnDataDeltaFrameMessage(uadpNetworkMessage, uadpDataSetMessage, fieldsData);
    }
}
