/*
 * Shared base for the stream loader subcommands. It holds the loaded Value, and in Initialize it
 * asks the parent StreamLoaderCommand<TValue> to build the chained command, passing this so that
 * command can reach Value.
 */
using BriviNex.BaseLib.Diagnostics;
using McMaster.Extensions.CommandLineUtils;

namespace BriviNex.CommandLine.Commands.StreamLoader
{
    // ReSharper disable once InconsistentNaming

    public abstract class SubCommandBase<TValue> : CommonCommandBase
    {
        protected SubCommandBase(CommandLineApplication application, CommandBase parentCommand,
            object? creationContext, int? interactiveUsage)
            : base(application.PassThroughNonNull(nameof(application)), parentCommand,
                parentCommand.PassThroughNonNull(nameof(parentCommand)).ServiceProvider, creationContext, interactiveUsage)
        {
        }


        public TValue? Value { get; set; }


        protected override void Initialize()
        {
            base.Initialize();

            // The cast requires the parent to be a StreamLoaderCommand with the same TValue.
            StreamLoaderCommand<TValue> parentCommand = (StreamLoaderCommand<TValue>)ParentCommand;
            ChainedCommand = parentCommand.CreateChainedCommandFunction(Application, this);
        }
    }
}
