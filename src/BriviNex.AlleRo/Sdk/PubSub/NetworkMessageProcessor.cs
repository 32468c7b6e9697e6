using System;
using System.Globalization;
using System.Runtime.InteropServices;
using JetBrains.Annotations;
using BriviNex.BaseLib.Diagnostics;
using BriviNex.BaseLib.Identification;
using BriviNex.BaseLib.Instrumentation.Internal;
using BriviNex.BaseLib.OperationModel;
using BriviNex.BaseLib.OperationModel.Generic.Internal;
using BriviNex.EasyOpc.UA.Sdk.PubSub.Internal;

namespace BriviNex.EasyOpc.UA.Sdk.PubSub;

////////////////////////////////////////////////////////////////////////////////////////////////////
[CLSCompliant(false)]
[ComVisible(false)]
public abstract class NetworkMessageProcessor : MessageProcessor, INetworkMessageProcessor,
	IObserver<(long TickReceived, DateTimeOffset DateTimeOffsetReceived,
	(object? Origin, byte[]? Buffer, bool Retain, bool Compressed) NetworkMessage)>, ITraceable
{
	////////////////////////////////////////////////////////////////////////////////////////////////////
	/// <summary>
	/// Constructor.
	/// </summary>
	protected NetworkMessageProcessor([NotNull] INetworkMessageProcessorCallbacks networkMessageProcessorCallbacks,
		[NotNull] INetworkMessageParserCallbacks networkMessageParserCallbacks,
		[NotNull] IDataSetMetaDataCallback dataSetMetaDataCallback)
	{
		// Sanity check
		Always.RequiresNotNull(networkMessageProcessorCallbacks);
		// A processor needs all three callback objects, so each is checked up front rather than
		// failing later on first use.
		Always.RequiresNotNull(networkMessageParserCallbacks);
		Always.RequiresNotNull(dataSetMetaDataCallback);

		// Setup state
		this.NetworkMessageParserCallbacks = networkMessageParserCallbacks;
		// The callbacks are fixed for the life of the processor because the properties are
		// get-only.
		this.NetworkMessageProcessorCallbacks = networkMessageProcessorCallbacks;
		this.DataSetMetaDataCallback = dataSetMetaDataCallback;
	}

	////////////////////////////////////////////////////////////////////////////////////////////////////
	/// <summary>
	/// Determines whether two publisher ID values are equal.
	/// </summary>
	public static bool PublisherIdsEqual([CanBeNull] object first, [CanBeNull] object second)
	{
		// Take nulls into consideration
		if (first is null || second is null)
			return ReferenceEquals(first, second);
		// When types differ, values are different per our definition, regardless of their value
		if (first.GetType() != second.GetType())
			return false;
		// Apply standard comparison
		return first.Equals(second);
	}

	////////////////////////////////////////////////////////////////////////////////////////////////////
	/// <summary>
	/// Determines whether two publisher ID values are equal.
	/// </summary>
	public static bool PublisherIdsEqual([CanBeNull] object first, [CanBeNull] object second, bool wasCoercedToString)
	{
		// When a publisher ID was coerced to string on one side, comparing by type would always
		// fail, so both values are compared by their invariant-culture text instead. For example,
		// the number 5 and the string "5" are equal here.
		if (!wasCoercedToString)
			return PublisherIdsEqual(first, second);
		else
			return
				Convert.ToString(first, CultureInfo.InvariantCulture) ==
				Convert.ToString(second, CultureInfo.InvariantCulture);
	}

	////////////////////////////////////////////////////////////////////////////////////////////////////
	/// <summary>
	/// Returns publisherId to be used for a key, even if the original value is null.
	/// </summary>
	[NotNull]
	protected internal static object GetPublisherIdKey([CanBeNull] object? publisherId)
	{
		// A null publisher ID cannot serve as a dictionary key, so one shared private sentinel
		// stands in for it. All null IDs therefore map to the same key, and no real ID can match
		// that key.
		return publisherId ?? NullPublisherIdKey;
	}

	////////////////////////////////////////////////////////////////////////////////////////////////////
	/// <summary>
	/// Used by parsers to indicate that a message was correctly accepted.
	/// </summary>
	public void AcceptDataSetMessage([NotNull] NetworkMessage networkMessage)
	{
		// The event handlers receive the message as it is, so a null message is rejected before
		// the event is raised.
		Always.RequiresNotNull(networkMessage);

		OnDataSetMessageAccepted(new ValueEventArgs<NetworkMessage>(networkMessage));
	}

	////////////////////////////////////////////////////////////////////////////////////////////////////
	/// <summary>
	/// Used by parsers to indicate that a message was not accepted because of parsing error.
	/// </summary>
	public void SignalParseFailure(long tick, DateTimeOffset dateTimeOffset, [NotNull] object source,
		[NotNull] OperationResult operationResult, [CanBeNull] object? publisherId = null, ushort writerGroupId = 0)
	{
		Always.RequiresNotNull(source);
		Always.RequiresNotNull(operationResult);

		// The callback is notified before the event is raised. The locator carries the publisher
		// and writer group, and its third value is always 0 here.
		NetworkMessageProcessorCallbacks.OnParseFailure(tick, dateTimeOffset, this, source, operationResult,
			new PubSubLocators(publisherId, writerGroupId, 0));
		OnParsingFailed(new OperationEventArgs(operationResult));
	}

	////////////////////////////////////////////////////////////////////////////////////////////////////
	/// <summary>
	/// Notifies the observer of the end of the observation sequence.
	/// </summary>
	public void OnCompleted()
	{
		// Nothing here
	}

	////////////////////////////////////////////////////////////////////////////////////////////////////
	/// <summary>
	/// Notifies the observer that an exception has occurred.
	/// </summary>
	/// <param name="error">Exception that has occured.</param>
	public void OnError(Exception error)
	{
		// Sanity check
		Always.RequiresNotNull(error);
	}

	////////////////////////////////////////////////////////////////////////////////////////////////////
	/// <summary>
	/// Receives object from <see cref="ValueEventArgs{TValue}"/> event.
	/// </summary>
	public void OnNext((long TickReceived, DateTimeOffset DateTimeOffsetReceived,
		(object? Origin, byte[]? Buffer, bool Retain, bool Compressed) NetworkMessage) value)
	{
		// Deconstruct so that strong types are used inside
		var (tickReceived, dateTimeOffsetReceived, (origin, buffer, retain, compressed)) = value;

		// A notification with neither origin nor buffer carries nothing to process and is dropped
		// silently.
		if (origin is null && buffer is null)
			return;

		// Messages from an origin the callbacks reject are dropped before the transport callback
		// runs, so that callback never sees them.
		if (origin is not null && !NetworkMessageProcessorCallbacks.AllowMessageOrigin(origin))
			return;

		// Invoke transport level callback
		NetworkMessageProcessorCallbacks.OnTransportMessage(tickReceived, dateTimeOffsetReceived, value.NetworkMessage);

		// Process declares both origin and buffer as not-null, so a notification missing either
		// one is not passed on to it.
		if (origin is null || buffer is null)
			return;
		Process(tickReceived, dateTimeOffsetReceived, origin, buffer, retain, compressed);
	}

	////////////////////////////////////////////////////////////////////////////////////////////////////
	/// <summary>
	/// Occurs when <see cref="AcceptDataSetMessage"/> is called.
	/// </summary>
	[field: NonSerialized]
	public event EventHandler<ValueEventArgs<NetworkMessage>>? MessageAccepted;

	////////////////////////////////////////////////////////////////////////////////////////////////////
	/// <summary>
	/// Implementation for the UGP payload type.
	/// </summary>
	protected abstract void Process(long tickReceived, DateTimeOffset dateTimeOffsetReceived, [NotNull] object origin, [NotNull] byte[] buffer, bool retain, bool compressed);

	////////////////////////////////////////////////////////////////////////////////////////////////////
	/// <summary>
	/// Raises the <see cref="ParsingFailed"/> event.
	/// </summary>
	private void OnParsingFailed([NotNull] OperationEventArgs e)
	{
		// Raised only from SignalParseFailure, and only after the processor callback has run.
		ParsingFailed?.Invoke(this, e);
	}

	////////////////////////////////////////////////////////////////////////////////////////////////////
	/// <summary>
	/// Raises the <see cref="MessageAccepted"/> event.
	/// </summary>
	private void OnDataSetMessageAccepted([NotNull] ValueEventArgs<NetworkMessage> e)
	{
		// Handlers run synchronously on the parser's thread, inside the AcceptDataSetMessage call.
		MessageAccepted?.Invoke(this, e);
	}

	////////////////////////////////////////////////////////////////////////////////////////////////////
	/// <summary>
	/// Occurs when a message fails to parse.
	/// </summary>
	[field: NonSerialized]
	public event OperationEventHandler? ParsingFailed;

	////////////////////////////////////////////////////////////////////////////////////////////////////
	/// <summary>
	/// Defines callback for data set metadata.
	/// </summary>
	[NotNull]
	protected IDataSetMetaDataCallback DataSetMetaDataCallback
	{
		get;
	}

	////////////////////////////////////////////////////////////////////////////////////////////////////
	/// <summary>
	/// Defines callbacks for messages parser.
	/// </summary>
	[NotNull]
	protected INetworkMessageParserCallbacks NetworkMessageParserCallbacks
	{
		get;
	}

	////////////////////////////////////////////////////////////////////////////////////////////////////
	/// <summary>
	/// Defines callbacks.
	/// </summary>
	[NotNull]
	protected INetworkMessageProcessorCallbacks NetworkMessageProcessorCallbacks
	{
		get;
	}

	////////////////////////////////////////////////////////////////////////////////////////////////////
	/// <summary>
	/// Unique identifier used for tracing.
	/// </summary>
	public Luid TracingLineage { get; } = Luid.NewLuid();

	////////////////////////////////////////////////////////////////////////////////////////////////////
	/// <summary>
	/// Null publisher ID key.
	/// </summary>
	[System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
	[NotNull]
	private static readonly object NullPublisherIdKey = new object();
}
