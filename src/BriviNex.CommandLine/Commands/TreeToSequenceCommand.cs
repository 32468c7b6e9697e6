using McMaster.Extensions.CommandLineUtils;
using McMaster.Extensions.CommandLineUtils.HelpText;
using BriviNex.BaseLib.Diagnostics;

namespace BriviNex.CommandLine.Commands
{
    /// <summary>
    /// Represents the '!treeToSequence' command.
    /// </summary>
    internal class TreeToSequenceCommand : CommandBase
    {
        /// <summary>
        /// Constructor.
        /// </summary>
        /// <param name="application">CommandLineApplication.</param>
        /// <param name="parentCommand">Parent command.</param>
        protected TreeToSequenceCommand(CommandLineApplication application, CommonCommandBase parentCommand)
            : base(Always.PassThroughNonNull(application), Always.PassThroughNonNull(parentCommand),
                Always.PassThroughNonNull(parentCommand).ServiceProvider)
        {
            application.Description = "Defines conversion of trees to sequences";
        }

        /// <summary>
        /// Adds the '!treeToSequence' command to a given parent command.
        /// </summary>
        /// <param name="parentCommand">Parent command.</param>
        public static void AddToParent(CommonCommandBase parentCommand)
        {
            Always.RequiresNotNull(parentCommand);
            // Names beginning with '!' mark meta-commands that configure the parent instead of
            // running it.
            parentCommand.AddCommand("!treeToSequence|!t2s", application => { new TreeToSequenceCommand(application, parentCommand); });
        }

        /// <summary>
        /// See the base class for details.
        /// </summary>
        /// <param name="parentCommand"></param>
        protected override void Reset(CommandBase parentCommand)
        {
            base.Reset(parentCommand);
            this.Application.HelpOption("-?|-h|--help");
            // Only the stock parameter's name is reused here. The description is given locally.
            AddArgument(StockParameters.TreeTraversalType(this).Name, "Tree traversal type",
                application: (_, __) => _treeToSequence = "",
                bind: (_, argument) => _treeToSequence = argument.ValueNotNull()
            );
        }

        /// <summary>
        /// See the base class for details.
        /// </summary>
        /// <returns></returns>
        protected override int RunCommand()
        {
            ((CommonCommandBase)ParentCommand).EvaluateTreeToSequenceSpecifier(_treeToSequence);

            return 0;
        }

        /// <summary>
        /// This field is static, so it is shared across all instances. Reset clears it to "" on
        /// each run, and the parent receives "" when the argument is omitted.
        /// </summary>
        private static string _treeToSequence = "";

    } // class TreeToSequenceCommand
}
