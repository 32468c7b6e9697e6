using McMaster.Extensions.CommandLineUtils;
using McMaster.Extensions.CommandLineUtils.HelpText;
using BriviNex.BaseLib.Diagnostics;

namespace BriviNex.CommandLine.Commands
{
    /// <summary>
    /// Represents the '!result?' command.
    /// </summary>
    /// <remarks>
    /// It shows the result of the last command, and it works only interactively.
    /// </remarks>
    public class ResultQCommand : CommonCommand
    {
        /// <summary>
        /// Constructor.
        /// </summary>
        /// <param name="application">CommandLineApplication.</param>
        /// <param name="parentCommand">Parent command.</param>
        public ResultQCommand(CommandLineApplication application, CommandBase parentCommand)
            : base(Always.PassThroughNonNull(application), parentCommand,
                Always.PassThroughNonNull(parentCommand).ServiceProvider)
        {
            application.Description = "Show result of the last command";
        }

        /// <summary>
        /// Adds the '!result?' command to a given parent command.
        /// </summary>
        /// <param name="parentCommand">Parent command.</param>
        public static void AddToParent(CommandBase parentCommand)
        {
            Always.RequiresNotNull(parentCommand);
            // Two-letter short names must have two parts: long name and short name.
            parentCommand.AddCommand("result?|r?", application => { new ResultQCommand(application, parentCommand); });
        }

        /// <summary>
        /// See the base class for details.
        /// </summary>
        protected override bool ExecuteCommand()
        {
            // ReSharper disable once SuspiciousTypeConversion.Global
            var targetCommand = ParentCommand?.FindAncestorCommand<CommonCommandBase>();

            // The result lives on the nearest CommonCommandBase ancestor. Without one, or outside
            // interactive mode, there is no last result to show.
            if ((targetCommand == null) || (!targetCommand.IsInteractive))
            {
                this.Application.UsageError("This command must be run interactively.");
                // Returning false with ExitCode 1 reports the misuse as a failed command.
                ExitCode = 1;
                return false;
            }

            ShowResult(targetCommand);
            return true;
        }

        private void ShowResult(CommonCommandBase parentCommand)
        {
            var value = parentCommand.Result;
            OutputResult(value, "Result");
        }

    } // class ResultQCommand
}
