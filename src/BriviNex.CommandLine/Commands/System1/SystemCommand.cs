using System;
using System.Runtime.CompilerServices;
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
            // Mono's System.Deployment has no ApplicationDeployment type, so the command is added only where the type
            // exists, and from a method of its own, which is compiled only when it is called.
            if (Type.GetType("System.Deployment.Application.ApplicationDeployment, System.Deployment, Version=4.0.0.0, Culture=neutral, PublicKeyToken=b03f5f7f11d50a3a") != null)
                AddApplicationDeploymentCommand();
            EnvironmentCommand.AddToParent(this);
            IOCommand.AddToParent(this);
            NetworkInformationCommand.AddToParent(this);
            TcpClientCommand.AddToParent(this);
        }

        #endregion

        [MethodImpl(MethodImplOptions.NoInlining)]
        private void AddApplicationDeploymentCommand() => ApplicationDeploymentCommand.AddToParent(this);
    }
}
