/*
 * Defines the "fileProvider" command, whose target is a FileSystemNodeTreePosition built by a
 * function supplied by the caller. When --readOnly was given, the built position is replaced by
 * its AsReadOnly form. Reset registers the directory-contents and fileInfo subcommands, and both
 * work on this command's target. The enter message adds whether the provider implements
 * IWritableFileProvider.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using McMaster.Extensions.CommandLineUtils;
using BriviNex.BaseLib.Diagnostics;
using BriviNex.BaseLib.Extensions.FileProviders;
using BriviNex.BaseLib.Extensions.FileProviders.Internal;
using BriviNex.BaseLib.Extensions.Internal;
using BriviNex.CommandLine.Commands.FileProvider.DirectoryContents;
using BriviNex.CommandLine.Commands.FileProvider.FileInfo;

namespace BriviNex.CommandLine.Commands.FileProvider
{

public class FileProviderCommand : TargetObjectCommand<FileSystemNodeTreePosition>
{
    public FileProviderCommand(CommandLineApplication application,
        Func<CommandBase, FileSystemNodeTreePosition> createTargetFunction, CommandBase parentCommand,
        int? interactiveUsage) :
        base(Check.PassThroughNonNull(application, nameof(application)),
            commandBase =>
            {
                var result = createTargetFunction(commandBase);
                // The cast requires the command passed to the target function to be a
                // FileProviderCommand, because it reads that command's _readOnly.
                if (((FileProviderCommand)commandBase)._readOnly)
                    result = result.AsReadOnly();
                return result;
            }, parentCommand, null, interactiveUsage)
    {
        application.Description = "An abstraction of a file provider, read-only or writable";
    }

    protected override IEnumerable<string> GetEnterMessageParts() =>
        base.GetEnterMessageParts()?.Concat(new[]
            {Environment.NewLine, ", writable: ", (Target.FileProvider is IWritableFileProvider).ToYesOrNoString()});

    public override string GetPromptName() => "fileProvider";

    protected override void Reset(CommandBase parentCommand)
    {
        base.Reset(parentCommand);

        AddOption("--readOnly|-ro", "Obtain read-only file provider", CommandOptionType.NoValue,
            (application, option) => _readOnly = option.HasValue());

        // Both children are attached to this command, so they read this command's Target as their
        // parent position.
        DirectoryContentsCommand.AddToParent(this, 5);
        FileInfoCommand.AddToParent(this);
    }

    private bool _readOnly;
}

}
