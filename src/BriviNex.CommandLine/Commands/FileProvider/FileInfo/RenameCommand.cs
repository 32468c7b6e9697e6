/*
 * Renames the file that the parent command's target position refers to. The argument handlers
 * registered in Reset fill _newFileName. ExecuteCommand passes that name and the parent's target
 * to Rename, which requires the position's FileInfo to be IWritableFileInfo and otherwise warns
 * and returns. The rename itself runs inside TryIO.
 */
using McMaster.Extensions.CommandLineUtils;
using BriviNex.BaseLib.Diagnostics;
using BriviNex.BaseLib.Extensions;
using BriviNex.BaseLib.Extensions.FileProviders;

namespace BriviNex.CommandLine.Commands.FileProvider.FileInfo
{
    internal class RenameCommand : ActionCommand
    {
        public const string BasicUsageExample = "";

        /// <summary>
        /// One argument handler resets it to empty, then the other sets it from the argument's
        /// non-null value; it is used only at execution.
        /// </summary>
        private string _newFileName = "";

        #region Constructors and Destructors

        public RenameCommand(CommandLineApplication application, CommandBase parentCommand)
            : base(Check.PassThroughNonNull(application, nameof(application)), parentCommand)
        {
            application.Description = "[Writable] Rename this file";
        }

        #endregion

        public static void AddToParent(CommandBase parentCommand)
        {
            parentCommand.AddCommand("rename|ren", app =>
            {
                // Constructor makes all the effects
                new RenameCommand(app, parentCommand);
            });
        }

        protected override bool ExecuteCommand()
        {
            Rename(((TargetObjectCommand<FileSystemNodeTreePosition>)ParentCommand).Target, _newFileName);
            return true; // Success
        }

        protected override void Reset(CommandBase parentCommand)
        {
            base.Reset(parentCommand);

            AddArgument("newFileName", "New name of file",
                (_application, _argument) =>
                {
                    _newFileName = "";
                },
                (_application, _argument) => _newFileName = _argument.ValueNotNull());
        }

        private void Rename(FileSystemNodeTreePosition fileSystemNodeTreePosition, string newFileName)
        {
            // A null FileInfo and one that is not IWritableFileInfo both give null here, so both
            // take the warning path instead of throwing.
            var writableFileInfo = fileSystemNodeTreePosition.FileInfo as IWritableFileInfo;
            if (writableFileInfo is null)
            {
                GenericInteraction.Warning(ServiceProvider,
                    "The file info is not writable", fileSystemNodeTreePosition.DirectoryContents);
                return;
            }

            // For example, the new name b.txt gives the progress message "Renaming file to:
            // b.txt...". TryIO handles failures, and ExecuteCommand still returns true.
            TryIO(new[] { "Renaming file to: ", newFileName, "..." },
                () => writableFileInfo.Rename(newFileName));
        }
    }
}
