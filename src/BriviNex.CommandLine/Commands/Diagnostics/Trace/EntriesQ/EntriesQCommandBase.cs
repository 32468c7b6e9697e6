/*
 * Serves as the base for commands that list recorded trace entries. Reset declares eight
 * repeatable filter options and attaches a replayTo subcommand, and Evaluate converts any supplied
 * option values into typed lists. ExecuteCommand fetches entries through the overridable
 * GetTraceEntries and applies the active filters. It then either prints the result or, when
 * ReplayToListenerName is not null, replays the filtered entries into a named listener instead.
 * The subcommand writes ReplayToListenerName on this instance, so that name is state shared
 * between the two commands.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Linq;
using McMaster.Extensions.CommandLineUtils;
using Microsoft.Extensions.DependencyInjection;
using BriviNex.BaseLib.Diagnostics;
using BriviNex.BaseLib.Diagnostics.Extensions;
using BriviNex.BaseLib.Diagnostics.Managed;
using BriviNex.BaseLib.Extensions.Internal;
using BriviNex.BaseLib.Interaction.Extensions;
using BriviNex.BaseLib.Utilities.Internal;

namespace BriviNex.CommandLine.Commands.Diagnostics.Trace.EntriesQ
{
    public abstract class EntriesQCommandBase : CommonCommandBase
    {
        protected EntriesQCommandBase(CommandLineApplication application, CommandBase parentCommand) :
            base(application.PassThroughNonNull(nameof(application)), parentCommand, parentCommand.PassThroughNonNull(nameof(parentCommand)).ServiceProvider)
        {
        }

        private CommandOption CategoryCommandOption { get; set; }
        private CommandOption CategoryOrSourceCommandOption { get; set; }
        private CommandOption ContainsCommandOption { get; set; }
        private CommandOption EventIdCommandOption { get; set; }
        private CommandOption MatchCommandOption { get; set; }
        private CommandOption SourceCommandOption { get; set; }
        private CommandOption TraceEntryTypeCommandOption { get; set; }
        private CommandOption TraceEventTypeCommandOption { get; set; }

        /// <summary>
        /// Each list stays empty, which leaves its filter inactive, unless Evaluate replaces it
        /// with the values of the matching option.
        /// </summary>
        private List<string> _categoryList = new List<string>();
        private List<string> _categoryOrSourceList = new List<string>();
        private List<string> _containsList = new List<string>();
        private List<int> _eventIdList = new List<int>();
        private List<string> _matchList = new List<string>();
        private List<TraceEntryType> _traceEntryTypeList = new List<TraceEntryType>();
        private List<TraceEventType> _traceEventTypeList = new List<TraceEventType>();
        private List<string> _sourceList = new List<string>();

        /// <summary>
        /// A non-null value makes ShowEntries replay instead of print. The replayTo subcommand sets
        /// it, and it is read only when the entries are shown.
        /// </summary>
        public string? ReplayToListenerName { get; set; }

        protected override void Evaluate()
        {
            base.Evaluate();
            if (this.CategoryCommandOption.HasValue())
                this._categoryList = this.CategoryCommandOption.ValuesNotNull();
            if (this.CategoryOrSourceCommandOption.HasValue())
                this._categoryOrSourceList = this.CategoryOrSourceCommandOption.ValuesNotNull();
            if (this.ContainsCommandOption.HasValue())
                this._containsList = this.ContainsCommandOption.ValuesNotNull();
            // int.Parse throws on a value such as "abc" or one outside Int32 range, so a bad -i
            // value raises FormatException or OverflowException out of Evaluate.
            if (this.EventIdCommandOption.HasValue())
                this._eventIdList = this.EventIdCommandOption.ValuesNotNull().Select(int.Parse).ToList();
            if (this.MatchCommandOption.HasValue())
                this._matchList = this.MatchCommandOption.ValuesNotNull();
            if (this.SourceCommandOption.HasValue())
                this._sourceList = this.SourceCommandOption.ValuesNotNull();
            if (this.TraceEntryTypeCommandOption.HasValue())
                this._traceEntryTypeList = this.TraceEntryTypeCommandOption.ValuesNotNull().Select(this.ParseEnum<TraceEntryType>).ToList();
            if (this.TraceEventTypeCommandOption.HasValue())
                this._traceEventTypeList = this.TraceEventTypeCommandOption.ValuesNotNull().Select(this.ParseEnum<TraceEventType>).ToList();
        }

        protected override bool ExecuteCommand()
        {
            ShowEntries();
            return true;
        }

        /// <summary>
        /// When no ITraceRecordingControl is registered, this reports a fault without throwing and
        /// returns null, and ShowEntries then stops without output. Derived classes can override it
        /// to supply entries from another place.
        /// </summary>
        protected virtual IEnumerable<TraceEntry>? GetTraceEntries()
        {
            var traceRecordingControl = ServiceProvider.GetService<ITraceRecordingControl>();
            if (traceRecordingControl == null)
            {
                GenericInteraction.Fault(ServiceProvider, "Trace recording control service not available.");  // intentionally does not throw
                return null;
            }
            return traceRecordingControl.GetTraceEntries();
        }

        protected override void Reset(CommandBase parentCommand)
        {
            base.Reset(parentCommand);
            // The two parameters built from the enum names are inserted into the -t and -e option
            // templates below, so those templates carry syntax strings derived from TraceEntryType
            // and TraceEventType.
            var traceEntryTypeParameter = AddParameter("traceEntryType", EnumUtilities.NameChoiceSyntaxString(typeof(TraceEntryType)));
            var traceEventTypeParameter = AddParameter("traceEventType", EnumUtilities.NameChoiceSyntaxString(typeof(TraceEventType)));
            this.CategoryCommandOption = this.Application.OptionNotNull("--category|-a <pattern>",
                "Filter entries that belong to the specified category (pattern) (*)", CommandOptionType.MultipleValue);
            this.CategoryOrSourceCommandOption = this.Application.OptionNotNull("--categoryOrSource|-cs <pattern>",
                "Filter entries that belong to the specified category or source (pattern) (*)", CommandOptionType.MultipleValue);
            this.ContainsCommandOption = this.Application.OptionNotNull("--contains|-c <string>",
                "Filter messages that contain the specified string (*)", CommandOptionType.MultipleValue);
            this.EventIdCommandOption = this.Application.OptionNotNull("--eventId|-i <int32>",
                "Filter events that have the specified numeric identifier (*)", CommandOptionType.MultipleValue);
            this.MatchCommandOption = this.Application.OptionNotNull("--match|-m <pattern>",
                "Filter messages that match the specified pattern (*)", CommandOptionType.MultipleValue);
            this.SourceCommandOption = this.Application.OptionNotNull("--source|-s <pattern>",
                "Filter entries that come from the specified source (pattern) (*)", CommandOptionType.MultipleValue);
            this.TraceEntryTypeCommandOption = this.Application.OptionNotNull($"--traceEntryType|-t {traceEntryTypeParameter}",
                "Filter trace entries of specified type (*)", CommandOptionType.MultipleValue);
            this.TraceEventTypeCommandOption = this.Application.OptionNotNull($"--traceEventType|-e {traceEventTypeParameter}",
                "Filter only events of specified type (*)", CommandOptionType.MultipleValue);
            // Attaching replayTo here gives every derived command the subcommand and places it
            // beneath this instance, where it looks this command up as its ancestor.
            ReplayToCommand.AddToParent(this);
        }

        /// <summary>
        /// The filters are chained as deferred Where calls, so the entries are not enumerated until
        /// OutputResult or the replay consumes them. Values within one option are alternatives and
        /// different options must all hold. For example, -e Error -e Warning -s P keeps error or
        /// warning events whose source matches P.
        /// </summary>
        private void ShowEntries()
        {
            var entries = GetTraceEntries();
            if (entries == null)
                return;
            if (this._traceEntryTypeList.Count > 0)
            {
                entries = entries.Where(entry => this._traceEntryTypeList.Any(type => entry.TraceEntryType == type));
            }
            if (this._traceEventTypeList.Count > 0)
            {
                entries = entries.Where(entry => this._traceEventTypeList.Any(type => entry.TraceEventType == type));
            }
            if (this._eventIdList.Count > 0)
            {
                entries = entries.Where(entry => this._eventIdList.Any(id => entry.EventId == id));
            }
            if (this._categoryList.Count > 0)
            {
                // An entry whose Category is null is dropped by this filter, and the same holds
                // below for Source, CategoryOrSource and FormattedMessage, because the
                // null-conditional call collapses to false.
                entries = entries.Where(entry => this._categoryList.Any(s => entry.Category?.MatchPattern(s, !ProgramOptions.CaseSensitive) ?? false));
            }
            if (this._sourceList.Count > 0)
            {
                entries = entries.Where(entry => this._sourceList.Any(s => entry.Source?.MatchPattern(s, !ProgramOptions.CaseSensitive) ?? false));
            }
            if (this._categoryOrSourceList.Count > 0)
            {
                entries = entries.Where(entry => this._categoryOrSourceList.Any(s => entry.CategoryOrSource?.MatchPattern(s, !ProgramOptions.CaseSensitive) ?? false));
            }
            if (this._containsList.Count > 0)
            {
                // Containment compares with ProgramOptions.StringComparison, while the pattern
                // filters pass the negation of ProgramOptions.CaseSensitive.
                entries = entries.Where(entry => entry.FormattedMessage?.ContainsAny(this._containsList.ToArray(), ProgramOptions.StringComparison) ?? false);
            }
            if (this._matchList.Count > 0)
            {
                entries = entries.Where(entry => this._matchList.Any(s => entry.FormattedMessage?.MatchPattern(s, !ProgramOptions.CaseSensitive) ?? false));
            }
            // Only null selects normal output; any non-null name enters this branch, and
            // OutputResult is then skipped entirely.
            if (this.ReplayToListenerName != null)
            {
                // Replay goes through the trace source named "$ReplayToListeners". If that source
                // cannot be obtained, a fault is reported without throwing and nothing is output.
                var traceSource = TraceSourceManager.Instance.ProtectedGetTraceSource("$ReplayToListeners");
                if (traceSource == null)
                {
                    GenericInteraction.Fault(ServiceProvider, "Trace source '$ReplayToListeners' not found.");  // intentionally does not throw
                    return;
                }
                // Replay the entries to the specified listener
                var listenerName = this.ReplayToListenerName;
                GenericInteraction.Information(ServiceProvider, "Replaying trace entries to listener '", listenerName, "'.");
                // Replay errors come back as a returned exception rather than being thrown and are
                // shown as an operation error. The method returns in either case, so the list is
                // never also printed.
                var exception = traceSource.TryReplayToListenerFromAndClose(listenerName, entries);
                if (exception != null)
                    OutputOperationError(exception);
                return;
            }
            // Output the list with respect to output format
            OutputResult(entries, "Trace entries");
        }
    }
}
