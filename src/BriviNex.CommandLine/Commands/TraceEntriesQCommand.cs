using System.Collections.Generic;
using System.Linq;
using McMaster.Extensions.CommandLineUtils;
using McMaster.Extensions.CommandLineUtils.HelpText;
using BriviNex.BaseLib.Diagnostics;
using BriviNex.BaseLib.Interaction.Extensions;
using BriviNex.CommandLine.Commands.Diagnostics.Trace.EntriesQ;

namespace BriviNex.CommandLine.Commands
{
    /// <summary>
    /// Implements the '!traceEntries?' command.
    /// </summary>
    public class TraceEntriesQCommand : EntriesQCommandBase
    {
        /// <summary>
        /// Constructor.
        /// </summary>
        /// <param name="application"></param>
        /// <param name="parentCommand"></param>
        public TraceEntriesQCommand(CommandLineApplication application, CommandBase parentCommand)
            : base(Always.PassThroughNonNull(application), parentCommand)
        {
            application.Description = "Show trace entries collected during the last command";
        }

        /// <summary>
        /// Adds the '!traceEntries?' command to a given parent command.
        /// </summary>
        /// <param name="parentCommand">Parent command.</param>
        public static void AddToParent(CommandBase parentCommand)
        {
            Always.RequiresNotNull(parentCommand);
            // Two-letter short names must have two parts: long name and short name.
            parentCommand.AddCommand("traceEntries?|te?",
                application => { new TraceEntriesQCommand(application, parentCommand); });
        }

        /// <summary>
        /// See the base class for details.
        /// </summary>
        protected override bool ExecuteCommand()
        {
            // The same interactive check happens here and in GetTraceEntries, because the base
            // class may call GetTraceEntries on its own.
            var targetCommand = InteractiveCommand;

            if (targetCommand == null)
            {
                this.Application.UsageError("This command must be run interactively.");
                ExitCode = 1;
                return false;
            }

            (int startingIndex, int count) = targetCommand.InternalGetTraceEntryStartingIndexAndCount();

            GenericInteraction!.Information(ServiceProvider, "Showing trace entries range: starting index ",
                startingIndex.ToString(), ", count ", count.ToString(), ".");
            return base.ExecuteCommand();
        }

        /// <summary>
        /// See the base class for details.
        /// </summary>
        protected override IEnumerable<TraceEntry> GetTraceEntries()
        {
            var targetCommand = InteractiveCommand;

            if (targetCommand == null)
            {
                // With no interactive command there is nothing to show, and null signals that to
                // the base class.
                return null;
            }

            var traceEntries = base.GetTraceEntries();

            if (traceEntries == null)
            {
                return null;
            }

            (int startingIndex, int count) = targetCommand.InternalGetTraceEntryStartingIndexAndCount();

            // Only the entries of the last command are kept. For example, starting index 5 and
            // count 3 give entries 5, 6 and 7. A range past the end just yields fewer entries.
            return traceEntries.Skip(startingIndex).Take(count);
        }

    } // class TraceEntriesQCommand
}
