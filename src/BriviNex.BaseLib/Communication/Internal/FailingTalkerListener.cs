namespace BriviNex.BaseLib.Communication.Internal;

#region

using System;
using System.Diagnostics;
using System.Diagnostics.CodeAnalysis;
using System.Runtime.InteropServices;

using JetBrains.Annotations;

using BriviNex.BaseLib.Annotations;
using BriviNex.BaseLib.Diagnostics;
using BriviNex.BaseLib.Threading;

using Threading = System.Threading;

#endregion

/// <summary>
/// A <see cref="TalkerListener{TMessageSend}"/> that always reports a failure.
/// </summary>
/// <typeparam name="TChannelDescriptor">Type of the channel descriptor.</typeparam>
/// <typeparam name="TMessageReceive">Type of the messages received.</typeparam>
/// <typeparam name="TMessageSend">Type of the messages being sent.</typeparam>
[ComVisible(false)]
[Designable(false)]
[SuppressMessage("Maintainability", "CA1515:Consider making public types internal", Justification = "Attribute marks it as not designable.")]
public class FailingTalkerListener<TChannelDescriptor, TMessageReceive, TMessageSend> : TalkerListener<TMessageSend>
    where TChannelDescriptor : MessageChannelDescriptor
{
    /// <summary>
    /// Called to create each exception that gets reported.
    /// </summary>
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    [NotNull]
    private readonly Func<global::System.Exception> _createExceptionFunction;


    /// <summary>
    /// The channel that is told about the open attempt, the failure and completion.
    /// </summary>
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    [NotNull]
    private readonly MessageChannelBase<TChannelDescriptor, TMessageReceive, TMessageSend> _messageChannel;


    /// <summary>
    /// Constructor.
    /// </summary>
    public FailingTalkerListener([NotNull] MessageChannelBase<TChannelDescriptor, TMessageReceive, TMessageSend> messageChannel, [NotNull] Func<global::System.Exception> createExceptionFunction)
    {
        createExceptionFunction.RequiresNotNull(nameof(createExceptionFunction));
        messageChannel.RequiresNotNull(nameof(messageChannel));

        _createExceptionFunction = createExceptionFunction;
        _messageChannel = messageChannel;
    }


    /// <summary>
    /// Executes a cyclical function of the associated listener.
    /// </summary>
    public override void Run()
    {
        // Each run reports an opening and then an immediate failure on the channel, with -1 as the
        // second argument.
        DisposeGuard(() =>
        {
            _messageChannel.ChannelOpening();
            global::System.Exception exception = CreateException();
            _messageChannel.ChannelFailed(exception, -1);
        });
    }


    /// <summary>
    /// Stops the associated listener.
    /// </summary>
    public override void Halt()
    {
        // Halting only signals the channel that it is done.
        DisposeGuard(() =>
        {
            _messageChannel.ChannelDone();
        });
    }


    /// <summary>
    /// Says something to the other side.
    /// </summary>
    public override global::System.Exception Say(TMessageSend buffer)
    {
        // A null buffer throws before any exception is created.
        buffer.RequiresNotNull(nameof(buffer));

        // Returns a newly created exception from the factory for every call instead of throwing
        // it.
        return DisposeGuard(CreateException);
    }


    [NotNull]
    private global::System.Exception CreateException()
    {
        return _createExceptionFunction();
    }
}
