using System;
using JetBrains.Annotations;
using BriviNex.BaseLib.OperationModel;
using BriviNex.BaseLib.OperationModel.Generic.Internal;

#pragma warning disable CA1716 // by-design - Sdk containes its own semantic about "black/white list".

namespace BriviNex.EasyOpc.UA.Sdk.PubSub;

////////////////////////////////////////////////////////////////////////////////////////////////////
/// <summary>
/// Allows to ignore all events and messages.
/// </summary>
internal class NullNetworkMessageProcessor : INetworkMessageProcessor
{
	////////////////////////////////////////////////////////////////////////////////////////////////////
	/// <summary>
	/// Gets the instance.
	/// </summary>
	[NotNull]
	public static readonly NullNetworkMessageProcessor Instance = new NullNetworkMessageProcessor();

	////////////////////////////////////////////////////////////////////////////////////////////////////
	/// <summary>
	/// The message parser callback for tranport level for all publishers.
	/// </summary>
	public void OnNext((long TickReceived,
			DateTimeOffset DateTimeOffsetReceived,
			(object? Origin, byte[]? Buffer, bool Retain, bool Compressed) NetworkMessage) value)
	{
		// Ignore
	}

	////////////////////////////////////////////////////////////////////////////////////////////////////
	/// <summary>
	/// Do nothing.
	/// </summary>
	public void OnError(Exception error)
	{
		// Ignore
	}

	////////////////////////////////////////////////////////////////////////////////////////////////////
	/// <summary>
	/// Do nothing.
	/// </summary>
	public void OnCompleted()
	{
		// Ignore
	}

	////////////////////////////////////////////////////////////////////////////////////////////////////
	/// <summary>
	/// Occurs when <see cref="INetworkMessageProcessor.AcceptDataSetMessage"/> method is called.
	/// </summary>
	[field: NonSerialized]
#pragma warning disable 67
	public event EventHandler<ValueEventArgs<NetworkMessage>>? MessageAccepted;
#pragma warning restore 67

	////////////////////////////////////////////////////////////////////////////////////////////////////
	/// <summary>
	/// Occurs when a message fails to parse.
	/// </summary>
	[field: NonSerialized]
#pragma warning disable 67
	public event OperationEventHandler? ParsingFailed;
#pragma warning restore 67
}
