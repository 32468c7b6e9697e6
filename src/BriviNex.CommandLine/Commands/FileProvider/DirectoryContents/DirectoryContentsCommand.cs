/*
 * Resolves a directory relative to the parent's FileSystemNodeTreePosition into a new tree
 * position that the subcommands act on. CreateTarget picks the richest interface the parent
 * position offers to get the contents for Subpath. The constructor wraps that target in a
 * read-only view when --readOnly was given. Reset registers the subpath argument, the option and
 * the action commands, and can nest another directoryContents command with one level fewer, so a
 * path can be stepped through several levels.
 */
using McMaster.Extensions.CommandLineUtils;
using Microsoft.Extensions.FileProviders;
using BriviNex.BaseLib.Diagnostics;
using BriviNex.BaseLib.Extensions;
using BriviNex.BaseLib.Extensions.FileProviders;
using BriviNex.BaseLib.Extensions.FileProviders.Internal;
using BriviNex.BaseLib.Extensions.Internal;
using BriviNex.BaseLib.IO.Utilities;
using BriviNex.BaseLib.OperationModel;
using BriviNex.BaseLib.Portable;
using System;
using System.Collections.Generic;

namespace BriviNex.CommandLine.Commands.FileProvider.DirectoryContents
{
    public class DirectoryContentsCommand : TargetObjectCommand<FileSystemNodeTreePosition>
    {
        /// <summary>
        /// Set by the --readOnly handler. The target factory reads it through the command instance
        /// it receives, so it must be set before the target is created.
        /// </summary>
        private bool _readOnly;

        public string Subpath { get; private set; } = "";

        #region Constructors and Destructors

        public DirectoryContentsCommand(CommandLineApplication application,
            Func<CommandBase, FileSystemNodeTreePosition> createTargetFunction,
            CommandBase parentCommand, int directoryContentsLevels, int interactiveUsage)
            : base(Check.PassThroughNonNull(application, nameof(application)),
                commandBase =>
                {
                    var target = createTargetFunction(commandBase);
                    // The factory's argument is cast to DirectoryContentsCommand, so it must be
                    // called with an instance of this class. That instance's _readOnly decides
                    // whether AsReadOnly wraps the new target.
                    var directoryContentsCommand = (DirectoryContentsCommand)commandBase;
                    if (directoryContentsCommand._readOnly)
                        target = target.AsReadOnly();
                    return target;
                },
                parentCommand, directoryContentsLevels, interactiveUsage + 1
            )
        {
            var description = "[Parented] Get a directory at the given path";
            // For example, with 3 levels the description ends " (up to 3 levels)"; with 1 or fewer
            // levels nothing is appended.
            if (directoryContentsLevels > 1)
                description += $" (up to {directoryContentsLevels} levels)";
            application.Description = description;
        }

        #endregion

        public static void AddToParent(TargetObjectCommand<FileSystemNodeTreePosition> parentCommand, int directoryContentsLevels)
        {
            parentCommand.AddCommand("directoryContents|dc", app =>
            {
                // Constructor makes all the effects
                new DirectoryContentsCommand(app, command => CreateTarget(parentCommand, command),
                    parentCommand,
                    directoryContentsLevels, 0);
            });
        }

        /// <summary>
        /// The checks run in a fixed order: writable directory contents, then IDirectory2 contents,
        /// then the provider forms (writable, IDirectory2, then plain IFileProvider). Plain
        /// directory contents without IDirectoryContents2 throw instead of falling through to a
        /// provider, and a position with none of these also throws.
        /// </summary>
        public static FileSystemNodeTreePosition CreateTarget(TargetObjectCommand<FileSystemNodeTreePosition> parentCommand, CommandBase command)
        {
            Always.RequiresNotNull(parentCommand, nameof(parentCommand));
            Always.RequiresNotNull(command, nameof(command));

            var fileSystemNodeTreePosition = parentCommand.Target;
            var subpath = ((DirectoryContentsCommand)command).Subpath;

            IDirectoryContents directoryContents;
            if (fileSystemNodeTreePosition.WritableDirectoryContents is not null)
                directoryContents = ((IWritableDirectory)fileSystemNodeTreePosition.WritableDirectoryContents).GetWritableDirectoryContents(subpath);
            else if (fileSystemNodeTreePosition.DirectoryContents2 is not null)
                directoryContents = ((IDirectory2)fileSystemNodeTreePosition.DirectoryContents2).GetDirectoryContents2(subpath);
            else if (fileSystemNodeTreePosition.DirectoryContents is not null)
                throw new OperationException(new CustomException("The directory contents is not IDirectoryContents2."));
            else if (fileSystemNodeTreePosition.WritableFileProvider is not null)
                directoryContents = ((IWritableDirectory)fileSystemNodeTreePosition.WritableFileProvider).GetWritableDirectoryContents(subpath);
            else if (fileSystemNodeTreePosition.FileProvider2 is not null)
                directoryContents = ((IDirectory2)fileSystemNodeTreePosition.FileProvider2).GetDirectoryContents2(subpath);
            else if (fileSystemNodeTreePosition.FileProvider is not null)
                directoryContents = fileSystemNodeTreePosition.FileProvider.GetDirectoryContents(subpath);
            else
                throw new OperationException(new CustomException("The file system entry is not for getting directory contents."));

            // LegacySafeCombine joins the parent path and the subpath. A null result becomes an
            // empty full path rather than null.
            var fullPath = PathUtilities.LegacySafeCombine(fileSystemNodeTreePosition.FullPath, subpath) ?? "";

            // The new position keeps the parent position and its FileProvider, passes null as the
            // second argument, and carries the freshly resolved contents and combined path.
            return new FileSystemNodeTreePosition(fileSystemNodeTreePosition,
                null, fileSystemNodeTreePosition.FileProvider, directoryContents, fullPath);
        }

        protected override IEnumerable<string> GetEnterMessageParts()
        {
            var result = base.GetEnterMessageParts();
            // A null from the base is passed through rather than extended.
            if (result is null)
                return null;

            // Appends the target's writability and its full path to the base message parts.
            return global::System.Linq.Enumerable.Concat(result, new[] { "", ", writable: ",
                (Target.DirectoryContents is IWritableDirectoryContents).ToYesOrNoString(), ", path: ", Target.FullPath });
        }

        public override string GetPromptName()
        {
            return "directoryContents";
        }

        protected override void Reset(CommandBase parentCommand)
        {
            base.Reset(parentCommand);

            AddArgument("subpath", "Relative path that identifies the directory",
                (_application, _argument) => Subpath = "",
                (_application, _argument) => Subpath = _argument.ValueNotNull());
            AddOption("--readOnly|-ro", "Obtain read-only directory contents",
                CommandOptionType.NoValue, (_application, _option) => _readOnly = _option.HasValue());

            // The level count is read into a local before the child registrations. A nested
            // directoryContents command gets one less: a value of 2 adds a child with 1, that
            // child adds one with 0, and that one adds none, so nesting stops.
            var saveCreationContext = (int)CreationContext;
            BrowseTreeCommand.AddToParent(this);
            ClearCommand.AddToParent(this);
            CreateCommand.AddToParent(this);
            CreateSubdirectoryCommand.AddToParent(this);
            DeleteCommand.AddToParent(this);
            if (saveCreationContext >= 1)
                AddToParent(this, saveCreationContext - 1);
            FileInfo.FileInfoCommand.AddToParent(this);
            FileInfosQCommand.AddToParent(this);
            LoadFromCommand.AddToParent(this);
            MoveToCommand.AddToParent(this);
            RenameCommand.AddToParent(this);
            SaveToCommand.AddToParent(this);
        }
    }
}
