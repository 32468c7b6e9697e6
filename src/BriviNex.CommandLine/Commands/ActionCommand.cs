using System;
using System.Collections.Generic;
using System.Linq;
using BriviNex.BaseLib;
using BriviNex.BaseLib.Annotations;
using BriviNex.BaseLib.ComponentModel.Internal;
using BriviNex.BaseLib.Console;
using BriviNex.BaseLib.Diagnostics;
using BriviNex.BaseLib.Interaction.Extensions;
using BriviNex.BaseLib.IO.Utilities;
using BriviNex.BaseLib.OperationModel;
using BriviNex.BaseLib.Threading;
using BriviNex.BaseLib.Timing;
using McMaster.Extensions.CommandLineUtils;

namespace BriviNex.CommandLine.Commands
{

#region Type ActionCommand

/// <summary>
/// Represents a command that executes an action.
/// </summary>
public abstract class ActionCommand : CommonCommand
{

#region Constructors and Destructor

/// <summary>
/// Constructor.
/// </summary>
protected ActionCommand(CommandLineApplication application, CommandBase parentCommand, object creationContext = null, int? interactiveUsage = null)
    : base(application.PassThroughNonNull("application"), parentCommand, parentCommand.PassThroughNonNull("parentCommand").ServiceProvider, creationContext, interactiveUsage)
{
}

#endregion

/// <summary>
/// Indicates whether the command generates ambient events.
/// </summary>
public virtual bool GeneratesAmbientEvents { get { return false; } }

/// <summary>
/// Indicates whether the command generates events.
/// </summary>
public virtual bool GeneratesEvents { get { return false; } }

/// <summary>
/// Indicates that the current command has generated an event.
/// </summary>
protected bool AddEvent(EventEntry eventEntry, Exception? exception = null, bool isAmbient = false)
{
    eventEntry.RequiresNotNull("eventEntry");

    //---
    Always.RequiresState(isAmbient || GeneratesEvents);
    // Ambient events are allowed only when the command declares GeneratesAmbientEvents;
    // non-ambient ones need GeneratesEvents, so a subclass that never overrides either property
    // cannot add events at all.
    Always.RequiresState(!isAmbient || GeneratesAmbientEvents);
    //---

    var eventIndex = -1;
    var interactiveCommand = this.InteractiveCommand;
    if (interactiveCommand != null)
    {
        var collectEvents = this.ProgramOptions.CollectEvents;
        // A value given by the --!collectEvents option on this command overrides the program-wide
        // CollectEvents setting; when the option was not given, the program setting applies.
        if (this._collectEvents != null)
            collectEvents = this._collectEvents.Value;

        if (collectEvents)
        {
            // Events are stored only when an interactive command exists and collection is enabled;
            // otherwise the index stays -1 and the event is still passed on for output.
            eventIndex = interactiveCommand.InternalAddEvent(eventEntry);
        }
    }

    // Output happens whether or not the event was collected, so -1 reaches OutputEvent for an
    // uncollected event.
    return this.OutputEvent(eventIndex, eventEntry, exception, isAmbient);
}

/// <summary>
/// Indicates that the current command has generated an event.
/// </summary>
protected bool AddEvent(global::System.Reflection.EventInfo eventInfo, object sender, EventArgs eventArgs,
    bool isAmbient = false)
{
    eventInfo.RequiresNotNull("eventInfo");
    eventArgs.RequiresNotNull("eventArgs");

    //---
    Always.RequiresState(isAmbient || GeneratesEvents);
    Always.RequiresState(!isAmbient || GeneratesAmbientEvents);
    //---

    return this.AddEvent(new EventEntry(SystemTiming.Instance.GetTickCount64(), DefaultSystemClock.Instance.UtcNow,
        eventInfo, sender, eventArgs), null, isAmbient);
}

/// <summary>
/// Indicates that the current command has generated an event.
/// </summary>
protected bool AddEvent(global::System.Reflection.EventInfo eventInfo, object sender, ExceptionEventArgs exceptionEventArgs,
    bool isAmbient = false)
{
    eventInfo.RequiresNotNull("eventInfo");
    exceptionEventArgs.RequiresNotNull("exceptionEventArgs");

    //---
    Always.RequiresState(isAmbient || GeneratesEvents);
    Always.RequiresState(!isAmbient || GeneratesAmbientEvents);
    //---

    return this.AddEvent(new EventEntry(SystemTiming.Instance.GetTickCount64(), DefaultSystemClock.Instance.UtcNow,
        eventInfo, sender, exceptionEventArgs), exceptionEventArgs.Exception, isAmbient);
}

/// <summary>
/// Indicates that the current command has generated an event.
/// </summary>
protected bool AddEvent(global::System.Reflection.EventInfo eventInfo, object sender, OperationEventArgs operationEventArgs,
    bool isAmbient = false)
{
    eventInfo.RequiresNotNull("eventInfo");
    operationEventArgs.RequiresNotNull("operationEventArgs");

    //---
    Always.RequiresState(isAmbient || GeneratesEvents);
    Always.RequiresState(!isAmbient || GeneratesAmbientEvents);
    //---

    return this.AddEvent(new EventEntry(SystemTiming.Instance.GetTickCount64(), DefaultSystemClock.Instance.UtcNow,
        eventInfo, sender, operationEventArgs), operationEventArgs.Exception, isAmbient);
}

/// <summary>
/// Indicates that the current command has generated an event.
/// </summary>
protected bool AddEvent(global::System.Reflection.EventInfo eventInfo, string eventName, object sender,
    OperationEventArgs operationEventArgs, bool isAmbient = false)
{
    // Unlike the other overloads, this one checks neither its arguments nor the Generates* flags
    // itself, and reads operationEventArgs.Exception before the delegated overload runs its
    // checks.
    return this.AddEvent(new EventEntry(SystemTiming.Instance.GetTickCount64(), DefaultSystemClock.Instance.UtcNow,
        eventInfo, eventName, sender, operationEventArgs), operationEventArgs.Exception, isAmbient);
}

#region Overrides of CommandBase

protected override void AfterExecuteCommand(bool finished)
{
    var interactiveCommand = this.InteractiveCommand;
    if (interactiveCommand != null)
    {
        // The end index is taken only for event-generating commands, and before
        // InternalAfterExecuteCommand, so the count reported later covers just this command's run.
        if (this.GeneratesEvents)
            this._eventEndIndex = interactiveCommand.InternalEndEvents();

        interactiveCommand.InternalAfterExecuteCommand(finished);
    }

    base.AfterExecuteCommand(finished);
}

protected override void BeforeExecuteCommand()
{
    // base implementation
    base.BeforeExecuteCommand();

    //---
    var interactiveCommand = this.InteractiveCommand;

    // Without an interactive command there is nothing to begin or clear, so neither the
    // interactive hooks nor the event start index are set.
    if (interactiveCommand == null)
        return;
    //---

    interactiveCommand.InternalBeforeExecuteCommand();

    //---
    if (this.GeneratesEvents)
    {
        var clearEvents = this.ProgramOptions.ClearEvents;
        // A per-command --!clearEvents value overrides the program-wide ClearEvents setting.
        if (this._clearEvents != null)
            clearEvents = this._clearEvents.Value;

        // The returned start index is later subtracted from the end index to report how many
        // events this command observed; for example start 5 and end 12 gives 7 events.
        this._eventStartIndex = interactiveCommand.InternalBeginEvents(clearEvents);
    }
    //---
}

#endregion

/// <summary>
/// Executes code synchronously or asynchronously, based on the <see cref="NullableExecutionTimeSpan"/> setting.
/// </summary>
protected bool ExecuteSynchronouslyOrAsynchronously<THandle>(Func<THandle> beginFunction, Action<THandle> endAction,
    string handleDisplayName, IProgress<TimeSpan> progress = null)
{
    beginFunction.RequiresNotNull("beginFunction");
    endAction.RequiresNotNull("endAction");
    handleDisplayName.RequiresNotNull("handleDisplayName");

    //---
    THandle handle = default(THandle);
    // When an execution time span is set, the begin function runs inside ExecuteSynchronously and
    // the end action runs there too; the handle is only shown as information, not stored as the
    // result.
    if (this.NullableExecutionTimeSpan != null)
    {
        #pragma warning disable CA1062 // Validate arguments of public methods
        return this.ExecuteSynchronously(
            () =>
            {
                handle = beginFunction();
                this.GenericInteraction.Information(this.ServiceProvider, handleDisplayName+": ", handle?.ToString());
            },
            () =>
            {
                endAction(handle);
            }, progress);
    }

    //---
    {
        // Without a time span only the begin function runs; the handle becomes the command's
        // result and endAction is never called.
        handle = beginFunction();
        this.SetResultObject(handle, handleDisplayName);
    }

    // The asynchronous path always returns false, while the synchronous path returns whatever
    // ExecuteSynchronously reports.
    return false;
    
}

protected override IEnumerable<string> GetFinishedMessageParts()
{
    var parts = base.GetFinishedMessageParts();

    //---
    var interactiveCommand = this.InteractiveCommand;
    if (interactiveCommand != null)
    {
        if (this.GeneratesEvents)
        {
            #pragma warning disable CA1305 // IFormatProvider
            // Both indices come from the before and after hooks of the same run, so their
            // difference is the number of events collected during it.
            var eventCount = this._eventEndIndex - this._eventStartIndex;
            parts = parts.Concat(new[] { "", " Observed ", eventCount.ToString(), " event(s), start index ", this._eventStartIndex.ToString(), ". " });
            // The hint to view events is added only when at least one event was observed.
            if (eventCount != 0)
                parts = parts.Concat(new[] { "", "You can use the \"events?\" (\"ev?\") command to view their details." });
        }

        // The error hint depends on Error still being set from this run; SetInteractiveResult
        // clears it and SetError sets it.
        if (interactiveCommand.Error != null)
            parts = parts.Concat(new[] { "", " You can use the \"error?\" (\"er?\") command to display error details." });
    }
    //---

    return parts;
}

/// <summary>
/// Options are added again on every reset, after the base reset, so the per-command overrides are
/// tied to the current parsing pass.
/// </summary>
protected override void Reset(CommandBase parentCommand)
{
    base.Reset(parentCommand);

    //---
    AddOption("--!clearEvents|-!0e [<bool>]", "Determines whether collected events will be cleared before execution of the command",
        CommandOptionType.SingleOrNoValue,
        delegate(CommandLineApplication _, CommandOption option)
        {
            if (option.HasValue())
            {
                var value = option.Value();
                // A bare flag with no value leaves the override unset; a value that is not a valid
                // Boolean makes bool.Parse throw FormatException.
                if (value != null)
                    this._clearEvents = bool.Parse(value);
            }
        });
    AddOption("--!collectEvents|-!ce [<bool>]", "Determines whether events will be collected during execution of the command",
        CommandOptionType.SingleOrNoValue,
        delegate(CommandLineApplication _, CommandOption option)
        {
            if (option.HasValue())
            {
                var value = option.Value();
                if (value != null)
                    this._collectEvents = bool.Parse(value);
            }
        });
    //---
}

/// <summary>
/// Sets the command's error.
/// </summary>
protected void SetError(Exception exception)
{
    var interactiveCommand = this.InteractiveCommand;
    if (interactiveCommand != null)
    {
        // Error and Result are kept mutually exclusive: setting an error drops any earlier result,
        // and SetInteractiveResult does the reverse.
        interactiveCommand.Error = exception;
        interactiveCommand.Result = null;
    }

    //---
    this.OutputOperationError(exception);
}

/// <summary>
/// Sets the command's result.
/// </summary>
protected void SetInteractiveResult(object resultObject)
{
    var interactiveCommand = this.InteractiveCommand;
    if (interactiveCommand != null)
    {
        interactiveCommand.Error = null;
        interactiveCommand.Result = resultObject;
    }
}

/// <summary>
/// Sets the command's result.
/// </summary>
protected void SetResultObject(object resultObject, string? title = null)
{
    this.SetInteractiveResult(resultObject);
    this.OutputResult(resultObject, title ?? "Result");
}

/// <summary>
/// Tries the specified cancellable operation, with a prompt to the user that the operation may be canceled.
/// </summary>
/// <param name="message">Message to display.</param>
/// <param name="cancellableOperation">Operation.</param>
/// <returns>True if OK; otherwise, the error has been posted to this command and false is returned.</returns>
/// <remarks>
/// This is similar to <see cref="TryOperation(string,Action)"/> but allows for cancellation.
/// </remarks>
protected bool TryCancellableOperation(string message, Action<global::System.Threading.CancellationToken> cancellableOperation)
{
    message.RequiresNotNull("message");
    cancellableOperation.RequiresNotNull("cancellableOperation");

    //---
    // A kind of hackish way to add to the message.
    message += " (press 'X' to cancel)";

    //---
    var cancellationTokenSource = new global::System.Threading.CancellationTokenSource();

    // The poller stays active only for the duration of the using block, so a key press after the
    // operation ends has no effect; either case of X cancels.
    using (ThreadingUtilities.PollForCancellation(cancellationTokenSource, () => {
        var result = ConsoleUtilities.KeyPressed("Xx");
        if (result)
            this.GenericInteraction.Information(this.ServiceProvider, "Cancellation has been requested by the user.");
        return result;
    }))
    {
        // Cancellation surfaces through the token; an OperationCanceledException thrown by the
        // operation is caught in TryOperation and recorded as the command's error.
        return this.TryOperation(message, () => cancellableOperation(cancellationTokenSource.Token));
    }
}

/// <summary>
/// Tries the specified I/O action.
/// </summary>
/// <param name="message">Message to display.</param>
/// <param name="ioAction">I/O action.</param>
/// <returns>True if OK; otherwise, the error has been posted to this command and false is returned.</returns>
protected bool TryIO(string message, Action ioAction)
{
    message.RequiresNotNull("message");
    ioAction.RequiresNotNull("ioAction");

    //---
    return this.TryIO(new []{ message }, ioAction);
}

/// <summary>
/// Tries the specified I/O action.
/// </summary>
/// <param name="messageArray">Message to display.</param>
/// <param name="ioAction">I/O action.</param>
/// <returns>True if OK; otherwise, the error has been posted to this command and false is returned.</returns>
protected bool TryIO(string[] messageArray, Action ioAction)
{
    messageArray.RequiresAllNotNull("messageArray");
    ioAction.RequiresNotNull("ioAction");

    //---
    this.GenericInteraction.Information(this.ServiceProvider, messageArray);
    // The I/O helper returns the exception instead of throwing it, so failures become the
    // command's error and a false return.
    var exception = IOUtilities.TryIOAction(ioAction);
    if (exception != null)
    {
        SetError(exception);
        return false;
    }
    return true;
}

/// <summary>
/// Tries the specified operation.
/// </summary>
/// <param name="message">Message to display.</param>
/// <param name="operation">Operation.</param>
/// <returns>True if OK; otherwise, the error has been posted to this command and false is returned.</returns>
[Throws(typeof(ArgumentNullException))]
[Throws(typeof(ArgumentOutOfRangeException))]
[Throws(typeof(global::System.IO.DirectoryNotFoundException))]
[Throws(typeof(global::System.IO.FileNotFoundException))]
[Throws(typeof(global::System.IO.IOException))]
[Throws(typeof(NotSupportedException))]
[Throws(typeof(global::System.IO.PathTooLongException))]
[Throws(typeof(global::System.Security.SecurityException))]
[Throws(typeof(UnauthorizedAccessException))]

protected bool TryOperation(string message, Action operation)
{
    message.RequiresNotNull("message");
    operation.RequiresNotNull("operation");

    //---
    return this.TryOperation(new[] { message }, operation);
}

/// <summary>
/// Tries the specified operation.
/// </summary>
/// <param name="messageArray">Message to display.</param>
/// <param name="operation">Operation.</param>
/// <returns>True if OK; otherwise, the error has been posted to this command and false is returned.</returns>
protected bool TryOperation(string[] messageArray, Action operation)
{
    messageArray.RequiresAllNotNull("messageArray");
    operation.RequiresNotNull("operation");

    //---
    this.GenericInteraction.Information(this.ServiceProvider, messageArray);
    // Only cancellation and OperationException are turned into a false return; any other exception
    // propagates to the caller.
    try
    {
        operation();
    }
    catch (OperationCanceledException exception)
    {
        this.SetError(exception);
        return false;
    }
    catch (OperationException exception)
    {
        // The inner exception is recorded rather than the OperationException wrapper.
        this.SetError(exception.InnerException);
        return false;
    }
    return true;
}

//--------------------------------------------------------------------------
#region Implementation

#region Fields

/// <summary>
/// Determines whether collected events will be cleared before execution of the command, or not.
/// </summary>
private bool? _clearEvents;

/// <summary>
/// Determines whether events will be collected during execution of the command, or not.
/// </summary>
private bool? _collectEvents;

/// <summary>
/// Set after execution for event-generating commands; paired with _eventStartIndex to compute the
/// observed event count.
/// </summary>
private int _eventEndIndex;

private int _eventStartIndex;

#endregion

#endregion
//--------------------------------------------------------------------------
}

#endregion
}
