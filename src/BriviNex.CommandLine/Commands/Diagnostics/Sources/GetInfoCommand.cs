/*
 * Adds a "getInfo|gi" subcommand that looks up one trace source by the name given as its argument
 * and prints what TraceSourceManager returns. AddToParent registers a factory with the parent
 * command. Reset declares the argument, whose callback stores its text in _name. ExecuteCommand
 * later hands _name to GetInfo, which prints either the lookup result or the error that stopped
 * it.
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
    public class GetInfoCommand : CommonCommandBase
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="GetInfoCommand"/> class.
        /// </summary>
        /// <param name="application">The application.</param>
        /// <param name="parentCommand">The parent command.</param>
        public GetInfoCommand(CommandLineApplication application, CommandBase parentCommand)
            : base(application.PassThroughNonNull(nameof(application)), parentCommand,
                parentCommand.PassThroughNonNull(nameof(parentCommand)).ServiceProvider)
        {
            application.Description = "Get and display information about specified trace source";
        }

        public static void AddToParent(CommandBase parentCommand)
        {
            Always.RequiresNotNull(parentCommand, nameof(parentCommand));

            // The factory lambda captures parentCommand, so every instance it creates is built
            // against that same parent and its ServiceProvider.
            parentCommand.AddCommand("getInfo|gi", app => new GetInfoCommand(app, parentCommand));
        }

        /// <summary>
        /// Executes the command.
        /// </summary>
        protected override bool ExecuteCommand()
        {
            GetInfo(_name);
            // Returns true even when GetInfo only printed an operation error, so a failed lookup
            // shows up in the output rather than in this return value.
            return true;
        }

        /// <summary>
        /// Resets this command by (re)adding arguments and options.
        /// </summary>
        /// <param name="parentCommand">The parent command.</param>
        protected override void Reset(CommandBase parentCommand)
        {
            base.Reset(parentCommand);

            // The first callback sets _name back to empty and the second copies the argument's
            // value into it. _name starts as an empty string, so GetInfo receives "" if neither
            // callback has run.
            AddArgument("name", "Name of the trace source to get",
                (application, argument) => { _name = ""; },
                (application, argument) => { _name = argument.ValueNotNull(); });

            AddParameter("name", "<string>");
        }

        private string _name = "";

        /// <summary>
        /// Gets the information about the trace source.
        /// </summary>
        /// <param name="name">The name.</param>
        private void GetInfo(string name)
        {
            TraceSourceInfo result;

            // Only these three exception types are turned into printed errors. Each handler
            // returns before OutputResult, which also keeps the unassigned result from being read.
            // Any other exception leaves this method uncaught.
            try
            {
                result = TraceSourceManager.Instance.GetTraceSourceInfo(name);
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


            // Reached only when GetTraceSourceInfo returned without throwing.
            OutputResult(result, "Switch info");
        }
    }
}
