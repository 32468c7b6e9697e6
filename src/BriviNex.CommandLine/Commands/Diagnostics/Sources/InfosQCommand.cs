using System.Linq;
using McMaster.Extensions.CommandLineUtils;
using BriviNex.BaseLib;
using BriviNex.BaseLib.Diagnostics;
using BriviNex.BaseLib.Diagnostics.Managed;
using BriviNex.BaseLib.Extensions.Internal;

namespace BriviNex.CommandLine.Commands.Diagnostics.Sources
{
    /// <seealso cref="CommonCommandBase" />
    public class InfosQCommand : CommonCommandBase
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="InfosQCommand"/> class.
        /// </summary>
        /// <param name="application">The application.</param>
        /// <param name="parentCommand">The parent command.</param>
        public InfosQCommand(CommandLineApplication application, CommandBase parentCommand)
            : base(application.PassThroughNonNull(nameof(application)), parentCommand,
                parentCommand.PassThroughNonNull(nameof(parentCommand)).ServiceProvider)
        {
            application.Description = "Show information about all trace sources";
        }

        /// <summary>
        /// Registers this command under the parent as "infos?" or "i?".
        /// </summary>
        public static void AddToParent(CommandBase parentCommand)
        {
            Always.RequiresNotNull(parentCommand, nameof(parentCommand));

            parentCommand.AddCommand("infos?|i?", app => new InfosQCommand(app, parentCommand));
        }

        /// <summary>
        /// Evaluates this instance.
        /// </summary>
        protected override void Evaluate()
        {
            base.Evaluate();

            // Each repeated option collects into a list; an empty list means that filter is
            // skipped.
            if (ContainsCommandOption.HasValue())
            {
                _containsList = ContainsCommandOption.ValuesNotNull();
            }

            if (MatchCommandOption.HasValue())
            {
                _matchList = MatchCommandOption.ValuesNotNull();
            }

            if (SwitchValueCommandOption.HasValue())
            {
                _switchValueList = SwitchValueCommandOption.ValuesNotNull();
            }
        }

        /// <summary>
        /// Executes the command.
        /// </summary>
        protected override bool ExecuteCommand()
        {
            ShowInfos();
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
                $"Filter source names that contain the specified string (*)");

            MatchCommandOption = Application.OptionNotNull("--match|-m <pattern>",
                $"Filter source names that match the specified pattern (*)");

            SwitchValueCommandOption =
                Application.OptionNotNull("--switchValue|-sv <pattern>",
                    $"Filter switch values that match the specified pattern (*)");
        }

        /// <summary>
        /// Gets or sets the contains command option.
        /// </summary>
        /// <value>
        /// The contains command option.
        /// </value>
        private CommandOption ContainsCommandOption { get; set; }

        /// <summary>
        /// Gets or sets the match command option.
        /// </summary>
        /// <value>
        /// The match command option.
        /// </value>
        private CommandOption MatchCommandOption { get; set; }

        /// <summary>
        /// Gets or sets the switch value command option.
        /// </summary>
        /// <value>
        /// The command option.
        /// </value>
        private CommandOption SwitchValueCommandOption { get; set; }

        private global::System.Collections.Generic.List<string> _containsList = new();
        private global::System.Collections.Generic.List<string> _matchList = new();
        private global::System.Collections.Generic.List<string> _switchValueList = new();

        /// <summary>
        /// Shows the infos.
        /// </summary>
        private void ShowInfos()
        {
            // Filter
            var result = TraceSourceManager.Instance.GetAllTraceSourceInfos();
            // Filters are chained with AND across criteria; within one criterion, matching any one
            // listed entry is enough.
            if (_containsList.Count != 0)
            {
                // The contains filter follows the configured string comparison, so case handling
                // matches the match and switch value filters.
                result = result.Where(info => info.Name.ContainsAny(_containsList.ToArray(), ProgramOptions.StringComparison));
            }

            if (_matchList.Count != 0)
            {
                result = result.Where(info => _matchList.Any(s =>
                    info.Name.MatchPattern(s, (!ProgramOptions.CaseSensitive))));
            }

            // A source whose switch value is null never matches, so with this filter present such
            // sources are dropped.
            if (_switchValueList.Count != 0)
            {
                result = result.Where(info => _switchValueList.Any(s =>
                    info.SwitchValue?.MatchPattern(s, (!ProgramOptions.CaseSensitive)) ?? false));
            }

            // Sort
            result = result.OrderBy(info => info.Name);

            // Output
            OutputResult(result, "Trace source infos");
        }
    }
}
