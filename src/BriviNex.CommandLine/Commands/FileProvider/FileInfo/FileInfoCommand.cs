/*
 * Defines the "fileInfo" command, which turns a subpath under a parent file-provider or
 * directory-contents position into a new FileSystemNodeTreePosition for one file. It then hosts
 * the per-file actions as subcommands. The target function reads the parsed Subpath and read-only
 * flag and picks the most capable source the parent position offers. The new position wraps the
 * chosen file info and the combined full path, and it is made read-only when --readOnly is given.
 * Each action subcommand casts this command to a TargetObjectCommand and works on its Target.
 */
using System;
using System.Collections.Generic;
using System.Linq;

using McMaster.Extensions.CommandLineUtils;
using Microsoft.Extensions.FileProviders;

using BriviNex.BaseLib.Diagnostics;
using BriviNex.BaseLib.Extensions.FileProviders;
using BriviNex.BaseLib.Extensions.FileProviders.Internal;
using BriviNex.BaseLib.Extensions.Internal;
using BriviNex.BaseLib.IO.Utilities;
using BriviNex.BaseLib.OperationModel;
using BriviNex.BaseLib.Portable;

namespace BriviNex.CommandLine.Commands.FileProvider.FileInfo
{

public class FileInfoCommand : TargetObjectCommand<FileSystemNodeTreePosition>
{
    public FileInfoCommand(CommandLineApplication application,
        Func<CommandBase, FileSystemNodeTreePosition> createTargetFunction, CommandBase parentCommand,
        int interactiveUsage) :
        base(Check.PassThroughNonNull(application, nameof(application)), commandbase =>
            {
                var result = createTargetFunction(commandbase);
                // The cast requires the command passed to the target function to be a
                // FileInfoCommand. When --readOnly was given, the created position is replaced by
                // its AsReadOnly form.
                if (((FileInfoCommand)commandbase)._readOnly)
                    result = result.AsReadOnly();
                return result;
            } , parentCommand, null, interactiveUsage + 1)
    {
        application.Description = "[Parented] Get a file at the given path";
    }

    public static void AddToParent(TargetObjectCommand<FileSystemNodeTreePosition> parentCommand)
    {
        parentCommand.AddCommand("fileInfo|fi", app =>
        {
            new FileInfoCommand(app,
                command =>
                {
                    var fileSystemNodeTreePosition = parentCommand.Target;
                    var subpath = ((FileInfoCommand)command).Subpath;

                    IFileInfo fileInfo;
                    // Sources are tried in a fixed order: writable directory contents,
                    // IDirectoryContents2, writable file provider, then plain file provider. A
                    // directory contents that is not IDirectoryContents2 throws an
                    // OperationException and does not fall back to the providers. A position with
                    // none of these sources throws too.
                    if (fileSystemNodeTreePosition.WritableDirectoryContents != null)
                        fileInfo =
                            fileSystemNodeTreePosition.WritableDirectoryContents.GetWritableFileInfo(subpath);
                    else if (fileSystemNodeTreePosition.DirectoryContents2 != null)
                        fileInfo = fileSystemNodeTreePosition.DirectoryContents2.GetFileInfo2(subpath);
                    else if (fileSystemNodeTreePosition.DirectoryContents != null)
                        throw new OperationException(new CustomException(
                            "The directory contents is not IDirectoryContents2."));
                    else if (fileSystemNodeTreePosition.WritableFileProvider != null)
                        fileInfo = fileSystemNodeTreePosition.WritableFileProvider.GetWritableFileInfo(subpath);
                    else if (fileSystemNodeTreePosition.FileProvider != null)
                        fileInfo = fileSystemNodeTreePosition.FileProvider.GetFileInfo(subpath);
                    else
                        throw new OperationException(new CustomException(
                            "The file system entry is not for getting file infos."));
                    // If LegacySafeCombine returns null, the full path becomes an empty string
                    // instead of null.
                    var fullPath = PathUtilities.LegacySafeCombine(fileSystemNodeTreePosition.FullPath, subpath) ??
                                    "";
                    // The new position takes the parent position as its first argument and null as
                    // its second. It reuses the parent's FileProvider even when the file info came
                    // from directory contents.
                    return new FileSystemNodeTreePosition(fileSystemNodeTreePosition, null,
                        fileSystemNodeTreePosition.FileProvider, fileInfo, fullPath);
                }, parentCommand, 0);
        });
    }

    /// <summary>
    /// If the base parts are null the result stays null; otherwise the file's writable flag and
    /// full path are appended.
    /// </summary>
    protected override IEnumerable<string> GetEnterMessageParts() =>
        base.GetEnterMessageParts()?.Concat(new[]
        {
            Environment.NewLine, ", writable: ", (Target.FileInfo is IWritableFileInfo).ToYesOrNoString(),
            ", path: ", Target.FullPath
        });

    public override string GetPromptName() => "fileInfo";

    protected override void Reset(CommandBase parentCommand)
    {
        base.Reset(parentCommand);

        // The first callback resets Subpath and the second stores the parsed value that the target
        // function later reads.
        AddArgument("subpath", "Relative path that identifies the file", (application, argument) => Subpath = "",
            (application, argument) => Subpath = argument.ValueNotNull());

        AddOption("--readOnly|-ro", "Obtain read-only file info", CommandOptionType.NoValue,
            (application, option) => _readOnly = option.HasValue());

        // All seven file actions are registered as children here, so each one sees this command as
        // its ParentCommand.
        CopyToCommand.AddToParent(this);
        DeleteCommand.AddToParent(this);
        LoadFromCommand.AddToParent(this);
        MoveToCommand.AddToParent(this);
        RefreshCommand.AddToParent(this);
        RenameCommand.AddToParent(this);
        SaveToCommand.AddToParent(this);
    }

    public string Subpath { get; private set; } = "";

    private bool _readOnly;
}

}
