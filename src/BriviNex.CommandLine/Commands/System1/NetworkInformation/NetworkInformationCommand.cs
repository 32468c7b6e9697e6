/*
 * Groups network-information subcommands under "networkInformation" ("ni"), reusing the parent's
 * service provider. It runs no action of its own; each Reset calls the base reset and then
 * attaches the listInterfaces and ping-test subcommands to itself.
 */
using McMaster.Extensions.CommandLineUtils;
using BriviNex.BaseLib.Diagnostics;
using BriviNex.CommandLine.Commands.System.NetworkInformation;

namespace BriviNex.CommandLine.Commands.System1.NetworkInformation
{
    // --- Main Structure ---

    class NetworkInformationCommand : CommonCommand
    {
        #region Creation

        /// <summary>
        /// Initializes a new instance of the <see cref="NetworkInformationCommand"/> class.
        /// </summary>
        ///
        public NetworkInformationCommand(CommandLineApplication application, CommandBase parentCommand)
            : base(Always.PassThroughNonNull(application), parentCommand, Always.PassThroughNonNull(parentCommand).ServiceProvider,
                null, 0)
        {
            application.Description = "Provides access to network traffic data, network address information, and more";
        }

        public static void AddToParent(CommandBase parentCommand)
        {
            parentCommand.AddCommand("networkInformation|ni",
                (CommandLineApplication app) => { var _ = new NetworkInformationCommand(app, parentCommand); }
            );
        }

        #endregion

        #region Overridden Methods

        protected override void Reset(CommandBase parentCommand)
        {
            // Subcommands are registered on every reset, after the base reset, with this command
            // as their parent; PingTestCommand comes from the System.NetworkInformation namespace,
            // not System1.
            base.Reset(parentCommand);
            // Subcommands
            ListInterfacesCommand.AddToParent(this);
            PingTestCommand.AddToParent(this);
        }

        #endregion
    }
}
