using System;
using System.Diagnostics;
using System.Runtime.InteropServices;
using JetBrains.Annotations;
using BriviNex.BaseLib.Diagnostics;
using BriviNex.BaseLib.OperationModel;
using BriviNex.BaseLib.Threading.Utilities;
using BriviNex.BaseLib.Timing;

namespace BriviNex.BaseLib.Communication.Internal
{
    /// <summary>
    /// A message channel based on a talker/listener pair.
    /// </summary>
    /// 
    /// <typeparam name="TChannelDescriptor">
    /// Type of the channel descriptor object, which is needed to open the message channel.
    /// </typeparam>
    /// <typeparam name="TMessageReceive">
    /// Type of the message buffer to receive.
    /// </typeparam>
    /// <typeparam name="TMessageSend">
    /// Type of the message buffer to send.
    /// </typeparam>
    [PublicAPI]
    [ComVisible(false)]
    public abstract class TalkerListenerMessageChannel<TChannelDescriptor, TMessageReceive, TMessageSend> :
        MessageChannelBase<TChannelDescriptor, TMessageReceive, TMessageSend>
        where TChannelDescriptor : MessageChannelDescriptor
    {
        /// <summary>
        /// Creates new <see cref="TalkerListener{TMessageSend}"/> to be used.
        /// </summary>
        /// <returns>
        /// The new <see cref="TalkerListener{TMessageSend}"/> object.
        /// </returns>
        // Ensures NotNull     Return
        // Modifies Nothing
        [NotNull]
        protected abstract TalkerListener<TMessageSend> NewTalkerListener();

        #region Private fields

        /// <summary>
        /// Null while the channel is closed; Open sets it and Close clears it, and IsStarted reads
        /// this field.
        /// </summary>
        [CanBeNull]
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private TalkerListener<TMessageSend>? _talkerListener;

        #endregion

        #region Construction and destruction

        /// <summary>
        /// Protected constructor.
        /// </summary>
        /// <param name="channelDescriptor">
        /// The object to use as a descriptor for the channel. Cannot be <c>null</c>.
        /// </param>
        /// <param name="timing">
        /// The <see cref="ITiming"/> object to use for scheduling. Cannot be <c>null</c>.
        /// </param>
        /// <param name="systemClock">
        /// The <see cref="ISystemClock"/> object to use for timestamps. Cannot be <c>null</c>.
        /// </param>
        /// <param name="serviceProvider">
        /// The service object through which additional services may be obtained. Cannot be <c>null</c>.
        /// </param>
        /// <exception cref="ArgumentNullException">
        /// <paramref name="channelDescriptor"/>, <paramref name="timing"/>, <paramref name="systemClock"/> or
        /// <paramref name="serviceProvider"/> is a <c>null</c> reference (<c>Nothing</c> in Visual Basic).
        /// </exception>
        // Requires NotNull    $channelDescriptor
        // Requires NotNull    $timing
        // Requires NotNull    $systemClock
        // Requires NotNull    $serviceProvider
        // Modifies Nothing
        protected TalkerListenerMessageChannel(
            [NotNull] TChannelDescriptor channelDescriptor,
            [NotNull] ITiming timing, [NotNull] ISystemClock systemClock,
            [NotNull] IServiceProvider serviceProvider)
            : base(
            Always.PassThroughNonNull(channelDescriptor, nameof(channelDescriptor)),
            Always.PassThroughNonNull(timing, nameof(timing)),
            Always.PassThroughNonNull(systemClock, nameof(systemClock)),
            Always.PassThroughNonNull(serviceProvider, nameof(serviceProvider)))
        {
        }

        #endregion

        #region Overridden members of MessageChannelBase

        /// <summary>
        /// Determines whether the built-in polling thread is already started.
        /// </summary>
        /// <returns>
        /// <c>true</c> if built-in polling thread is already started; otherwise, <c>false</c>.
        /// </returns>
        public bool IsStarted
        {
            // Reflects whether a talker/listener exists, not whether its thread is still running.
            get { return _talkerListener is not null; }
        }

        /// <summary>
        /// Closes the channel.
        /// </summary>
        public override void Close()
        {
            // Closing a channel that was never opened fails here, before the base close runs.
            Always.RequiresState(IsStarted);

            // Halt runs before Dispose so the background Run loop is stopped before its resources
            // are released.
            _talkerListener!.Halt();
            _talkerListener.Dispose();
            // Cleared before base.Close so that IsStarted is already false if the base close
            // throws.
            _talkerListener = null;

            base.Close();
        }

        /// <summary>
        /// Opens the channel.
        /// </summary>
        /// <remarks>
        /// After this operation returns, it is possible to start sending asynchronous subscription messages.
        /// </remarks>
        public override void Open()
        {
            // Opening twice would replace the talker/listener and leave the first thread running,
            // so it is rejected.
            Always.RequiresState(!IsStarted);

            // The base channel opens before the thread starts, so the Run loop never works against
            // an unopened base.
            base.Open();

            _talkerListener = CreateTalkerListener();

            // Run executes on a new thread, so Open returns as soon as that thread has been
            // started.
            System.Threading.Thread thread = ThreadFactory.Instance.Create(_talkerListener.Run);
            // A background thread does not keep the process alive if Close is never called.
            thread.IsBackground = true;
            // The name is derived from the calling thread, which helps match spawned threads to
            // their owner in a debugger.
            thread.Name = ThreadUtilities.FormatSpawnedThreadName(System.Threading.Thread.CurrentThread, "BriviNex.TalkerListener.Run");
            thread.Start();
        }

        /// <summary>
        /// Sends a message.
        /// </summary>
        /// <param name="message">
        /// The message to send. Cannot be <c>null</c>.
        /// </param>
        /// <returns>
        /// An object that is <c>null</c> if the action succeeded, or a non-Nothing value if an error
        /// occurred.
        /// </returns>
        /// <exception cref="ArgumentNullException">
        /// <paramref name="message"/> is a <c>null</c> reference (<c>Nothing</c> in Visual Basic).
        /// </exception>
        // Requires NotNull     $message
        // Requires NotDisposed
        // Requires Open -> IsStarted
        // Modifies Nothing
        [CanBeNull]
        public override Exception? SendMessage(TMessageSend message)
        {
            // Say gets a non-null message only; a send on a closed channel fails the next check
            // instead of dereferencing null.
            Always.RequiresNotNull(message!, nameof(message));
            Always.RequiresState(IsStarted);

            // Errors from the talker are returned, not thrown, so callers must check the result.
            return _talkerListener!.Say(message);
        }

        #endregion

        /// <summary>
        /// Sets up the specified talker/listener object.
        /// </summary>
        /// <param name="talkerListener">
        /// The talker/listener object to setup. Cannot be <c>null</c>.
        /// </param>
        /// <exception cref="ArgumentNullException">
        /// <paramref name="talkerListener"/> is a <c>null</c> reference (<c>Nothing</c> in Visual Basic).
        /// </exception>
        // Requires NotNull    $talkerListener
        // Modifies Nothing
        protected virtual void SetupTalkerListener([NotNull] TalkerListener<TMessageSend> talkerListener)
        {
            // The base implementation only validates; overrides configure the new object before
            // its thread starts.
            Always.RequiresNotNull(talkerListener, nameof(talkerListener));
        }

        /// <summary>
        /// Creation and setup are split so that derived classes supply the instance and may adjust
        /// it in a separate step.
        /// </summary>
        [NotNull]
        private TalkerListener<TMessageSend> CreateTalkerListener()
        {
            // Let derived classes create it
            TalkerListener<TMessageSend> talkerListener = NewTalkerListener();

            // Setup the listener
            SetupTalkerListener(talkerListener);

            // Setup is complete here, before Open hands the object to a new thread.
            return talkerListener;
        }
    }
}
