using System.Diagnostics;
using McMaster.Extensions.CommandLineUtils;
using McMaster.Extensions.CommandLineUtils.HelpText;
using BriviNex.BaseLib.Diagnostics;

namespace BriviNex.CommandLine.Commands
{
    /// <summary>
    /// Represents the '!sustain' command.
    /// </summary>
    public class SustainCommand : CommandBase
    {
        /// <summary>
        /// Constructor.
        /// </summary>
        /// <param name="application"></param>
        /// <param name="parentCommand"></param>
        protected SustainCommand(CommandLineApplication application, CommandBase parentCommand)
            : base(Always.PassThroughNonNull(application), Always.PassThroughNonNull(parentCommand),
                Always.PassThroughNonNull(parentCommand).ServiceProvider)
        {
            application.Description = "Sustain the execution of the parent command";
        }

        /// <summary>
        /// Adds a child '!sustain' command to a given parent command.
        /// </summary>
        /// <param name="parentCommand"></param>
        public static void AddToParent(CommandBase parentCommand)
        {
            Always.RequiresNotNull(parentCommand);
            // Only the command is registered here. The instance is created when the framework
            // invokes the callback.
            parentCommand.AddCommand("!sustain", application => { new SustainCommand(application, parentCommand); }
                );
        }

        /// <summary>
        /// The command-line command.
        /// </summary>
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        public CommonCommandBase CommonCommand => this.FindAncestorCommand<CommonCommandBase>();

        /// <summary>
        /// See the base class for details.
        /// </summary>
        /// <param name="parentCommand"></param>
        protected override void Reset(CommandBase parentCommand)
        {
            base.Reset(parentCommand);

            this.Application.HelpOption("-?|-h|--help");
        }

        /// <summary>
        /// See the base class for details.
        /// </summary>
        /// <returns></returns>
        protected override int RunCommand()
        {
            // A null limit removes the time cap for the parent's run. !repeat reads this value
            // with '!', so it fails after !sustain has cleared it.
            CommonCommand.NullableExecutionTimeSpan = null;
            return ParentCommand.Run();
        }

    } // class SustainCommand
}
