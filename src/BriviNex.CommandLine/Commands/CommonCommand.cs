/*
 * Provides a base for commands that run directly and can also parent subcommands. Each reset
 * attaches stock subcommands, choosing them by whether the command is interactive, has no parent,
 * and whether advanced program options are on, and registers the option and property command-line
 * options. Before running, values given to those options are parsed as key=value pairs and applied
 * to the program options object or to the command itself. Running a script file swaps in a new
 * script reader and argument list, runs the interactive loop, then puts the previous ones back so
 * a script started from another script unwinds to its caller.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Linq;
using McMaster.Extensions.CommandLineUtils;
using BriviNex.BaseLib.Diagnostics;
using BriviNex.BaseLib.Extensions;
using BriviNex.BaseLib.Extensions.Internal;
using BriviNex.BaseLib.IO.Utilities;
using BriviNex.CommandLine.Commands.Diagnostics;
using BriviNex.CommandLine.Commands.Variable;

namespace BriviNex.CommandLine.Commands
{
    /// <summary>
    /// A command base class for a built-in command that can serve as a parent for other commands,
    /// and can also be executed directly.
    /// </summary>
    public class CommonCommand : CommonCommandBase
    {
        // ------------------------------------------------------------------------------------------------------------
        // Constructors
        // ------------------------------------------------------------------------------------------------------------

        /// <summary>
        /// Constructor.
        /// </summary>
        protected CommonCommand(CommandLineApplication application, CommandBase parentCommand, IServiceProvider serviceProvider, object creationContext = null,
                int? interactiveUsage = null)
            : base(Always.PassThroughNonNull(application, nameof(application)), parentCommand,
                Always.PassThroughNonNull(serviceProvider, nameof(serviceProvider)), creationContext, interactiveUsage)
        {
        }

        // ------------------------------------------------------------------------------------------------------------
        // Protected and public methods
        // ------------------------------------------------------------------------------------------------------------

        /// <summary>
        /// Evaluates given command line option argument as a collection of key=value pairs.
        /// </summary>
        /// <param name="optionValues">At least one argument must be provided for this option.</param>
        /// <param name="evaluateKeyValuePairAction">An action to perform upon evaluation of each key-value pair.</param>
        public static void EvaluateKeyValuePairsCommandOption(IEnumerable<string> optionValues,
            Action<string, string> evaluateKeyValuePairAction)
        {
            // Both arguments are checked up front, so a null throws before any pair is evaluated.
            Always.RequiresNotNull(optionValues, nameof(optionValues));
            Always.RequiresNotNull(evaluateKeyValuePairAction, nameof(evaluateKeyValuePairAction));

            foreach (var optionValue in optionValues)
            {
                // Splitting with a count of 2 keeps any later '=' in the value: "a=b=c" gives key
                // "a" and value "b=c", "a=" gives an empty value, and "=x" gives an empty key.
                var splits = optionValue.Split(new[] { '=' }, 2);
                // A value without '=' splits into one element and throws; pairs earlier in the
                // sequence have already been passed to the action, and their effects stay in
                // place.
                if (splits.Length < 2)
                    throw new FormatException("Missing '=' separator in key-value pair.").SetErrorId("BriviNex.{03B8B4F9}");

                var key = splits[0];
                var value = splits[1];

                // Pairs are handled in sequence order, so when a key appears twice the later value
                // is applied after the earlier one.
                evaluateKeyValuePairAction(key, value);
            }
        }

        /// <summary>
        /// Sets object properties based on given command line option arguments.
        /// </summary>
        /// <param name="commandOption">The command line option.</param>
        /// <param name="getTargetObjectFunction">A function to provide a target object on which the properties are
        /// to be set.</param>
        public void EvaluateSetPropertyCommandOption(CommandOption commandOption,
            Func<object> getTargetObjectFunction)
        {
            Always.RequiresNotNull(commandOption, nameof(commandOption));
            Always.RequiresNotNull(getTargetObjectFunction, nameof(getTargetObjectFunction));

            // When the option has no value, nothing is parsed and the target function is never
            // called.
            if (commandOption.HasValue())
            {
                // The target function is invoked once per pair, not once up front, so each pair is
                // applied to whatever object it returns at that moment.
                EvaluateKeyValuePairsCommandOption(commandOption.ValuesNotNull(),
                    (key, value) =>
                        EvaluateSetObjectPropertyPair(key, value, getTargetObjectFunction.Invoke()));
            }
        }

        // ------------------------------------------------------------------------------------------------------------
        // Protected and public properties
        // ------------------------------------------------------------------------------------------------------------

        /// <summary>
        /// The suggested default script file extension.
        /// </summary>
        protected string ScriptDefaultExtension
        {
            get
            {
                // The extension comes from the root command's application name in lower case: a
                // name "Tool" gives ".tool". With no root ancestor the name is empty and the
                // result is just ".".
                var root = FindAncestorCommand<CommonRootCommand>()?.Application.Name ?? "";
                return "." + root.ToLowerInvariant();
            }
        }

        // ------------------------------------------------------------------------------------------------------------
        // Virtual members, overrides
        // ------------------------------------------------------------------------------------------------------------

        /// <summary />
        protected override void BeforeRun()
        {
            // These options are created in Reset2, and the property option only when advanced
            // options are on, so either may be null here.
            if (OptionCommandOption != null)
            {
                // Program options are applied before the command's own properties, and both before
                // the base run preparation.
                EvaluateSetPropertyCommandOption(OptionCommandOption, () => ProgramOptions);
            }

            if (PropertyCommandOption != null)
            {
                EvaluateSetPropertyCommandOption(PropertyCommandOption, () => this);
            }

            base.BeforeRun();
        }

        /// <summary>
        /// Called when the command is initialized or reinitialized interactively.
        /// </summary>
        protected override void Reset2()
        {
            // The option subcommand is attached in interactive sessions and to a top-level command
            // that has no parent.
            if (IsInteractive || (ParentCommand == null))
            {
                OptionCommand.AddToParent(this);
            }

            // The get-property subcommand depends only on advanced options, while set-property
            // below also requires interactive mode.
            if (ProgramOptions.Advanced)
            {
                GetPropertyCommand.AddToParent(this);
            }

            // The remaining stock subcommands are attached only when the command runs
            // interactively.
            if (IsInteractive)
            {
                DiagnosticsCommand.AddToParent(this);
                ErrorQCommand.AddToParent(this);
                EventsQCommand.AddToParent(this);
                Commands.ExecuteCommand.AddToParent(this);
                ResultQCommand.AddToParent(this);
                if (ProgramOptions.Advanced)
                {
                    SetPropertyCommand.AddToParent(this);
                }
                TraceEntriesQCommand.AddToParent(this);
                VariableCommand.AddToParent(this);
                WaitCommand.AddToParent(this);
            }

            // Command options
            OptionCommandOption = Application.OptionNotNull(
                @"--!option|-!op " + StockParameters.KeyTypedValuePair(this),
                "Execute with given program option value (*)", CommandOptionType.MultipleValue);

            // The property option is registered only with advanced options; otherwise
            // PropertyCommandOption is not assigned here.
            if (ProgramOptions.Advanced)
            {
                PropertyCommandOption = Application.OptionNotNull(
                    @"--!property|-!p " + StockParameters.KeyTypedValuePair(this),
                    @"Execute with given command property value (see documentation) (*)", CommandOptionType.MultipleValue);
            }

            // The base reset runs last, after this command's subcommands and options are in place.
            base.Reset2();
        }

        /// <summary>
        /// Holds the full argument list of the running script, including its file name; only
        /// ExecuteScriptFile sets it.
        /// </summary>
        internal IReadOnlyList<string> ScriptArgumentList { get; private set; }

        /// <summary>
        /// The first element names the script file; the method returns the interactive loop's
        /// result.
        /// </summary>
        internal int ExecuteScriptFile(IReadOnlyList<string> argumentList)
        {
            // An empty list yields null here, which leads to the exception below.
            var fileName = argumentList.ElementAtOrDefault(0);

            if (fileName == null)
            {
                throw new ArgumentException("The script file name must be specified.");
            }

            // The file name is passed through PathUtilities with the default script extension
            // before opening; the reader is disposed once the loop ends or throws.
            using (var newStreamReader = new StreamReader(File.OpenRead(
                    PathUtilities.WeakChangeExtension(fileName, ScriptDefaultExtension))))
            {
                // Saving the current reader and arguments lets a script run another script and
                // have the outer state back when the inner one ends.
                var saveScriptStreamReader = ScriptStreamReader;
                var saveScriptArgumentList = ScriptArgumentList;
                try
                {
                    ScriptStreamReader = newStreamReader;
                    ScriptArgumentList = argumentList;
                    return InteractiveLoop();
                }
                finally
                {
                    // Restoring in finally puts the outer state back even when the loop throws,
                    // before the using block disposes the new reader.
                    ScriptStreamReader = saveScriptStreamReader;
                    ScriptArgumentList = saveScriptArgumentList;
                }
            }
        }

        // ------------------------------------------------------------------------------------------------------------
        // Non-public properties
        // ------------------------------------------------------------------------------------------------------------

        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private CommandOption OptionCommandOption { get; set; }

        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private CommandOption PropertyCommandOption { get; set; }
    }
}
