using McMaster.Extensions.CommandLineUtils;
using McMaster.Extensions.CommandLineUtils.HelpText;
using BriviNex.BaseLib.Diagnostics;

namespace BriviNex.CommandLine.Commands
{
    /// <summary>
    /// Represents the '!viewEvent' command.
    /// </summary>
    internal class ViewEventCommand : CommandBase
    {
        /// <summary>
        /// Constructor.
        /// </summary>
        /// <param name="application">CommandLineApplication.</param>
        /// <param name="parentCommand">Parent command.</param>
        protected ViewEventCommand(CommandLineApplication application, CommonCommandBase parentCommand)
            : base(Always.PassThroughNonNull(application), Always.PassThroughNonNull(parentCommand),
                Always.PassThroughNonNull(parentCommand).ServiceProvider)
        {
            application.Description = "Specify how to view output events";
        }

        /// <summary>
        /// Adds the '!viewEvent' command to a given parent command.
        /// </summary>
        /// <param name="parentCommand">Parent command.</param>
        public static void AddToParent(CommonCommandBase parentCommand)
        {
            Always.RequiresNotNull(parentCommand);
            // The short alias '!ve' must not collide with other subcommands of the same parent.
            parentCommand.AddCommand("!viewEvent|!ve", application => { new ViewEventCommand(application, parentCommand); });
        }

        /// <summary>
        /// See the base class for details.
        /// </summary>
        /// <param name="parentCommand"></param>
        protected override void Reset(CommandBase parentCommand)
        {
            base.Reset(parentCommand);
            this.Application.HelpOption("-?|-h|--help");
            // This reuses the ViewValueSpecifier parameter name, not a separate event parameter,
            // so both commands share one argument name.
            AddArgument(StockParameters.ViewValueSpecifier(this).Name, "Type of event view and its format",
                application: (_, __) => _viewEvent = "",
                bind: (_, argument) => _viewEvent = argument.ValueNotNull()
            );
        }

        /// <summary>
        /// See the base class for details.
        /// </summary>
        /// <returns></returns>
        protected override int RunCommand()
        {
            ((CommonCommandBase)ParentCommand).EvaluateViewEventSpecifier(_viewEvent);

            return 0;
        }

        /// <summary>
        /// This field is static, so all instances share it. Reset clears it on each run, so an
        /// omitted argument reaches EvaluateViewEventSpecifier as "".
        /// </summary>
        private static string _viewEvent = "";

    } // class ViewEventCommand
}
