using BriviNex.BaseLib.Communication.Internal;
namespace BriviNex.BaseLib.Communication
{
    using BriviNex.BaseLib.Diagnostics;

    /// <summary>
    /// Implements a Talker-Listener whose <see cref="Say"/> function always fails.
    /// </summary>
    /// <typeparam name="TMessageSend">Type of the buffer of the messages being sent.</typeparam>
    /// <typeparam name="TMessageReceive">Type of the messages being received.</typeparam>
    [System.Runtime.InteropServices.ComVisible(false)]
    public class FailureTalkerListener<TMessageReceive, TMessageSend> : TalkerListener<TMessageSend>
    {
        /// <summary>
        /// Returned by every call to Say and reported once through ChannelFailed when Run executes.
        /// </summary>
        [JetBrains.Annotations.NotNull]
        private readonly System.Exception _exception;

        [JetBrains.Annotations.NotNull]
        private readonly MessageChannel<TMessageReceive, TMessageSend> _messageChannel;

        /// <summary>
        /// Initializes a new instance of the <see cref="FailureTalkerListener{TMessageReceive, TMessageSend}"/> class.
        /// </summary>
        /// <param name="messageChannel">The message channel this instance serves.</param>
        /// <param name="exception">The exception <see cref="Say"/> function always fails with.</param>
        /// <include file='Instantiation.xdoc' path='instantiation/*[parent::instantiation/@class="FailureTalkerListener" and parent::instantiation/@location="parameterized"]' />
        public FailureTalkerListener([JetBrains.Annotations.NotNull] MessageChannel<TMessageReceive, TMessageSend> messageChannel,
            [JetBrains.Annotations.NotNull] System.Exception exception)
        {
            // Both arguments are checked before either field is assigned, so a failed check leaves
            // no half-built instance.
            Always.RequiresNotNull(exception, nameof(exception));
            Always.RequiresNotNull(messageChannel, nameof(messageChannel));

            _exception = exception;
            _messageChannel = messageChannel;
        }

        // ! IMPLEMENTATION !

        /// <remarks>Called by the environment.</remarks>
        public override void Run()
        {
            // Reporting Connecting before the failure gives observers the same state sequence a
            // real channel produces, Connecting then Disconnected.
            _messageChannel.ChannelOpening();
            // A retrial delay of -1 means no retrial is scheduled, so users are told not to
            // reconnect to a channel that can never succeed.
            _messageChannel.ChannelFailed(_exception, -1);
        }

        /// <remarks>Called by the environment.</remarks>
        public override void Halt()
        {
            // Halt only reports Disconnected; there is no thread or socket here to stop.
            _messageChannel.ChannelDone();
        }

        /// <remarks>Called by the environment.</remarks>
        public override System.Exception Say(TMessageSend buffer)
        {
            // The null check still applies so callers see the same precondition as a working
            // channel, even though the buffer is never used.
            Always.RequiresNotNull(buffer, nameof(buffer));

            // The exception is returned rather than thrown, which makes MessageChannel.OnNext
            // raise SendMessageFailure for every send.
            return _exception;
        }
    }
}
