using McMaster.Extensions.CommandLineUtils;
using McMaster.Extensions.CommandLineUtils.HelpText;
using BriviNex.BaseLib.Diagnostics;

namespace BriviNex.CommandLine.Commands
{
    /// <summary>
    /// Represents the '!viewTree' command.
    /// </summary>
    internal class ViewTreeCommand : CommandBase
    {
        /// <summary>
        /// Constructor.
        /// </summary>
        /// <param name="application">CommandLineApplication.</param>
        /// <param name="parentCommand">Parent command.</param>
        protected ViewTreeCommand(CommandLineApplication application, CommonCommandBase parentCommand)
            : base(Always.PassThroughNonNull(application), Always.PassThroughNonNull(parentCommand),
                Always.PassThroughNonNull(parentCommand).ServiceProvider)
        {
            application.Description = "Specify how to view output trees";
        }

        /// <summary>
        /// Adds the '!viewTree' command to a given parent command.
        /// </summary>
        /// <param name="parentCommand">Parent command.</param>
        public static void AddToParent(CommonCommandBase parentCommand)
        {
            Always.RequiresNotNull(parentCommand);
            // The alias '!vt' must stay unique among the subcommands of the parent.
            parentCommand.AddCommand("!viewTree|!vt",
                application => { new ViewTreeCommand(application, parentCommand); });
        }

        /// <summary>
        /// See the base class for details.
        /// </summary>
        /// <param name="parentCommand"></param>
        protected override void Reset(CommandBase parentCommand)
        {
            base.Reset(parentCommand);
            this.Application.HelpOption("-?|-h|--help");
            // Only the stock parameter's name is reused. The help text for the argument is given
            // here.
            AddArgument(StockParameters.ViewTreeSpecifier(this).Name, "Type of tree view and its format",
                application: (_, __) => _viewTree = "",
                bind: (_, argument) => _viewTree = argument.ValueNotNull()
            );
        }

        /// <summary>
        /// See the base class for details.
        /// </summary>
        /// <returns></returns>
        protected override int RunCommand()
        {
            ((CommonCommandBase)ParentCommand).EvaluateViewTreeSpecifier(_viewTree);

            return 0;
        }

        /// <summary>
        /// This field is static, so all instances share it. Reset clears it each run, so an omitted
        /// argument is passed on as "".
        /// </summary>
        private static string _viewTree = "";

    } // class ViewTreeCommand
}
