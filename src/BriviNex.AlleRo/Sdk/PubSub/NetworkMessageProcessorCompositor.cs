using System;
using System.Collections.Generic;
using System.Linq;
using System.Runtime.InteropServices;
using JetBrains.Annotations;
using BriviNex.BaseLib.Diagnostics;
using BriviNex.BaseLib.OperationModel;
using BriviNex.BaseLib.OperationModel.Generic.Internal;
using BriviNex.BaseLib.Reactive;

namespace BriviNex.EasyOpc.UA.Sdk.PubSub;

////////////////////////////////////////////////////////////////////////////////////////////////////
/// <summary>
/// Collects objects derived from <see cref="INetworkMessageProcessor"/> and allows to observe all of them
/// using one observer.
/// </summary>
[CLSCompliant(false)]
[ComVisible(false)]
public class NetworkMessageProcessorCompositor :
	ObserverCompositor<(long TickReceived, DateTimeOffset DateTimeOffsetReceived,
		(object? Origin, byte[]? Buffer, bool Retain, bool Compressed) NetworkMessage)>, INetworkMessageProcessor
{
	////////////////////////////////////////////////////////////////////////////////////////////////////
	/// <summary>
	/// Constructor.
	/// </summary>
	/// <param name="networkMessageProcessors">Source.</param>
	public NetworkMessageProcessorCompositor([NotNull] IEnumerable<INetworkMessageProcessor> networkMessageProcessors)
		: base(Always.PassThroughNonNull(networkMessageProcessors))
	{
		// Nothing here
	}

	////////////////////////////////////////////////////////////////////////////////////////////////////
	/// <summary>
	/// Returns an object that implements <see cref="INetworkMessageProcessor"/>,
	/// given the collection of network message processors passed in.
	/// </summary>
	[NotNull]
	public static INetworkMessageProcessor NullOrSingleOrComposite(
		[NotNull] IEnumerable<INetworkMessageProcessor> networkMessageProcessors)
	{
		// Sanity check
		Always.RequiresNotNull(networkMessageProcessors);

		// The input is materialised once so that counting and indexing do not enumerate the source
		// twice.
		var items = networkMessageProcessors.ToList();
		switch (items.Count)
		{
			// With no processors, a shared do-nothing instance is returned rather than an empty
			// compositor.
			case 0:
				return NullNetworkMessageProcessor.Instance;
			// A single processor is returned unwrapped, so its own events reach subscribers
			// directly and the compositor is not the sender.
			case 1:
				return items[0];
			default:
				return new NetworkMessageProcessorCompositor(items);
		}
	}

	////////////////////////////////////////////////////////////////////////////////////////////////////
	/// <summary>
	/// Called after <paramref name="service"/> is added to <see cref="ObserverCompositor{TValue}.Observers"/>.
	/// </summary>
	protected override void AfterAdd(IObserver<(long TickReceived, DateTimeOffset DateTimeOffsetReceived,
		(object? Origin, byte[]? Buffer, bool Retain, bool Compressed) NetworkMessage)> service)
	{
		// Sanity check
		Always.RequiresNotNull(service);
		base.AfterAdd(service);

		// Every observer added to the compositor must also implement INetworkMessageProcessor. Any
		// other observer makes this cast throw.
		var networkMessageProcessor = (INetworkMessageProcessor)service;
		// The compositor subscribes to each child's events and re-raises them, so one subscription
		// on the compositor covers all children.
		networkMessageProcessor.MessageAccepted += OnMessageAccepted;
		networkMessageProcessor.ParsingFailed += OnParsingFailed;
	}

	////////////////////////////////////////////////////////////////////////////////////////////////////
	/// <summary>
	/// Called before <paramref name="service"/> is removed from <see cref="ObserverCompositor{TValue}.Observers"/>.
	/// </summary>
	protected override void BeforeRemove(IObserver<(long TickReceived, DateTimeOffset DateTimeOffsetReceived,
		(object? Origin, byte[]? Buffer, bool Retain, bool Compressed) NetworkMessage)> service)
	{
		// Sanity check
		Always.RequiresNotNull(service);

		// Unsubscribing happens before the base removal, mirroring AfterAdd, so a removed child
		// stops raising events through the compositor.
		var networkMessageProcessor = (INetworkMessageProcessor)service;
		networkMessageProcessor.MessageAccepted -= OnMessageAccepted;
		networkMessageProcessor.ParsingFailed -= OnParsingFailed;
		base.BeforeRemove(service);
	}

	////////////////////////////////////////////////////////////////////////////////////////////////////
	/// <summary>
	/// Handles the <see cref="INetworkMessageProcessor.MessageAccepted"/> event from a subordinate service.
	/// </summary>
	private void OnMessageAccepted([NotNull] object sender, [NotNull] ValueEventArgs<NetworkMessage> e)
	{
		// The event is re-raised with the compositor as sender, so the child that produced it is
		// not visible to subscribers.
		MessageAccepted?.Invoke(this, e);
	}

	////////////////////////////////////////////////////////////////////////////////////////////////////
	/// <summary>
	/// Handles the <see cref="INetworkMessageProcessor.ParsingFailed"/> event from a subordinate service.
	/// </summary>
	private void OnParsingFailed([NotNull] object sender, [NotNull] OperationEventArgs e)
	{
		ParsingFailed?.Invoke(this, e);
	}

	////////////////////////////////////////////////////////////////////////////////////////////////////
	/// <summary>
	/// Occurs when <see cref="INetworkMessageProcessor.AcceptDataSetMessage"/> method is called.
	/// </summary>
	[field: NonSerialized]
	public event EventHandler<ValueEventArgs<NetworkMessage>>? MessageAccepted;

	////////////////////////////////////////////////////////////////////////////////////////////////////
	/// <summary>
	/// Occurs when <see cref="INetworkMessageProcessor.SignalParseFailure"/> method is called.
	/// </summary>
	[field: NonSerialized]
	public event OperationEventHandler? ParsingFailed;
}
