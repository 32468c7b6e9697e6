/*
 * Parses the payload of a single UADP data set message as a keep-alive and reports the outcome
 * through the data set message processor callbacks. Process wraps the message bytes in a read-only
 * stream and runs the keep-alive parser obtained through the Initialize wrapper. On failure it
 * reports the parser, this processor and the source locators. Otherwise it passes the parsed data
 * to OnKeepAliveMessage. The parser comes from a virtual factory, so a derived class can
 * substitute its own.
 */
using JetBrains.Annotations;
using BriviNex.BaseLib.Diagnostics;
using BriviNex.BaseLib.Internal;
using System.IO;

// ReSharper disable once CheckNamespace
namespace BriviNex.EasyOpc.UA.Sdk.PubSub.Uadp;

internal class UadpKeepAliveMessageProcessor : UadpDataSetMessageProcessor
{
	[NotNull]
	private readonly Initialize<UadpKeepAliveMessageDataParser> _initializeUadpKeepAliveMessageParser;

	public UadpKeepAliveMessageProcessor(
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
		// Only the factory delegate is stored here. The parser is read through
		// GetUadpKeepAliveMessageParser inside Process.
		this._initializeUadpKeepAliveMessageParser = new Initialize<UadpKeepAliveMessageDataParser>(CreateUadpKeepAliveMessageParser);
	}

	#region Parser (overridable, but non-public, not exposed in API)

	[NotNull]
	protected virtual UadpKeepAliveMessageDataParser CreateUadpKeepAliveMessageParser()
	{
		return new UadpKeepAliveMessageDataParser();
	}
	#endregion

	[NotNull]
	protected UadpKeepAliveMessageDataParser GetUadpKeepAliveMessageParser()
	{
		return this._initializeUadpKeepAliveMessageParser.Value;
	}

	protected override void Process(UadpNetworkMessage uadpNetworkMessage, UadpDataSetMessage uadpDataSetMessage)
	{
		// Get the raw payload data, which was left at the underlying transport level
		byte[] bytes = uadpDataSetMessage.MessageData;

		// Prepare a stream
		using var stream = new MemoryStream(bytes, false);

		// Parse the stream
		// During parsing, new information is discovered; it will be reported using a callbacks surrogate
		var uadpKeepAliveMessageParser = GetUadpKeepAliveMessageParser();
		// The keep-alive parser is given only the stream, with no header fields or parser
		// callbacks.
		var operationResult = uadpKeepAliveMessageParser.Parse(stream);

		if (!operationResult.Succeeded)
		{
			// The raw bytes and the stream, whose position shows how far parsing got, go to the
			// exception helper before the failure is reported. OnKeepAliveMessage is then skipped.
			AddBufferAndBytesConsumed(operationResult.Exception, bytes, stream);
			UadpDataSetMessageProcessorCallbacks.OnParseFailure(uadpNetworkMessage.TickReceivedOrGenerated,
				uadpNetworkMessage.DateTimeOffsetReceivedOrGenerated, this, uadpKeepAliveMessageParser, operationResult,
				new PubSubLocators(uadpNetworkMessage.PublisherId, uadpNetworkMessage.WriterGroupId,
					uadpDataSetMessage.DataSetWriterId));
			return;
		}
		
		// Process/interpret the parsed data
		DataSetData keepAliveData = operationResult.Value;
		UadpDataSetMessageProcessorCallbacks.OnKeepAliveMessage(uadpNetworkMessage, uadpDataSetMessage, keepAliveData); // UADP-specific keep-alive message
	}
}
