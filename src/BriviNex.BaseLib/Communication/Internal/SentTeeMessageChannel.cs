using System;
using System.Collections.Concurrent;
using System.Diagnostics;
using System.Runtime.InteropServices;
using JetBrains.Annotations;
using BriviNex.BaseLib.Annotations;
using BriviNex.BaseLib.Diagnostics;

namespace BriviNex.BaseLib.Communication.Internal
{
    /// <summary>
    /// Equivalent of ReceivedTeeMessageChannel - receives from <see cref="IMessageChannel"/>/<see cref="ITalker"/> and sends to <see cref="IListener"/>.
    /// </summary>
    [PublicAPI]
    [ComVisible(false)]
    [ExceptionContractAnnotation(true)]
    [ExceptionContractVerification(true)]
    public class SentTeeMessageChannel<TMessageReceive, TMessageSend> : ForwardingMessageChannel<TMessageReceive, TMessageSend>
    {
        #region Private fields

        /// <summary>
        /// Side channel that receives a copy of every sent message, error, completion, open and
        /// close; it is fixed at construction and never replaced.
        /// </summary>
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        [NotNull]
        private readonly IMessageChannel<TMessageReceive, TMessageSend> _sideMessageChannel;

        #endregion

        /// <summary>
        /// Constructor.
        /// </summary>
        /// <param name="innerMessageChannel">
        /// The inner <see cref="IMessageChannel{TMessageReceive, TMessageSend}"/> for this object (decorator)
        /// to be built upon and to which delegate all operations. Cannot be <c>null</c>.
        /// </param>
        /// <param name="sideMessageChannel">
        /// The side <see cref="IMessageChannel{TMessageReceive, TMessageSend}"/>, to which all actions
        /// will be delegated. Cannot be <c>null</c>.
        /// </param>
        /// <exception cref="ArgumentNullException">
        /// <paramref name="innerMessageChannel"/> or <paramref name="sideMessageChannel"/> is a <c>null</c> reference
        /// (<c>Nothing</c> in Visual Basic).
        /// </exception>
        // Requires NotNull    $innerMessageChannel
        // Requires NotNull    $sideMessageChannel
        [Throws(typeof(ArgumentNullException))]
        public SentTeeMessageChannel([NotNull] IMessageChannel<TMessageReceive, TMessageSend> innerMessageChannel,
            [NotNull] IMessageChannel<TMessageReceive, TMessageSend> sideMessageChannel)
            : base(Always.PassThroughNonNull(innerMessageChannel, nameof(innerMessageChannel)))
        {
            // The inner channel is checked in the base constructor call, so both arguments are
            // rejected before any field is set.
            Always.RequiresNotNull(sideMessageChannel, nameof(sideMessageChannel));

            _sideMessageChannel = sideMessageChannel;
        }

        /// <summary>
        /// Registers a message observer object. After this call, whenever the subscribed provider
        /// (i.e. <see cref="IMessageChannel{TMessageReceive, TMessageSend}"/>) sends a message, the
        /// <paramref name="observer"/> object will accept the message by calling its
        /// <see cref="IObserver{T}.OnNext "/> method of the observer.
        /// </summary>
        /// <param name="observer">
        /// The object that is to receive message notifications. Cannot be <c>null</c>.
        /// </param>
        /// <returns>
        /// An object that implements the <see cref="IDisposable"/> interface, and that will stop the notifications
        /// when disposed. This object cannot be <c>null</c>.
        /// </returns>
        /// <exception cref="ArgumentNullException">
        /// <paramref name="observer"/> is a <c>null</c> reference (<c>Nothing</c> in Visual Basic).
        /// </exception>
        // Requires NotNull    $observer
        // Ensures NotNull     Return
        [Throws(typeof(ArgumentNullException))]
        public override IDisposable Subscribe(IObserver<(long tickReceived, DateTimeOffset dateTimeOffsetReceived, TMessageReceive message, bool retain)> observer)
        {
            // The null check runs here so the argument exception comes from this wrapper rather
            // than from whatever the base subscription does.
            Always.RequiresNotNull(observer, nameof(observer));

            return base.Subscribe(observer);
        }

        /// <summary>
        /// Gets called when the object should process a new data value.
        /// </summary>
        /// <param name="value">
        /// The value to process. Cannot be <c>null</c>.
        /// </param>
        /// <exception cref="ArgumentNullException">
        /// <paramref name="value"/> is a <c>null</c> reference (<c>Nothing</c> in Visual Basic).
        /// </exception>
        // Requires NotNull     $value
        [Throws(typeof(ArgumentNullException))]
        public override void OnNext(TMessageSend value)
        {
            // The null check comes first so that a null message reaches neither the inner channel
            // nor the side channel.
            Always.RequiresNotNull(value, nameof(value));

            // Send to inner message channel.
            base.OnNext(value);
            // Tee to the side.
            SendToSide(value);
        }

        /// <summary>
        /// Gets called when an exception condition occurs.
        /// </summary>
        /// <param name="error">
        /// An object that provides additional information about the error. Cannot be <c>null</c>.
        /// </param>
        /// <exception cref="ArgumentNullException">
        /// <paramref name="error"/> is a <c>null</c> reference (<c>Nothing</c> in Visual Basic).
        /// </exception>
        // Requires NotNull     $error
        [Throws(typeof(ArgumentNullException))]
        public override void OnError(Exception? error)
        {
            // The parameter is declared nullable only to match the overridden signature; a null
            // error is still rejected here.
            Always.RequiresNotNull(error!, nameof(error));

            // The inner channel is notified first; if it throws, the side channel never sees the
            // error.
            base.OnError(error);
            _sideMessageChannel.OnError(error);
        }

        /// <summary>
        /// Gets called when the object concludes its work.
        /// </summary>
        [ThrowsNothing]
        public override void OnCompleted()
        {
            // Completion follows the same order as errors: inner channel first, then the side.
            base.OnCompleted();
            _sideMessageChannel.OnCompleted();
        }

        /// <summary>
        /// Closes the channel.
        /// </summary>
        /// <exception cref="InvalidOperationException">
        /// The object is not open.</exception>
        [Throws(typeof(InvalidOperationException))]
        public override void Close()
        {
            // IsOpen is checked before either channel is touched, so closing twice fails without
            // closing the side channel a second time.
            Always.RequiresState(IsOpen, "Sent tee message channel is not open.");

            // If the inner close throws, the side channel stays open, and the two can fall out of
            // step.
            base.Close();
            _sideMessageChannel.Close();
        }

        /// <summary>
        /// Opens the channel.
        /// </summary>
        /// <exception cref="InvalidOperationException">
        /// The object is already open.</exception>
        [Throws(typeof(InvalidOperationException))]
        public override void Open()
        {
            // Mirrors Close: the state check precedes both calls, and the inner channel opens
            // first.
            Always.RequiresState(!IsOpen, "Sent tee message channel is already open.");

            base.Open();
            _sideMessageChannel.Open();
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
        protected virtual void SendToSide([NotNull] TMessageSend messageSend)
        {
            // Derived classes override this to rewrite the message before it goes to the side; the
            // base version forwards it unchanged.
            _sideMessageChannel.OnNext(Always.PassThroughNonNull(messageSend, nameof(messageSend)));
        }
    }
}
