using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Runtime.InteropServices;
using System.Threading.Tasks;
using JetBrains.Annotations;
using BriviNex.BaseLib.Annotations;
using BriviNex.BaseLib.Collections.Generic;
using BriviNex.BaseLib.Collections.Generic.Internal;
using BriviNex.BaseLib.Diagnostics;
using BriviNex.BaseLib.OperationModel;
using BriviNex.BaseLib.Threading.Utilities;
using BriviNex.BaseLib.Timing;
using BriviNex.BaseLib.Communication.Internal;

namespace BriviNex.BaseLib.Communication
{
    /// <summary>
    /// Represents one or more two-way channels of messages.
    /// </summary>
    /// <remarks>
    /// <para>Concrete channels could implement blocking or non-blocking, synchronous or asynchronous of the required I/O operations.</para>
    /// <para><see cref="IObservable&lt;T&gt;"/> is used to deliver received data.</para>
    /// <para><see cref="IObserver&lt;T&gt;"/> is used to send data away.</para>
    /// </remarks>
    [ComVisible(false)]
    public abstract class MessageChannel<TChannelDescriptor, TMessageReceive, TMessageSend>
        : IObservable<(long tickReceived, TMessageReceive message)>, IObserver<TMessageSend>, IServiceProvider
            where TChannelDescriptor : MessageChannelDescriptor
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="MessageChannel{TChannelDescriptor,TMessageReceive, TMessageSend}"/> class.
        /// </summary>
        /// <param name="channelDescriptor">A channel descriptor.</param>
        /// <param name="timing">Object to perform timing functions.</param>
        /// <param name="serviceProvider">Service to obtain named objects from.</param>
        protected MessageChannel([NotNull] TChannelDescriptor channelDescriptor, [NotNull] ITiming timing,
            [NotNull] IServiceProvider serviceProvider)
        {
            // All three arguments are stored and exposed without further checks, so null is
            // rejected here rather than on first use.
            Always.RequiresNotNull(channelDescriptor, nameof(channelDescriptor));
            Always.RequiresNotNull(timing, nameof(timing));
            Always.RequiresNotNull(serviceProvider, nameof(serviceProvider));

            Debug.Assert(channelDescriptor != null);
            Debug.Assert(timing != null);
            Debug.Assert(serviceProvider != null);

            ChannelDescriptor = channelDescriptor;
            this.ServiceProvider = serviceProvider;
            Timing = timing;
        }


        /// <summary>
        /// Fires when the channel fails to send a message.
        /// </summary>
        /// <seealso cref="SendMessage"/>
        [field: NonSerialized]
        public event FailureEventHandler? SendMessageFailure;


        /// <summary>
        /// Channel descriptor that describes the behavior of this channel.
        /// </summary>
        /// <value>
        /// The channel descriptor.
        /// </value>
        [NotNull]
        public TChannelDescriptor
            ChannelDescriptor { get; }


        /// <summary>
        /// Count of all successful Send invocations since the last Open.
        /// </summary>
        /// <value>
        /// The send message count.
        /// </value>
        public long SendMessageCount { get; private set; }


        /// <summary>
        /// Service to obtain named objects from.
        /// </summary>
        /// <value>
        /// The service provider.
        /// </value>
        [NotNull]
        public IServiceProvider ServiceProvider { get; }


        /// <summary>
        /// Called by concrete channels.
        /// </summary>
        public void ChannelClosing()
        {
            // Each Channel* method maps one step of a concrete channel's life to a ConnectionState
            // and raises ConnectedConditionChanged synchronously on the calling thread.
            OnConnectedConditionChanged(new ConnectedConditionChangedEventArgs
            {
                ConnectionState = CommunicationConnectionState.Disconnecting,
            });
        }


        /// <summary>
        /// Called by concrete channels.
        /// </summary>
        public void ChannelDone()
        {
            OnConnectedConditionChanged(new ConnectedConditionChangedEventArgs
            {
                ConnectionState = CommunicationConnectionState.Disconnected,
            });
        }


        /// <summary>
        /// Called by concrete channels.
        /// </summary>
        public void ChannelFailed([NotNull] Exception exception, int retrialDelay)
        {
            Always.RequiresNotNull(exception, nameof(exception));
            // The delay reaches subscribers in RetrialDelay, in milliseconds, as the time until
            // the next reconnection attempt. Values failing IsValidTimeout are rejected before any
            // event fires.
            Always.Requires(TimeoutUtilities.IsValidTimeout(retrialDelay));

            OnConnectedConditionChanged(new ConnectedConditionChangedEventArgs
            {
                ConnectionState = CommunicationConnectionState.Disconnected,
                Exception = exception,
                RetrialDelay = retrialDelay,
            });
            // ConnectedConditionChanged is raised before OpenFailure, so a subscriber to both
            // already sees the Disconnected state when the failure arrives. A failure here is
            // always reported through both events.
            OpenFailed(exception);
        }


        /// <summary>
        /// Called by concrete channels.
        /// </summary>
        public void ChannelOpening()
        {
            OnConnectedConditionChanged(new ConnectedConditionChangedEventArgs
            {
                ConnectionState = CommunicationConnectionState.Connecting,
            });
        }


        /// <summary>
        /// Called by concrete channels.
        /// </summary>
        public void ChannelReady()
        {
            OnConnectedConditionChanged(new ConnectedConditionChangedEventArgs
            {
                ConnectionState = CommunicationConnectionState.Connected,
            });
        }


        /// <summary>
        /// Called by derived channels when this channel fails to receive a message.
        /// </summary>
        /// <param name="exception">The exception that represents the failure.</param>
        /// <seealso cref="ReceiveMessageFailure"/>
        public void ChannelReceiveFailure([NotNull] Exception exception)
        {
            Always.RequiresNotNull(exception, nameof(exception));
            // Public entry for concrete channels. It raises ReceiveMessageFailure on the calling
            // thread and does not change the connection state.
            ReceiveMessageFailed(exception);
        }


        /// <summary>
        /// Requests the channel to close.
        /// </summary>
        public virtual void Close()
        {
        }


        /// <summary>
        /// To be called by derived channels when new message has been received.
        /// </summary>
        /// <param name="tickReceived">The tick at which the message was received, measured by <see cref="Timing.ITiming.Measure"/>.</param>
        /// <param name="message">Message that has been received.</param>
        public void MessageReceived(long tickReceived, [NotNull] TMessageReceive message)
        {
            Always.RequiresNotNull(message, nameof(message));

            Debug.Assert(message != null);

            // A copy of the set is taken under the lock and observers are called after it is
            // released, so Subscribe or a subscription's Dispose may run during delivery.
            // Observers are called concurrently and in no fixed order.
            List<IObserver<(long tickReceived, TMessageReceive message)>> observers;
            lock (_observers)
                observers = new List<IObserver<(long tickReceived, TMessageReceive message)>>(_observers);
            Parallel.ForEach(observers, observer =>
            {
                // Each call is isolated: an observer's exception goes to ObserverFailure and
                // the other observers still receive the message. ObserverFailure may therefore
                // be raised from several threads at once.
                ObserverOnNext((tickReceived, message), observer);
            });
        }


        /// <summary>
        /// Requests the channel to open: to start to asynchronously receive messages.
        /// </summary>
        public virtual void Open()
        {
            // Overrides must call this so the count restarts at each Open.
            SendMessageCount = 0;
        }


        /// <summary>
        /// Called by derived channels when opening has failed.
        /// </summary>
        /// <param name="exception">The exception that represents the failure.</param>
        public void OpenFailed([NotNull] Exception exception)
        {
            Always.RequiresNotNull(exception, nameof(exception));
            OnOpenFailure(new FailureEventArgs(exception));
        }


        /// <summary>
        /// Fires when the channel has connected or disconnected, or the access is to be disconnected, or has disconnected due to an error,
        /// and there is a change in the status of the connection.
        /// </summary>
        /// <remarks>
        /// <para>The event handler receives an argument of type <see cref="OperationModel.ConnectedConditionChangedEventArgs"/> containing data
        /// related to this event.
        /// The properties include the event data.</para>
        /// </remarks>
        /// <seealso cref="OperationModel.IConnectibleComponent.ConnectedConditionChanged"/>
        /// <seealso cref="OperationModel.IConnectibleComponent.Connected"/>
        /// <seealso cref="OperationModel.IConnectibleComponent.ConnectionState"/>
        [field: NonSerialized]
        public event ConnectedConditionChangedEventHandler? ConnectedConditionChanged;


        /// <summary>
        /// Fires when an observer throws an exception.
        /// </summary>
        [field: NonSerialized]
        public event FailureEventHandler? ObserverFailure;


        /// <summary>
        /// Fires when the channel fails to open.
        /// </summary>
        [field: NonSerialized]
        public event FailureEventHandler? OpenFailure;


        /// <summary>
        /// Fires when the channel fails to receive a message.
        /// </summary>
        [field: NonSerialized]
        public event FailureEventHandler? ReceiveMessageFailure;


        /// <summary>
        /// Notifies the channel that the provider has finished sending messages.
        /// </summary>
        public void OnCompleted()
        {
        }


        /// <summary>
        /// Notifies the channel that the provider has experienced an error condition.
        /// </summary>
        /// <param name="error">An object that provides additional information about the error.</param>
        public void OnError(Exception error)
        {
            // Errors from an upstream source are only checked for null. They do not close the
            // channel or reach this channel's observers.
            Always.RequiresNotNull(error, nameof(error));
        }


        /// <summary>
        /// Sends the given message through the channel.
        /// </summary>
        /// <param name="value">The message to be sent.</param>
        public void OnNext([NotNull] TMessageSend value)
        {
            Always.RequiresNotNull(value, nameof(value));
            // CanSend is settable on the descriptor, so it is checked on every call rather than
            // once at construction.
            Always.RequiresCore<NotSupportedException>(ChannelDescriptor.CanSend);

            Debug.Assert(value != null);

            // The count is raised before the send, so a send that returns an exception is counted
            // too.
            SendMessageCount++;
            // Send failures come back as a return value and are raised as SendMessageFailure.
            // OnNext therefore throws only for failed preconditions or for exceptions that
            // SendMessage lets escape.
            Exception? exception = SendMessage(value);
            if (exception != null)
                SendMessageFailed(exception);
        }


        /// <summary>
        /// Sends the message.
        /// </summary>
        /// <param name="message">The message to be sent.</param>
        /// <returns>An exception, or null when there was no error.</returns>
        /// <remarks>
        /// <para>When this method is called, the channel is still in its open state. How long it will stay that way, is
        /// uncertain.</para>
        /// <para>The progress of sending messages can be monitored, e.g. using an observer.</para>
        /// </remarks>
        [CanBeNull]
        public abstract Exception? SendMessage([NotNull] TMessageSend message);


        /// <summary>
        /// Subscribes an observer who wants to observe this observable.
        /// </summary>
        /// <param name="observer">The observer to subscribe.</param>
        /// <returns>A disposable object.</returns>
        /// <remarks>
        /// The observer's <see cref="IObserver&lt;T&gt;.OnCompleted"/> method will not ever be called by this object,
        /// because it is an infinite message source.
        /// </remarks>
        public IDisposable Subscribe(IObserver<(long tickReceived, TMessageReceive message)> observer)
        {
            Always.RequiresNotNull(observer, nameof(observer));

            Debug.Assert(observer != null);

            // The set compares by reference. Subscribing the same observer twice keeps one entry,
            // and disposing either subscription removes it. Observers with their own Equals are
            // still kept apart.
            lock (_observers)
                _observers.Add(observer);
            // Disposing a subscription whose observer is already gone does nothing, because
            // removing a missing item from a HashSet has no effect.
            return new ActionDisposable(() => { Unsubscribe(observer); });
        }


        /// <summary>
        /// Gets a service object of the specified type.
        /// </summary>
        /// <param name="serviceType">An object that specifies the type of service object to get.</param>
        /// <returns>A service object of type serviceType.-or- null if there is no service object of type serviceType.</returns>
        [CanBeNull]
        public virtual object? GetService([NotNull] Type serviceType)
        {
            Always.RequiresNotNull(serviceType, nameof(serviceType));
            // The base provides no services. The ServiceProvider passed to the constructor is not
            // consulted here.
            return null;
        }


        /// <summary>
        /// Object to perform timing functions.
        /// </summary>
        /// <value>
        /// The timing.
        /// </value>
        [NotNull]
        protected ITiming Timing { get; }


        /// <summary>
        /// Called by concrete channels.
        /// </summary>
        protected void CatastrophicError([NotNull] Exception error)
        {
            Always.RequiresNotNull(error, nameof(error));

            Debug.Assert(error != null);

            // Observers receive OnError but stay subscribed, so later messages still reach them.
            List<IObserver<(long tickReceived, TMessageReceive message)>> observers;
            lock (_observers)
                observers = new List<IObserver<(long tickReceived, TMessageReceive message)>>(_observers);
            Parallel.ForEach(observers, observer =>
            {
                ObserverOnError(error, observer);
            });
        }


        /// <summary>
        /// Called by this class when it fails to receive a message.
        /// </summary>
        protected void ReceiveMessageFailed([NotNull] Exception exception)
        {
            Always.RequiresNotNull(exception, nameof(exception));
            OnReceiveMessageFailure(new FailureEventArgs(exception));
        }


        /// <summary>
        /// Called by this class when there is a failure to receive a message.
        /// </summary>
        /// <param name="failureEventArgs">The failure event arguments.</param>
        private void OnReceiveMessageFailure([NotNull] FailureEventArgs failureEventArgs)
        {
            ReceiveMessageFailure?.Invoke(this, failureEventArgs);
        }


        /// <summary>
        /// The set of observers attached to this observable.
        /// </summary>
        [NotNull]
        [ElementsNotNull]
        private readonly HashSet<IObserver<(long tickReceived, TMessageReceive message)>> _observers =
            new(
                ReferenceEqualityComparer<IObserver<(long tickReceived, TMessageReceive message)>>.Default);


        [UsedImplicitly]
        private void ObjectInvariant()
        {
        }


        private void ObserverFailed([NotNull] Exception exception)
        {
            OnObserverFailure(new FailureEventArgs(exception));
        }


        private void ObserverOnError([NotNull] Exception error,
            [NotNull] IObserver<(long tickReceived, TMessageReceive message)> observer)
        {
            try
            {
                observer.OnError(error);
            }
            catch (Exception exception)
            {
                ObserverFailed(exception);
            }
        }


        private void ObserverOnNext((long tickReceived, TMessageReceive message) value,
            [NotNull] IObserver<(long tickReceived, TMessageReceive message)> observer)
        {
            // Exceptions from the observer are reported, not rethrown. If an ObserverFailure
            // handler throws, that exception leaves Parallel.ForEach wrapped in an
            // AggregateException and reaches the caller of MessageReceived.
            try
            {
                observer.OnNext(value);
            }
            catch (Exception exception)
            {
                ObserverFailed(exception);
            }
        }


        private void OnConnectedConditionChanged([NotNull] ConnectedConditionChangedEventArgs
            connectedConditionChangedEventArgs)
        {
            // Handlers run synchronously on whichever thread called the Channel* method.
            ConnectedConditionChanged?.Invoke(this, connectedConditionChangedEventArgs);
        }


        private void OnObserverFailure([NotNull] FailureEventArgs failureEventArgs)
        {
            ObserverFailure?.Invoke(this, failureEventArgs);
        }


        private void OnOpenFailure([NotNull] FailureEventArgs failureEventArgs)
        {
            OpenFailure?.Invoke(this, failureEventArgs);
        }


        private void OnSendMessageFailure([NotNull] FailureEventArgs failureEventArgs)
        {
            SendMessageFailure?.Invoke(this, failureEventArgs);
        }


        private void SendMessageFailed([NotNull] Exception exception)
        {
            OnSendMessageFailure(new FailureEventArgs(exception));
        }


        private void Unsubscribe([NotNull] IObserver<(long tickReceived, TMessageReceive message)> observer)
        {
            lock (_observers)
                _observers.Remove(observer);
        }
    }
}
