/*
 * Sets a trace source's switch to a given value, choosing the source by exact name and by optional
 * contains, name-pattern and switch-value-pattern filters. Reset declares the two positional
 * arguments and the options, Evaluate copies the option values into the filter lists, and
 * ExecuteCommand runs SetSwitchValue. Without --multiple exactly one source must match, or only a
 * warning is shown. With it, every matching source is set in name order and the count is printed.
 * Each set goes through SetSingleSwitchValue, which reports the old and new value or the error.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using McMaster.Extensions.CommandLineUtils;
using BriviNex.BaseLib;
using BriviNex.BaseLib.Collections.Generic.Internal.Extensions;
using BriviNex.BaseLib.Diagnostics;
using BriviNex.BaseLib.Diagnostics.Managed;
using BriviNex.BaseLib.Diagnostics.Managed.Extensions;
using BriviNex.BaseLib.Extensions.Internal;
using BriviNex.BaseLib.Interaction.Extensions;


namespace BriviNex.CommandLine.Commands.Diagnostics.Sources
{
    public class SetSwitchValueCommand : CommonCommandBase
    {
        /// <summary>
        /// Set by --multiple; chooses between setting every match and requiring a single match.
        /// </summary>
        private bool _multiple;
        private List<string> _containsList = new List<string>();
        private List<string> _matchList = new List<string>();
        private string _name = "";
        private string _switchValue = "";
        private List<string> _switchValueList = new List<string>();

        public SetSwitchValueCommand(CommandLineApplication application, CommandBase parentCommand)
            : base(Always.PassThroughNonNull(application, nameof(application)), parentCommand, Always.PassThroughNonNull(parentCommand, nameof(parentCommand)).ServiceProvider)
        {
            application.Description = "Set value of the specified source switch";
        }

        public static void AddToParent(CommandBase parentCommand)
        {
            Always.RequiresNotNull(parentCommand, nameof(parentCommand));
            // We need access to the parent class fields.
            parentCommand.AddCommand("setSwitchValue|ssv", app => new SetSwitchValueCommand(app, parentCommand));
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
            // These patterns are matched against a source's current switch value, not its name.
            if (SwitchValueCommandOption.HasValue())
            {
                _switchValueList = SwitchValueCommandOption.ValuesNotNull();
            }
        }

        protected override bool ExecuteCommand()
        {
            SetSwitchValue();
            return true; // Do not continue processing
        }

        protected override void Reset(CommandBase parentCommand)
        {
            base.Reset(parentCommand);

            // Options and arguments are concepts of McMaster CommandLineUtils - see https://natemcmaster.github.io/CommandLineUtils/.
            AddArgument("switchValue", "Value of the switch", (application, argument) => _switchValue = "", (application, argument) => _switchValue = argument.ValueNotNull());
            AddArgument("name", "Name of the source", (application, argument) => _name = "", (application, argument) => _name = argument.ValueNotNull());

            // The option takes no value; its presence alone sets _multiple.
            AddOption("--multiple|-mult", "Set multiple source switch values at once", CommandOptionType.NoValue, (application, option) => _multiple = true);
            ContainsCommandOption = Application.OptionNotNull("--contains|-c <string>", "Filter source names that contain the specified string (*)");
            MatchCommandOption = Application.OptionNotNull("--match|-m <pattern>", "Filter source names that match the specified pattern (*)");
            SwitchValueCommandOption = Application.OptionNotNull("--switchValue|-sv <pattern>", "Filter switch values that match the specified pattern (*)");

            AddParameter("name", "<string>");
            AddParameter("switchValue", "<string>");
        }

        private CommandOption ContainsCommandOption { get; set; }
        private CommandOption MatchCommandOption { get; set; }
        private CommandOption SwitchValueCommandOption { get; set; }

        /// <summary>
        /// Reads the current value only to show it in the message. If that read fails, the error is
        /// output and the set is not attempted.
        /// </summary>
        private void SetSingleSwitchValue(string name, string switchValue)
        {
            // Get (for inform)
            var exception = TraceSourceManager.Instance.TryGetSwitchValue(name, out string origSwitchValue);
            if (exception != null)
            {
                OutputOperationError(exception);
                return;
            }

            // The new value is passed as given; on success the message shows origSwitchValue from
            // the read above.
            exception = TraceSourceManager.Instance.TrySetSwitchValue(name, switchValue);
            if (exception == null)
            {
                GenericInteraction.Information(ServiceProvider, "Source switch \"", name, "\" set successfully from '", origSwitchValue, "' to '", switchValue, "'.");
            }
            else
            {
                OutputOperationError(exception);
            }
        }

        private void SetSwitchValue()
        {
            // Source infos
            var enumerable = TraceSourceManager.Instance.GetAllTraceSourceInfos();

            // Filter out
            if (!string.IsNullOrEmpty(_name))
            {
                // Uses exact, case-sensitive ordinal comparison, unlike the other filters, which
                // follow the program's case setting.
                enumerable = enumerable.Where(info => info.Name == _name);
            }

            if (_containsList.Count != 0)
            {
                enumerable = enumerable.Where(info => info.Name.ContainsAny(_containsList.ToArray(), ProgramOptions.StringComparison));
            }

            if (_matchList.Count != 0)
            {
                enumerable = enumerable.Where(info => _matchList.Any(s => info.Name.MatchPattern(s, !ProgramOptions.CaseSensitive)));
            }

            if (_switchValueList.Count != 0)
            {
                // Sources whose switch value is null never pass this filter, since there is
                // nothing to match against.
                enumerable = enumerable.Where(info => _switchValueList.Any(s =>
                {
                    var switchValue = info.SwitchValue;
                    return switchValue != null && switchValue.MatchPattern(s, !ProgramOptions.CaseSensitive);
                }));
            }

            // Example: if -c Net matches Net.Http and Net.Sockets, --multiple sets both. Without
            // it, only the warning about more than one match is shown.
            if (_multiple)
            {
                // Sort it (easier to go through the output)
                enumerable = enumerable.OrderBy(info => info.Name);

                // Materialised once so the loop and the summary count use the same sources. The
                // count includes sources whose set reported an error.
                var infos = enumerable.AsIReadOnlyList();
                foreach (var info in infos)
                {
                    SetSingleSwitchValue(info.Name, _switchValue);
                }

                // Summary
                OutputObject(infos.Count, "Total source switches set");
            }
            else
            {
                // Required for reuse
                enumerable = enumerable.MemoizeAll();

                // Three outcomes: zero matches, two or more, or exactly one, which is the only
                // case that changes a switch.
                if (!enumerable.Any())
                {
                    GenericInteraction.Warning(ServiceProvider, "No matching source switches.");
                }
                else if (enumerable.HasLengthAtLeast(2))
                {
                    GenericInteraction.Warning(ServiceProvider, "More than one matching source switch.");
                }
                else
                {
                    var info = enumerable.First();
                    SetSingleSwitchValue(info.Name, _switchValue);
                }
            }
        }
    }
}
