/*
 * Adds a "refresh" action that asks the parent's current file info to reload its data from its
 * source. ExecuteCommand passes the parent's FileSystemNodeTreePosition target to Refresh. Refresh
 * calls IFileInfo2.Refresh inside TryIO, or shows a warning when the file info lacks that
 * interface.
 */
using McMaster.Extensions.CommandLineUtils;

using BriviNex.BaseLib.Diagnostics;
using BriviNex.BaseLib.Extensions.FileProviders;

namespace BriviNex.CommandLine.Commands.FileProvider.FileInfo
{
internal class RefreshCommand : ActionCommand
{
    public RefreshCommand(CommandLineApplication application, CommandBase parentCommand) :
        base(Check.PassThroughNonNull(application, nameof(application)), parentCommand)
    {
        application.Description = "Refresh the file information from its source";
    }

    public static void AddToParent(CommandBase parentCommand)
    {
        parentCommand.AddCommand("refresh|r", app => { new RefreshCommand(app, parentCommand); });
    }

    public const string BasicUsageExample = "";

    protected override bool ExecuteCommand()
    {
        Refresh(((TargetObjectCommand<FileSystemNodeTreePosition>)ParentCommand).Target);
        return true;
    }

    protected override void Reset(CommandBase parentCommand)
    {
        base.Reset(parentCommand);
        AddUsageExample(BasicUsageExample);
    }

    private void Refresh(BaseLib.Extensions.FileProviders.FileSystemNodeTreePosition fileSystemNodeTreePosition)
    {
        var fileInfo = fileSystemNodeTreePosition.FileInfo;
        // Only IFileInfo2 support is checked, not IWritableFileInfo, which matches the missing
        // [Writable] tag in the description.
        if (!(fileInfo is IFileInfo2 fileInfo2))
        {
            GenericInteraction.Warning(ServiceProvider, "The file info does not have the refresh capability",
                fileSystemNodeTreePosition.FileInfo);
            return;
        }

        // This TryIO call takes one message string rather than an array of parts.
        TryIO("Refreshing file",
            () => { fileInfo2.Refresh(); });
    }
}

}
