using System;
using System.Linq;
using McMaster.Extensions.CommandLineUtils;
using BriviNex.BaseLib;
using BriviNex.BaseLib.Diagnostics;
using BriviNex.BaseLib.Diagnostics.Managed;
using BriviNex.BaseLib.Extensions.Internal;

namespace BriviNex.CommandLine.Commands.Diagnostics.Switches
{
    /// <seealso cref="CommonCommandBase" />
    public class NamesQCommand : CommonCommandBase
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="NamesQCommand"/> class.
        /// </summary>
        /// <param name="application">The application.</param>
        /// <param name="parentCommand">The parent command.</param>
        public NamesQCommand(CommandLineApplication application, CommandBase parentCommand)
            : base(application.PassThroughNonNull(nameof(application)), parentCommand,
                parentCommand.PassThroughNonNull(nameof(parentCommand)).ServiceProvider)
        {
            application.Description = "Show names of all available switches";
        }

        /// <summary>
        /// Registers this command under the parent so it is reachable as "names?" or the short
        /// alias "n?".
        /// </summary>
        public static void AddToParent(CommandBase parentCommand)
        {
            Always.RequiresNotNull(parentCommand, nameof(parentCommand));

            parentCommand.AddCommand("names?|n?", app => new NamesQCommand(app, parentCommand));
        }

        /// <summary>
        /// Evaluates this instance.
        /// </summary>
        protected override void Evaluate()
        {
            base.Evaluate();

            if (ContainsCommandOption.HasValue())
            {
                // Options can be repeated, so each filter holds a list; an option not given leaves
                // the list empty, which later means no filtering on that criterion.
                _containsList = ContainsCommandOption.ValuesNotNull();
            }

            if (MatchCommandOption.HasValue())
            {
                _matchList = MatchCommandOption.ValuesNotNull();
            }
        }

        /// <summary>
        /// Executes the command.
        /// </summary>
        protected override bool ExecuteCommand()
        {
            ShowNames();
            return true;
        }

        /// <summary>
        /// Resets this command by (re)adding arguments and options.
        /// </summary>
        /// <param name="parentCommand">The parent command.</param>
        protected override void Reset(CommandBase parentCommand)
        {
            base.Reset(parentCommand);

            // Options

            ContainsCommandOption = Application.OptionNotNull("--contains|-c <string>",
                $"Filter switch names that contain the specified string (*)");

            MatchCommandOption = Application.OptionNotNull("--match|-m <pattern>",
                $"Filter switch names that match the specified pattern (*)");
        }

        /// <summary>
        /// Gets or sets the contains command option.
        /// </summary>
        /// <value>
        /// The contains command option.
        /// </value>
        private CommandOption ContainsCommandOption { get; set; }

        private global::System.Collections.Generic.List<string> _containsList = new();
        private global::System.Collections.Generic.List<string> _matchList = new();

        /// <summary>
        /// Gets or sets the match command option.
        /// </summary>
        /// <value>
        /// The match command option.
        /// </value>
        private CommandOption MatchCommandOption { get; set; }

        /// <summary>
        /// Shows the names.
        /// </summary>
        private void ShowNames()
        {
            // Filters are chained, so a name must pass every non-empty filter: any one of the
            // contains strings and any one of the match patterns.
            var result = SwitchManager.Instance.GetAllSwitchNames();

            if (_containsList.Count != 0)
            {
                // ContainsAny takes the configured string comparison, while MatchPattern below
                // takes an ignore-case flag, so both follow the same case sensitivity setting by
                // different means.
                result = result.Where(name => name.ContainsAny(_containsList.ToArray(), ProgramOptions.StringComparison));
            }

            if (_matchList.Count != 0)
            {
                result = result.Where(name => _matchList.Any(s =>
                    name.MatchPattern(s, (!ProgramOptions.CaseSensitive))));
            }

            // Sorting by name keeps the output order stable whatever order the switch manager
            // returns names in.
            result = result.OrderBy(s => s);
            OutputResult(result, "Switch names");
        }
    }
}
