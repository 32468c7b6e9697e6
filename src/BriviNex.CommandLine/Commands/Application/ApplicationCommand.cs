/*
 * Defines a command group for application subcommands; it overrides no ExecuteCommand. AddToParent
 * registers a factory for it with the parent command. After the base reset, Reset attaches the
 * configuration and setup subcommands as its children.
 */
using McMaster.Extensions.CommandLineUtils;
using BriviNex.BaseLib;
using BriviNex.BaseLib.Diagnostics;


namespace BriviNex.CommandLine.Commands.Application
{
    public class ApplicationCommand : CommonCommandBase
    {
        protected ApplicationCommand(CommandLineApplication application, CommonCommandBase parentCommand)
            : base(Always.PassThroughNonNull(application, nameof(application)), Always.PassThroughNonNull(parentCommand, nameof(parentCommand)), Always.PassThroughNonNull(parentCommand, nameof(parentCommand)).ServiceProvider, null, 0)
        {
            application.Description = "Control and inspect the running application instance";
        }

        public static void AddToParent(CommonCommandBase parentCommand)
        {
            Always.RequiresNotNull(parentCommand, nameof(parentCommand));
            // We need access to the parent class fields.
            parentCommand.AddCommand("!application|!a", app => new ApplicationCommand(app, parentCommand));
        }

        /// <summary>
        /// Each Reset pass adds both child commands to this command once the base reset has run.
        /// </summary>
        protected override void Reset(CommandBase parentCommand)
        {
            base.Reset(parentCommand);

            ConfigurationCommand.AddToParent(this);
            SetupCommand.AddToParent(this);
        }
    }
}
