/*
 * Adds a "deduplicate" subcommand that removes repeated commands from the history held by the
 * CommonRootCommand ancestor. The value returned by DeduplicateCommandList is output labelled
 * "Entries deduplicated".
 */
using McMaster.Extensions.CommandLineUtils;

using BriviNex.BaseLib.Diagnostics;

namespace BriviNex.CommandLine.Commands.History
{

internal class DeduplicateCommand : CommonCommandBase
{
    /// <summary>
    /// The constructor is protected, so only AddToParent creates instances, and the service
    /// provider is borrowed from the parent command.
    /// </summary>
    protected DeduplicateCommand(CommandLineApplication application, CommonCommandBase parentCommand) :
        base(Always.PassThroughNonNull(application, nameof(application)),
            Always.PassThroughNonNull(parentCommand, nameof(parentCommand)),
            Always.PassThroughNonNull(parentCommand, nameof(parentCommand)).ServiceProvider, null, -1)
    {
        application.Description = "Deduplicates the commands in the history list.";
    }

    public static void AddToParent(CommonCommandBase parentCommand)
    {
        Always.RequiresNotNull(parentCommand, nameof(parentCommand));
        parentCommand.AddCommand("deduplicate|dd", app => { new DeduplicateCommand(app, parentCommand); });
    }

    protected override int RunCommand()
    {
        // The history comes from the CommonRootCommand ancestor, so clear, deduplicate and this
        // listing all work on the same history object.
        var commandHistory = FindAncestorCommand<CommonRootCommand>()?.CommandHistory;
        OutputResult(commandHistory.DeduplicateCommandList(), "Entries deduplicated");
        return 0;
    }
}

}
