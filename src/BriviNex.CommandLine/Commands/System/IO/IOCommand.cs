/*
 * Registers an "io" group command with no action of its own; Reset attaches the
 * physicalFileProvider subcommand beneath it.
 */
using BriviNex.BaseLib.Diagnostics;
using McMaster.Extensions.CommandLineUtils;

namespace BriviNex.CommandLine.Commands.System.IO
{

// ReSharper disable once InconsistentNaming

    internal class IOCommand : CommonCommand
    {
        /// <summary>
        /// The CommonCommand base receives a null creation context and an interactive usage of 0.
        /// </summary>
        public IOCommand(CommandLineApplication application, CommandBase parentCommand)
            : base(application.PassThroughNonNull(nameof(application)), parentCommand,
                parentCommand.PassThroughNonNull(nameof(parentCommand)).ServiceProvider, null, 0)
        {
            application.Description = "Provide access to data streams, files and directories";
        }


        public static void AddToParent(CommandBase parentCommand)
        {
            parentCommand.AddCommand("io", app => new IOCommand(app, parentCommand));
        }


        protected override void Reset(CommandBase parentCommand)
        {
            base.Reset(parentCommand);
            PhysicalFileProviderCommand.AddToParent(this);
        }

    }
}
