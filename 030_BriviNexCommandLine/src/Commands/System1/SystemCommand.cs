using McMaster.Extensions.CommandLineUtils;
using BriviNex.BaseLib.Diagnostics;
using BriviNex.CommandLine.Commands.System.IO;
using BriviNex.CommandLine.Commands.System1.NetworkInformation;
using BriviNex.CommandLine.Commands.System1.TcpClient;

namespace BriviNex.CommandLine.Commands.System1
{
    // --- Main Structure ---

    class SystemCommand : CommonCommand
    {
        #region Creation

        /// <summary>
        /// Initializes a new instance of the <see cref="SystemCommand"/> class.
        /// </summary>
        ///
        public SystemCommand(CommandLineApplication application, CommandBase parentCommand)
            : base(Always.PassThroughNonNull(application), parentCommand, Always.PassThroughNonNull(parentCommand).ServiceProvider
                , null
                , 0)
        {
            application.Description = "Contains system-level commands";
        }

        /// <summary>
        /// Registers "system" under the given parent.
        /// </summary>
        public static void AddToParent(CommandBase parentCommand)
        {
            parentCommand.AddCommand("system",
                (CommandLineApplication app) => { var _ = new SystemCommand(app, parentCommand); }
            );
        }

        #endregion

        #region Overridden Methods

        protected override void Reset(CommandBase parentCommand)
        {
            // The subcommands are registered after the base reset, so they are added to state that
            // is already reset.
            base.Reset(parentCommand);
            // Subcommands
            AppDomainCommand.AddToParent(this);
            ApplicationDeploymentCommand.AddToParent(this);
            EnvironmentCommand.AddToParent(this);
            IOCommand.AddToParent(this);
            NetworkInformationCommand.AddToParent(this);
            TcpClientCommand.AddToParent(this);
        }

        #endregion
    }
}
