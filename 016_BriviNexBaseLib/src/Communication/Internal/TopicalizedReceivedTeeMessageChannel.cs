using System;
using System.Diagnostics;
using System.Runtime.InteropServices;
using JetBrains.Annotations;
using Microsoft.Extensions.DependencyInjection;
using BriviNex.BaseLib.Annotations;
using BriviNex.BaseLib.Diagnostics;
using BriviNex.BaseLib.OperationModel;

namespace BriviNex.BaseLib.Communication.Internal
{

#region TopicalizedReceivedTeeMessageChannel class

/// <preliminary/>
/// <summary>
/// Received tee message channel that implements the <see cref="IChannelTopics{TReceiveTopicDescriptor,TSendTopicDescriptor}"/> interface.
/// </summary>
/// <remarks>
/// <para>
/// The generic types of the channel are a bit misleading. But what this class does is that it copies
/// received messages to the other side's <i>send</i> message channel. So as far as this class is concerned,
/// received messages and messages transformed from them, which are to be stored into it, have the same type.
/// This is actually consistent with the <see cref="ReceivedTeeMessageChannel{TMessageReceive,TMessageSend}"/> class.
/// </para>
/// <para>
/// The specified transformation functions should not return null. If the derived object returns null,
/// this object throws, because this base <see cref="TopicalizedReceivedTeeMessageChannel{TMessageReceive,TMessageSend,TReceiveTopicDescriptor,TSendTopicDescriptor}"/> class is rather an implementation
/// detail.
/// </para>
/// </remarks>
/// <seealso cref="TopicalizedSentTeeMessageChannel{TMessageReceive,TMessageSend,TReceiveTopicDescriptor,TSendTopicDescriptor}"/>
[ComVisible(false)]
[ExceptionContractAnnotation(true)]
[ExceptionContractVerification(true)]
public class TopicalizedReceivedTeeMessageChannel<TMessageReceive, TMessageSend, TReceiveTopicDescriptor, TSendTopicDescriptor> :
	ReceivedTeeMessageChannel<TMessageReceive, TMessageSend>,
	IChannelTopics<TReceiveTopicDescriptor, TSendTopicDescriptor>
{
	#region Private fields

	/// <summary>
	/// This function maps a received message to the descriptor of the send topic opened on the side
	/// channel for its copy.
	/// </summary>
	[DebuggerBrowsable(DebuggerBrowsableState.Never)]
	[NotNull]
	private readonly Func<TMessageReceive, TSendTopicDescriptor> _getSendTopicDescriptorFunction;

	[DebuggerBrowsable(DebuggerBrowsableState.Never)]
	[NotNull]
	private readonly IChannelTopics<TReceiveTopicDescriptor, TSendTopicDescriptor> _innerChannelTopics;

	[DebuggerBrowsable(DebuggerBrowsableState.Never)]
	[NotNull]
	private readonly Func<TMessageSend, object, TMessageSend> _replaceSendTopicHandleFunction;

	[DebuggerBrowsable(DebuggerBrowsableState.Never)]
	[NotNull]
	private readonly IChannelTopics<TReceiveTopicDescriptor, TSendTopicDescriptor> _sideChannelTopics;

	#endregion

	#region Construction and destruction

	/// <summary>
	/// Constructor.
	/// </summary>
	/// <param name="innerMessageChannel">The inner message channel.</param>
	/// <param name="sideMessageChannel">The side message channel (which must be 'send' channel).</param>
	/// <param name="receiveToSendTransformation">
	/// A function to transform received message to another type of message, commonly to be sent through the message channel.
	/// </param>
	/// <param name="getSendTopicDescriptorFunction">A function that retrieves a send topic descriptor from a message that is written into the tee 'send' channel.</param>
	/// <param name="replaceSendTopicHandleFunction">A function that changes the specified message so that it requests to open a send topic having the specified topic handle.</param>
	[Throws(typeof(ArgumentNullException))]
	public TopicalizedReceivedTeeMessageChannel([NotNull] IMessageChannel<TMessageReceive, TMessageSend> innerMessageChannel,
		[NotNull] IMessageChannel<TMessageReceive, TMessageSend> sideMessageChannel, [NotNull] Func<TMessageReceive, TMessageSend> receiveToSendTransformation,
		[NotNull] Func<TMessageReceive, TSendTopicDescriptor> getSendTopicDescriptorFunction,
		[NotNull] Func<TMessageSend, object, TMessageSend> replaceSendTopicHandleFunction) :
		base(
			Always.PassThroughNonNull(innerMessageChannel, nameof(innerMessageChannel)),
			Always.PassThroughNonNull(sideMessageChannel, nameof(sideMessageChannel)),
			Always.PassThroughNonNull(receiveToSendTransformation, nameof(receiveToSendTransformation)))
	{
		Always.RequiresNotNull(getSendTopicDescriptorFunction, nameof(getSendTopicDescriptorFunction));
		Always.RequiresNotNull(replaceSendTopicHandleFunction, nameof(replaceSendTopicHandleFunction));

		_getSendTopicDescriptorFunction = getSendTopicDescriptorFunction;
		_replaceSendTopicHandleFunction = replaceSendTopicHandleFunction;

		// If the inner channel has no topic support, a null topics object stands in for it. The
		// CanReceive and CanSend checks below then fail instead of hitting a null reference.
		_innerChannelTopics = innerMessageChannel.GetService<IChannelTopics<TReceiveTopicDescriptor, TSendTopicDescriptor>>() ??
			NullChannelTopics<TReceiveTopicDescriptor, TSendTopicDescriptor>.Instance;

		var sideChannelTopics = sideMessageChannel.GetService<IChannelTopics<TReceiveTopicDescriptor, TSendTopicDescriptor>>();
		// A side channel that cannot send topics is treated like one with no topic support. After
		// this, _sideChannelTopics is never null.
		if ((sideChannelTopics == null) || (!sideChannelTopics.CanSend))
		{
			sideChannelTopics = NullChannelTopics<TReceiveTopicDescriptor, TSendTopicDescriptor>.Instance;
		}
		_sideChannelTopics = sideChannelTopics;
	}

	#endregion

	#region IChannelTopics interface members

	#region Public properties

	/// <summary>
	/// Indicates whether this message channel ('receive' message channel) supports receive topics.
	/// </summary>
	/// <value>
	/// The value is true if this message channel ('receive' message channel) supports receive topics;
	/// otherwise false.
	/// </value>
	[ThrowsNothing]
	public bool CanReceive => _innerChannelTopics.CanReceive;

	/// <summary>
	/// Indicates whether the inner message channel ('receive' message channel) supports send topics.
	/// </summary>
	/// <value>
	/// The value is true if this message channel ('receive' message channel) supports send topics;
	/// otherwise false.
	/// </value>
	[ThrowsNothing]
	public bool CanSend => _innerChannelTopics.CanSend;

	#endregion

	#region Public methods

	/// <summary>
	/// Sends a request to close a receive topic.
	/// </summary>
	/// <param name="receiveTopicHandle">An object that uniquely identifies a receive topic,
	/// as given to its opener via <see cref="OpenReceiveTopic"/>.</param>
	[Throws(typeof(ArgumentException))]
	[Throws(typeof(ArgumentNullException))]
	[Throws(typeof(InvalidOperationException))]
	public void CloseReceiveTopic(object receiveTopicHandle)
	{
		// The check uses the inner channel's topic support, and the call is passed on only to the
		// inner channel.
		Always.RequiresState(CanReceive);
		Always.PassThroughNonNull(receiveTopicHandle, nameof(receiveTopicHandle));

		_innerChannelTopics.CloseReceiveTopic(receiveTopicHandle);
	}

	/// <summary>
	/// Sends a request to close a send topic.
	/// </summary>
	/// <param name="sendTopicHandle">An object that uniquely identifies a send topic,
	/// as given to its opener via <see cref="OpenSendTopic"/>.</param>
	[Throws(typeof(ArgumentException))]
	[Throws(typeof(ArgumentNullException))]
	[Throws(typeof(InvalidOperationException))]
	public void CloseSendTopic(object sendTopicHandle)
	{
		Always.RequiresState(CanSend);
		Always.PassThroughNonNull(sendTopicHandle, nameof(sendTopicHandle));

		_innerChannelTopics.CloseSendTopic(sendTopicHandle);
	}

	/// <summary>
	/// Sends a request to open a receive topic.
	/// </summary>
	/// <param name="receiveTopicDescriptor">An object that describes the receive topic.</param>
	/// <param name="state">An external object that this member passes to the receive topic creation function
	/// of the message channel when opening the receive topic. May not be null.</param>
	/// <returns>An object that uniquely identifies the newly opened receive topic.</returns>
	[Throws(typeof(ArgumentNullException))]
	[Throws(typeof(InvalidOperationException))]
	public object OpenReceiveTopic(TReceiveTopicDescriptor receiveTopicDescriptor, object state)
	{
		Always.RequiresState(CanReceive);
		Always.PassThroughNonNull(receiveTopicDescriptor, nameof(receiveTopicDescriptor));

		return _innerChannelTopics.OpenReceiveTopic(receiveTopicDescriptor, state);
	}

	/// <summary>
	/// Sends a request to open a send topic.
	/// </summary>
	/// <param name="sendTopicDescriptor">An object that describes the send topic.</param>
	/// <param name="state">An external object that this member passes to the send topic creation function
	/// of the message channel when opening the send topic. May not be null.</param>
	/// <returns>An object that uniquely identifies the newly opened send topic.</returns>
	[Throws(typeof(ArgumentNullException))]
	[Throws(typeof(InvalidOperationException))]
	public object OpenSendTopic(TSendTopicDescriptor sendTopicDescriptor, object state)
	{
		Always.RequiresState(CanSend);
		Always.PassThroughNonNull(sendTopicDescriptor, nameof(sendTopicDescriptor));

		return _innerChannelTopics.OpenSendTopic(sendTopicDescriptor, state);
	}

	/// <summary>
	/// Occurs when the status of any receive topic is changed.
	/// </summary>
	public event ValueEventHandler ReceiveTopicStatusChanged
	{
		// Subscribers attach straight to the inner channel's event, so the senders they see are
		// inner-channel objects, not this one.
		add => _innerChannelTopics.ReceiveTopicStatusChanged += value;
		remove => _innerChannelTopics.ReceiveTopicStatusChanged -= value;
	}

	/// <summary>
	/// Occurs when the status of any send topic is changed.
	/// </summary>
	public event ValueEventHandler SendTopicStatusChanged
	{
		add => _innerChannelTopics.SendTopicStatusChanged += value;
		remove => _innerChannelTopics.SendTopicStatusChanged -= value;
	}

	#endregion

	#endregion

	#region Protected methods

	/// <summary>
	/// Sends the specified message received to the side message channel.
	/// </summary>
	/// <param name="messageReceive">Received message.</param>
	[ThrowsNothing]
	protected override void SendToSide(TMessageReceive messageReceive)
	{
		Always.RequiresNotNull(messageReceive, nameof(messageReceive));

		// The descriptor comes from the received message. The transformation functions must not
		// return null, and this class throws if one does.
		var sendTopicDescriptor = _getSendTopicDescriptorFunction(messageReceive);

		// A send topic is opened on the side channel for each copied message and closed right
		// after it is sent. This gives the copy a side-side handle, since handles from the inner
		// channel do not apply there.
		var sendTopicHandle = _sideChannelTopics.OpenSendTopic(sendTopicDescriptor, null);

		var messageSend = ReceiveToSendTransformation(messageReceive);
		// The transformed message has the side channel's handle put in place of any handle it
		// carried.
		var messageSend2 = _replaceSendTopicHandleFunction(messageSend, sendTopicHandle);

		// The argument here is of the send-message type, so this call goes to the base overload
		// for send messages, not back into this method.
		SendToSide(messageSend2);

		// If sending throws, this line is skipped and the side topic stays open.
		_sideChannelTopics.CloseSendTopic(sendTopicHandle);
	}

	#endregion
}

#endregion // class TopicalizedReceivedTeeMessageChannel

} // namespace BriviNex.BaseLib.Communication.Internal
