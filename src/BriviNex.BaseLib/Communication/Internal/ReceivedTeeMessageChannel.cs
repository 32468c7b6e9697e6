using System;
using System.Diagnostics;
using System.Diagnostics.CodeAnalysis;
using System.Runtime.InteropServices;
using JetBrains.Annotations;
using BriviNex.BaseLib.Annotations;
using BriviNex.BaseLib.Diagnostics;
using BriviNex.BaseLib.Reactive;

namespace BriviNex.BaseLib.Communication.Internal
{

/// <summary>
/// Provides a message channel based on <see cref="ForwardingMessageChannel{TMessageReceive,TMessageSend}" />, which
/// transforms received messages into send messages and sends them to another message channel, and forwards all the member methods
/// to an inner message channel.
/// </summary>
/// <typeparam name="TMessageReceive">Type of messages that can be received.</typeparam>
/// <typeparam name="TMessageSend">Type of messages that can be sent.</typeparam>
/// <remarks>
/// This class is used e.g. to implement round-trip message tests in a uniform way,
/// working also with "one-way communications", such as UDP.
/// </remarks>
/// <exclude/>
[ComVisible(false)]
[ExceptionContractAnnotation(throws: true)]
[ExceptionContractVerification(verified: true)]
public class ReceivedTeeMessageChannel<TMessageReceive, TMessageSend> : ForwardingMessageChannel<TMessageReceive, TMessageSend>
{
	/// <summary>
	/// Receives a transformed copy of every message the inner channel delivers to observers
	/// subscribed through this class. It is opened and closed together with this channel.
	/// </summary>
	[DebuggerBrowsable(DebuggerBrowsableState.Never)]
	[NotNull]
	private readonly IMessageChannel<TMessageReceive, TMessageSend> _sideMessageChannel;

	/// <summary>
	/// Initializes a new instance of the <see cref="ReceivedTeeMessageChannel{TMessageReceive,TMessageSend}" /> class.
	/// </summary>
	/// <param name="innerMessageChannel">The inner message channel.</param>
	/// <param name="sideMessageChannel">Side message channel to which the received messages will be sent, as transformed
	/// by <paramref name="receiveToSendTransformation"/>.</param>
	/// <param name="receiveToSendTransformation">User-supplied function that transforms received message into a send message.</param>
	[Throws(typeof(ArgumentNullException))]
	public ReceivedTeeMessageChannel(
		[NotNull] IMessageChannel<TMessageReceive, TMessageSend> innerMessageChannel,
		[NotNull] IMessageChannel<TMessageReceive, TMessageSend> sideMessageChannel,
		[NotNull] Func<TMessageReceive, TMessageSend> receiveToSendTransformation)
		: base(Always.PassThroughNonNull(innerMessageChannel, nameof(innerMessageChannel)))
	{
		Always.RequiresNotNull(sideMessageChannel, nameof(sideMessageChannel));
		Always.RequiresNotNull(receiveToSendTransformation, nameof(receiveToSendTransformation));

		ReceiveToSendTransformation = receiveToSendTransformation;
		_sideMessageChannel = sideMessageChannel;
	}

	/// <summary>
	/// Callback transforming an incoming received message into a new send message, that will then be sent to
	/// the side message channel.
	/// </summary>
	/// <value>The callback that transforms the incoming message into a new message.</value>
	[NotNull]
	[ThrowsNothing]
	protected Func<TMessageReceive, TMessageSend> ReceiveToSendTransformation { get; }

	/// <summary>
	/// Notifies the provider that an observer is to receive observations.
	/// </summary>
	/// <param name="observer">The observer.</param>
	/// <returns>An interface providing the disposal mechanism.</returns>
	/// <exception cref="ArgumentNullException"><paramref name="observer" /> is <c>null</c>.</exception>
	[Throws(typeof(ArgumentNullException))]
	public override IDisposable Subscribe(IObserver<(long tickReceived, DateTimeOffset dateTimeOffsetReceived, TMessageReceive message, bool retain)> observer)
	{
		Always.RequiresNotNull(observer, nameof(observer));

		// The tee sends each received tuple both to the caller's observer and to the side action.
		// The side action passes on only the message part, and routes errors and completion
		// straight to the side channel.
		var teeObserver = new TeeObserver<(long tickReceived, DateTimeOffset dateTimeOffsetReceived, TMessageReceive message, bool retain)>(
				observer,
				new ActionDefinedObserver<(long tickReceived, DateTimeOffset dateTimeOffsetReceived, TMessageReceive message, bool retain)>(
					obj => SendToSide(obj.message),
					_sideMessageChannel.OnError,
					_sideMessageChannel.OnCompleted));
		// The inner channel stores the tee, not the caller's observer, so the disposable returned
		// here removes the tee.
		return base.Subscribe(teeObserver);
	}

	/// <summary>
	/// Closes the message channel.
	/// </summary>
	[SuppressMessage("Design", "CA1024:Use properties where appropriate", Justification = PrecedentJustification.Method)]
	[Throws(typeof(InvalidOperationException))]
	public override void Close()
	{
		// Checked here first so that the failure names this tee channel rather than the inner one.
		Always.RequiresState(IsOpen, "Received tee message channel is not open.");

		// The inner channel is closed before the side channel. If the inner Close throws, the side
		// channel stays open.
		base.Close();
		_sideMessageChannel.Close();
	}

	/// <summary>
	/// Notifies that the message channel should get open.
	/// </summary>
	[SuppressMessage("Design", "CA1024:Use properties where appropriate", Justification = PrecedentJustification.Method)]
	[Throws(typeof(InvalidOperationException))]
	public override void Open()
	{
		Always.RequiresState(!IsOpen, "Received tee message channel is already open.");

		// The inner channel is opened before the side channel. If the side channel's Open throws,
		// the inner channel remains open.
		base.Open();
		_sideMessageChannel.Open();
	}

	/// <summary>
	/// Sends the other-type message to the message channel.
	/// </summary>
	/// <param name="messageReceive">The message to be sent.</param>
	[Throws(typeof(ArgumentNullException))]
	protected virtual void SendToSide([NotNull] TMessageReceive messageReceive)
	{
		// The transformation runs on the receiving thread for every observer's copy, so a message
		// is sent to the side channel once per subscribed observer.
		_sideMessageChannel.OnNext(ReceiveToSendTransformation(Always.PassThroughNonNull(messageReceive, nameof(messageReceive))));
	}

	/// <summary>
	/// Sends the same-type message to the message channel.
	/// </summary>
	/// <param name="messageSend">The message to be sent.</param>
	[Throws(typeof(ArgumentNullException))]
	protected void SendToSide([NotNull] TMessageSend messageSend)
	{
		// Skips the transformation, for callers that already hold a message of the send type.
		_sideMessageChannel.OnNext(Always.PassThroughNonNull(messageSend, nameof(messageSend)));
	}
}

} // namespace BriviNex.BaseLib.Communication.Internal
