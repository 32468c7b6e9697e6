using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Diagnostics.CodeAnalysis;
using System.Runtime.InteropServices;
using JetBrains.Annotations;
using BriviNex.BaseLib.Annotations;
using BriviNex.BaseLib.Collections.Generic.Internal;
using BriviNex.BaseLib.Diagnostics;
using BriviNex.BaseLib.Extensions.Internal;
using BriviNex.BaseLib.Internal;
using BriviNex.BaseLib.OperationModel;
using BriviNex.BaseLib.Portable;
using BriviNex.BaseLib.Threading.Tasks;
using BriviNex.BaseLib.Threading.Utilities;
using BriviNex.BaseLib.Timing;

#pragma warning disable CA1030 // Use events where appropriate

#pragma warning disable 1591

namespace BriviNex.BaseLib.Communication.Internal
{

/// <summary>
/// Represents a message channel that can receive (as observable) and/or send (as observer) messages.
/// This is the base implementation class for implementing custom message channels.
/// </summary>
/// <typeparam name="TChannelDescriptor">Information needed to open the channel</typeparam>
/// <typeparam name="TMessageReceive">Type of messages that can be received.</typeparam>
/// <typeparam name="TMessageSend">Type of messages that can be sent.</typeparam>
/// <seealso cref="IMessageChannel{TMessageReceive,TMessageSend}" />
[ComVisible(false)]
[Designable(false)]
[ExceptionContractAnnotation(throws: true)]
[ExceptionContractVerification(verified: true)]
public abstract class MessageChannelBase<TChannelDescriptor, TMessageReceive, TMessageSend> : Object2,
	IMessageChannel<TMessageReceive, TMessageSend>
    where TChannelDescriptor: MessageChannelDescriptor
{
	/// <summary>
	/// Passed as minimumCount to OptimizedForEach when delivering received messages, so the set
	/// must reach this many observers before that helper may treat the batch as worth
	/// parallelising.
	/// </summary>
	private const int ParallelMinimumCount = 2;

	/// <summary>
	/// Initializes a new instance of the <see cref="MessageChannelBase{TChannelDescriptor,TMessageReceive,TMessageSend}"/> class.
	/// </summary>
	/// <param name="channelDescriptor">Channel descriptor.</param>
	/// <param name="timing">Timing facility of the library.</param>
	/// <param name="systemClock">The system clock.</param>
	/// <param name="serviceProvider">The service provider.</param>
	[Throws(typeof(ArgumentNullException))]
	protected MessageChannelBase([NotNull] TChannelDescriptor channelDescriptor,
								 [NotNull] ITiming timing, [NotNull] ISystemClock systemClock,
								 [NotNull] IServiceProvider serviceProvider)
	{
		// All four arguments are checked before any field is set or the automaton is created, so a
		// null argument never leaves a half-built channel subscribed to an automaton.
		Always.RequiresNotNull(channelDescriptor, nameof(channelDescriptor));
		Always.RequiresNotNull(timing, nameof(timing));
		Always.RequiresNotNull(systemClock, nameof(systemClock));
		Always.RequiresNotNull(serviceProvider, nameof(serviceProvider));

		ChannelDescriptor = channelDescriptor;
		// The automaton uses the same timing and clock that were passed to this channel.
		_connectedConditionStateAutomaton = new ConnectedConditionStateAutomaton(
			timing,
			systemClock);

		// Condition changes are raised from this channel with this channel as the sender, so
		// subscribers never see the automaton itself.
		_connectedConditionStateAutomaton.ConnectedConditionChanged += ConnectedConditionStateAutomatonOnConnectedConditionChanged;
		ServiceProvider = serviceProvider;
		SystemClock = systemClock;

		Timing = timing;
	}

	/// <summary>
	/// Gets the channel descriptor.
	/// </summary>
	/// <value>The channel descriptor.</value>
	[NotNull]
	[ThrowsNothing]
	public TChannelDescriptor ChannelDescriptor { get; }

	/// <summary>
	/// Occurs when a change of <see cref="ConnectedCondition" /> occurs.
	/// </summary>
	[field: NonSerialized]
	public event ConnectedConditionChangedEventHandler? ConnectedConditionChanged;

	/// <summary>
	/// Occurs when an observer fails in processing the data.
	/// </summary>
	[field: NonSerialized]
	public event FailureEventHandler? ObserverFailure;

	/// <summary>
	/// Occurs when the channel failure occurs while the object is being open.
	/// </summary>
	[field: NonSerialized]
	public event FailureEventHandler? OpenFailure;

	/// <summary>
	/// Occurs when receiving a message has failed.
	/// </summary>
	[field: NonSerialized]
	public event FailureEventHandler? ReceiveMessageFailure;

	/// <summary>
	/// Occurs when the sent message has failed.
	/// </summary>
	[field: NonSerialized]
	public event FailureEventHandler? SendMessageFailure;

	/// <summary>
	/// Notifies that the channel is closing, which will put it in Disconnecting <see cref="ConnectedCondition" />.
	/// </summary>
	[ThrowsNothing]
	public void ChannelClosing()
	{
		// Each notification replaces the whole condition. Fields not set here, such as Exception
		// and RetrialDelay, take their defaults, so entering a new state drops the failure details
		// of an earlier one.
		_connectedConditionStateAutomaton.ConnectedCondition = new ConnectedCondition()
		{
			ConnectionState = CommunicationConnectionState.Disconnecting,
		};
	}

	/// <summary>
	/// Notifies that all has been disconnected.
	/// </summary>
	[ThrowsNothing]
	public void ChannelDone()
	{
		_connectedConditionStateAutomaton.ConnectedCondition = new ConnectedCondition()
		{
			ConnectionState = CommunicationConnectionState.Disconnected,
		};
	}

	/// <summary>
	/// Notifies that the channel has failed, which will put it in Disconnected <see cref="ConnectedCondition" />.
	/// </summary>
	[Throws(typeof(ArgumentException))]
	[Throws(typeof(ArgumentNullException))]
	/// <param name="exception">The exception that caused the failure.</param>
	/// <param name="retrialDelay">Delay before the retrial, in milliseconds; <see cref="Timeout.Infinite"/> (the default) for none.</param>
	public void ChannelFailed([NotNull] Exception exception, int retrialDelay = Timeout.Infinite)
	{
		Always.RequiresNotNull(exception, nameof(exception));
		// Both arguments are checked before the condition changes, so a rejected call leaves the
		// current state as it was.
		Always.Requires(TimeoutUtilities.IsValidTimeout(retrialDelay), nameof(retrialDelay));

		// The Disconnected condition, with its exception and delay, is set before OpenFailure is
		// raised. Handlers of OpenFailure therefore already see the failed state.
		_connectedConditionStateAutomaton.ConnectedCondition = new ConnectedCondition()
		{
			ConnectionState = CommunicationConnectionState.Disconnected,
			Exception = exception,
			RetrialDelay = retrialDelay,
		};

		// A channel failure is also reported as an open failure, so OpenFailure subscribers hear
		// of it too.
		OpenFailed(exception);
	}

	/// <summary>
	/// Notifies that the channel is being opened, which will put it in Connecting <see cref="ConnectedCondition" />.
	/// </summary>
	[ThrowsNothing]
	public void ChannelOpening()
	{
		_connectedConditionStateAutomaton.ConnectedCondition = new ConnectedCondition()
		{
			ConnectionState = CommunicationConnectionState.Connecting,
		};
	}

	/// <summary>
	/// Notifies that the channel has become ready, which will put it in Connected <see cref="ConnectedCondition" />.
	/// </summary>
	[ThrowsNothing]
	public void ChannelReady()
	{
		_connectedConditionStateAutomaton.ConnectedCondition = new ConnectedCondition()
		{
			ConnectionState = CommunicationConnectionState.Connected,
		};
	}

	/// <summary>
	/// Notifies that a receive failure has occurred.
	/// </summary>
	[Throws(typeof(ArgumentNullException))]
	public void ChannelReceiveFailure([NotNull] Exception exception)
	{
		Always.RequiresNotNull(exception, nameof(exception));

		ReceiveMessageFailed(exception);
	}

	/// <summary>
	/// Notifies that the message has been received from the remote host.
	/// </summary>
	/// <param name="tickReceived">The tick value (uptime) taken from the system clock at the moment of receiving the message.</param>
	/// <param name="dateTimeOffsetReceived">The date-time-offset value taken from the system clock at the moment of receiving the message.</param>
	/// <param name="message">The received message.</param>
	/// <param name="retain">
	/// If <c>true</c>, specifies that the sender wishes the message to be retained by the messaging service, so that current as
	/// well as future subscribers will automatically receive it. Currently supported only by MQTT and supported or emulated by
	/// the OPC adaptor in the SimpleExpanded operation mode.
	/// </param>
	[Throws(typeof(ArgumentNullException))]
	public void MessageReceived(long tickReceived, DateTimeOffset dateTimeOffsetReceived, [NotNull] TMessageReceive message, bool retain)
	{
		Always.RequiresNotNull(message, nameof(message));

		// The set is copied under the lock and delivered to outside it, so an observer may
		// subscribe or unsubscribe from within its callback.
		var observers = CopyObservers();
		// Each observer goes through ObserverOnNext, so one observer that throws is reported
		// via ObserverFailure and the rest still receive the message.
		ParallelUtilities.OptimizedForEach(observers, observer => ObserverOnNext((tickReceived, dateTimeOffsetReceived, message, retain), observer),
			minimumCount: ParallelMinimumCount);
	}

	/// <summary>
	/// Notifies that the opening has failed.
	/// </summary>
	[Throws(typeof(ArgumentNullException))]
	public void OpenFailed([NotNull] Exception exception)
	{
		Always.RequiresNotNull(exception, nameof(exception));

		OnOpenFailure(new FailureEventArgs(exception));
	}

	/// <summary>
	/// Indicates whether the message channel is open for communication.
	/// </summary>
	[ThrowsNothing]
	public bool IsOpen { get; private set; }

	/// <summary>
	/// Gets the service provider object.
	/// </summary>
	/// <value>The service provider object.</value>
	[NotNull]
	[ThrowsNothing]
	public IServiceProvider ServiceProvider { get; }

	/// <summary>
	/// Gets the number of calls to <see cref="OnNext" />.
	/// </summary>
	/// <remarks>
	/// This property can be used e.g. to detect a dead connection when depending on specific application-level traffic from some other source.
	/// </remarks>
	[ThrowsNothing]
	public long SendMessageCount { get; private set; }

	/// <summary>
	/// Closes the message channel.
	/// </summary>
	[SuppressMessage("Design", "CA1024:Use properties where appropriate", Justification = PrecedentJustification.Method)]
	[Throws(typeof(InvalidOperationException))]
	public virtual void Close()
	{
		// Closing an already closed channel throws InvalidOperationException. Overrides rely on
		// this check by calling the base method.
		Always.RequiresState(IsOpen);

		IsOpen = false;
	}

	/// <summary>
	/// Notifies that the message channel should get open.
	/// </summary>
	[SuppressMessage("Design", "CA1024:Use properties where appropriate", Justification = PrecedentJustification.Method)]
	[Throws(typeof(InvalidOperationException))]
	public virtual void Open()
	{
		Always.RequiresState(!IsOpen);

		IsOpen = true;
		// The counter is reset on every Open, so SendMessageCount counts only calls made since the
		// channel was last opened.
		SendMessageCount = 0;
	}

	/// <summary>
	/// Notifies the observer that the provider has finished sending notifications.
	/// </summary>
	[ThrowsNothing]
	public void OnCompleted()
	{
		// It's OK for this not to do anything. The purpose of our observer is mostly to be subscribed
		// to some data source, so receiving of this call is nothing special for us.
	}

	/// <summary>
	/// Notifies the observer that the provider has experienced an error condition.
	/// </summary>
	/// <param name="error">An object that provides additional information about the error.</param>
	/// <seealso cref="IMessageChannel{TMessageReceive,TMessageSend}" />
	[Throws(typeof(ArgumentNullException))]
	public void OnError(Exception error)
	{
		// A null error is rejected. Any other error leaves the channel state and the observers
		// untouched.
		Always.RequiresNotNull(error, nameof(error));
		// It is really impossible to tell how to deal with the situation, so let's just ignore it.
	}

	/// <summary>
	/// Provides the observer with new data.
	/// </summary>
	/// <param name="value">Message to be sent</param>
	[Throws(typeof(ArgumentNullException))]
	public void OnNext([NotNull] TMessageSend value)
	{
		Always.RequiresNotNull(value, nameof(value));

		// Sending must be enabled.
		if (!ChannelDescriptor.CanSend)
		{
			// Failures here are reported through SendMessageFailure rather than thrown, and the
			// send counter is not incremented.
			SendMessageFailed(new CustomException("The message channel cannot process new data, because it is does not support sending.").
				SetErrorId("BriviNex.{E2B278A2}"));
			return;
		}

		// The channel must be open.
		if (!IsOpen)
		{
			SendMessageFailed(new CustomException("The message channel is closed and cannot process new data.").
				SetErrorId("BriviNex.{F542AB26}"));
			return;
		}

		// Send the message.
		SendMessageCount++;
		// The counter is incremented before SendMessage runs, so it also counts sends that then
		// fail.
		var exception = SendMessage(value);
		if (exception != null)
		{
			// SendMessage returns its failure instead of throwing it. Only failures it reports
			// this way reach SendMessageFailure here.
			SendMessageFailed(exception);
		}
	}

	/// <summary>
	/// Notifies the provider that an observer is to receive observations.
	/// </summary>
	/// <param name="observer">The observer.</param>
	/// <returns>An interface providing the disposal mechanism.</returns>
	[Throws(typeof(ArgumentNullException))]
	public IDisposable Subscribe(IObserver<(long tickReceived, DateTimeOffset dateTimeOffsetReceived, TMessageReceive message, bool retain)> observer)
	{
		Always.RequiresNotNull(observer, nameof(observer));

		lock (_observers)
		{
			// The set compares by reference, so subscribing the same instance twice stores it once
			// and a single disposal removes it.
			_observers.Add(observer);
		}
		// Disposing more than once is harmless, because removing an observer that is already gone
		// changes nothing.
		return new ActionDefinedDisposable(() => Unsubscribe(observer));
	}

	/// <summary>
	/// Gets the service associated with the specified service type.
	/// </summary>
	/// <param name="serviceType">The object that specifies the type of service object to get.</param>
	/// <returns>An <see cref="object"/> that implements <paramref name="serviceType"/>, or null if there is no service object of
	/// type <paramref name="serviceType"/>.</returns>
	/// <exception cref="ArgumentNullException"><paramref name="serviceType"/> is null.</exception>
	[CanBeNull]
	[Throws(typeof(ArgumentNullException))]
	public virtual object? GetService([NotNull] Type serviceType)
	{
		Always.RequiresNotNull(serviceType, nameof(serviceType));

		// The base channel offers no services. Derived channels override this to expose their own.
		return null;
	}

	/// <summary>
	/// Gets the system clock.
	/// </summary>
	/// <value>The system clock.</value>
	[NotNull]
	[ThrowsNothing]
	protected ISystemClock SystemClock { get; }

	/// <summary>
	/// Gets the timing object of the library.
	/// </summary>
	/// <value>The timing object.</value>
	[NotNull]
	[ThrowsNothing]
	protected ITiming Timing { get; }

	/// <summary>
	/// Reports a catastrophic error in an observable.
	/// </summary>
	/// <param name="error">Error condition.</param>
	[Throws(typeof(ArgumentNullException))]
	protected void CatastrophicError([NotNull] Exception error)
	{
		Always.RequiresNotNull(error, nameof(error));

		var observers = CopyObservers();
		// Each observer is wrapped by ObserverOnError, so an observer that throws on the error
		// is reported and the others still get it.
		ParallelUtilities.OptimizedForEach(observers, observer => ObserverOnError(error, observer));
	}

	[Throws(typeof(ArgumentNullException))]
	protected void ReceiveMessageFailed([NotNull] Exception exception)
	{
		Always.RequiresNotNull(exception, nameof(exception));

		OnReceiveMessageFailure(new FailureEventArgs(exception));
	}

	/// <summary>
	/// Sends the specified message.
	/// </summary>
	/// <param name="message">The message to be sent.</param>
	/// <returns>Exception that occurred when sending the message; <c>null</c> in the case of success.</returns>
	/// <remarks>
	/// Note that this method can by design return rather soon. After it is called, the message may be sent still in
	/// background. <see cref="SendMessageFailed"/> must be called if the message must be sent synchronously and turns
	/// out to have failed.
	/// </remarks>
	[CanBeNull]
	[Throws(typeof(ArgumentNullException))]
	[Throws(typeof(InvalidOperationException))]
	public abstract Exception? SendMessage([NotNull] TMessageSend message);

	[ThrowsNothing]
	private void ConnectedConditionStateAutomatonOnConnectedConditionChanged([NotNull] object sender, [NotNull] ConnectedConditionChangedEventArgs eventArgs)
	{
		ConnectedConditionChanged?.Invoke(this, eventArgs);
	}

	[ThrowsNothing]
	private void OnReceiveMessageFailure([NotNull] FailureEventArgs failureEventArgs)
	{
		ReceiveMessageFailure?.Invoke(this, failureEventArgs);
	}

	/// <summary>
	/// Invariant definition of this class.
	/// </summary>
	[UsedImplicitly]
	[ThrowsNothing]
	private void ObjectInvariant()
	{
	}

	[ThrowsNothing]
	private void ObserverFailed([NotNull] Exception exception)
	{
		OnObserverFailure(new FailureEventArgs(exception));
	}

	[ThrowsNothing]
	private void ObserverOnError([NotNull] Exception error,
		[NotNull] IObserver<(long tickReceived, DateTimeOffset dateTimeOffsetReceived, TMessageReceive message, bool retain)> observer)
	{
		// Any exception from the observer is caught and raised as ObserverFailure, so it never
		// reaches the code that reported the error.
		try
		{
			observer.OnError(error);
		}
		catch (Exception exception)
		{
			ObserverFailed(exception);
		}
	}

	[ThrowsNothing]
	private void ObserverOnNext((long tickReceived, DateTimeOffset dateTimeOffsetReceived, TMessageReceive message, bool retain) value,
		[NotNull] IObserver<(long tickReceived, DateTimeOffset dateTimeOffsetReceived, TMessageReceive message, bool retain)> observer)
	{
		// Any exception from the observer is caught and raised as ObserverFailure, so it cannot
		// stop delivery to the remaining observers or reach the receiving side.
		try
		{
			observer.OnNext(value);
		}
		catch (Exception exception)
		{
			ObserverFailed(exception);
		}
	}

	[ThrowsNothing]
	private void OnObserverFailure([NotNull] FailureEventArgs failureEventArgs)
	{
		ObserverFailure?.Invoke(this, failureEventArgs);
	}

	[ThrowsNothing]
	private void OnOpenFailure([NotNull] FailureEventArgs failureEventArgs)
	{
		OpenFailure?.Invoke(this, failureEventArgs);
	}

	[ThrowsNothing]
	private void OnSendMessageFailure([NotNull] FailureEventArgs failureEventArgs)
	{
		SendMessageFailure?.Invoke(this, failureEventArgs);
	}

	[ThrowsNothing]
	private void SendMessageFailed([NotNull] Exception exception)
	{
		OnSendMessageFailure(new FailureEventArgs(exception));
	}

	/// <summary>
	/// Copies the observer set under its lock, so that delivery can run outside it.
	/// </summary>
	[NotNull, ItemNotNull]
	private List<IObserver<(long tickReceived, DateTimeOffset dateTimeOffsetReceived, TMessageReceive message, bool retain)>> CopyObservers()
	{
		lock (_observers)
		{
			return new List<IObserver<(long tickReceived, DateTimeOffset dateTimeOffsetReceived, TMessageReceive message, bool retain)>>(_observers);
		}
	}

	[ThrowsNothing]
	private void Unsubscribe([NotNull] IObserver<(long tickReceived, DateTimeOffset dateTimeOffsetReceived, TMessageReceive message, bool retain)> observer)
	{
		// Takes the same lock as the copy made for delivery, so an observer is never removed from
		// another thread while the set is being enumerated.
		lock (_observers)
		{
			_observers.Remove(observer);
		}
	}

	/// <summary>
	/// Contains the original observer(s) for our observable interface.
	/// </summary>
	[DebuggerBrowsable(DebuggerBrowsableState.Never)]
	[NotNull]
	[ItemNotNull]
	private readonly HashSet<IObserver<(long tickReceived, DateTimeOffset dateTimeOffsetReceived, TMessageReceive message, bool retain)>> _observers =
		new HashSet<IObserver<(long tickReceived, DateTimeOffset dateTimeOffsetReceived, TMessageReceive message, bool retain)>>(
			ReferenceEqualityComparer<IObserver<(long tickReceived, DateTimeOffset dateTimeOffsetReceived, TMessageReceive message, bool retain)>>.Default);

	[DebuggerBrowsable(DebuggerBrowsableState.Never)]
	[NotNull]
	private readonly ConnectedConditionStateAutomaton _connectedConditionStateAutomaton;
}

} // namespace BriviNex.BaseLib.Communication.Internal
