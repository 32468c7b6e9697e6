/*
 * Adds a "clear" subcommand that empties the command history held by the CommonRootCommand
 * ancestor. The result returned by ClearCommandList is output under the label "Entries cleared".
 */
using McMaster.Extensions.CommandLineUtils;

using BriviNex.BaseLib.Diagnostics;

namespace BriviNex.CommandLine.Commands.History
{

internal class ClearCommand : CommonCommandBase
{
    /// <summary>
    /// The constructor is protected, so instances come only from AddToParent. The service provider
    /// is taken from the parent command.
    /// </summary>
    protected ClearCommand(CommandLineApplication application, CommonCommandBase parentCommand) :
        base(Always.PassThroughNonNull(application, nameof(application)),
            Always.PassThroughNonNull(parentCommand, nameof(parentCommand)),
            Always.PassThroughNonNull(parentCommand, nameof(parentCommand)).ServiceProvider, null, -1)
    {
        application.Description = "Clears the history list.";
    }

    public static void AddToParent(CommonCommandBase parentCommand)
    {
        Always.RequiresNotNull(parentCommand, nameof(parentCommand));
        parentCommand.AddCommand("clear|c", app => { new ClearCommand(app, parentCommand); });
    }

    protected override int RunCommand()
    {
        // The lookup walks up to the CommonRootCommand ancestor, where the shared CommandHistory
        // lives.
        var commandHistory = FindAncestorCommand<CommonRootCommand>()?.CommandHistory;
        OutputResult(commandHistory.ClearCommandList(), "Entries cleared");
        return 0;
    }
}

}
