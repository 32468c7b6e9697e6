using McMaster.Extensions.CommandLineUtils;
using McMaster.Extensions.CommandLineUtils.HelpText;
using BriviNex.BaseLib.Diagnostics;

namespace BriviNex.CommandLine.Commands
{
    /// <summary>
    /// Represents the '!viewSequence' command.
    /// </summary>
    internal class ViewSequenceCommand : CommandBase
    {
        /// <summary>
        /// Constructor.
        /// </summary>
        /// <param name="application">CommandLineApplication.</param>
        /// <param name="parentCommand">Parent command.</param>
        protected ViewSequenceCommand(CommandLineApplication application, CommonCommandBase parentCommand)
            : base(Always.PassThroughNonNull(application), Always.PassThroughNonNull(parentCommand),
                Always.PassThroughNonNull(parentCommand).ServiceProvider)
        {
            application.Description = "Specify how to view output sequences";
        }

        /// <summary>
        /// Adds the '!viewSequence' command to a given parent command.
        /// </summary>
        /// <param name="parentCommand">Parent command.</param>
        public static void AddToParent(CommonCommandBase parentCommand)
        {
            Always.RequiresNotNull(parentCommand);
            // Registration is lazy: the factory creates the command once the framework needs it.
            parentCommand.AddCommand("!viewSequence|!vs", application => { new ViewSequenceCommand(application, parentCommand); });
        }

        /// <summary>
        /// See the base class for details.
        /// </summary>
        /// <param name="parentCommand"></param>
        protected override void Reset(CommandBase parentCommand)
        {
            base.Reset(parentCommand);
            this.Application.HelpOption("-?|-h|--help");
            // Only the stock parameter's name is taken. The description text here is separate.
            AddArgument(StockParameters.ViewSequence(this).Name, "Type of sequence view and its format",
                application: (_, __) => _viewSequence = "",
                bind: (_, argument) => _viewSequence = argument.ValueNotNull()
            );
        }

        /// <summary>
        /// See the base class for details.
        /// </summary>
        /// <returns></returns>
        protected override int RunCommand()
        {
            ((CommonCommandBase)ParentCommand).EvaluateViewSequenceSpecifier(_viewSequence);

            return 0;
        }

        /// <summary>
        /// This field is static, so all instances share it. Reset clears it to "", and
        /// EvaluateViewSequenceSpecifier receives "" when the argument is omitted.
        /// </summary>
        private static string _viewSequence = "";

    } // class ViewSequenceCommand
}
