/*
 * Adds a "moveTo" action under a file-info command that moves the parent's current file to a new
 * path. A destination argument and an --overwrite flag are registered in Reset and stored in
 * fields. ExecuteCommand passes them with the parent's FileSystemNodeTreePosition target to
 * MoveTo. MoveTo calls IWritableFileInfo.MoveTo inside TryIO, or warns when the file info is not
 * writable.
 */
using McMaster.Extensions.CommandLineUtils;

using BriviNex.BaseLib.Diagnostics;
using BriviNex.BaseLib.Extensions.FileProviders;
using BriviNex.BaseLib.Extensions.Internal;

namespace BriviNex.CommandLine.Commands.FileProvider.FileInfo
{
internal class MoveToCommand : ActionCommand
{
    public MoveToCommand(CommandLineApplication application, CommandBase parentCommand) :
        base(Check.PassThroughNonNull(application, nameof(application)), parentCommand)
    {
        application.Description = "[Writable] Move this file to a new location";
    }

    public static void AddToParent(CommandBase parentCommand)
    {
        parentCommand.AddCommand("moveTo|mt", app => { new MoveToCommand(app, parentCommand); });
    }

    public const string BasicUsageExample = "";

    protected override bool ExecuteCommand()
    {
        // The cast requires the parent to be a TargetObjectCommand over
        // FileSystemNodeTreePosition.
        MoveTo(((TargetObjectCommand<FileSystemNodeTreePosition>)ParentCommand).Target, _destinationFilePathAndName, _overwrite);
        return true;
    }

    protected override void Reset(CommandBase parentCommand)
    {
        base.Reset(parentCommand);

        // The first callback clears the destination and the second stores the parsed argument
        // value.
        AddArgument("destinationFilePathAndName", "The path to move this file to",
            (application, argument) => _destinationFilePathAndName = "",
            (application, argument) => _destinationFilePathAndName = argument.ValueNotNull());

        AddOption("--overwrite|-o", "Overwrite the destination file if it already exists", CommandOptionType.NoValue,
            (application, option) => _overwrite = option.HasValue());
    }

    private void MoveTo(BaseLib.Extensions.FileProviders.FileSystemNodeTreePosition fileSystemNodeTreePosition,
        string destinationFilePathAndName, bool overwrite)
    {
        var fileInfo = fileSystemNodeTreePosition.FileInfo;
        // Moving needs IWritableFileInfo; any other file info stops here with a warning and no
        // exception.
        if (!(fileInfo is IWritableFileInfo writableFileInfo))
        {
            GenericInteraction.Warning(ServiceProvider, "The file info is not writable",
                fileSystemNodeTreePosition.DirectoryContents);
            return;
        }

        // TryIO's result is not checked, so ExecuteCommand still returns true after a failed move.
        TryIO(new[] { "Moving file to: ", destinationFilePathAndName, " , overwrite: ", overwrite.ToYesOrNoString(), "..." },
            () => { writableFileInfo.MoveTo(destinationFilePathAndName, overwrite); });
    }

    private bool _overwrite;
    private string _destinationFilePathAndName = "";
}

}
