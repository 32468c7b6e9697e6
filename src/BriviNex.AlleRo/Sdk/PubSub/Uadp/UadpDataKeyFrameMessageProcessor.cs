/*
 * Decodes a key-frame data-set message by wrapping its bytes in a read-only stream and handing
 * them to a parser that the virtual factory creates on first use. The data-set metadata is fetched
 * through a delegate, so the lookup runs only if the parser calls it. A failed parse gets the
 * buffer and the consumed byte count attached to its exception and is reported through
 * OnParseFailure. A successful parse passes the decoded fields to OnDataKeyFrameMessage.
 */
using System;
using System.Diagnostics;
using System.IO;

using JetBrains.Annotations;

using BriviNex.BaseLib.Diagnostics;
using BriviNex.BaseLib.Internal;
using BriviNex.BaseLib.OperationModel;
using BriviNex.EasyOpc.UA.Toolkit.PubSub;
using BriviNex.EasyOpc.UA.Sdk.PubSub.Internal;

namespace BriviNex.EasyOpc.UA.Sdk.PubSub.Uadp;

/// <summary>
/// Decodes a key-frame data-set message, which carries a full snapshot of all fields, and reports
/// the decoded fields or the parse failure.
/// </summary>
internal class UadpDataKeyFrameMessageProcessor : UadpDataSetMessageProcessor
{
    /// <summary>
    /// Process reaches the parser only through GetUadpDataKeyFrameMessageParser, which reads this
    /// wrapper's Value; it does not call the factory directly.
    /// </summary>
    [NotNull]
    private readonly Initialize<UadpDataKeyFrameMessageDataParser> _initializeUadpDataKeyFrameMessageParser;

    /// <summary>
    /// Each argument passes through Check.PassThroughNonNull before the base stores it, so a null
    /// callback fails construction instead of failing later in Process.
    /// </summary>
    public UadpDataKeyFrameMessageProcessor(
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
        // Created lazily through the virtual factory, so a subclass override is not invoked during
        // construction.
        _initializeUadpDataKeyFrameMessageParser = new Initialize<UadpDataKeyFrameMessageDataParser>(
            CreateUadpDataKeyFrameMessageParser);
    }

    /// <summary>
    /// Subclasses can override this to supply another parser; the wrapper calls it instead of the
    /// constructor.
    /// </summary>
    [NotNull]
    protected virtual UadpDataKeyFrameMessageDataParser CreateUadpDataKeyFrameMessageParser()
    {
        return new UadpDataKeyFrameMessageDataParser();
    }

    [NotNull]
    protected UadpDataKeyFrameMessageDataParser GetUadpDataKeyFrameMessageParser()
    {
        return _initializeUadpDataKeyFrameMessageParser.Value;
    }

    protected override void Process(UadpNetworkMessage uadpNetworkMessage, UadpDataSetMessage uadpDataSetMessage)
    {
        var messageData = uadpDataSetMessage.MessageData;
        // Read-only view of the message bytes; the position left after parsing is the consumed
        // count reported on failure.
        using var stream = new MemoryStream(messageData, false);
        // Process depends on the lazy wrapper here, so the factory is not invoked while the object
        // is being constructed.
        var parser = GetUadpDataKeyFrameMessageParser();
        // These locators are captured by the metadata delegate below; the failure path builds a
        // separate instance from the same three ids.
        var pubSubLocators = new PubSubLocators(
            publisherId: uadpNetworkMessage.PublisherId,
            writerGroupId: uadpNetworkMessage.WriterGroupId,
            dataSetWriterId: uadpDataSetMessage.DataSetWriterId);
        // Unlike the delta-frame path, dataSetFlags is passed before the metadata delegate; named
        // arguments keep this order harmless.
        var result = parser.Parse(
            tickReceived: uadpNetworkMessage.TickReceivedOrGenerated,
            dateTimeOffsetReceived: uadpNetworkMessage.DateTimeOffsetReceivedOrGenerated,
            origin: uadpNetworkMessage.Origin,
            encodingFlags: uadpDataSetMessage.EncodingFlags,
            obtainDataSetMetaDataFunction: () => DataSetMetaDataCallback.ObtainDataSetMetaData(uadpNetworkMessage.Origin, pubSubLocators,
                uadpNetworkMessage.DataSetClassId,
                new ConfigurationVersionDataSelector(
                    uadpDataSetMessage.MetaDataVersionMajorVersion,
                    uadpDataSetMessage.MetaDataVersionMinorVersion,
                    false,
                    true,
                    RelaxedConfigurationVersion),
                false),
            timestamp: uadpDataSetMessage.Timestamp,
            picoseconds: uadpDataSetMessage.Picoseconds,
            status: uadpDataSetMessage.Status,
            stream: stream,
            uadpDataSetPayloadParserCallbacks: UadpDataSetPayloadParserCallbacks,
            uadpRawDataParserCallbacks: UadpRawDataParserCallbacks);
        // If parsing fails, result.Value is never read, so OnDataKeyFrameMessage receives only
        // fields from a successful parse.
        if (!result.Succeeded)
        {
            // The buffer and the bytes consumed travel with the exception, so the failure report
            // can point into the message.
            MessageProcessor.AddBufferAndBytesConsumed(result.Exception, messageData, stream);

            // The processor is reported as the target and the parser as the source, so the failure
            // report identifies both.
            UadpDataSetMessageProcessorCallbacks.OnParseFailure(
                tick: uadpNetworkMessage.TickReceivedOrGenerated,
                dateTimeOffset: uadpNetworkMessage.DateTimeOffsetReceivedOrGenerated,
                target: this, source: parser, operationResult: result,
                pubSubLocators: new PubSubLocators(
                    publisherId: uadpNetworkMessage.PublisherId,
                    writerGroupId: uadpNetworkMessage.WriterGroupId,
                    dataSetWriterId: uadpDataSetMessage.DataSetWriterId));
            // A failed parse never reaches OnDataKeyFrameMessage.
            return;
        }

        // This line is reached only when Succeeded is true, so Value holds the decoded fields.
        var fieldsData = result.Value;
        // The network message and the data-set message are passed along with the fields, so the
        // receiver keeps their ids, timestamp and status.
        UadpDataSetMessageProcessorCallbacks.OnDataKeyFrameMessage(uadpNetworkMessage, uadpDataSetMessage, fieldsData);
    }

    /// <summary>
    /// This is always true, and it is passed as the selector's fifth argument; the delta-frame
    /// processor passes false in that position. It is hidden from the debugger's variable windows.
    /// </summary>
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    private bool RelaxedConfigurationVersion => true;
}
