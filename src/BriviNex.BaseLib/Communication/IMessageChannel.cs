using BriviNex.BaseLib.OperationModel;

namespace BriviNex.BaseLib.Communication;

/// <summary>
/// A channel that sends messages given to it as an observer, and passes the messages it receives
/// to its subscribed observers, together with the tick and time of receipt and the retain flag.
/// </summary>
/// <typeparam name="TMessageReceive">The type of messages received.</typeparam>
/// <typeparam name="TMessageSend">The type of messages sent.</typeparam>
[ComVisible(false)]
public interface IMessageChannel<TMessageReceive, TMessageSend> :
	IObservable<(long tickReceived, DateTimeOffset dateTimeOffsetReceived, TMessageReceive message, bool retain)>,
	IObserver<TMessageSend>,
	IServiceProvider
{
	/// <summary>
	/// Determines whether the channel is open.
	/// </summary>
	bool IsOpen { get; }

	/// <summary>
	/// The number of messages sent through the channel.
	/// </summary>
	long SendMessageCount { get; }

	/// <summary>
	/// Closes the channel.
	/// </summary>
	/// <exception cref="InvalidOperationException">The channel is not open.</exception>
	void Close();

	/// <summary>
	/// Opens the channel.
	/// </summary>
	/// <exception cref="InvalidOperationException">The channel is already open.</exception>
	void Open();

	/// <summary>
	/// Raised when the connected condition of the channel changes.
	/// </summary>
	event ConnectedConditionChangedEventHandler ConnectedConditionChanged;

	/// <summary>
	/// Raised when a subscribed observer fails to process a received message.
	/// </summary>
	event FailureEventHandler ObserverFailure;

	/// <summary>
	/// Raised when the channel fails to open.
	/// </summary>
	event FailureEventHandler OpenFailure;

	/// <summary>
	/// Raised when receiving a message fails.
	/// </summary>
	event FailureEventHandler ReceiveMessageFailure;

	/// <summary>
	/// Raised when sending a message fails.
	/// </summary>
	event FailureEventHandler SendMessageFailure;
}
