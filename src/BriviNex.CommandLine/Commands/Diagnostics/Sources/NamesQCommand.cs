/*
 * Lists the trace source names known to the trace source manager, optionally narrowed by
 * --contains and --match, whose values may repeat; the result is sorted and printed through
 * OutputResult. Reset declares the options, Evaluate copies their values into the two filter
 * lists, and ExecuteCommand runs ShowNames, which reads those lists.
 */
using System.Collections.Generic;
using System.Linq;
using McMaster.Extensions.CommandLineUtils;
using BriviNex.BaseLib;
using BriviNex.BaseLib.Diagnostics;
using BriviNex.BaseLib.Diagnostics.Managed;
using BriviNex.BaseLib.Extensions.Internal;


namespace BriviNex.CommandLine.Commands.Diagnostics.Sources
{
    public class NamesQCommand : CommonCommandBase
    {
        /// <summary>
        /// An empty list means no filtering; Evaluate replaces a list only when its option was
        /// given.
        /// </summary>
        private List<string> _containsList = new List<string>();
        private List<string> _matchList = new List<string>();

        public NamesQCommand(CommandLineApplication application, CommandBase parentCommand)
            : base(Always.PassThroughNonNull(application, nameof(application)), parentCommand, Always.PassThroughNonNull(parentCommand, nameof(parentCommand)).ServiceProvider)
        {
            application.Description = "Show names of all available trace sources";
        }

        public static void AddToParent(CommandBase parentCommand)
        {
            Always.RequiresNotNull(parentCommand, nameof(parentCommand));
            // We need access to the parent class fields.
            parentCommand.AddCommand("names?|n?", app => new NamesQCommand(app, parentCommand));
        }

        protected override void Evaluate()
        {
            base.Evaluate();
            if (ContainsCommandOption.HasValue())
            {
                _containsList = ContainsCommandOption.ValuesNotNull();
            }
            if (MatchCommandOption.HasValue())
            {
                _matchList = MatchCommandOption.ValuesNotNull();
            }
        }

        protected override bool ExecuteCommand()
        {
            ShowNames();
            return true; // Do not continue processing
        }

        protected override void Reset(CommandBase parentCommand)
        {
            base.Reset(parentCommand);

            ContainsCommandOption = Application.OptionNotNull("--contains|-c <string>", "Filter source names that contain the specified string (*)");
            MatchCommandOption = Application.OptionNotNull("--match|-m <pattern>", "Filter source names that match the specified pattern (*)");
        }

        private CommandOption ContainsCommandOption { get; set; }
        private CommandOption MatchCommandOption { get; set; }

        private void ShowNames()
        {
            var enumerable = TraceSourceManager.Instance.GetAllTraceSourceNames();

            if (_containsList.Count != 0)
            {
                // A name passes when it contains at least one listed string, compared with the
                // program's string comparison. For example, -c Net -c Data keeps Net.Http and
                // Data.Sql but drops Io.File.
                enumerable = enumerable.Where(name => name.ContainsAny(_containsList.ToArray(), ProgramOptions.StringComparison));
            }

            if (_matchList.Count != 0)
            {
                // This filter is applied on top of the contains filter, so a name must pass both
                // when both options are given. A name needs to match any one pattern, compared
                // case-insensitively unless the program is set to case sensitive.
                enumerable = enumerable.Where(name => _matchList.Any(s => name.MatchPattern(s, !ProgramOptions.CaseSensitive)));
            }

            // Sort it
            enumerable = enumerable.OrderBy(s => s);

            // The query is deferred, so filtering and sorting run when OutputResult enumerates it.
            OutputResult(enumerable, "Trace source names");
        }
    }
}
