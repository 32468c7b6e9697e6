using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Runtime.InteropServices;
using JetBrains.Annotations;
using Microsoft.Extensions.DependencyInjection;
using BriviNex.BaseLib.Annotations;
using BriviNex.BaseLib.Collections.Generic.Internal;
using BriviNex.BaseLib.Diagnostics;
using BriviNex.BaseLib.OperationModel;

namespace BriviNex.BaseLib.Communication.Internal
{

#region TopicalizedSentTeeMessageChannel class

/// <preliminary/>
/// <summary>
/// Sent tee message channel that implements the <see cref="IChannelTopics{TReceiveTopicDescriptor,TSendTopicDescriptor}"/> interface.
/// </summary>
/// <seealso cref="TopicalizedReceivedTeeMessageChannel{TMessageReceive,TMessageSend,TReceiveTopicDescriptor,TSendTopicDescriptor}"/>
[ExceptionContractAnnotation(true)]
[ExceptionContractVerification(true)]
[ComVisible(false)]
public class TopicalizedSentTeeMessageChannel<TMessageReceive, TMessageSend, TReceiveTopicDescriptor, TSendTopicDescriptor> :
	SentTeeMessageChannel<TMessageReceive, TMessageSend>,
	IChannelTopics<TReceiveTopicDescriptor, TSendTopicDescriptor>
{
	#region Private fields

	[DebuggerBrowsable(DebuggerBrowsableState.Never)]
	[NotNull]
	private readonly Func<TMessageSend, object> _getSendTopicHandleFunction;

	[DebuggerBrowsable(DebuggerBrowsableState.Never)]
	[NotNull]
	private readonly IChannelTopics<TReceiveTopicDescriptor, TSendTopicDescriptor> _innerChannelTopics;

	/// <summary>
	/// This maps each inner send-topic handle to the side handle opened alongside it. It compares
	/// keys by reference, so two handles that are equal but are separate objects stay as separate
	/// entries.
	/// </summary>
	[DebuggerBrowsable(DebuggerBrowsableState.Never)]
	[NotNull]
	[ElementsNotNull]
	private readonly Dictionary<object, object> _sideChannelSendTopicHandleDictionary = new Dictionary<object, object>(ReferenceEqualityComparer<object>.Default);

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
	/// <param name="sideMessageChannel">The side message channel.</param>
	/// <param name="getSendTopicHandleFunction">A function that retrieves a send topic handle from a message that is written into the tee 'send' channel.</param>
	/// <param name="replaceSendTopicHandleFunction">A function that changes the specified message so that it requests to open a send topic having the specified topic handle.</param>
	[Throws(typeof(ArgumentNullException))]
	public TopicalizedSentTeeMessageChannel([NotNull] IMessageChannel<TMessageReceive, TMessageSend> innerMessageChannel,
		[NotNull] IMessageChannel<TMessageReceive, TMessageSend> sideMessageChannel,
		[NotNull] Func<TMessageSend, object> getSendTopicHandleFunction, [NotNull] Func<TMessageSend, object, TMessageSend> replaceSendTopicHandleFunction) :
		base(
			Always.PassThroughNonNull(innerMessageChannel, nameof(innerMessageChannel)),
			Always.PassThroughNonNull(sideMessageChannel, nameof(sideMessageChannel)))
	{
		Always.RequiresNotNull(getSendTopicHandleFunction, nameof(getSendTopicHandleFunction));
		Always.RequiresNotNull(replaceSendTopicHandleFunction, nameof(replaceSendTopicHandleFunction));

		_getSendTopicHandleFunction = getSendTopicHandleFunction;
		_replaceSendTopicHandleFunction = replaceSendTopicHandleFunction;

		_innerChannelTopics = innerMessageChannel.GetService<IChannelTopics<TReceiveTopicDescriptor, TSendTopicDescriptor>>() ??
			NullChannelTopics<TReceiveTopicDescriptor, TSendTopicDescriptor>.Instance;

		// When the side channel cannot send, the null topics object is used, and side handles come
		// from it.
		var sideChannelTopics = sideMessageChannel.GetService<IChannelTopics<TReceiveTopicDescriptor, TSendTopicDescriptor>>();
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
	/// Indicates whether the inner message channel supports receive topics.
	/// </summary>
	/// <value>
	/// The value is true if the inner message channel supports receive topics; otherwise false.
	/// </value>
	[ThrowsNothing]
	public bool CanReceive => _innerChannelTopics.CanReceive;

	/// <summary>
	/// Indicates whether this message channel ('receive' message channel) supports send topics.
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
		Always.RequiresNotNull(sendTopicHandle, nameof(sendTopicHandle));
		Always.RequiresState(CanSend);

		_innerChannelTopics.CloseSendTopic(sendTopicHandle);

		// The pairing is dropped here, and the side topic paired with it is closed as well.
		if (_sideChannelSendTopicHandleDictionary.TryGetValue(sendTopicHandle, out var sideSendTopicHandle))
		{
			_sideChannelSendTopicHandleDictionary.Remove(sendTopicHandle);
			_sideChannelTopics.CloseSendTopic(sideSendTopicHandle);
		}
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
	/// of the inner message channel when opening the send topic. May not be null.</param>
	/// <returns>An object that uniquely identifies the newly opened send topic.</returns>
	[Throws(typeof(ArgumentNullException))]
	[Throws(typeof(InvalidOperationException))]
	public object OpenSendTopic(TSendTopicDescriptor sendTopicDescriptor, object state)
	{
		Always.RequiresNotNull(sendTopicDescriptor, nameof(sendTopicDescriptor));
		Always.RequiresState(CanSend);

		// Both topics are opened from the same descriptor and state, and their handles are paired
		// below. Callers only ever see the inner handle.
		var innerSendTopicHandle = _innerChannelTopics.OpenSendTopic(sendTopicDescriptor, state);
		var sideSendTopicHandle = _sideChannelTopics.OpenSendTopic(sendTopicDescriptor, state);
		// Opening again with the same inner handle replaces the earlier side handle, which is then
		// no longer tracked.
		_sideChannelSendTopicHandleDictionary[innerSendTopicHandle] = sideSendTopicHandle;

		return innerSendTopicHandle;
	}

	/// <summary>
	/// Occurs when the status of any receive topic is changed.
	/// </summary>
	public event ValueEventHandler ReceiveTopicStatusChanged
	{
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

	#region Public methods and operators

	/// <summary>
	/// Gets the service of the specified type.
	/// </summary>
	/// <param name="serviceType">An object that specifies the type of service object to get.</param>
	/// <returns>
	/// A service object of type <paramref name="serviceType"/>.
	/// </returns>
	[Throws(typeof(ArgumentNullException))]
	public override object GetService(Type serviceType)
	{
		Always.RequiresNotNull(serviceType, nameof(serviceType));

		// This returns itself rather than the inner topics object, so that callers opening topics
		// get the paired handles.
		if (serviceType == typeof(IChannelTopics<TReceiveTopicDescriptor, TSendTopicDescriptor>))
		{
			return this;
		}

		return base.GetService(serviceType);
	}

	#endregion

	#region Protected methods

	/// <summary>
	/// Sends the specified message send to the side message channel.
	/// </summary>
	/// <param name="messageSend">A message send.</param>
	[Throws(typeof(ArgumentNullException))]
	protected override void SendToSide([NotNull] TMessageSend messageSend)
	{
		Always.RequiresNotNull(messageSend, nameof(messageSend));

		var innerSendTopicHandle = _getSendTopicHandleFunction(messageSend);
		// The indexer throws KeyNotFoundException when a message carries an inner handle that was
		// never opened through OpenSendTopic or has already been closed.
		var sideSendTopicHandle = _sideChannelSendTopicHandleDictionary[innerSendTopicHandle];

		// The copy is sent with the side handle, so the side channel sees a topic it actually
		// opened.
		var messageSend2 = _replaceSendTopicHandleFunction(messageSend, sideSendTopicHandle);

		base.SendToSide(messageSend2);
	}

	#endregion
}

#endregion // class TopicalizedSentTeeMessageChannel

} // namespace BriviNex.BaseLib.Communication.Internal
