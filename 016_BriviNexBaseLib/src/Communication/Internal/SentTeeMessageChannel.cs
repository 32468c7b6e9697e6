using System;
using System.Diagnostics;
using System.Runtime.InteropServices;
using JetBrains.Annotations;
using BriviNex.BaseLib.Annotations;
using BriviNex.BaseLib.Diagnostics;

namespace BriviNex.BaseLib.Communication.Internal
{
#region SentTeeMessageChannel class

/// <preliminary/>
/// <summary>
/// Tee message channel for message send.
/// </summary>
[ComVisible(false)]
[ExceptionContractAnnotation(true)]
[ExceptionContractVerification(true)]
public class SentTeeMessageChannel<TMessageReceive, TMessageSend> :
	ForwardingMessageChannel<TMessageReceive, TMessageSend>
{
	#region Private fields

	/// <summary>
	/// This is the channel that gets a copy of each message. Its lifetime follows this object,
	/// because Open, Close, OnError and OnCompleted are passed on to it.
	/// </summary>
	[DebuggerBrowsable(DebuggerBrowsableState.Never)]
	[NotNull]
	private readonly IMessageChannel<TMessageReceive, TMessageSend> _sideMessageChannel;

	#endregion

	#region Construction and destruction

	/// <summary>
	/// Constructor.
	/// </summary>
	/// <param name="innerMessageChannel">The inner message channel, which normally processes the message send.</param>
	/// <param name="sideMessageChannel">The side message channel, to which a copy of the message send is sent.</param>
	[Throws(typeof(ArgumentNullException))]
	public SentTeeMessageChannel(
		[NotNull] IMessageChannel<TMessageReceive, TMessageSend> innerMessageChannel,
		[NotNull] IMessageChannel<TMessageReceive, TMessageSend> sideMessageChannel) :
		base( Always.PassThroughNonNull(innerMessageChannel, nameof(innerMessageChannel)))
	{
		Always.RequiresNotNull(sideMessageChannel, nameof(sideMessageChannel));
		_sideMessageChannel = sideMessageChannel;
	}

	#endregion

	#region Public methods

	/// <summary>
	/// Subscribes the observer to receive incoming message notifications.
	/// </summary>
	/// <param name="observer">The observer to subscribe to the observable.</param>
	/// <returns>
	/// A disposable which can be used to stop receiving notifications on the observer.
	/// </returns>
	[Throws(typeof(ArgumentNullException))]
	public override IDisposable Subscribe(IObserver<(long sequenceNumber, DateTimeOffset timestamp,
		TMessageReceive messageReceive, bool localLoopback)> observer)
	{
		Always.RequiresNotNull(observer, nameof(observer));
		return base.Subscribe(observer);
	}

	/// <summary>
	/// Notifies the forwarding object that a value in the sequence is available.
	/// </summary>
	/// <param name="value">The next value in the sequence.</param>
	[Throws(typeof(ArgumentNullException))]
	public override void OnNext(TMessageSend value)
	{
		Always.RequiresNotNull(value, nameof(value));

		// The inner channel gets the message first, and the side channel gets it only after that
		// call returns. If the inner call throws, the side channel never sees the message.
		base.OnNext(value);

		SendToSide(value);
	}

	/// <summary>
	/// Notifies the forwarding object that an exception has occurred.
	/// </summary>
	/// <param name="error">The exception that has occurred.</param>
	[Throws(typeof(ArgumentNullException))]
	public override void OnError(Exception error)
	{
		Always.RequiresNotNull(error, nameof(error));

		base.OnError(error);

		// The error goes to the side channel only after the inner channel has taken it. If the
		// inner OnError throws, the side channel is left without the error.
		_sideMessageChannel.OnError(error);
	}

	/// <summary>
	/// Notifies the forwarding object that its processing has completed.
	/// </summary>
	[ThrowsNothing]
	public override void OnCompleted()
	{
		base.OnCompleted();

		// Completion follows the same order as messages and errors: inner channel first, then the
		// side channel.
		_sideMessageChannel.OnCompleted();
	}

	/// <summary>
	/// Closes the message channel.
	/// </summary>
	[Throws(typeof(InvalidOperationException))]
	public override void Close()
	{
		// This state check comes before any work, so closing twice throws without touching either
		// channel. The side channel is closed after the inner one.
		Always.RequiresState(IsOpen, "Sent tee message channel is not open.");

		base.Close();

		_sideMessageChannel.Close();
	}

	/// <summary>
	/// Opens the message channel.
	/// </summary>
	[Throws(typeof(InvalidOperationException))]
	public override void Open()
	{
		// The side channel opens only after the inner one. If base.Open throws, the side channel
		// stays closed.
		Always.RequiresState(!IsOpen, "Sent tee message channel is already open.");

		base.Open();

		_sideMessageChannel.Open();
	}

	#endregion

	#region Protected methods

	/// <summary>
	/// Sends the specified message send to the side message channel.
	/// </summary>
	/// <param name="messageSend">A message send.</param>
	[Throws(typeof(ArgumentNullException))]
	protected virtual void SendToSide([NotNull] TMessageSend messageSend)
	{
		// Runs on every message that base.OnNext accepted, so a throw from the inner channel stops
		// the copy. Subclasses override this to rewrite the message, for example to swap in
		// side-channel topic handles, before it reaches the side channel.
		_sideMessageChannel.OnNext(Always.PassThroughNonNull(messageSend, nameof(messageSend)));
	}

	#endregion
}

#endregion // class SentTeeMessageChannel

} // namespace BriviNex.BaseLib.Communication.Internal
