namespace BriviNex.BaseLib.Communication
{
    using System;
    using System.Collections.Generic;
    using System.Threading.Tasks;
    using BriviNex.BaseLib.Collections.Generic;
    using BriviNex.BaseLib.Collections.Generic.Internal;
    using BriviNex.BaseLib.Diagnostics;
    using BriviNex.BaseLib.OperationModel;
    using BriviNex.BaseLib.Threading.Utilities;

    /// <summary>
    /// Defines a base class for all message channels.
    /// </summary>
    /// <typeparam name="TMessageReceive">Type of the messages received.</typeparam>
    /// <typeparam name="TMessageSend">Type of the messages sent.</typeparam>
    [System.Runtime.InteropServices.ComVisible(false)]
    public abstract class MessageChannel<TMessageReceive, TMessageSend> :
        IObservable<(long tickReceived, TMessageReceive message)>, IObserver<TMessageSend>
    {
        /// <summary>
        /// Occurs when the connected condition between the local and remote peer has changed.
        /// </summary>
        [field: NonSerialized]
        public event ConnectedConditionChangedEventHandler ConnectedConditionChanged;

        /// <summary>
        /// Occurs when an observer callback called from <see cref="MessageReceived"/> throws an exception.
        /// </summary>
        /// <remarks>
        /// The exception from a callback is not propagated, and this event is raised instead.
        /// </remarks>
        [field: NonSerialized]
        public event FailureEventHandler ObserverFailure;

        /// <summary>
        /// Occurs when the opening of the channel has failed.
        /// </summary>
        [field: NonSerialized]
        public event FailureEventHandler OpenFailure;

        /// <summary>
        /// Occurs when receiving a new message has failed.
        /// </summary>
        [field: NonSerialized]
        public event FailureEventHandler ReceiveMessageFailure;

        /// <summary>
        /// Occurs when sending a new message has failed.
        /// </summary>
        [field: NonSerialized]
        public event FailureEventHandler SendMessageFailure;

        /// <summary>
        /// Sends a buffer to the remote peer.
        /// </summary>
        /// <returns>Null if the send operation succeeds; otherwise, an exception describing the failure.</returns>
        /// <param name="message">The message to send.</param>
        /// <remarks>
        /// <para>
        /// This method is usually asynchronous and only schedules the request.
        /// When it fails, the <see cref="SendMessageFailure"/> event is raised.
        /// If it is synchronous, then it returns the value of the failure, if any.
        /// </para>
        /// </remarks>
        [JetBrains.Annotations.CanBeNull]
        public abstract Exception SendMessage([JetBrains.Annotations.NotNull] TMessageSend message);

        /// <summary>
        /// Gets the number of sent messages since opening of the channel.
        /// </summary>
        public long SendMessageCount { get; private set; }

        // ! PROTECTED METHODS !

        /// <summary>
        /// Called by the subclass to indicate that a catastrophic error has occurred on the channel.
        /// </summary>
        /// <param name="error">The error that has occurred.</param>
        /// <remarks>
        /// This method tells all the subscribed observers an error has occurred, method <see cref="IObserver{T}.OnError"/>.
        /// </remarks>
        protected void CatastrophicError([JetBrains.Annotations.NotNull] System.Exception error)
        {
            // Every observer's OnError is called, and each callback's exception is caught and
            // reported through ObserverFailure rather than propagated.
            Always.RequiresNotNull(error, nameof(error));

            // The set is copied under the lock and walked outside it, so a callback may
            // unsubscribe from any thread without waiting for dispatch to end.
            List<IObserver<(long tickReceived, TMessageReceive message)>> observers;
            lock (_observers)
            {
                observers = new List<IObserver<(long tickReceived, TMessageReceive message)>>(_observers);
            }

            // Observers are notified concurrently and in no fixed order, so an observer must
            // not rely on being told before or after another.
            Parallel.ForEach(observers, observer => ObserverOnError(error, observer));
        }

        /// <summary>
        /// Called by subclasses to indicate that receiving a message failed.
        /// </summary>
        /// <param name="exception">The exception that represents the failure to receive a message.</param>
        protected void ReceiveMessageFailed([JetBrains.Annotations.NotNull] System.Exception exception)
        {
            Always.RequiresNotNull(exception, nameof(exception));

            OnReceiveMessageFailure(new FailureEventArgs(exception));
        }

        // ! PUBLIC METHODS !

        /// <summary>
        /// Called by subclasses to indicate that the channel is being closed.
        /// </summary>
        public void ChannelClosing()
        {
            // Alternatively, we could use Rx for this, by emitting ConnectionState events on a separate IObservable property.
            // Since now, we are using the established event pattern.

            OnConnectedConditionChanged(
                new ConnectedConditionChangedEventArgs { ConnectionState = CommunicationConnectionState.Disconnecting });
        }

        /// <summary>
        /// Called by subclasses to indicate that the channel is closed.
        /// </summary>
        public void ChannelDone()
        {
            OnConnectedConditionChanged(
                new ConnectedConditionChangedEventArgs { ConnectionState = CommunicationConnectionState.Disconnected });
        }

        /// <summary>
        /// Called by subclasses to indicate that the channel has failed.
        /// </summary>
        /// <param name="exception">The exception that caused the failure.</param>
        /// <param name="retrialDelay">The timeout for which the user of the message channel should wait before retrying
        /// the connection. This value is passed to <see cref="ConnectedConditionChanged"/> event arguments.
        /// If it equals -1, no retrial is scheduled (infinite timeout).</param>
        public void ChannelFailed([JetBrains.Annotations.NotNull] System.Exception exception, int retrialDelay)
        {
            Always.RequiresNotNull(exception, nameof(exception));
            // The delay must pass TimeoutUtilities.IsValidTimeout; -1 is documented as the value
            // meaning no retrial.
            Always.Requires(TimeoutUtilities.IsValidTimeout(retrialDelay));

            // The state change is raised before OpenFailure, so handlers of
            // ConnectedConditionChanged see Disconnected, with the exception and retrial delay,
            // first.
            OnConnectedConditionChanged(new ConnectedConditionChangedEventArgs
            {
                ConnectionState = CommunicationConnectionState.Disconnected,
                Exception = exception,
                RetrialDelay = retrialDelay});

            // Every channel failure is also reported as an open failure, even when the channel had
            // reached Connected earlier.
            OpenFailed(exception);
        }

        /// <summary>
        /// Called by subclasses to indicate that the channel is opening.
        /// </summary>
        public void ChannelOpening()
        {
            OnConnectedConditionChanged(
                new ConnectedConditionChangedEventArgs { ConnectionState = CommunicationConnectionState.Connecting });
        }

        /// <summary>
        /// Called by subclasses to indicate that the channel is ready for use.
        /// </summary>
        public void ChannelReady()
        {
            OnConnectedConditionChanged(
                new ConnectedConditionChangedEventArgs { ConnectionState = CommunicationConnectionState.Connected });
        }

        /// <summary>
        /// Called by subclasses to indicate that receiving a message failed.
        /// </summary>
        /// <param name="exception">The exception describing the failure.</param>
        public void ChannelReceiveFailure([JetBrains.Annotations.NotNull] System.Exception exception)
        {
            Always.RequiresNotNull(exception, nameof(exception));

            // This public entry point only forwards to the protected ReceiveMessageFailed, so the
            // TalkerListener and other outside code can report receive errors.
            ReceiveMessageFailed(exception);
        }

        /// <summary>
        /// Closes the channel.
        /// </summary>
        public virtual void Close()
        {
        }

        /// <summary>
        /// Dispatches the received message to all observers.
        /// </summary>
        /// <param name="tickReceived">The tick marking the receive moment of the message received.</param>
        /// <param name="message">The received message.</param>
        /// <remarks>
        /// Calls the <see cref="IObserver{T}.OnNext"/> method of every observer.
        /// </remarks>
        public void MessageReceived(long tickReceived, [JetBrains.Annotations.NotNull] TMessageReceive message)
        {
            Always.RequiresNotNull(message, nameof(message));

            // The set is copied under the lock and walked outside it, so an observer may
            // unsubscribe from within its callback.
            List<IObserver<(long tickReceived, TMessageReceive message)>> observers;
            lock (_observers)
            {
                observers = new List<IObserver<(long tickReceived, TMessageReceive message)>>(_observers);
            }

            // Observers run in parallel, so one message can be processed by several observers
            // at once, and an observer's exception does not stop the others.
            Parallel.ForEach(observers, observer =>
                ObserverOnNext((tickReceived, message), observer));
        }

        /// <summary>
        /// Raises the <see cref="ConnectedConditionChanged"/> event.
        /// </summary>
        /// <param name="connectedConditionChangedEventArgs">The event arguments.</param>
        public void OnConnectedConditionChanged(
            [JetBrains.Annotations.NotNull] ConnectedConditionChangedEventArgs connectedConditionChangedEventArgs)
        {
            Always.RequiresNotNull(connectedConditionChangedEventArgs, nameof(connectedConditionChangedEventArgs));

            // The handler list is read once, so a handler removed on another thread during the
            // call may still be invoked this time.
            ConnectedConditionChanged?.Invoke(this, connectedConditionChangedEventArgs);
        }

        /// <summary>
        /// When implemented in a subclass, opens the channel.
        /// </summary>
        public virtual void Open()
        {
            // The send counter restarts at every open, so SendMessageCount counts only messages
            // since the latest Open.
            SendMessageCount = 0;
        }

        /// <summary>
        /// Notifies that the opening of the channel has failed.
        /// </summary>
        /// <param name="exception">The exception to notify.</param>
        public void OpenFailed([JetBrains.Annotations.NotNull] System.Exception exception)
        {
            Always.RequiresNotNull(exception, nameof(exception));

            OnOpenFailure(new FailureEventArgs(exception));
        }

        // ! PRIVATE METHODS !

        /// <summary>
        /// Raises the <see cref="ReceiveMessageFailure"/> event.
        /// </summary>
        /// <param name="failureEventArgs">The event arguments.</param>
        private void OnReceiveMessageFailure([JetBrains.Annotations.NotNull] FailureEventArgs failureEventArgs)
        {
            // With no subscribers the failure is dropped silently.
            ReceiveMessageFailure?.Invoke(this, failureEventArgs);
        }

        /// <summary>
        /// Contains the invariants of this class.
        /// </summary>
        [JetBrains.Annotations.UsedImplicitly]
        private void ObjectInvariant()
        {
        }

        /// <summary>
        /// Called by the <see cref="ObserverOnError"/> and <see cref="ObserverOnNext"/> methods when
        /// the observer callback has failed.
        /// </summary>
        /// <param name="exception">The exception that represents the failure to receive a message.</param>
        private void ObserverFailed([JetBrains.Annotations.NotNull] System.Exception exception)
        {
            // Runs on a Parallel.ForEach worker thread, so ObserverFailure handlers can be invoked
            // concurrently from several threads.
            OnObserverFailure(new FailureEventArgs(exception));
        }

        /// <summary>
        /// Tells an error to the observer and deals with the possible exception from its callback.
        /// </summary>
        /// <param name="error">The error to tell.</param>
        /// <param name="observer">The observer to notify.</param>
        private void ObserverOnError([JetBrains.Annotations.NotNull] System.Exception error,
            [JetBrains.Annotations.NotNull] IObserver<(long tickReceived, TMessageReceive message)> observer)
        {
            try
            {
                observer.OnError(error);
            }
            catch (System.Exception exception)
            {
                // Swallowing the exception keeps Parallel.ForEach from collecting it into an
                // AggregateException and ending dispatch for the rest of the observers.
                ObserverFailed(exception);
            }
        }

        /// <summary>
        /// Notifies a new value to the observer and deals with the possible exception from its callback.
        /// </summary>
        /// <param name="value">The value to notify.</param>
        /// <param name="observer">The observer to notify.</param>
        private void ObserverOnNext((long tickReceived, TMessageReceive message) value,
            [JetBrains.Annotations.NotNull] IObserver<(long tickReceived, TMessageReceive message)> observer)
        {
            try
            {
                observer.OnNext(value);
            }
            catch (System.Exception exception)
            {
                // Same reason as in ObserverOnError: one failing observer must not stop delivery
                // to the others or throw back into the receiving code.
                ObserverFailed(exception);
            }
        }

        /// <summary>
        /// Raises the <see cref="ObserverFailure"/> event.
        /// </summary>
        /// <param name="failureEventArgs">The event arguments.</param>
        private void OnObserverFailure([JetBrains.Annotations.NotNull] FailureEventArgs failureEventArgs)
        {
            // When no handler is attached, observer exceptions are lost entirely.
            ObserverFailure?.Invoke(this, failureEventArgs);
        }

        /// <summary>
        /// Raises the <see cref="OpenFailure"/> event.
        /// </summary>
        /// <param name="failureEventArgs">The event arguments.</param>
        private void OnOpenFailure([JetBrains.Annotations.NotNull] FailureEventArgs failureEventArgs)
        {
            OpenFailure?.Invoke(this, failureEventArgs);
        }

        /// <summary>
        /// Raises the <see cref="SendMessageFailure"/> event.
        /// </summary>
        /// <param name="failureEventArgs">The event arguments.</param>
        private void OnSendMessageFailure([JetBrains.Annotations.NotNull] FailureEventArgs failureEventArgs)
        {
            SendMessageFailure?.Invoke(this, failureEventArgs);
        }

        /// <summary>
        /// Called when sending a message failed.
        /// </summary>
        /// <param name="exception">The exception describing the failure.</param>
        private void SendMessageFailed([JetBrains.Annotations.NotNull] System.Exception exception)
        {
            OnSendMessageFailure(new FailureEventArgs(exception));
        }

        /// <summary>
        /// Unsubscribes an observer from receiving messages.
        /// </summary>
        /// <param name="observer">The observer to unsubscribe from receiving messages.</param>
        private void Unsubscribe(
            [JetBrains.Annotations.NotNull] IObserver<(long tickReceived, TMessageReceive message)> observer)
        {
            lock (_observers)
            {
                // Observers are compared by reference, so disposing a subscription removes exactly
                // the instance that was added; a second dispose does nothing.
                _observers.Remove(observer);
            }
        }

        // ! DATA !

        [JetBrains.Annotations.NotNull]
        // ReSharper disable once UseObjectOrCollectionInitializer
        private readonly HashSet<IObserver<(long tickReceived, TMessageReceive message)>> _observers =
            new HashSet<IObserver<(long tickReceived, TMessageReceive message)>>(ReferenceEqualityComparer<IObserver<(long tickReceived, TMessageReceive message)>>.Default);

        // ! IObserver !
        
        /// <summary>
        /// Provides the observer with new data.
        /// </summary>
        /// <exception cref="T:System.InvalidOperationException"/>
        /// <exception cref="T:System.ArgumentException"/>
        /// <exception cref="T:System.ArgumentNullException"/>
        /// <exception cref="T:System.NotSupportedException"/>
        public void OnNext([JetBrains.Annotations.NotNull] TMessageSend value)
        {
            Always.RequiresNotNull(value, nameof(value));

            // The counter is increased before the send, so it includes messages whose send later
            // failed or threw.
            SendMessageCount++;
            // A non-null result is reported through SendMessageFailure instead of being thrown,
            // which keeps push sources of this observer running.
            var exception = SendMessage(value);
            if (exception != null)
            {
                SendMessageFailed(exception);
            }
        }

        /// <summary>
        /// Notifies the observer that the provider has finished sending push-based notifications.
        /// </summary>
        public void OnCompleted()
        {
        }

        /// <summary>
        /// Notifies the observer that the provider has experienced an error condition.
        /// </summary>
        /// <param name="error">An object that provides additional information about the error.</param>
        public void OnError(Exception error)
        {
            // The error is validated and then ignored; an upstream error neither closes the
            // channel nor is forwarded.
            Always.RequiresNotNull(error, nameof(error));
        }

        // ! IObservable !

        /// <summary>
        /// Starts receiving messages.
        /// </summary>
        /// <param name="observer">The observer to receive messages.</param>
        /// <exception cref="T:System.InvalidOperationException"/>
        /// <exception cref="T:System.ArgumentException"/>
        /// <exception cref="T:System.ArgumentNullException"/>
        /// <exception cref="T:System.NotSupportedException"/>
        public IDisposable Subscribe(IObserver<(long tickReceived, TMessageReceive message)> observer)
        {
            Always.RequiresNotNull(observer, nameof(observer));

            lock (_observers)
            {
                // Adding an observer that is already subscribed has no effect, so it still gets
                // each message only once.
                _observers.Add(observer);
            }

            // Disposing the returned object unsubscribes; this does not close the channel.
            return new ActionDisposable(() => Unsubscribe(observer));
        }
    }
}
