/*
 * Receives UADP network messages as an observer, parses each one's payload as a discovery probe,
 * and routes the result by message kind to the processor callbacks. OnNext hands each notification
 * to Process. Process wraps the payload bytes in a read-only stream and runs the parser obtained
 * through the Initialize wrapper, passing the parser callbacks so that details found mid-parse are
 * reported there. A missing payload, a parse failure and an unrecognised probe type each take
 * their own path, and none of them reaches the type-specific callbacks. The parser comes from a
 * virtual factory, so a derived class can substitute its own.
 */
using BriviNex.BaseLib.OperationModel;
using BriviNex.BaseLib.OperationModel.Generic;
using JetBrains.Annotations;
using BriviNex.BaseLib.Internal;
using BriviNex.EasyOpc.UA.Sdk.PubSub.Internal;
using System.IO;

// ReSharper disable once CheckNamespace
namespace BriviNex.EasyOpc.UA.Sdk.PubSub.Uadp;

internal class UadpDiscoveryProbePayloadProcessor : MessageProcessor, IObserver<(long TickReceivedOrGenerated,
	DateTimeOffset DateTimeOffsetReceivedOrGenerated, object Origin, UadpNetworkMessage Value)>
{
	public UadpDiscoveryProbePayloadProcessor(
		[NotNull] IUadpDiscoveryProbePayloadParserCallbacks uadpDiscoveryProbePayloadParserCallbacks,
		[NotNull] IUadpDiscoveryProbePayloadProcessorCallbacks uadpDiscoveryProbePayloadProcessorCallbacks)
	{
		UadpDiscoveryProbePayloadParserCallbacks = uadpDiscoveryProbePayloadParserCallbacks;
		UadpDiscoveryProbePayloadProcessorCallbacks = uadpDiscoveryProbePayloadProcessorCallbacks;
		// Only the factory delegate is handed over here. The parser is read later through
		// GetUadpDiscoveryProbePayloadParser, so an override of
		// CreateUadpDiscoveryProbePayloadParser decides which parser is used.
		this._initializeUadpDiscoveryProbePayloadParser = new Initialize<UadpDiscoveryProbePayloadParser>(CreateUadpDiscoveryProbePayloadParser);
	}

	[NotNull]
	public IUadpDiscoveryProbePayloadParserCallbacks UadpDiscoveryProbePayloadParserCallbacks { get; }

	[NotNull]
	public IUadpDiscoveryProbePayloadProcessorCallbacks UadpDiscoveryProbePayloadProcessorCallbacks { get; }

	public void OnCompleted()
	{
		// Does nothing
	}

	public void OnError(Exception error)
	{
		// Does nothing
	}

	[NotNull]
	private readonly Initialize<UadpDiscoveryProbePayloadParser> _initializeUadpDiscoveryProbePayloadParser;

	public void OnNext((long TickReceivedOrGenerated, DateTimeOffset DateTimeOffsetReceivedOrGenerated, object Origin,
		UadpNetworkMessage Value) value)
	{
		Process(value);
	}

	#region Parser (overridable, but non-public, not exposed in API)

	[NotNull]
	protected virtual UadpDiscoveryProbePayloadParser CreateUadpDiscoveryProbePayloadParser()
	{
		return new UadpDiscoveryProbePayloadParser();
	}
	#endregion

	[NotNull]
	protected UadpDiscoveryProbePayloadParser GetUadpDiscoveryProbePayloadParser()
	{
		return this._initializeUadpDiscoveryProbePayloadParser.Value;
	}

	/// <summary>
	/// The base implementation discards the result, so a parse failure goes unreported unless a
	/// derived class overrides this.
	/// </summary>
	protected virtual void OnParseFailure([NotNull] OperationResult operationResult)
	{
		// A mechanism needed to expose this protected implementation to the API class.
	}

	protected virtual void ProcessMessage([NotNull] UadpNetworkMessage uadpNetworkMessage,
		[NotNull] UadpDiscoveryProbeMessage uadpDiscoveryProbeMessage)
	{
		// Dispatch is by the runtime type of the parsed message. Any subtype other than the two
		// handled here is reported only by its Type, without the message itself.
		switch (uadpDiscoveryProbeMessage)
		{
			case UadpPublisherInformationProbeMessage uadpPublisherInformationProbeMessage:
				UadpDiscoveryProbePayloadProcessorCallbacks.OnPublisherInformationMessage(uadpNetworkMessage, uadpPublisherInformationProbeMessage);
				break;


			case UadpFindApplicationsProbeMessage uadpFindApplicationsProbeMessage:
				UadpDiscoveryProbePayloadProcessorCallbacks.OnFindApplicationsMessage(uadpNetworkMessage, uadpFindApplicationsProbeMessage);
				break;


			default:
				UadpDiscoveryProbePayloadProcessorCallbacks.OnUnknownMessageType(uadpDiscoveryProbeMessage.GetType());
				break;
		}
	}

	private void Process((long TickReceivedOrGenerated, DateTimeOffset DateTimeOffsetReceivedOrGenerated,
		object Origin, UadpNetworkMessage Value) input)
	{
		// Only the Value member of the tuple is read. The tick, time and origin handed to the
		// parser come from the network message itself.
		UadpNetworkMessage uadpNetworkMessage = input.Value;

		// Get the raw payload data, which was left at the underlying transport level
		byte[] bytes = uadpNetworkMessage.Payload;
		// A null payload leaves nothing to parse, so it is reported as unparsed and the parser is
		// never invoked.
		if (bytes == null)
		{
			UadpDiscoveryProbePayloadProcessorCallbacks.OnUnparsedProbe(uadpNetworkMessage);
			return;
		}

		// Prepare a stream
		using var stream = new MemoryStream(bytes, false);

		// During parsing, new information is discovered; it will be reported using a callbacks surrogate
		ValueResult<UadpDiscoveryProbeMessage> operationResult = GetUadpDiscoveryProbePayloadParser().Parse(
			uadpNetworkMessage.TickReceivedOrGenerated, uadpNetworkMessage.DateTimeOffsetReceivedOrGenerated,
			uadpNetworkMessage.Origin, stream, UadpDiscoveryProbePayloadParserCallbacks);

		if (!operationResult.Succeeded)
		{
			// The buffer and stream are attached to the exception before OnParseFailure runs, so a
			// handler can see how far into the bytes parsing got. ProcessMessage is then skipped.
			AddBufferAndBytesConsumed(operationResult.Exception, bytes, stream);
			OnParseFailure(operationResult);
			return;
		}

		// Process/interpret the parsed data
		UadpDiscoveryProbeMessage uadpDiscoveryProbeMessage = operationResult.Value;
		ProcessMessage(uadpNetworkMessage, uadpDiscoveryProbeMessage);
	}
}
