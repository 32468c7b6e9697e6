using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Runtime.InteropServices;
using JetBrains.Annotations;
using BriviNex.BaseLib.Annotations;
using BriviNex.BaseLib.Collections.Generic.Internal;
using BriviNex.BaseLib.Diagnostics;
using BriviNex.BaseLib.OperationModel;

namespace BriviNex.BaseLib.Communication.Internal
{
    /// <summary>
    /// Provides an interface for topicalized sent tee message channel (one which exposes <see cref="IMessageChannel"/>
    /// and another <see cref="IMessageChannel"/>, which get created internally).
    /// </summary>
    /// <remarks>
    /// Messages of type <typeparamref name="TMessageSend"/> sent to this channel are passed to the inner message channel,
    /// and also sent over to the side message channel.
    /// 
    /// Since the channel tees the data, it is also responsible for keeping topics on both sides. Each send topic opened
    /// on this channel is also opened on the side message channel. When a message is sent, its send topic handle is
    /// obtained using the function passed as the <paramref name="getSendTopicHandleFunction"/> constructor parameter,
    /// the corresponding side send topic handle is looked up, and given to <paramref name="replaceSendTopicHandleFunction"/>
    /// to replace it in the message, and finally the message is sent to the side.
    /// </remarks>
    [PublicAPI]
    [ComVisible(false)]
    [ExceptionContractAnnotation(true)]
    [ExceptionContractVerification(true)]
    public class TopicalizedSentTeeMessageChannel<TMessageReceive, TMessageSend, TReceiveTopicDescriptor,
        TSendTopicDescriptor> : SentTeeMessageChannel<TMessageReceive, TMessageSend>, IChannelTopics<TReceiveTopicDescriptor, TSendTopicDescriptor>
    {
        #region Private fields

        /// <summary>
        /// Returns the inner send topic handle carried by a message; it is used as the key into the
        /// dictionary below.
        /// </summary>
        [NotNull]
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private readonly Func<TMessageSend, object> _getSendTopicHandleFunction;
		// sendTopicHandle -> sideSendTopicHandle
        [ElementsNotNull]
        [NotNull]
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private readonly Dictionary<object, object> _sideChannelSendTopicHandleDictionary =
            new Dictionary<object, object>(ReferenceEqualityComparer<object>.Default);
        /// <summary>
        /// Topic calls on this channel go to the inner channel; NullChannelTopics stands in when
        /// the inner channel has no topic service.
        /// </summary>
        [NotNull]
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private readonly IChannelTopics<TReceiveTopicDescriptor, TSendTopicDescriptor> _innerChannelTopics;
        /// <summary>
        /// Puts the matching side handle into a message before the message is teed to the side.
        /// </summary>
        [NotNull]
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private readonly Func<TMessageSend, object, TMessageSend> _replaceSendTopicHandleFunction;
        /// <summary>
        /// Side topic service, or NullChannelTopics when the side channel cannot send topics.
        /// </summary>
        [NotNull]
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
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
        /// <param name="getSendTopicHandleFunction">
        /// Function that extracts send topic handle from from <typeparamref name="TMessageSend"/> buffers. Cannot be <c>null</c>.
        /// </param>
        /// <param name="replaceSendTopicHandleFunction">
        /// Function that replaces an a send topic handle within <typeparamref name="TMessageSend"/> buffers. Cannot be <c>null</c>.
        /// </param>
        /// <exception cref="ArgumentNullException">
        /// <paramref name="innerMessageChannel"/>, <paramref name="sideMessageChannel"/>,
        /// or <paramref name="getSendTopicHandleFunction"/>, or <paramref name="replaceSendTopicHandleFunction"/> is a <c>null</c> reference
        /// (<c>Nothing</c> in Visual Basic).
        /// </exception>
        // Requires NotNull     $innerMessageChannel
        // Requires NotNull     $sideMessageChannel
        // Requires NotNull    $getSendTopicHandleFunction
        // Requires NotNull    $replaceSendTopicHandleFunction
        [Throws(typeof(ArgumentNullException))]
        public TopicalizedSentTeeMessageChannel(
            [NotNull] IMessageChannel<TMessageReceive, TMessageSend> innerMessageChannel,
            [NotNull] IMessageChannel<TMessageReceive, TMessageSend> sideMessageChannel,
            [NotNull] Func<TMessageSend, object> getSendTopicHandleFunction,
            [NotNull] Func<TMessageSend, object, TMessageSend> replaceSendTopicHandleFunction)
            : base(
            Always.PassThroughNonNull(innerMessageChannel, nameof(innerMessageChannel)),
            Always.PassThroughNonNull(sideMessageChannel, nameof(sideMessageChannel)))
        {
            // The channel arguments are checked in the base call; these two are checked before any
            // field is assigned.
            Always.RequiresNotNull(getSendTopicHandleFunction, nameof(getSendTopicHandleFunction));
            Always.RequiresNotNull(replaceSendTopicHandleFunction, nameof(replaceSendTopicHandleFunction));

            _getSendTopicHandleFunction = getSendTopicHandleFunction;
            _replaceSendTopicHandleFunction = replaceSendTopicHandleFunction;

            // The null-object fallback keeps the forwarding members free of null checks.
            _innerChannelTopics = ((IChannelTopics<TReceiveTopicDescriptor, TSendTopicDescriptor>?)innerMessageChannel
                .GetService(typeof(IChannelTopics<TReceiveTopicDescriptor, TSendTopicDescriptor>)) ??
                NullChannelTopics<TReceiveTopicDescriptor, TSendTopicDescriptor>.Instance);

            // Side topics opened through the null object still return a handle that goes into the
            // dictionary.
            var sideChannelTopics = (IChannelTopics<TReceiveTopicDescriptor, TSendTopicDescriptor>?)sideMessageChannel
                .GetService(typeof(IChannelTopics<TReceiveTopicDescriptor, TSendTopicDescriptor>));
            if (sideChannelTopics == null || !sideChannelTopics.CanSend)
            {
                sideChannelTopics = NullChannelTopics<TReceiveTopicDescriptor, TSendTopicDescriptor>.Instance;
            }

            // Assigned last, so that every field is set before the constructor returns.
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
            // Receive topics exist on the inner channel only; the side channel has no receive
            // topics here.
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
            // Reports the inner channel's capability; the side channel was already checked for
            // CanSend in the constructor.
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
            // Receive topics are not tracked in the handle dictionary, so closing one only touches
            // the inner channel.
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
            // The null check precedes the state check, so a null handle gives
            // ArgumentNullException even when CanSend is false.
            Always.RequiresNotNull(sendTopicHandle, nameof(sendTopicHandle));
            
            Always.RequiresState(CanSend);
            
            // The inner topic is closed first; if that throws, the handle stays mapped in the
            // dictionary.
            _innerChannelTopics.CloseSendTopic(
                Always.PassThroughNonNull(sendTopicHandle, nameof(sendTopicHandle)));

            // The mapping is dropped and the paired side send topic is closed as well. An unknown
            // handle is a no-op.
            if (_sideChannelSendTopicHandleDictionary.TryGetValue(sendTopicHandle, out object sideChannelSendTopicHandle))
            {
                _sideChannelSendTopicHandleDictionary.Remove(sendTopicHandle);
                _sideChannelTopics.CloseSendTopic(sideChannelSendTopicHandle);
            }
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
            // Receive topics are opened on the inner channel only, with no side counterpart.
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
            // The descriptor is checked before CanSend, matching the order in CloseSendTopic.
            Always.RequiresNotNull(sendTopicDescriptor, nameof(sendTopicDescriptor));

            Always.RequiresState(CanSend);
            // The inner handle is what callers hold and what messages carry, so it becomes the
            // dictionary key.
            object innerChannelSendTopicHandle = _innerChannelTopics.OpenSendTopic(
                Always.PassThroughNonNull(sendTopicDescriptor, nameof(sendTopicDescriptor)), state);

            // Send the topic OPEN message to the other side (it may fail silently, but it is done this way)
            object sideChannelSendTopicHandle = _sideChannelTopics.OpenSendTopic(sendTopicDescriptor, state);

            // Add the side send topic handle to the dictionary
            _sideChannelSendTopicHandleDictionary[innerChannelSendTopicHandle] = sideChannelSendTopicHandle;

            // Callers never see the side handle; SendToSide swaps it into the message.
            return innerChannelSendTopicHandle;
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
            // Receive status handlers are attached to the inner channel's event.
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
            // Only the inner channel's send status changes are reported; side topic status is not
            // surfaced.
            add { _innerChannelTopics.SendTopicStatusChanged += value; }
            remove { _innerChannelTopics.SendTopicStatusChanged -= value; }
        }
        #endregion

        /// <summary>
        /// Returns an object that provides communication channel-specific services.
        /// </summary>
        /// <param name="serviceType">
        /// The type of service object that should be returned.
        /// </param>
        /// <returns>
        /// If the provider supports a service corresponding to <paramref name="serviceType"/>, this method returns an object
        /// of the corresponding type and value. Otherwise, this method returns <c>null</c>.
        /// </returns>
        /// <exception cref="ArgumentNullException">
        /// <paramref name="serviceType"/> is a <c>null</c> reference (<c>Nothing</c> in Visual Basic).
        /// </exception>
        // Requires NotNull     $serviceType
        // Modifies Nothing
        [Throws(typeof(ArgumentNullException))]
        public override object GetService(Type serviceType)
        {
            // A null type is rejected before it can be compared with the topic service type.
            Always.RequiresNotNull(serviceType, nameof(serviceType));

            // This wrapper returns itself so callers go through its handle mapping instead of
            // reaching the inner topic service directly.
            if (serviceType == typeof(IChannelTopics<TReceiveTopicDescriptor, TSendTopicDescriptor>))
                return this;

            // Any other service request falls through to the base implementation.
            return base.GetService(serviceType);
        }

        /// <summary>
        /// Sends the specified <paramref name="messageSend"/>.
        /// </summary>
        /// <param name="messageSend">
        /// The value to send.
        /// </param>
        // Requires NotNull     $messageSend
        // Modifies Nothing
        [System.Diagnostics.CodeAnalysis.SuppressMessage("Design", "CAC001:ConfigureAwaitChecker", Justification = "<Pending>")]
        [Throws(typeof(ArgumentNullException))]
        protected override void SendToSide(TMessageSend messageSend)
        {
            // A message whose handle was never opened through OpenSendTopic, or was already
            // closed, has no entry, and the lookup below throws KeyNotFoundException.
            Always.RequiresNotNull(messageSend, nameof(messageSend));

            // Obtain the send topic handle
            object innerChannelSendTopicHandle = _getSendTopicHandleFunction(messageSend);

            // Obtain the side send topic handle
            object sideChannelSendTopicHandle = _sideChannelSendTopicHandleDictionary[innerChannelSendTopicHandle];

            // Replace the send topic handle by the side handle
            TMessageSend messageSend2 = _replaceSendTopicHandleFunction(messageSend, sideChannelSendTopicHandle);

            // Send the buffer to the other side
            base.SendToSide(messageSend2);
        }
    }
}
