/*
 * Groups TCP client subcommands under "tcpClient" ("tc") and shares the parent's service provider.
 * It has no action of its own, and each Reset re-adds the connectTest subcommand after the base
 * reset.
 */
using McMaster.Extensions.CommandLineUtils;
using BriviNex.BaseLib.Diagnostics;

namespace BriviNex.CommandLine.Commands.System1.TcpClient
{
    // --- Main Structure ---

    class TcpClientCommand : CommonCommand
    {
        #region Creation

        /// <summary>
        /// Initializes a new instance of the <see cref="TcpClientCommand"/> class.
        /// </summary>
        ///
        public TcpClientCommand(CommandLineApplication application, CommandBase parentCommand)
            : base(Always.PassThroughNonNull(application), parentCommand, Always.PassThroughNonNull(parentCommand).ServiceProvider,
                null, 0)
        {
            application.Description = "Provides client connections for TCP network services";
        }

        public static void AddToParent(CommandBase parentCommand)
        {
            parentCommand.AddCommand("tcpClient|tc",
                (CommandLineApplication app) => { var _ = new TcpClientCommand(app, parentCommand); }
            );
        }

        #endregion

        #region Overridden Methods

        protected override void Reset(CommandBase parentCommand)
        {
            // Only connectTest is added, so "tcpClient connectTest <host> <port>" is the one
            // operation available under this group.
            base.Reset(parentCommand);
            // Subcommands
            ConnectTestCommand.AddToParent(this);
        }

        #endregion
    }
}
