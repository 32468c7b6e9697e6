/*
 * Watches the gap between messages accepted by a wrapped processor and reports through callbacks
 * when the gap exceeds the configured receive timeout, when it clears, and when a message is
 * dropped for a parse error. An incoming value whose origin and buffer are both null starts
 * monitoring by recording its tick and arming a one-shot timer. Each accepted message then
 * measures its gap from the previous one and rearms the timer, and completion or error disables
 * it. With Timeout.Infinite, no timer is armed and no timeout or cleared callbacks are made, while
 * messages and events still pass through.
 */
using System;
using System.Diagnostics;
using System.Diagnostics.Contracts;
using System.Threading;
using BriviNex.BaseLib.Diagnostics;
using BriviNex.BaseLib.OperationModel;
using BriviNex.BaseLib.OperationModel.Generic.Internal;
using BriviNex.BaseLib.Threading;
using BriviNex.BaseLib.Threading.Extensions;
using BriviNex.BaseLib.Timing;
using JetBrains.Annotations;
using BriviNex.EasyOpc.UA.Sdk.PubSub;

namespace BriviNex.EasyOpc.UA.Sdk.PubSub.Internal
{
    // ReSharper disable once ClassWithVirtualMembersNeverInherited.Global
    /// <summary>
    /// Imposes message receive timeout on a network message processor.
    /// </summary>
    internal class MessageReceiveTimeoutImposingNetworkMessageProcessor : ForwardingNetworkMessageProcessor
    {
        #region Private Fields

        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        [NotNull]
        private readonly ITimerAbstraction _messageReceiveTimer;

        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        [NotNull]
        private readonly ITiming _timing;

        /// <summary>
        /// Holds -1 until Activate or the first accepted message writes a real tick; after that it
        /// holds the tick from the latest of those calls.
        /// </summary>
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private long _lastMessageReceiveTick = -1;

        #endregion

        #region Constructors

        /// <summary>
        /// Constructor.
        /// </summary>
        public MessageReceiveTimeoutImposingNetworkMessageProcessor([NotNull] INetworkMessageProcessor innerNetworkMessageProcessor, [NotNull] ITiming timing, [NotNull] IMessageReceiveTimeoutCallbacks messageReceiveTimeoutCallbacks) :
            base(Check.PassThroughNonNull(innerNetworkMessageProcessor, nameof(innerNetworkMessageProcessor)))
        {
            MessageReceiveTimeoutCallbacks = messageReceiveTimeoutCallbacks;
            _timing = timing;
            _messageReceiveTimer = _timing.CreateTimer(MessageReceiveTimerCallback);
        }

        #endregion

        #region Public Methods

        // ReSharper disable InconsistentNaming
        public override void OnCompleted()
        {
            base.OnCompleted();
            // The timer is disabled after the inner processor has handled completion, so it is not
            // left armed once the stream has ended.
            Passivate();
        }

        public override void OnError(Exception error)
        {
            base.OnError(error);
            Passivate();
        }

        public override void OnNext((long TickReceived, DateTimeOffset DateTimeOffsetReceived, (object? Origin, byte[]? Buffer, bool Retain, bool Compressed) NetworkMessage) value)
        {
            (long TickReceived, DateTimeOffset DateTimeOffsetReceived, (object? Origin, byte[]? Buffer, bool Retain, bool Compressed) NetworkMessage) subscribeData = value;
            var tickActivated = subscribeData.TickReceived;
            var publisherId = subscribeData.NetworkMessage.Origin;
            var bufferReceived = subscribeData.NetworkMessage.Buffer;
            // A value with neither origin nor buffer starts timing from its receive tick; like any
            // other value, it is still forwarded below.
            if ((publisherId == null) && (bufferReceived == null))
            {
                Activate(tickActivated);
            }
            base.OnNext(value);
        }
        // ReSharper restore InconsistentNaming

        #endregion

        protected bool InMessageReceiveTimeout { get; private set; }

        [NotNull]
        protected IMessageReceiveTimeoutCallbacks MessageReceiveTimeoutCallbacks { get; }

        #region Protected methods

        protected override void InnerNetworkMessageProcessorOnMessageAccepted(
            object sender, ValueEventArgs<NetworkMessage> e)
        {
            var tickReceived = e.Value.TickReceivedOrGenerated;
            // The previous tick is read before being overwritten, since the reported gap is this
            // message's tick minus the prior one; with a prior tick of 1000, this tick at 1700 and
            // a 500-tick timeout that IsIntervalOver judges exceeded, the callback gets 700.
            var lastReceiveTick = _lastMessageReceiveTick;
            _lastMessageReceiveTick = tickReceived;

            if (MessageReceiveTimeoutCallbacks.MessageReceiveTimeout != Timeout.Infinite)
            {
                if (!InMessageReceiveTimeout && TickCountUtilities.IsIntervalOver(lastReceiveTick, MessageReceiveTimeoutCallbacks.MessageReceiveTimeout, tickReceived))
                {
                    InMessageReceiveTimeout = true;
                    MessageReceiveTimeoutCallbacks.OnMessageReceiveTimeout(this, tickReceived - lastReceiveTick);
                }
                else
                {
                    // Any accepted message that does not start a new timeout reports cleared,
                    // including one arriving while the flag is already set, so the first message
                    // after a timer-raised timeout clears it.
                    InMessageReceiveTimeout = false;
                    MessageReceiveTimeoutCallbacks.OnMessageReceiveTimeoutCleared(this);
                }

                // Rearms the timer from this tick, so if no further message arrives within the
                // timeout, the timer callback reports one.
                StartMessageReceiveTimer(tickReceived);
            }

            base.InnerNetworkMessageProcessorOnMessageAccepted(sender, e);
        }

        protected override void InnerNetworkMessageProcessorOnParsingFailed(object sender,
            OperationEventArgs e)
        {
            // The drop is reported before the failure event is forwarded, so the callbacks see it
            // ahead of any ParsingFailed listeners.
            MessageReceiveTimeoutCallbacks.OnMessageDroppedWithError(this, new OperationResult(e));
            base.InnerNetworkMessageProcessorOnParsingFailed(sender, e);
        }
        #endregion

        #region Private methods

        private void Activate(long tickActivated)
        {
            _lastMessageReceiveTick = tickActivated;

            if (MessageReceiveTimeoutCallbacks.MessageReceiveTimeout != Timeout.Infinite)
            {
                StartMessageReceiveTimer(tickActivated);
            }
        }

        private void MessageReceiveTimerCallback([CanBeNull] object? state)
        {
            // -1 tells the callback that the timeout came from the timer, not from a measured gap;
            // InMessageReceiveTimeout is set so the next message clears the timeout.
            InMessageReceiveTimeout = true;
            MessageReceiveTimeoutCallbacks.OnMessageReceiveTimeout(this, -1);
        }

        private void Passivate()
        {
            _messageReceiveTimer.Disable();
        }

        private void StartMessageReceiveTimer(long tickCount)
        {
            var timeout = MessageReceiveTimeoutCallbacks.MessageReceiveTimeout;
            // Both callers store tickCount into _lastMessageReceiveTick just before calling, so
            // the due time is measured from the tick just recorded.
            var dueTime = TickCountUtilities.TimeoutSince(_lastMessageReceiveTick, timeout, tickCount);
            _messageReceiveTimer.Once(dueTime);
        }
        #endregion
    }
}
