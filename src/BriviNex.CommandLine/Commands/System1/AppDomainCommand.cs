/*
 * Exposes the running process's current application domain as a command target. AddToParent
 * registers the command under "appDomain" with the alias "ad", and its factory hands the base
 * class AppDomain.CurrentDomain whatever command it is called with.
 */
using System;
using McMaster.Extensions.CommandLineUtils;
using BriviNex.BaseLib.Diagnostics;

namespace BriviNex.CommandLine.Commands.System1
{
    // --- Main Structure ---

    class AppDomainCommand : TargetObjectCommand<AppDomain>
    {
        #region Creation

        /// <summary>
        /// Initializes a new instance of the <see cref="AppDomainCommand"/> class.
        /// </summary>
        ///
        public AppDomainCommand(CommandLineApplication application,
            Func<CommandBase, AppDomain> createTargetFunction, CommandBase parentCommand, int? interactiveUsage)
            : base(Always.PassThroughNonNull(application), createTargetFunction, parentCommand, null, interactiveUsage)
        {
            application.Description = "Provides access to application domains";
        }

        public static void AddToParent(CommandBase parentCommand)
        {
            // Registration only stores this lambda; the command object itself is built when the
            // lambda runs with the new CommandLineApplication.
            parentCommand.AddCommand("appDomain|ad",
                (CommandLineApplication app) =>
                {
                    var _ = new AppDomainCommand(app,
                        _ => AppDomain.CurrentDomain, parentCommand, 1);
                }
            );
        }

        #endregion

        #region Overridden Methods

        /// <summary>
        /// Only calls the base reset; this command adds no arguments or subcommands of its own.
        /// </summary>
        protected override void Reset(CommandBase parentCommand)
        {
            base.Reset(parentCommand);
        }

        #endregion
    }
}
