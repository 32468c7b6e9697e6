/*
 * Wraps another IMessageChannel and hands each call, property read and event subscription straight
 * to it. The only behaviour added is argument checking on Subscribe, OnError and GetService, plus
 * state checks in Open and Close. Those checks test IsOpen, which itself reads the inner channel.
 * Event handlers are attached to the inner channel's events rather than stored here. Every member
 * except IsOpen is virtual, so a subclass can intercept selected calls.
 */
namespace BriviNex.BaseLib.Communication.Internal;

#region

using System.Diagnostics;
using System.Diagnostics.CodeAnalysis;
using System.Runtime.InteropServices;

using JetBrains.Annotations;

using BriviNex.BaseLib.Annotations;
using BriviNex.BaseLib.Diagnostics;

#endregion

/// <summary>
/// Forwards reactive calls to other message channel.
/// </summary>
/// <typeparam name="TMessageReceive">Type of the messages received.</typeparam>
/// <typeparam name="TMessageSend">Type of the messages being sent.</typeparam>
[ComVisible(false)]
[ExceptionContractAnnotation(true)]
[ExceptionContractVerification(true)]
[SuppressMessage("Maintainability", "CA1515:Consider making public types internal", Justification = "Attribute marks it as not designable.")]
public class ForwardingMessageChannel<TMessageReceive, TMessageSend> : IMessageChannel<TMessageReceive, TMessageSend>
{
    /// <summary>
    /// Set once in the constructor and checked for null there. All channel state lives in this
    /// inner channel.
    /// </summary>
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    [NotNull]
    private readonly IMessageChannel<TMessageReceive, TMessageSend> _innerMessageChannel;


    /// <summary>
    /// Constructor.
    /// </summary>
    [Throws(typeof(global::System.ArgumentNullException))]
    public ForwardingMessageChannel([NotNull] IMessageChannel<TMessageReceive, TMessageSend> innerMessageChannel)
    {
        innerMessageChannel.RequiresNotNull(nameof(innerMessageChannel));

        _innerMessageChannel = innerMessageChannel;
    }


    /// <summary>
    /// The observer is subscribed directly to the inner channel, and disposing the returned object
    /// is what ends that subscription.
    /// </summary>
    [Throws(typeof(global::System.ArgumentNullException))]
    public virtual global::System.IDisposable Subscribe(global::System.IObserver<(long tickReceived, global::System.DateTimeOffset dateTimeOffsetReceived, TMessageReceive message, bool retain)> observer)
    {
        observer.RequiresNotNull(nameof(observer));

        return _innerMessageChannel.Subscribe(observer);
    }


    [ThrowsNothing]
    public virtual void OnNext([CanBeNull] TMessageSend value)
    {
        // Values pass through unchecked, including null.
        _innerMessageChannel.OnNext(value);
    }


    [Throws(typeof(global::System.ArgumentNullException))]
    public virtual void OnError(global::System.Exception error)
    {
        error.RequiresNotNull(nameof(error));

        _innerMessageChannel.OnError(error);
    }


    [ThrowsNothing]
    public virtual void OnCompleted()
    {
        _innerMessageChannel.OnCompleted();
    }


    [CanBeNull]
    [Throws(typeof(global::System.ArgumentNullException))]
    public virtual global::System.Object GetService([NotNull] global::System.Type serviceType)
    {
        // serviceType is checked for null before the inner lookup. A null result from the inner
        // channel is returned as is.
        return _innerMessageChannel.GetService(Always.PassThroughNonNull(serviceType, nameof(serviceType)));
    }


    /// <summary>
    /// Determines whether the message channel is open.
    /// </summary>
    [ThrowsNothing]
    public bool IsOpen
    {
        // IsOpen is not virtual, so the Open and Close checks always reflect the inner channel's
        // own state.
        get { return _innerMessageChannel.IsOpen; }
    }


    /// <summary>
    /// Number of send messages
    /// </summary>
    [ThrowsNothing]
    public virtual long SendMessageCount
    {
        get { return _innerMessageChannel.SendMessageCount; }
    }


    [Throws(typeof(global::System.InvalidOperationException))]
    public virtual void Close()
    {
        // Throws InvalidOperationException when the inner channel is already closed, even if it
        // was closed directly rather than through this wrapper.
        BriviNex.BaseLib.Diagnostics.Always.RequiresState(IsOpen, "Forwarding message channel is not open.");

        _innerMessageChannel.Close();
    }


    [Throws(typeof(global::System.InvalidOperationException))]
    public virtual void Open()
    {
        // Likewise refuses to open an inner channel that is already open, however it was opened.
        BriviNex.BaseLib.Diagnostics.Always.RequiresState(!IsOpen, "Forwarding message channel is already open.");

        _innerMessageChannel.Open();
    }


#pragma warning disable CS1591 // Missing XML comment for publicly visible type or member
    public virtual event BriviNex.BaseLib.OperationModel.ConnectedConditionChangedEventHandler ConnectedConditionChanged
#pragma warning restore CS1591 // Missing XML comment for publicly visible type or member
    {
        // Handlers go onto the inner channel's event, so the sender they receive is whatever the
        // inner channel passes. A handler added here can be removed through either object with the
        // same delegate.
        add { _innerMessageChannel.ConnectedConditionChanged += value; }
        remove { _innerMessageChannel.ConnectedConditionChanged -= value; }
    }


#pragma warning disable CS1591 // Missing XML comment for publicly visible type or member
    public virtual event FailureEventHandler ObserverFailure
#pragma warning restore CS1591 // Missing XML comment for publicly visible type or member
    {
        add { _innerMessageChannel.ObserverFailure += value; }
        remove { _innerMessageChannel.ObserverFailure -= value; }
    }


#pragma warning disable CS1591 // Missing XML comment for publicly visible type or member
    public virtual event FailureEventHandler OpenFailure
#pragma warning restore CS1591 // Missing XML comment for publicly visible type or member
    {
        add { _innerMessageChannel.OpenFailure += value; }
        remove { _innerMessageChannel.OpenFailure -= value; }
    }


#pragma warning disable CS1591 // Missing XML comment for publicly visible type or member
    public virtual event FailureEventHandler ReceiveMessageFailure
#pragma warning restore CS1591 // Missing XML comment for publicly visible type or member
    {
        add { _innerMessageChannel.ReceiveMessageFailure += value; }
        remove { _innerMessageChannel.ReceiveMessageFailure -= value; }
    }


#pragma warning disable CS1591 // Missing XML comment for publicly visible type or member
    public virtual event FailureEventHandler SendMessageFailure
#pragma warning restore CS1591 // Missing XML comment for publicly visible type or member
    {
        add { _innerMessageChannel.SendMessageFailure += value; }
        remove { _innerMessageChannel.SendMessageFailure -= value; }
    }
}
