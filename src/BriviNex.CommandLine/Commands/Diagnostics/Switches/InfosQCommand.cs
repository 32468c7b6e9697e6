/*
 * Lists the information for all switches, optionally narrowed by four repeatable filters. Reset
 * declares the options on the application, and Evaluate copies any supplied values into lists.
 * ExecuteCommand then builds a query over the switch manager's infos, filters it, sorts it by name
 * and hands it to the shared result output. Evaluate has to run before ExecuteCommand for the
 * filters to take effect, since the query reads only the lists and never the options.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using McMaster.Extensions.CommandLineUtils;
using BriviNex.BaseLib.Diagnostics;
using BriviNex.BaseLib.Diagnostics.Managed;
using BriviNex.BaseLib.Extensions.Internal;

namespace BriviNex.CommandLine.Commands.Diagnostics.Switches
{
    public class InfosQCommand : CommonCommandBase
    {
        public InfosQCommand(CommandLineApplication application, CommandBase parentCommand) :
            base(application.PassThroughNonNull(nameof(application)), parentCommand, parentCommand.PassThroughNonNull(nameof(parentCommand)).ServiceProvider)
        {
            application.Description = "Show information about all switches";
        }

        public static void AddToParent(CommandBase parentCommand)
        {
            parentCommand.PassThroughNonNull(nameof(parentCommand))
                .AddCommand("infos?|i?", app => _ = new InfosQCommand(app, parentCommand));
        }

        protected override void Evaluate()
        {
            base.Evaluate();
            // A list is replaced only when its option was given; otherwise it keeps its previous
            // contents, initially empty, and a list that is still empty leaves its filter switched
            // off.
            if (this.ContainsCommandOption.HasValue())
                this._containsList = this.ContainsCommandOption.ValuesNotNull();
            if (this.MatchCommandOption.HasValue())
                this._matchList = this.MatchCommandOption.ValuesNotNull();
            if (this.TypeNameCommandOption.HasValue())
                this._typeNameList = this.TypeNameCommandOption.ValuesNotNull();
            if (this.ValueCommandOption.HasValue())
                this._valueList = this.ValueCommandOption.ValuesNotNull();
        }

        protected override bool ExecuteCommand()
        {
            ShowInfos();
            return true;
        }

        protected override void Reset(CommandBase parentCommand)
        {
            base.Reset(parentCommand);
            this.ContainsCommandOption = this.Application.OptionNotNull("--contains|-c <string>",
                "Filter switch names that contain the specified string (*)", CommandOptionType.MultipleValue);
            this.MatchCommandOption = this.Application.OptionNotNull("--match|-m <pattern>",
                "Filter switch names that match the specified pattern (*)", CommandOptionType.MultipleValue);
            this.TypeNameCommandOption = this.Application.OptionNotNull("--typeName|-tn <pattern>",
                "Filter type names that match the specified pattern (*)", CommandOptionType.MultipleValue);
            this.ValueCommandOption = this.Application.OptionNotNull("--value|-v <pattern>",
                "Filter values that match the specified pattern (*)", CommandOptionType.MultipleValue);
        }

        private CommandOption ContainsCommandOption { get; set; }

        private CommandOption MatchCommandOption { get; set; }

        private CommandOption TypeNameCommandOption { get; set; }

        private CommandOption ValueCommandOption { get; set; }

        /// <summary>
        /// The Where and OrderBy calls are deferred, so nothing is filtered or sorted until
        /// OutputResult enumerates the sequence. The sort by Name uses the default string comparer
        /// whatever the case-sensitivity setting.
        /// </summary>
        private void ShowInfos()
        {
            // Get the list of switch infos
            IEnumerable<SwitchInfo> switchInfos = SwitchManager.Instance.GetAllSwitchInfos();
            // Filter the list
            if (this._containsList.Count > 0)
            {
                // Within one option the values are alternatives, while separate options must all
                // hold. For example, -c A -c B -m P keeps names that contain A or B and also match
                // P. Containment uses ProgramOptions.StringComparison, whereas the pattern filters
                // pass the negation of ProgramOptions.CaseSensitive as their flag.
                switchInfos = switchInfos.Where(info => info.Name.ContainsAny(this._containsList.ToArray(), ProgramOptions.StringComparison));
            }
            if (this._matchList.Count > 0)
            {
                switchInfos = switchInfos.Where(info => this._matchList.Any(s => info.Name.MatchPattern(s, !ProgramOptions.CaseSensitive)));
            }
            if (this._typeNameList.Count > 0)
            {
                switchInfos = switchInfos.Where(info => this._typeNameList.Any(s => info.SwitchTypeName.MatchPattern(s, !ProgramOptions.CaseSensitive)));
            }
            if (this._valueList.Count > 0)
            {
                // Once a value filter is given, a switch whose Value is null never passes, because
                // the null-conditional call yields null and the coalesce turns that into false.
                switchInfos = switchInfos.Where(info => this._valueList.Any(s => info.Value?.MatchPattern(s, !ProgramOptions.CaseSensitive) ?? false));
            }
            // Sort the list
            switchInfos = switchInfos.OrderBy(info => info.Name);
            // Output the list with respect to output format
            OutputResult(switchInfos, "Switch infos");
            return;

        }

        private List<string> _containsList = new List<string>();
        private List<string> _matchList = new List<string>();
        private List<string> _typeNameList = new List<string>();
        private List<string> _valueList = new List<string>();

    }


}
