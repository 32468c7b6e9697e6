using McMaster.Extensions.CommandLineUtils;
using McMaster.Extensions.CommandLineUtils.HelpText;
using BriviNex.BaseLib.Diagnostics;

namespace BriviNex.CommandLine.Commands
{
    /// <summary>
    /// Represents the '!viewValue' command.
    /// </summary>
    internal class ViewValueCommand : CommandBase
    {
        /// <summary>
        /// Constructor.
        /// </summary>
        /// <param name="application">CommandLineApplication.</param>
        /// <param name="parentCommand">Parent command.</param>
        protected ViewValueCommand(CommandLineApplication application, CommonCommandBase parentCommand)
            : base(Always.PassThroughNonNull(application), Always.PassThroughNonNull(parentCommand),
                Always.PassThroughNonNull(parentCommand).ServiceProvider)
        {
            application.Description = "Specify how to view output values";
        }

        /// <summary>
        /// Adds the '!viewValue' command to a given parent command.
        /// </summary>
        /// <param name="parentCommand">Parent command.</param>
        public static void AddToParent(CommonCommandBase parentCommand)
        {
            Always.RequiresNotNull(parentCommand);
            // The alias '!vv' must stay unique among the subcommands of the parent.
            parentCommand.AddCommand("!viewValue|!vv",
                application => { new ViewValueCommand(application, parentCommand); });
        }

        /// <summary>
        /// See the base class for details.
        /// </summary>
        /// <param name="parentCommand"></param>
        protected override void Reset(CommandBase parentCommand)
        {
            base.Reset(parentCommand);
            this.Application.HelpOption("-?|-h|--help");
            // The parameter name is shared with !viewEvent, since both use ViewValueSpecifier.
            AddArgument(StockParameters.ViewValueSpecifier(this).Name, "Type of value view and its format",
                application: (_, __) => _viewValue = "",
                bind: (_, argument) => _viewValue = argument.ValueNotNull()
            );
        }

        /// <summary>
        /// See the base class for details.
        /// </summary>
        /// <returns></returns>
        protected override int RunCommand()
        {
            ((CommonCommandBase)ParentCommand).EvaluateViewValueSpecifier(_viewValue);

            return 0;
        }

        /// <summary>
        /// This field is static, so all instances share it. Reset clears it each run, so an omitted
        /// argument reaches EvaluateViewValueSpecifier as "".
        /// </summary>
        private static string _viewValue = "";

    } // class ViewValueCommand
}
