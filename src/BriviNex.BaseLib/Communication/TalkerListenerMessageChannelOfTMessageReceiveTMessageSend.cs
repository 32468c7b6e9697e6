using BriviNex.BaseLib.Communication.Internal;
namespace BriviNex.BaseLib.Communication
{
    using BriviNex.BaseLib.Diagnostics;
    using BriviNex.BaseLib.Threading;

    /// <summary>
    /// Defines a base class for all message channels utilizing a <see cref="TalkerListener{TIn}"/>.
    /// </summary>
    /// <typeparam name="TMessageReceive">Type of the messages received.</typeparam>
    /// <typeparam name="TMessageSend">Type of the messages sent.</typeparam>
    /// <remarks>
    /// At least one of <see cref="CanReceive"/> and <see cref="CanSend"/> must be true.
    /// </remarks>
    [System.Runtime.InteropServices.ComVisible(false)]
    public abstract class TalkerListenerMessageChannel<TMessageReceive, TMessageSend> :
        MessageChannel<TMessageReceive, TMessageSend>
    {
        /// <summary>
        /// When implemented in a derived class, initializes a new instance of <see cref="TalkerListenerMessageChannel{TMessageReceive,TMessageSend}"/>.
        /// </summary>
        /// <param name="canReceive">Tells if the channel can receive.</param>
        /// <param name="canSend">Tells if the channel can send.</param>
        protected TalkerListenerMessageChannel(bool canReceive, bool canSend)
        {
            // Neither flag is checked here, so a channel with both false can be built despite the
            // class remark.
            CanReceive = canReceive;
            CanSend = canSend;
        }

        /// <summary>
        /// Tells if the channel can receive.
        /// </summary>
        public bool CanReceive { get; }

        /// <summary>
        /// Tells if the channel can send.
        /// </summary>
        public bool CanSend { get; }

        /// <summary>
        /// Tells if the channel has been started.
        /// </summary>
        public bool IsStarted => _talkerListener != null;

        /// <summary>
        /// Closes the channel.
        /// </summary>
        public override void Close()
        {
            // Close without a prior Open throws InvalidOperationException.
            Always.RequiresCore<System.InvalidOperationException>(IsStarted);

            // Halt runs before Dispose so the TalkerListener can report its closing state while
            // still usable.
            _talkerListener.Halt();
            _talkerListener.Dispose();
            // Clearing the field makes IsStarted false, which allows Open to be called again
            // later.
            _talkerListener = null;

            base.Close();
        }

        /// <summary>
        /// Opens the channel.
        /// </summary>
        public override void Open()
        {
            // Opening twice throws; Close must come between two Open calls.
            Always.RequiresCore<System.InvalidOperationException>(!IsStarted);

            // The base call resets SendMessageCount before the new TalkerListener can send
            // anything.
            base.Open();

            // The field is set before the thread starts, so IsStarted is already true and
            // SendMessage is accepted while Run is still starting.
            _talkerListener = CreateTalkerListener();

            // Run executes on a new foreground thread, so a TalkerListener whose Run never returns
            // keeps the process alive.
            System.Threading.Thread thread = new System.Threading.Thread(_talkerListener.Run);
            thread.Start();
        }

        /// <summary>
        /// Sends a buffer to the remote peer.
        /// </summary>
        /// <returns>Null if the send operation succeeds; otherwise, an exception describing the failure.</returns>
        /// <param name="message">The message to send.</param>
        /// <remarks>
        /// See <see cref="MessageChannel{TMessageReceive, TMessageSend}.SendMessage"/> for more details.
        /// </remarks>
        public override System.Exception SendMessage(TMessageSend message)
        {
            Always.RequiresNotNull(message, nameof(message));
            // Sending on a closed channel throws instead of returning an exception.
            Always.RequiresCore<System.InvalidOperationException>(IsStarted);

            if (!CanSend)
            {
                // A receive-only channel throws here; the failure is not returned or reported
                // through SendMessageFailure.
                throw new System.NotSupportedException();
            }

            // The TalkerListener decides whether this is synchronous; null means success or only
            // that the request was scheduled.
            return _talkerListener.Say(message);
        }

        // ! PROTECTED !

        /// <summary>
        /// Called to create a new <see cref="TalkerListener{TIn}"/>.
        /// </summary>
        /// <remarks>
        /// Subclasses must override this method, to provide a new instance of <see cref="TalkerListener{TMessageSend}"/>.
        /// </remarks>
        [JetBrains.Annotations.NotNull]
        protected abstract TalkerListener<TMessageSend> NewTalkerListener();

        /// <summary>
        /// When overridden in a derived class, performs any custom setup work over the Talker-Listener instance.
        /// </summary>
        /// <param name="talkerListener">The Talker-Listener instance.</param>
        protected virtual void SetupTalkerListener([JetBrains.Annotations.NotNull] TalkerListener<TMessageSend> talkerListener)
        {
            // Overrides should call this base so the null check still applies.
            Always.RequiresNotNull(talkerListener, nameof(talkerListener));
        }

        // ! PRIVATE !

        /// <summary>
        /// Creates a new <see cref="TalkerListener{TIn}"/>.
        /// </summary>
        [JetBrains.Annotations.NotNull]
        private TalkerListener<TMessageSend> CreateTalkerListener()
        {
            // Every Open gets a new instance from the subclass, because Close disposes the
            // previous one.
            TalkerListener<TMessageSend> talkerListener = NewTalkerListener();
            // Setup runs before the thread is started, so overrides can configure the
            // TalkerListener without racing its Run method.
            this.SetupTalkerListener(talkerListener);
            return talkerListener;
        }

        /// <summary>
        /// Null while closed; IsStarted is derived from this field alone.
        /// </summary>
        [JetBrains.Annotations.CanBeNull]
        private TalkerListener<TMessageSend> _talkerListener;
    }
}
