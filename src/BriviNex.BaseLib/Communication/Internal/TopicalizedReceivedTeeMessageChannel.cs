using System;
using System.Diagnostics;
using System.Runtime.InteropServices;
using JetBrains.Annotations;
using BriviNex.BaseLib.Annotations;
using BriviNex.BaseLib.Diagnostics;
using BriviNex.BaseLib.OperationModel;

namespace BriviNex.BaseLib.Communication.Internal
{
    /// <summary>
    /// Provides an interface for topicalized received tee message channel (one which exposes <see cref="IMessageChannel{TMessageReceive, TMessageSend}"/>
    /// and another <see cref="IMessageChannel"/>, which get created internally).
    /// </summary>
    /// <remarks>
    /// <para>
    /// This channel receives message buffers of type <typeparamref name="TMessageReceive"/> from another <see cref="IMessageChannel"/> and also sends it to the side message channel,
    /// after transforming it into an object of type <typeparamref name="TMessageSend"/>.
    /// </para>
    /// <para>
    /// Since the channel transforms the data, it is also responsible for sending topic open/close requests.
    /// It achieves it by obtaining <typeparamref name="TSendTopicDescriptor"/> from the message using the function passed
    /// as the <paramref name="getSendTopicDescriptorFunction"/> constructor parameter.
    /// Then this send topic descriptor is used to retrieve the send topic handle from the other receiving message channel.
    /// This handle is then given to <paramref name="replaceSendTopicHandleFunction"/> to replace it in the message,
    /// and finally the send topic message is sent.
    /// </para>
    /// </remarks>
    [PublicAPI]
    [ComVisible(false)]
    [ExceptionContractAnnotation(true)]
    [ExceptionContractVerification(true)]
    public class TopicalizedReceivedTeeMessageChannel<TMessageReceive, TMessageSend, TReceiveTopicDescriptor,
        TSendTopicDescriptor> : ReceivedTeeMessageChannel<TMessageReceive, TMessageSend>, IChannelTopics<TReceiveTopicDescriptor, TSendTopicDescriptor>
    {
        #region Private fields

        /// <summary>
        /// Reads the send topic descriptor from each received message so a side topic can be opened
        /// for it.
        /// </summary>
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        [NotNull]
        private readonly Func<TMessageReceive, TSendTopicDescriptor> _getSendTopicDescriptorFunction;
        /// <summary>
        /// Topic calls on this channel are forwarded here; it falls back to NullChannelTopics when
        /// the inner channel offers no topics.
        /// </summary>
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        [NotNull]
        private readonly IChannelTopics<TReceiveTopicDescriptor, TSendTopicDescriptor> _innerChannelTopics;
        /// <summary>
        /// Puts the side topic handle into the transformed message in place of the original handle.
        /// </summary>
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        [NotNull]
        private readonly Func<TMessageSend, object, TMessageSend> _replaceSendTopicHandleFunction;
        /// <summary>
        /// Side topic service; it falls back to NullChannelTopics whenever the side channel cannot
        /// send topics.
        /// </summary>
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        [NotNull]
        private readonly IChannelTopics<TReceiveTopicDescriptor, TSendTopicDescriptor> _sideChannelTopics;

        #endregion

        #region Construction and destruction

        /// <summary>
        /// Protected constructor.
        /// </summary>
        /// <param name="innerMessageChannel">
        /// The inner <see cref="IMessageChannel"/> for this object (decorator) to be built
        /// upon and to which delegate all operations. Cannot be <c>null</c>.
        /// </param>
        /// <param name="sideMessageChannel">
        /// The side <see cref="IMessageChannel"/>, to which all actions will be delegated. Cannot be <c>null</c>.
        /// </param>
        /// <param name="receiveToSendTransformation">
        /// Function that transforms <typeparamref name="TMessageReceive"/> buffers to <typeparamref name="TMessageSend"/> buffers. Cannot be <c>null</c>.
        /// </param>
        /// <param name="getSendTopicDescriptorFunction">
        /// Function that extracts send topic descriptor from <typeparamref name="TMessageReceive"/> buffers. Cannot be <c>null</c>.
        /// </param>
        /// <param name="replaceSendTopicHandleFunction">
        /// Function that replaces an a send topic handle within <typeparamref name="TMessageSend"/> buffers. Cannot be <c>null</c>.
        /// </param>
        /// <exception cref="ArgumentNullException">
        /// <paramref name="innerMessageChannel"/>, <paramref name="sideMessageChannel"/>,
        /// <paramref name="receiveToSendTransformation"/>, <paramref name="getSendTopicDescriptorFunction"/>, or
        /// <paramref name="replaceSendTopicHandleFunction"/>
        /// is a <c>null</c> reference (<c>Nothing</c> in Visual Basic).
        /// </exception>
        // Requires NotNull    $innerMessageChannel
        // Requires NotNull    $sideMessageChannel
        // Requires NotNull    $receiveToSendTransformation
        // Requires NotNull    $getSendTopicDescriptorFunction
        // Requires NotNull    $replaceSendTopicHandleFunction
        [Throws(typeof(ArgumentNullException))]
        public TopicalizedReceivedTeeMessageChannel(
            [NotNull] IMessageChannel<TMessageReceive, TMessageSend> innerMessageChannel,
            [NotNull] IMessageChannel<TMessageReceive, TMessageSend> sideMessageChannel,
            [NotNull] Func<TMessageReceive, TMessageSend> receiveToSendTransformation,
            [NotNull] Func<TMessageReceive, TSendTopicDescriptor> getSendTopicDescriptorFunction,
            [NotNull] Func<TMessageSend, object, TMessageSend> replaceSendTopicHandleFunction)
            : base(
            Always.PassThroughNonNull(innerMessageChannel, nameof(innerMessageChannel)),
            Always.PassThroughNonNull(sideMessageChannel, nameof(sideMessageChannel)),
            Always.PassThroughNonNull(receiveToSendTransformation, nameof(receiveToSendTransformation)))
        {
            // The other three arguments are checked inside the base constructor call, so all five
            // are validated before any field is set.
            Always.RequiresNotNull(getSendTopicDescriptorFunction, nameof(getSendTopicDescriptorFunction));
            Always.RequiresNotNull(replaceSendTopicHandleFunction, nameof(replaceSendTopicHandleFunction));

            // Both delegates are stored before the GetService calls below, which run inside this
            // constructor.
            _getSendTopicDescriptorFunction = getSendTopicDescriptorFunction;
            _replaceSendTopicHandleFunction = replaceSendTopicHandleFunction;

            // A missing topic service on the inner channel is replaced by the null object, so
            // later calls never need a null check.
            _innerChannelTopics = ((IChannelTopics<TReceiveTopicDescriptor, TSendTopicDescriptor>?)innerMessageChannel
                .GetService(typeof(IChannelTopics<TReceiveTopicDescriptor, TSendTopicDescriptor>)) ??
                NullChannelTopics<TReceiveTopicDescriptor, TSendTopicDescriptor>.Instance);

            // The side channel is only ever sent to, so a service that cannot send is treated the
            // same as no service.
            var sideChannelTopics = (IChannelTopics<TReceiveTopicDescriptor, TSendTopicDescriptor>?)sideMessageChannel
                .GetService(typeof(IChannelTopics<TReceiveTopicDescriptor, TSendTopicDescriptor>));
            // When this falls back to the null object, SendToSide still calls open and close on it
            // for every message.
            if (sideChannelTopics == null || !sideChannelTopics.CanSend)
            {
                sideChannelTopics = NullChannelTopics<TReceiveTopicDescriptor, TSendTopicDescriptor>.Instance;
            }

            // From here on, topic traffic to the side always goes through a non-null object.
            _sideChannelTopics = sideChannelTopics;
        }

        #endregion

        #region IChannelTopics implementation

        /// <summary>
        /// Determines whether this message channel supports receiving messages in topics.
        /// </summary>
        /// <returns>
        /// <c>true</c> if this message channel supports receiving messages in topics; otherwise, <c>false</c>.
        /// </returns>
        [ThrowsNothing]
        // Modifies Nothing
        public bool CanReceive
        {
            // Topic support is reported only for the inner channel; the side channel does not
            // affect it.
            get { return _innerChannelTopics.CanReceive; }
        }

        /// <summary>
        /// Determines whether this message channel supports sending messages in topics.
        /// </summary>
        /// <returns>
        /// <c>true</c> if this message channel supports sending messages in topics; otherwise, <c>false</c>.
        /// </returns>
        [ThrowsNothing]
        // Modifies Nothing
        public bool CanSend
        {
            // CanSend is likewise taken from the inner channel only, even when the side channel
            // cannot send.
            get { return _innerChannelTopics.CanSend; }
        }

        /// <summary>
        /// Closes the specified receive topic.
        /// </summary>
        /// <param name="receiveTopicHandle">
        /// Handle of the receive topic to close. The handle is obtained by calling <see cref="OpenReceiveTopic"/>. Cannot be <c>null</c>.
        /// </param>
        /// <exception cref="ArgumentException">
        /// The <paramref name="receiveTopicHandle"/> parameter is not a valid receive topic handle.
        /// </exception>
        /// <exception cref="ArgumentNullException">
        /// <paramref name="receiveTopicHandle"/>
        /// is a <c>null</c> reference (<c>Nothing</c> in Visual Basic).
        /// </exception>
        /// <exception cref="InvalidOperationException">
        /// This object was not configured to support receive topics
        /// (<see cref="CanReceive"/> returns <c>false</c>).
        /// </exception>
        // Requires State   CanReceive
        // Requires NotNull     $receiveTopicHandle
        // Requires Subscribed     -> atrrib($receiveTopicHandle) not empty
        // Ensures NotSubscribed   <- atrrib($receiveTopicHandle) empty
        // Modifies Nothing
        [Throws(typeof(ArgumentException))]
        [Throws(typeof(ArgumentNullException))]
        [Throws(typeof(InvalidOperationException))]
        public void CloseReceiveTopic(object receiveTopicHandle)
        {
            // The state check comes before the null check, so a null handle on a channel without
            // receive topics raises InvalidOperationException.
            Always.RequiresState(CanReceive);
            _innerChannelTopics.CloseReceiveTopic(
                Always.PassThroughNonNull(receiveTopicHandle, nameof(receiveTopicHandle)));
        }

        /// <summary>
        /// Closes the specified send topic.
        /// </summary>
        /// <param name="sendTopicHandle">
        /// Handle of the send topic to close. The handle is obtained by calling <see cref="OpenSendTopic"/>. Cannot be <c>null</c>.
        /// </param>
        /// <exception cref="ArgumentException">
        /// The <paramref name="sendTopicHandle"/> parameter is not a valid send topic handle.
        /// </exception>
        /// <exception cref="ArgumentNullException">
        /// <paramref name="sendTopicHandle"/> is a <c>null</c> reference (<c>Nothing</c> in Visual Basic).
        /// </exception>
        /// <exception cref="InvalidOperationException">
        /// This object was not configured to support send topics (<see cref="CanSend"/> returns <c>false</c>).
        /// </exception>
        // Requires State   CanSend
        // Requires NotNull     $sendTopicHandle
        // Ensures NotSubscribed   <- atrib($sendTopicHandle) empty
        // Modifies Nothing
        [Throws(typeof(ArgumentException))]
        [Throws(typeof(ArgumentNullException))]
        [Throws(typeof(InvalidOperationException))]
        public void CloseSendTopic(object sendTopicHandle)
        {
            // Send topics closed here affect only the inner channel; side topics are opened and
            // closed per message in SendToSide.
            Always.RequiresState(CanSend);
            _innerChannelTopics.CloseSendTopic(
                Always.PassThroughNonNull(sendTopicHandle, nameof(sendTopicHandle)));
        }

        /// <summary>
        /// Opens a receive topic.
        /// </summary>
        /// <param name="receiveTopicDescriptor">
        /// Describes the topic to be opened. Cannot be <c>null</c>.
        /// </param>
        /// <param name="state">
        /// Opaque object that will be passed to the <see cref="IMessageChannel{TMessageReceive,TMessageSend}.OnNext"/>
        /// method. Can be <c>null</c>.
        /// </param>
        /// <returns>
        /// Handle of the receive topic that was opened. The handle can be used to close the topic using the <see cref="CloseReceiveTopic"/>.
        /// This object is of type <see cref="Object"/> because the object is message channel specific, is not
        /// provider-specific, and providers may possibly want to wrap the object to for example dispose of
        /// resources in a orderly way.
        /// </returns>
        /// <exception cref="ArgumentNullException">
        /// <paramref name="receiveTopicDescriptor"/>
        /// is a <c>null</c> reference (<c>Nothing</c> in Visual Basic).
        /// </exception>
        /// <exception cref="InvalidOperationException">
        /// This object was not configured to support receiving messages in topics
        /// (<see cref="CanReceive"/> returns <c>false</c>).
        /// </exception>
        // Requires State   CanReceive
        // Requires NotNull     $receiveTopicDescriptor
        // Ensures NotNull     !Return
        // Ensures Subscribed      <- atrrib(Return) not empty
        // Modifies Nothing
        [Throws(typeof(ArgumentNullException))]
        [Throws(typeof(InvalidOperationException))]
        public object OpenReceiveTopic(TReceiveTopicDescriptor receiveTopicDescriptor, object state)
        {
            // The state argument is passed through unchanged and may be null.
            Always.RequiresState(CanReceive);
            return _innerChannelTopics.OpenReceiveTopic(
                Always.PassThroughNonNull(receiveTopicDescriptor, nameof(receiveTopicDescriptor)), state);
        }

        /// <summary>
        /// Opens a send topic.
        /// </summary>
        /// <param name="sendTopicDescriptor">
        /// Describes the topic to be opened. Cannot be <c>null</c>.
        /// </param>
        /// <param name="state">
        /// Opaque object that will be passed to the <see cref="ITalker{TMessageSend}.Say"/>
        /// method. Can be <c>null</c>.
        /// </param>
        /// <returns>
        /// Handle of the send topic that was opened. The handle can be used to close the topic using the <see cref="CloseSendTopic"/>.
        /// This object is of type <see cref="Object"/> because the object is message channel specific, is not
        /// provider-specific, and providers may possibly want to wrap the object to for example dispose of
        /// resources in a orderly way.
        /// </returns>
        /// <exception cref="ArgumentNullException">
        /// <paramref name="sendTopicDescriptor"/> is a <c>null</c> reference (<c>Nothing</c> in Visual Basic).
        /// </exception>
        /// <exception cref="InvalidOperationException">
        /// This object was not configured to support sending messages in topics
        /// (<see cref="CanSend"/> returns <c>false</c>).
        /// </exception>
        // Requires State   CanSend
        // Requires NotNull     $sendTopicDescriptor
        // Ensures NotNull     !Return
        // Ensures Subscribed      <- atrrib(Return) not empty
        // Modifies Nothing
        // Effects OnStatusChanged
        [Throws(typeof(ArgumentNullException))]
        [Throws(typeof(InvalidOperationException))]
        public object OpenSendTopic(TSendTopicDescriptor sendTopicDescriptor, object state)
        {
            // Opening a send topic here does not open one on the side channel.
            Always.RequiresState(CanSend);
            return _innerChannelTopics.OpenSendTopic(
                Always.PassThroughNonNull(sendTopicDescriptor, nameof(sendTopicDescriptor)), state);
        }

        /// <summary>
        /// Occurs when message-channel specific status value of a receive topic changes.
        /// </summary>
        /// <remarks>
        /// <para>
        /// The status value can be message-channel specific, for example it may a topic open/close status value.
        /// </para>
        /// <para>
        /// When a topic is closed, its status value is still propagated, indicating the fact (only) one more time.
        /// </para>
        /// </remarks>
        // Modifies Nothing
        public event ValueEventHandler? ReceiveTopicStatusChanged
        {
            // Handlers are attached to the inner channel's event, so the sender they receive is
            // the inner object, not this wrapper.
            add { _innerChannelTopics.ReceiveTopicStatusChanged += value; }
            remove { _innerChannelTopics.ReceiveTopicStatusChanged -= value; }
        }

        /// <summary>
        /// Occurs when message-channel specific status value of a send topic changes.
        /// </summary>
        /// <remarks>
        /// The status value can be message-channel specific, for example it may be a topic open/close status value.
        /// When a topic is closed, its status value is still propagated, indicating the fact (only) one more time.
        /// </remarks>
        // Modifies Nothing
        public event ValueEventHandler? SendTopicStatusChanged
        {
            // As with the receive event, subscriptions are forwarded straight to the inner
            // channel.
            add { _innerChannelTopics.SendTopicStatusChanged += value; }
            remove { _innerChannelTopics.SendTopicStatusChanged -= value; }
        }

        #endregion

        /// <summary>
        /// Sends the specified <paramref name="messageReceive"/>.
        /// </summary>
        /// <param name="messageReceive">
        /// The value to send.
        /// </param>
        // Requires NotNull     $messageReceive
        // Modifies Nothing
        [System.Diagnostics.CodeAnalysis.SuppressMessage("Design", "CAC001:ConfigureAwaitChecker", Justification = "<Pending>")]
        [ThrowsNothing]
        protected override void SendToSide(TMessageReceive messageReceive)
        {
            // Every received message opens its own short-lived side topic, which is closed again
            // once the message has been sent.
            Always.RequiresNotNull(messageReceive, nameof(messageReceive));

            // The descriptor is read from the received message before the transformation, because
            // the transformed message carries no descriptor.
            TSendTopicDescriptor sendTopicDescriptor = _getSendTopicDescriptorFunction(messageReceive);
            // Send the topic OPEN message to the other side (it may fail silently, but it is done this way)
            object sendTopicHandle = _sideChannelTopics.OpenSendTopic(sendTopicDescriptor, null);

            // Transform the receive message into a send message
            TMessageSend messageSendFirstStage = ReceiveToSendTransformation(messageReceive);
            // The handle must be replaced after the transformation, since the handle of the side
            // topic is known only at this point.
            TMessageSend messageSendSecondStage = _replaceSendTopicHandleFunction(messageSendFirstStage, sendTopicHandle);

            // Send the buffer to the other side
            SendToSide(messageSendSecondStage);
            
            // Send the topic CLOSE message to the other side (it may fail silently, but it is done this way)
            _sideChannelTopics.CloseSendTopic(sendTopicHandle);
        }
    }
}
