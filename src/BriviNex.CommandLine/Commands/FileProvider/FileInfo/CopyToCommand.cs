/*
 * Adds a "copyTo" action under a file-info command that copies the parent's current file to
 * another path. Reset registers the destination argument and the overwrite flag, and their
 * callbacks fill the two fields. ExecuteCommand then reads the parent's FileSystemNodeTreePosition
 * target and hands it and both fields to CopyTo. The copy runs only when the file info implements
 * IWritableFileInfo; otherwise a warning is shown and nothing is copied.
 */
using System;

using McMaster.Extensions.CommandLineUtils;

using BriviNex.BaseLib.Diagnostics;
using BriviNex.BaseLib.Extensions.FileProviders;
using BriviNex.BaseLib.Extensions.Internal;

namespace BriviNex.CommandLine.Commands.FileProvider.FileInfo
{

internal class CopyToCommand : ActionCommand
{
    public CopyToCommand(CommandLineApplication application, CommandBase parentCommand) :
        base(Check.PassThroughNonNull(application, nameof(application)), parentCommand)
    {
        application.Description = "[Writable] Copy this file to a new file";
    }

    public static void AddToParent(CommandBase parentCommand)
    {
        // The parent builds this command when "copyTo" or its alias "ct" is used, and the created
        // instance is not stored here.
        parentCommand.AddCommand("copyTo|ct", app => { new CopyToCommand(app, parentCommand); });
    }

    public const string BasicUsageExample = "";

    protected override bool ExecuteCommand()
    {
        // The cast requires the parent to be a TargetObjectCommand over
        // FileSystemNodeTreePosition, such as FileInfoCommand.
        CopyTo(((TargetObjectCommand<FileSystemNodeTreePosition>)ParentCommand).Target, _destinationFilePathAndName,
            _overwrite);
        return true;
    }

    protected override void Reset(CommandBase parentCommand)
    {
        base.Reset(parentCommand);

        // The first callback resets the destination to an empty string and the second stores the
        // parsed argument value.
        AddArgument("destinationFilePathAndName", "The name of the file to copy to",
            (application, argument) => _destinationFilePathAndName = "",
            (application, argument) => _destinationFilePathAndName = argument.ValueNotNull());

        AddOption("--overwrite|-o", "Overwrite the destination file if it already exists", CommandOptionType.NoValue,
            (application, option) => _overwrite = option.HasValue());
    }

    private void CopyTo(BaseLib.Extensions.FileProviders.FileSystemNodeTreePosition fileSystemNodeTreePosition,
        string destinationFilePathAndName, bool overwrite)
    {
        var fileInfo = fileSystemNodeTreePosition.FileInfo;
        // Copying needs IWritableFileInfo, so a plain IFileInfo ends here with a warning rather
        // than an exception.
        if (!(fileInfo is IWritableFileInfo writableFileInfo))
        {
            GenericInteraction.Warning(ServiceProvider, "The file info is not writable",
                fileSystemNodeTreePosition.DirectoryContents);
            return;
        }

        // TryIO's boolean result is ignored here, so ExecuteCommand returns true whether or not
        // the copy succeeded.
        TryIO(new[] { "Copying file to: ", destinationFilePathAndName, " , overwrite: ", overwrite.ToYesOrNoString(), "..." },
            () => { writableFileInfo.CopyTo(destinationFilePathAndName, overwrite); });
    }

    private bool _overwrite;
    private string _destinationFilePathAndName = "";
}

}
