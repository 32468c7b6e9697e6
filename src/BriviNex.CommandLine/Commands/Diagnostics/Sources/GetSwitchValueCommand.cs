/*
 * Adds a "getSwitchValue|gsv" subcommand that prints the switch value of one trace source, named
 * by its single argument. Reset wires that argument into _name. ExecuteCommand passes _name to
 * GetSwitchValue, which asks TraceSourceManager for the value. It prints either that string or the
 * error from a failed lookup.
 */
using System;
using System.Configuration;
using McMaster.Extensions.CommandLineUtils;
using BriviNex.BaseLib;
using BriviNex.BaseLib.Diagnostics;
using BriviNex.BaseLib.Diagnostics.Managed;

namespace BriviNex.CommandLine.Commands.Diagnostics.Sources
{
    /// <seealso cref="CommonCommandBase" />
    public class GetSwitchValueCommand : CommonCommandBase
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="GetSwitchValueCommand" /> class.
        /// </summary>
        /// <param name="application">The application.</param>
        /// <param name="parentCommand">The parent command.</param>
        public GetSwitchValueCommand(CommandLineApplication application, CommandBase parentCommand)
            : base(application.PassThroughNonNull(nameof(application)), parentCommand,
                parentCommand.PassThroughNonNull(nameof(parentCommand)).ServiceProvider)
        {
            application.Description = "Get and display value of the source switch";
        }

        public static void AddToParent(CommandBase parentCommand)
        {
            Always.RequiresNotNull(parentCommand, nameof(parentCommand));

            // Each created command shares the captured parentCommand as its parent and takes its
            // ServiceProvider from it.
            parentCommand.AddCommand("getSwitchValue|gsv", app => new GetSwitchValueCommand(app, parentCommand));
        }

        /// <summary>
        /// Executes the command.
        /// </summary>
        protected override bool ExecuteCommand()
        {
            GetSwitchValue(_name);
            // The true result does not depend on whether the lookup succeeded. Errors are reported
            // only through OutputOperationError.
            return true;
        }

        /// <summary>
        /// Resets this command by (re)adding arguments and options.
        /// </summary>
        /// <param name="parentCommand">The parent command.</param>
        protected override void Reset(CommandBase parentCommand)
        {
            base.Reset(parentCommand);

            // The first callback clears _name and the second stores the argument text. With
            // neither run, _name keeps its initial empty string.
            AddArgument("name", "Name of the trace source",
                (application, argument) => { _name = ""; },
                (application, argument) => { _name = argument.ValueNotNull(); });

            AddParameter("name", "<string>");
        }

        private string _name = "";

        /// <summary>
        /// Gets the value of the source switch.
        /// </summary>
        /// <param name="name">The name.</param>
        private void GetSwitchValue(string name)
        {
            string result;

            // Configuration, cast and invalid-operation failures are printed and end the method
            // early. Because every catch returns, result is definitely assigned when OutputResult
            // runs. Other exception types propagate to the caller.
            try
            {
                result = TraceSourceManager.Instance.GetSwitchValue(name);
            }
            catch (ConfigurationErrorsException exception)
            {
                OutputOperationError(exception);
                return;
            }
            catch (InvalidCastException exception)
            {
                OutputOperationError(exception);
                return;
            }
            catch (InvalidOperationException exception)
            {
                OutputOperationError(exception);
                return;
            }

            // The value string is printed as is under the caption "Switch value".
            OutputResult(result, "Switch value");
        }
    }
}
