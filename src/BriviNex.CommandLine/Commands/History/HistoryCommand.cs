/*
 * Adds a "!history" command that prints the command history kept by the CommonRootCommand
 * ancestor. Reset attaches the clear and deduplicate subcommands. Run on its own, the command
 * outputs EntryList labelled "Command history" and returns 0.
 */
using McMaster.Extensions.CommandLineUtils;

using BriviNex.BaseLib.Diagnostics;

namespace BriviNex.CommandLine.Commands.History
{
internal class HistoryCommand : CommonCommandBase
{
    /// <summary>
    /// The constructor is protected, so only AddToParent creates instances, and it reuses the
    /// parent's service provider.
    /// </summary>
    protected HistoryCommand(CommandLineApplication application, CommonCommandBase parentCommand) :
        base(Always.PassThroughNonNull(application, nameof(application)),
            Always.PassThroughNonNull(parentCommand, nameof(parentCommand)),
            Always.PassThroughNonNull(parentCommand, nameof(parentCommand)).ServiceProvider, null, -1)
    {
        application.Description = "Manipulates the history list and history file.";
    }

    public static void AddToParent(CommonCommandBase parentCommand)
    {
        Always.RequiresNotNull(parentCommand, nameof(parentCommand));
        parentCommand.AddCommand("!history|!h", app => { new HistoryCommand(app, parentCommand); });
    }

    protected override void Reset(CommandBase parentCommand)
    {
        base.Reset(parentCommand);

        // The children are attached in Reset, so they are registered again each time this command
        // is reset.
        ClearCommand.AddToParent(this);
        DeduplicateCommand.AddToParent(this);
    }

    protected override int RunCommand()
    {
        // The history belongs to the root ancestor, which is the object the clear and deduplicate
        // children also change.
        var commandHistory = FindAncestorCommand<CommonRootCommand>()?.CommandHistory;
        OutputResult(commandHistory.EntryList, "Command history");
        return 0;
    }
}

}
