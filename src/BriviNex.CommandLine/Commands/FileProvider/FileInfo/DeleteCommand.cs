/*
 * Adds a "delete" action under a file-info command that deletes the parent's current file. The
 * --weak flag is read during option parsing and stored in _weak. ExecuteCommand passes that flag
 * and the parent's FileSystemNodeTreePosition target to Delete. Delete acts only on an
 * IWritableFileInfo and warns otherwise.
 */
using McMaster.Extensions.CommandLineUtils;

using BriviNex.BaseLib.Diagnostics;
using BriviNex.BaseLib.Extensions.FileProviders;
using BriviNex.BaseLib.Extensions.Internal;

namespace BriviNex.CommandLine.Commands.FileProvider.FileInfo
{
internal class DeleteCommand : ActionCommand
{
    public DeleteCommand(CommandLineApplication application, CommandBase parentCommand) :
        base(Check.PassThroughNonNull(application, nameof(application)), parentCommand)
    {
        application.Description = "[Writable] Permanently delete this file";
    }

    public static void AddToParent(CommandBase parentCommand)
    {
        parentCommand.AddCommand("delete|d", app => { new DeleteCommand(app, parentCommand); });
    }

    public const string BasicUsageExample = "";

    protected override bool ExecuteCommand()
    {
        // The cast requires the parent to be a TargetObjectCommand over
        // FileSystemNodeTreePosition.
        Delete(((TargetObjectCommand<FileSystemNodeTreePosition>)ParentCommand).Target, _weak);
        return true;
    }

    protected override void Reset(CommandBase parentCommand)
    {
        base.Reset(parentCommand);

        // This option takes no value, so HasValue reports only whether --weak or -w was present,
        // and _weak stays false without it.
        AddOption("--weak|-w", "Only attempt to delete the file if it exists", CommandOptionType.NoValue,
            (application, option) => _weak = option.HasValue());

        AddUsageExample(BasicUsageExample);
    }

    private void Delete(BaseLib.Extensions.FileProviders.FileSystemNodeTreePosition fileSystemNodeTreePosition,
        bool weak)
    {
        var fileInfo = fileSystemNodeTreePosition.FileInfo;
        if (!(fileInfo is IWritableFileInfo writableFileInfo))
        {
            GenericInteraction.Warning(ServiceProvider, "The file info is not writable",
                fileSystemNodeTreePosition.FileInfo);
            return;
        }

        // Delete receives the negation of _weak, so a plain delete passes true and a weak delete
        // passes false.
        TryIO(new[] { "Deleting file, weak: ", weak.ToYesOrNoString(), "..." },
            () => { writableFileInfo.Delete(!weak); });
    }

    private bool _weak;
}

}
