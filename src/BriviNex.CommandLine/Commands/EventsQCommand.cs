/*
 * Lists the events held by the nearest interactive ancestor command, or shows one event picked by
 * a zero-based number. The optional argument is parsed into _eventNumber, where -1 means all
 * events. ShowEvents picks a path based on that value. Both display paths read the same (list,
 * total) pair from GetEventListAndCount, and the list may hold fewer entries than the total.
 */
using System;
using System.ComponentModel;
using System.Diagnostics;
using JetBrains.Annotations;
using McMaster.Extensions.CommandLineUtils;
using BriviNex.BaseLib;
using BriviNex.BaseLib.ComponentModel.Internal;
using BriviNex.BaseLib.Diagnostics;
using BriviNex.BaseLib.Interaction.Extensions;

namespace BriviNex.CommandLine.Commands
{
    public class EventsQCommand : CommonCommand
    {
        /// <summary>
        /// A value of -1 selects the whole list; 0 and up pick a single event by index.
        /// </summary>
        [Browsable(false), DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private int _eventNumber = -1;

        public EventsQCommand([NotNull] CommandLineApplication application, [NotNull] CommandBase parentCommand)
            : base(Always.PassThroughNonNull(application, nameof(application)), parentCommand, Always.PassThroughNonNull(parentCommand, nameof(parentCommand)).ServiceProvider, null, null)
        {
            application.Description = "Show events from the last command";
        }

        public static void AddToParent([NotNull] CommandBase parentCommand)
        {
            Always.RequiresNotNull(parentCommand, nameof(parentCommand));

            parentCommand.AddCommand("events?|ev?", (application) => new EventsQCommand(application, parentCommand));
        }

        protected override bool ExecuteCommand()
        {
            var parentCommand = this.ParentCommand?.FindAncestorCommand<CommonCommandBase>();
            if ((parentCommand == null) || (!parentCommand.IsInteractive))
            {
                // Reason for suppression: https://github.com/dotnet/docs/issues/4697
                // ReSharper disable once ExceptionNotDocumentedOptional
                this.Application.UsageError("This command must be run interactively.");
                this.ExitCode = 1;
                return false;
            }

            this.ShowEvents(parentCommand);

            return true;
        }

        protected override void Reset([CanBeNull] CommandBase parentCommand)
        {
            base.Reset(parentCommand);

            // The first callback puts the number back to -1 and the second parses the given text.
            // Int32.Parse throws on non-numeric or out-of-range text, and anything below -1 is
            // rejected, so the field ends up either -1 or a non-negative index.
            this.AddArgument("int", "Event number (default=-1)",
                (_1, _2) => { _eventNumber = -1; },
                // Reason for suppression: https://github.com/dotnet/docs/issues/4697
                // ReSharper disable once ExceptionNotDocumentedOptional
                (__, argument) =>
                    {
                        var eventNumber = Int32.Parse(argument.ValueNotNull());
                        if (eventNumber < -1)
                            throw new ArgumentException("Event number must be -1, zero or positive.");
                        _eventNumber = eventNumber;
                    });
        }

        private void ShowAllEvents([NotNull] CommonCommandBase parentCommand)
        {
            var (eventList, eventCount) = parentCommand.GetEventListAndCount();

            var caption = "Events";
            // The total can exceed the collected list; for example, with 150 events and 100
            // collected, the caption reads "Events (collection limited; 150 total)".
            if (eventCount > eventList.Count)
                caption += $" (collection limited; {eventCount} total)";

            this.OutputResult(eventList, caption);
        }

        private void ShowEvents([NotNull] CommonCommandBase parentCommand)
        {
            if (this._eventNumber == -1)
            {
                this.ShowAllEvents(parentCommand);
            }
            else
            {
                this.ShowOneEvent(parentCommand, this._eventNumber);
            }
        }

        private void ShowOneEvent([NotNull] CommonCommandBase parentCommand, int eventNumber)
        {
            var (eventList, eventCount) = parentCommand.GetEventListAndCount();

            // Reason for suppression: https://github.com/dotnet/docs/issues/4697
            // ReSharper disable once ExceptionNotDocumentedOptional
            this.GenericInteraction.Information(this.ServiceProvider, "Showing event ", $"#{eventNumber}", " of ", eventCount.ToString(), ":");

            // The number is used directly as a zero-based list index, so event #0 is the first
            // entry.
            var index = eventNumber;
            // Past the end of the list, the total tells the two cases apart. With 100 of 150
            // events collected, #120 gives "Event not collected." and #200 gives "No event.".
            // Negative indexes never reach this point, because -1 takes the all-events path and
            // lower values are refused by the argument parser.
            if (index >= eventList.Count)
            {
                // Reason for suppression: https://github.com/dotnet/docs/issues/4697
                // ReSharper disable once ExceptionNotDocumentedOptional
                this.GenericInteraction.Information(this.ServiceProvider, index >= eventCount ? "No event." : "Event not collected.");
                return;
            }

            var eventEntry = eventList[index];
            this.OutputResult(eventEntry, "Event");
        }
    }
}
