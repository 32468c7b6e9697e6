using McMaster.Extensions.CommandLineUtils;
using BriviNex.BaseLib;
using BriviNex.BaseLib.Diagnostics;

namespace BriviNex.CommandLine.Commands.Diagnostics.Switches
{
    /// <seealso cref="CommonCommandBase" />
    internal class SwitchesCommand : CommonCommandBase
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="SwitchesCommand" /> class.
        /// </summary>
        /// <param name="application">The application.</param>
        /// <param name="parentCommand">The parent command.</param>
        protected SwitchesCommand(CommandLineApplication application, CommonCommandBase parentCommand)
            : base(application.PassThroughNonNull(nameof(application)),
                parentCommand.PassThroughNonNull(nameof(parentCommand)),
                parentCommand.PassThroughNonNull(nameof(parentCommand)).ServiceProvider,
                null, 0)
        {
            // Parent of the switch commands; the null and 0 given to the base constructor are
            // passed as they stand.
            application.Description = "View and modify trace switches and their levels";
        }

        /// <summary>
        /// Registers this command group under the parent as "switches" or "sw".
        /// </summary>
        public static void AddToParent(CommonCommandBase parentCommand)
        {
            Always.RequiresNotNull(parentCommand, nameof(parentCommand));

            parentCommand.AddCommand("switches|sw", app => new SwitchesCommand(app, parentCommand));
        }

        /// <summary>
        /// Resets this command by (re)adding arguments and options.
        /// </summary>
        /// <param name="parentCommand">The parent command.</param>
        protected override void Reset(CommandBase parentCommand)
        {
            // The base reset runs first, then each subcommand is added to this command, which is
            // where they attach.
            base.Reset(parentCommand);

            GetInfoCommand.AddToParent(this);
            GetValueCommand.AddToParent(this);
            InfosQCommand.AddToParent(this);
            NamesQCommand.AddToParent(this);
            SetValueCommand.AddToParent(this);
        }
    }
}
