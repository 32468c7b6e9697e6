/*
 * Exposes the program's environment abstraction as a command target, registered as "environment"
 * with the alias "e"; its factory returns the shared SystemEnvironment.Instance through the
 * IEnvironment interface.
 */
using System;
using McMaster.Extensions.CommandLineUtils;
using BriviNex.BaseLib.Diagnostics;
using BriviNex.BaseLib.Internal;

namespace BriviNex.CommandLine.Commands.System1
{
    // --- Main Structure ---

    class EnvironmentCommand : TargetObjectCommand<IEnvironment>
    {
        #region Creation

        /// <summary>
        /// Initializes a new instance of the <see cref="EnvironmentCommand"/> class.
        /// </summary>
        ///
        public EnvironmentCommand(CommandLineApplication application,
            Func<CommandBase, IEnvironment> createTargetFunction, CommandBase parentCommand, int? interactiveUsage)
            : base(Always.PassThroughNonNull(application), createTargetFunction, parentCommand, null, interactiveUsage)
        {
            application.Description =
                "Provides information about, and means to manipulate, the current environment and platform.";
        }

        public static void AddToParent(CommandBase parentCommand)
        {
            parentCommand.AddCommand("environment|e",
                (CommandLineApplication app) =>
                {
                    // The factory ignores the command it is given, so every invocation targets the
                    // same SystemEnvironment.Instance rather than a per-command object.
                    var _ = new EnvironmentCommand(app,
                        _ => SystemEnvironment.Instance, parentCommand, 1);
                }
            );
        }

        #endregion
    }
}
