using System;
using System.Diagnostics;
using System.Runtime.InteropServices;
using JetBrains.Annotations;
using BriviNex.BaseLib.Annotations;
using BriviNex.BaseLib.Diagnostics;
using BriviNex.BaseLib.Internal;
using BriviNex.BaseLib.OperationModel;
#pragma warning disable 1591

namespace BriviNex.BaseLib.Communication.Internal
{

/// <summary>
/// Provides a way to create of a message channel that amounts to no-op.
/// </summary>
/// <typeparam name="TMessageReceive">Type of messages that can be received.</typeparam>
/// <typeparam name="TMessageSend">Type of messages that can be sent.</typeparam>
/// <exclude/>
[ComVisible(false)]
[ExceptionContractAnnotation(throws: true)]
[ExceptionContractVerification(verified: true)]
public class NullMessageChannel<TMessageReceive, TMessageSend> : IMessageChannel<TMessageReceive, TMessageSend>
{
	/// <summary>
	/// A single shared instance, so its IsOpen state and send counter are shared by everyone who
	/// uses Instance.
	/// </summary>
	[DebuggerBrowsable(DebuggerBrowsableState.Never)]
	[NotNull]
	public static readonly NullMessageChannel<TMessageReceive, TMessageSend> Instance =
		new NullMessageChannel<TMessageReceive, TMessageSend>();

	[Throws(typeof(ArgumentNullException))]
	public IDisposable Subscribe(IObserver<(long tickReceived, DateTimeOffset dateTimeOffsetReceived, TMessageReceive message, bool retain)> observer)
	{
		Always.RequiresNotNull(observer, nameof(observer));

		// The observer is never stored and never receives anything. The returned disposable does
		// nothing.
		return ActionDefinedDisposable.Null;
	}

	[ThrowsNothing]
	public void OnNext([CanBeNull] TMessageSend value)
	{
		// Every call is counted, including calls with null and calls made while closed. Unlike the
		// base channel, Open does not reset the counter.
		SendMessageCount++;
	}

	[Throws(typeof(ArgumentNullException))]
	public void OnError(Exception error)
	{
		Always.RequiresNotNull(error, nameof(error));
	}

	[ThrowsNothing]
	public void OnCompleted()
	{
	}

	[field: NonSerialized]
	public event ConnectedConditionChangedEventHandler? ConnectedConditionChanged;

	[field: NonSerialized]
	public event FailureEventHandler? ObserverFailure;

	[field: NonSerialized]
	public event FailureEventHandler? OpenFailure;

	[field: NonSerialized]
	public event FailureEventHandler? ReceiveMessageFailure;

	[field: NonSerialized]
	public event FailureEventHandler? SendMessageFailure;

	/// <summary>
	/// Gets the service associated with the specified service type.
	/// </summary>
	/// <param name="serviceType">The object that specifies the type of service object to get.</param>
	/// <returns>An <see cref="object"/> that implements <paramref name="serviceType"/>, or null if there is no service object of
	/// type <paramref name="serviceType"/>.</returns>
	/// <exception cref="ArgumentNullException"><paramref name="serviceType"/> is null.</exception>
	[CanBeNull]
	[Throws(typeof(ArgumentNullException))]
	public object? GetService([NotNull] Type serviceType)
	{
		Always.RequiresNotNull(serviceType, nameof(serviceType));

		return null;
	}

	/// <summary>
	/// Indicates whether the message channel is open for communication.
	/// </summary>
	[ThrowsNothing]
	public bool IsOpen { get; private set; }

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
	[Throws(typeof(InvalidOperationException))]
	public void Close()
	{
		// Follows the base channel's state rule: closing an already closed channel throws
		// InvalidOperationException.
		Always.RequiresState(IsOpen);

		IsOpen = false;
	}

	/// <summary>
	/// Opens the message channel.
	/// </summary>
	[Throws(typeof(InvalidOperationException))]
	public void Open()
	{
		// Opening an already open channel throws InvalidOperationException.
		Always.RequiresState(!IsOpen);

		IsOpen = true;
	}
}

} // namespace BriviNex.BaseLib.Communication.Internal
