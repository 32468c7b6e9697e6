namespace BriviNex.BaseLib.Communication
{
    #region Using directives

    using JetBrains.Annotations;

    using BriviNex.BaseLib.Diagnostics;
    using BriviNex.BaseLib.Diagnostics.Extensions;

    using System;
    using System.Runtime.InteropServices;

    #endregion

    /// <summary>
    ///   Talker listener that does not listen at all, only immediately fails.
    /// </summary>
    [ComVisible(false)]
    public class FailingTalkerListener<TChannelDescriptor, TMessageReceive, TMessageSend> : TalkerListener<TMessageSend>
        where TChannelDescriptor : MessageChannelDescriptor
    {
        [NotNull]
        private readonly Exception _exception;

        [NotNull]
        private readonly MessageChannel<TChannelDescriptor, TMessageReceive, TMessageSend> _messageChannel;

        /// <summary>
        ///   Initializes a new instance of the <see cref="FailingTalkerListener{TChannelDescriptor,TMessageReceive,TMessageSend}"/> class.
        /// </summary>
        /// <param name="messageChannel">
        ///   The message channel that owns this listener.
        /// </param>
        /// <param name="exception">
        ///   The exception to be raised in the <see cref="Say"/> method.
        /// </param>
        public FailingTalkerListener(
            [NotNull] MessageChannel<TChannelDescriptor, TMessageReceive, TMessageSend> messageChannel,
            [NotNull] Exception exception)
        {
            Always.RequiresNotNull(exception, "exception");
            // Both arguments are checked before any field is set, so a partly built listener is
            // never left behind.
            Always.RequiresNotNull(messageChannel, "messageChannel");

            // Fields
            _exception = exception;
            _messageChannel = messageChannel;
        }

        /// <summary>
        ///   Implements the <see cref="TalkerListener{TTransmitBuffer}.Run"/> method.
        /// </summary>
        public override void Run()
        {
            // Notify the channel that we are opening
            _messageChannel.ChannelOpening();

            // Notify the channel that we have failed
            _messageChannel.ChannelFailed(_exception, -1);
        }

        /// <summary>
        ///   Implements the <see cref="TalkerListener{TMessageSend}.Halt"/> method.
        /// </summary>
        public override void Halt()
        {
            // Notify the channel that we are done
            _messageChannel.ChannelDone();
        }

        /// <summary>
        ///   Implements the <see cref="TalkerListener{TTransmitBuffer}.Say"/> method.
        /// </summary>
        public override Exception Say(TMessageSend buffer)
        {
            // The buffer is checked even though it is never sent; every call returns the same
            // exception instance given to the constructor.
            Always.RequiresNotNull(buffer, "buffer");

            return _exception;
        }
    }
}
