using System;
using System.Diagnostics;
using System.Runtime.InteropServices;
using System.Threading;
using JetBrains.Annotations;
using BriviNex.BaseLib.Diagnostics;
using BriviNex.BaseLib.Timing;

namespace BriviNex.BaseLib.Communication
{
    /// <summary>
    /// Represents a message channel whose receiving side runs on a thread of its own.
    /// </summary>
    /// <typeparam name="TChannelDescriptor">The type of the channel descriptor.</typeparam>
    /// <typeparam name="TMessageReceive">The type of the message receive.</typeparam>
    /// <typeparam name="TMessageSend">The type of the message send.</typeparam>
    [ComVisible(false)]
    public abstract class
        TalkerListenerMessageChannel<TChannelDescriptor, TMessageReceive, TMessageSend>
            : MessageChannel<TChannelDescriptor, TMessageReceive, TMessageSend>
                where TChannelDescriptor : MessageChannelDescriptor
    {
        /// <summary>
        /// Initializes a new instance of the
        /// <see cref="TalkerListenerMessageChannel{TChannelDescriptor, TMessageReceive, TMessageSend}"/> class.
        /// </summary>
        /// <param name="channelDescriptor">A channel descriptor.</param>
        /// <param name="timing">Object to perform timing functions.</param>
        /// <param name="serviceProvider">Service to obtain named objects from.</param>
        protected TalkerListenerMessageChannel([NotNull] TChannelDescriptor channelDescriptor,
            [NotNull] ITiming timing, [NotNull] IServiceProvider serviceProvider)
            : base(Always.PassThroughNonNull(channelDescriptor, nameof(channelDescriptor)),
                Always.PassThroughNonNull(timing, nameof(timing)),
                Always.PassThroughNonNull(serviceProvider, nameof(serviceProvider)))
        {
        }


        /// <summary>
        /// Creates a new specific talker-listener.
        /// </summary>
        /// <returns>
        /// The specific talker-listener.
        /// </returns>
        [NotNull]
        protected abstract TalkerListener<TMessageSend> NewTalkerListener();


        /// <summary>
        /// Indicates whether the channel has been started.
        /// </summary>
        /// <value>
        /// <c>true</c> if channel has been started; otherwise, <c>false</c>.
        /// </value>
        public bool IsStarted
        {
            // Started means a talker-listener exists. It says nothing about whether Run has begun
            // or whether the connection is up.
            get { return _talkerListener != null; }
        }


        /// <summary>
        /// Requests the channel to close.
        /// </summary>
        public override void Close()
        {
            Always.Requires<InvalidOperationException>(IsStarted);

            Debug.Assert(_talkerListener != null);

            // Halt comes before Dispose so that Run is told to stop first. Close does not wait for
            // the receive thread to return.
            _talkerListener.Halt();
            _talkerListener.Dispose();
            // Clearing the field makes IsStarted false, so SendMessage is refused and Open may be
            // called again.
            _talkerListener = null;

            base.Close();
        }


        /// <summary>
        /// Requests the channel to open: to start to asynchronously receive messages.
        /// </summary>
        /// <exception cref="InvalidOperationException">
        /// Channel is already open.
        /// </exception>
        public override void Open()
        {
            Always.Requires<InvalidOperationException>(!IsStarted);

            // The send count is reset before the talker-listener exists. If creating it throws,
            // the channel stays not started.
            base.Open();

            // The field is assigned before the thread starts, so SendMessage works at once,
            // possibly before Run has begun.
            _talkerListener = CreateTalkerListener();

            // Start the receiving thread
            Thread thread = new(_talkerListener.Run) {IsBackground = true};
            // A background thread does not keep the process alive. Run has to handle its own
            // exceptions, because an exception that escapes a thread's start method ends the
            // process.
            thread.Start();
        }


        /// <summary>
        /// Sends the message.
        /// </summary>
        /// <param name="message">The message to be sent.</param>
        /// <returns>An exception, or null when there was no error.</returns>
        /// <exception cref="InvalidOperationException">
        /// Channel is not open.
        /// </exception>
        /// <remarks>
        /// <para>When this method is called, the channel is still in its open state. How long it will stay that way, is
        /// uncertain.</para>
        /// <para>The progress of sending messages can be monitored, e.g. using an observer.</para>
        /// </remarks>
        public override Exception? SendMessage(TMessageSend message)
        {
            Always.RequiresNotNull(message, nameof(message));
            Always.Requires<InvalidOperationException>(IsStarted);

            Debug.Assert(message != null);
            Debug.Assert(_talkerListener != null);

            // Say runs on the sender's thread, concurrently with Run on the receive thread.
            return _talkerListener.Say(message);
        }


        /// <summary>
        /// Allows the derived class to do anything to the specific talker-listener right after it has been created, before it is used.
        /// </summary>
        /// <param name="talkerListener">The specific talker-listener.</param>
        protected virtual void SetupTalkerListener([NotNull] TalkerListener<TMessageSend> talkerListener)
        {
            Always.RequiresNotNull(talkerListener, nameof(talkerListener));
        }


        /// <summary>
        /// Creates a new specific talker-listener, and sets it up.
        /// </summary>
        /// <returns>
        /// The specific talker-listener.
        /// </returns>
        [NotNull]
        private TalkerListener<TMessageSend> CreateTalkerListener()
        {
            TalkerListener<TMessageSend> talkerListener = NewTalkerListener();
            // Setup runs before Open starts the thread, so Run always sees the configured
            // instance.
            SetupTalkerListener(talkerListener);
            return talkerListener;
        }


        /// <summary>
        /// The object performing the talking and listening function.
        /// </summary>
        [CanBeNull]
        private TalkerListener<TMessageSend>? _talkerListener;
    }
}
