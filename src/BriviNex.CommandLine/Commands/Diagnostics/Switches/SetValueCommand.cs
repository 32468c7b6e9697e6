/*
 * Adds a "setValue|sv" subcommand that assigns one string value to trace switches chosen by name
 * and filters. Reset declares two arguments, the --multiple flag and four filter options. Evaluate
 * copies the filter options that were given into lists. SetValue then narrows SwitchManager's
 * switch infos with every active filter and either sets exactly one match or, with --multiple,
 * every match. Each actual change goes through SetSingleSwitchValue, which reports the old and new
 * value or the error.
 */
using System;
using System.Linq;
using McMaster.Extensions.CommandLineUtils;
using BriviNex.BaseLib;
using BriviNex.BaseLib.Collections.Generic.Internal.Extensions;
using BriviNex.BaseLib.Diagnostics;
using BriviNex.BaseLib.Diagnostics.Managed;
using BriviNex.BaseLib.Diagnostics.Managed.Extensions;
using BriviNex.BaseLib.Extensions.Internal;
using BriviNex.BaseLib.Interaction.Extensions;

namespace BriviNex.CommandLine.Commands.Diagnostics.Switches
{
    /// <seealso cref="CommonCommandBase" />
    public class SetValueCommand : CommonCommandBase
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="SetValueCommand"/> class.
        /// </summary>
        /// <param name="application">The application.</param>
        /// <param name="parentCommand">The parent command.</param>
        public SetValueCommand(CommandLineApplication application, CommandBase parentCommand)
            : base(application.PassThroughNonNull(nameof(application)), parentCommand,
                parentCommand.PassThroughNonNull(nameof(parentCommand)).ServiceProvider)
        {
            application.Description = "Set value of the specified switch";
        }

        public static void AddToParent(CommandBase parentCommand)
        {
            Always.RequiresNotNull(parentCommand, nameof(parentCommand));

            parentCommand.AddCommand("setValue|sv", app => new SetValueCommand(app, parentCommand));
        }

        /// <summary>
        /// Evaluates this instance.
        /// </summary>
        protected override void Evaluate()
        {
            base.Evaluate();

            // Each list is replaced only when its option has a value. Otherwise it stays the empty
            // list it was initialised with, and an empty list means that filter is skipped in
            // SetValue.
            if (ContainsCommandOption.HasValue())
            {
                _containsList = ContainsCommandOption.ValuesNotNull();
            }

            if (MatchCommandOption.HasValue())
            {
                _matchList = MatchCommandOption.ValuesNotNull();
            }

            if (TypeNameCommandOption.HasValue())
            {
                _typeNameList = TypeNameCommandOption.ValuesNotNull();
            }

            if (ValueCommandOption.HasValue())
            {
                _valueList = ValueCommandOption.ValuesNotNull();
            }
        }

        /// <summary>
        /// Executes the command.
        /// </summary>
        protected override bool ExecuteCommand()
        {
            SetValue();
            return true;
        }

        /// <summary>
        /// Resets this command by (re)adding arguments and options.
        /// </summary>
        /// <param name="parentCommand">The parent command.</param>
        protected override void Reset(CommandBase parentCommand)
        {
            base.Reset(parentCommand);

            // These callbacks either clear the field or copy the argument text. An empty
            // _switchName disables the exact-name filter in SetValue.
            AddArgument("switchValue", "Value of the switch",
                (application, argument) => { _switchValue = ""; },
                (application, argument) => { _switchValue = argument.ValueNotNull(); });

            AddArgument("switchName", "Name of the switch to set",
                (application, argument) => { _switchName = ""; },
                (application, argument) => { _switchName = argument.ValueNotNull(); });

            // The flag callback only ever sets _multiple to true; nothing in this class sets it
            // back to false.
            AddOption("--multiple|-mult", "Set multiple switch values at once",
                CommandOptionType.NoValue,
                (application, option) => { _multiple = true; });

            ContainsCommandOption = Application.OptionNotNull("--contains|-c <string>",
                $"Filter switch names that contain the specified string (*)");

            MatchCommandOption = Application.OptionNotNull("--match|-m <pattern>",
                $"Filter switch names that match the specified pattern (*)");

            TypeNameCommandOption = Application.OptionNotNull("--typeName|-tn <pattern>",
                $"Filter type names that match the specified pattern (*)");

            ValueCommandOption = Application.OptionNotNull("--value|-v <pattern>",
                $"Filter values that match the specified pattern (*)");

            AddParameter("switchName", "<string>");
            AddParameter("switchValue", "<string>");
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
        /// Gets or sets the type name command option.
        /// </summary>
        /// <value>
        /// The type name command option.
        /// </value>
        private CommandOption TypeNameCommandOption { get; set; }

        /// <summary>
        /// Gets or sets the value command option.
        /// </summary>
        /// <value>
        /// The value command option.
        /// </value>
        private CommandOption ValueCommandOption { get; set; }

        /// <summary>
        /// Sets the single switch value.
        /// </summary>
        /// <param name="name">The name.</param>
        /// <param name="switchValue">The switch value.</param>
        private void SetSingleSwitchValue(string name, string switchValue)
        {
            // The current value is read first so the success message can show it. If reading
            // fails, the error is printed and no set is attempted.
            var switchValueException = SwitchManager.Instance.TryGetSwitchValue(name, out var value);
            if (switchValueException != null)
            {
                OutputOperationError(switchValueException);
                return;
            }

            // Both Try calls report failure by returning an exception rather than throwing, and
            // null means success.
            var setException = SwitchManager.Instance.TrySetSwitchValue(name, switchValue);
            if (setException == null)
            {
                GenericInteraction.Information(ServiceProvider,
                    "Source switch \"", name, "\" set successfully from '", value, "' to '", switchValue, "'.");
            }
            else OutputOperationError(setException);
        }

        /// <summary>
        /// Filled in by the argument, option and Evaluate callbacks, then read once by SetValue.
        /// </summary>
        private bool _multiple;
        private global::System.Collections.Generic.List<string> _containsList = new();
        private global::System.Collections.Generic.List<string> _matchList = new();
        private string _switchName = "";
        private string _switchValue = "";
        private global::System.Collections.Generic.List<string> _typeNameList = new();
        private global::System.Collections.Generic.List<string> _valueList = new();

        /// <summary>
        /// Sets the value.
        /// </summary>
        private void SetValue()
        {
            // Filters are chained, so a switch must pass every active one. Within a list, one
            // matching entry is enough. For example, --contains Net together with --match "*Http"
            // keeps "Net.Http" but drops "Net.Sockets".
            var result = SwitchManager.Instance.GetAllSwitchInfos();

            // Uses ==, an ordinal case-sensitive comparison, unlike the other filters, which
            // follow ProgramOptions.
            if (!String.IsNullOrEmpty(_switchName))
                result = result.Where(info => info.Name == _switchName);
            if (_containsList.Count != 0)
                result = result.Where(info => info.Name.ContainsAny(_containsList.ToArray(), ProgramOptions.StringComparison));
            if (_matchList.Count != 0) result = result.Where(info => _matchList.Any(s =>
                info.Name.MatchPattern(s, !ProgramOptions.CaseSensitive)));
            if (_typeNameList.Count != 0)
                result = result.Where(info => _typeNameList.Any(s =>
                    info.SwitchTypeName.MatchPattern(s, (!ProgramOptions.CaseSensitive))));
            // Switches whose Value is null never pass this filter, because the null-conditional
            // yields null and ?? turns it into false.
            if (_valueList.Count != 0)
                result = result.Where(info => _valueList.Any(s => info.Value?.MatchPattern(s,
                    (!ProgramOptions.CaseSensitive)) ?? false));

            // Set
            if (_multiple)
            {
                // Sorting by name fixes the order in which switches are set and reported.
                // AsIReadOnlyList gives one sequence that serves both the loop and the count.
                result = result.OrderBy(info => info.Name);
                var resultList = result.AsIReadOnlyList();
                foreach (var info in resultList)
                {
                    SetSingleSwitchValue(info.Name, _switchValue);
                }

                // Counts every matched switch that was attempted, including any whose set failed.
                // For example, two matches with one failure still print 2.
                OutputObject(resultList.Count, "Total switches set");
            }
            else
            {
                // The single-switch path reads the sequence three times: Any, HasLengthAtLeast and
                // First. MemoizeAll is applied once before those reads.
                result = result.MemoizeAll();
                if (!result.Any())
                {
                    GenericInteraction.Warning(ServiceProvider, "No matching switches.");
                    return;
                }

                // Without --multiple, an ambiguous filter changes nothing. For example, "Net.Http"
                // and "Net.Sockets" both matching --contains Net gives this warning, and neither
                // switch is set.
                if (result.HasLengthAtLeast(2))
                {
                    GenericInteraction.Warning(ServiceProvider, "More than one matching switch.");
                    return;
                }

                // At this point exactly one switch matched, so First is safe and refers to it.
                SetSingleSwitchValue(result.First().Name, _switchValue);
            }
        }
    }
}
