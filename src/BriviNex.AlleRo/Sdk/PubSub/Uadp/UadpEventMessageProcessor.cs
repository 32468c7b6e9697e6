/*
 * Parses the payload of a single UADP data set message as event data and reports the outcome
 * through the data set message processor callbacks. Process overrides the base class hook for one
 * data set message. It wraps the message bytes in a read-only stream and passes the data set
 * message's header fields, together with the network message's receipt details, to the event
 * parser. A failure is reported along with the parser, this processor and locators identifying the
 * source. A success hands the parsed fields to OnEventMessage.
 */
using JetBrains.Annotations;
using BriviNex.BaseLib.Diagnostics;
using BriviNex.BaseLib.Internal;
using System.IO;

// ReSharper disable once CheckNamespace
namespace BriviNex.EasyOpc.UA.Sdk.PubSub.Uadp;

internal class UadpEventMessageProcessor : UadpDataSetMessageProcessor
{
	[NotNull]
	private readonly Initialize<UadpEventMessageDataParser> _initializeUadpEventMessageParser;

	public UadpEventMessageProcessor(
		[NotNull] IDataSetMessageProcessorCallbacks dataSetMessageProcessorCallbacks,
		[NotNull] IUadpDataSetPayloadParserCallbacks uadpDataSetPayloadParserCallbacks,
		[NotNull] IUadpRawDataParserCallbacks uadpRawDataParserCallbacks,
		[NotNull] IUadpDataSetMessageProcessorCallbacks uadpDataSetMessageProcessorCallbacks,
		[NotNull] IDataSetMetaDataCallback dataSetMetaDataCallback)
		: base(Check.PassThroughNonNull(dataSetMessageProcessorCallbacks, nameof(dataSetMessageProcessorCallbacks)),
			Check.PassThroughNonNull(uadpDataSetPayloadParserCallbacks, nameof(uadpDataSetPayloadParserCallbacks)),
			Check.PassThroughNonNull(uadpRawDataParserCallbacks, nameof(uadpRawDataParserCallbacks)),
			Check.PassThroughNonNull(uadpDataSetMessageProcessorCallbacks, nameof(uadpDataSetMessageProcessorCallbacks)),
			Check.PassThroughNonNull(dataSetMetaDataCallback, nameof(dataSetMetaDataCallback)))
	{
		// Only the virtual factory is handed over here. The parser is read through
		// GetUadpEventMessageParser inside Process, so an override of CreateUadpEventMessageParser
		// decides which parser is used.
		this._initializeUadpEventMessageParser = new Initialize<UadpEventMessageDataParser>(CreateUadpEventMessageParser);
	}

	#region Parser (overridable, but non-public, not exposed in API)

	[NotNull]
	protected virtual UadpEventMessageDataParser CreateUadpEventMessageParser()
	{
		return new UadpEventMessageDataParser();
	}
	#endregion

	[NotNull]
	protected UadpEventMessageDataParser GetUadpEventMessageParser()
	{
		return this._initializeUadpEventMessageParser.Value;
	}

	protected override void Process(UadpNetworkMessage uadpNetworkMessage, UadpDataSetMessage uadpDataSetMessage)
	{
		// Get the raw payload data, which was left at the underlying transport level
		byte[] bytes = uadpDataSetMessage.MessageData;

		// Prepare a stream
		using var stream = new MemoryStream(bytes, false);

		// Parse the stream
		// During parsing, new information is discovered; it will be reported using a callbacks surrogate
		var uadpEventMessageParser = GetUadpEventMessageParser();
		// Unlike the keep-alive parser, this one needs the encoding flags, timestamp, picoseconds
		// and status from the data set message header. It also takes the payload parser callbacks
		// for details found while parsing.
		var operationResult = uadpEventMessageParser.Parse(uadpNetworkMessage.TickReceivedOrGenerated,
			uadpNetworkMessage.DateTimeOffsetReceivedOrGenerated, uadpNetworkMessage.Origin, uadpDataSetMessage.EncodingFlags,
			uadpDataSetMessage.Timestamp, uadpDataSetMessage.Picoseconds, uadpDataSetMessage.Status, stream,
			UadpDataSetPayloadParserCallbacks);

		if (!operationResult.Succeeded)
		{
			AddBufferAndBytesConsumed(operationResult.Exception, bytes, stream);
			// The locators combine the publisher, writer group and data set writer ids so a
			// failure can be traced to the message that caused it. The bytes and stream position
			// were attached to the exception just before this call.
			UadpDataSetMessageProcessorCallbacks.OnParseFailure(uadpNetworkMessage.TickReceivedOrGenerated,
				uadpNetworkMessage.DateTimeOffsetReceivedOrGenerated, this, uadpEventMessageParser, operationResult,
				new PubSubLocators(uadpNetworkMessage.PublisherId, uadpNetworkMessage.WriterGroupId,
					uadpDataSetMessage.DataSetWriterId));
			return;
		}

		// Process/interpret the parsed data
		DataSetFieldsData eventData = operationResult.Value;
		// Reached only after a successful parse, with the parsed fields passed alongside both the
		// network message and the data set message that carried them.
		UadpDataSetMessageProcessorCallbacks.OnEventMessage(uadpNetworkMessage, uadpDataSetMessage, eventData); // UADP-specific event message
	}
}
