/*
 * Renames the directory at the parent command's target position, taking the new name as a
 * positional argument. Reset registers the argument, and ExecuteCommand reads the target position
 * from the parent command. Rename confirms the contents are writable before calling Rename on them
 * under TryIO; no result object is set.
 */
using McMaster.Extensions.CommandLineUtils;

using BriviNex.BaseLib.Diagnostics;
using BriviNex.BaseLib.Extensions.FileProviders;

namespace BriviNex.CommandLine.Commands.FileProvider.DirectoryContents
{
    /// <summary>
    /// Command to invoke "Rename" action on an instance of <see cref="FileSystemNodeTreePosition"/> .
    /// </summary>
    // ReSharper disable once UnusedMember.Global
    internal class RenameCommand : ActionCommand
    {
        public const string BasicUsageExample = "";

        #region ' Options and arguments '

        private string _newDirectoryName = "";

        #endregion

        public RenameCommand(CommandLineApplication application, CommandBase parentCommand)
            : base(application.PassThroughNonNull(nameof(application)), parentCommand, null)
        {
            application.Description = "[Writable] Rename this directory";
        }

        public static void AddToParent(CommandBase parentCommand)
        {
            parentCommand.AddCommand("rename|ren", app => new RenameCommand(app, parentCommand));
        }

        protected override bool ExecuteCommand()
        {
            // Requires a parent of type TargetObjectCommand<FileSystemNodeTreePosition>; any other
            // parent type makes the cast throw InvalidCastException.
            var fileSystemNodeTreePosition = ((TargetObjectCommand<FileSystemNodeTreePosition>)ParentCommand).Target;
            this.Rename(fileSystemNodeTreePosition, _newDirectoryName);
            return true;
        }

        protected override void Reset(CommandBase parentCommand)
        {
            base.Reset(parentCommand);

            // Clearing the field in the first callback keeps a name from a previous invocation out
            // of this one; the second callback stores the parsed value.
            AddArgument("newDirectoryName", "New name for directory", (_, _) =>
            {
                _newDirectoryName = ""; // Reset value
            }, (_, argument) =>
            {
                _newDirectoryName = argument.ValueNotNull();
            });
        }

        // ------------------------------------------------------------

        private void Rename(FileSystemNodeTreePosition fileSystemNodeTreePosition, string newDirectoryName)
        {
            // Contents that are not writable produce a warning that includes the contents object,
            // and the rename is skipped.
            if (fileSystemNodeTreePosition.DirectoryContents is not IWritableDirectoryContents writableDirectoryContents)
            {
                GenericInteraction.Warning(ServiceProvider, "The directory contents is not writable", fileSystemNodeTreePosition.DirectoryContents);
                return;
            }

            // Whatever TryIO returns, the method ends here, since Rename produces no result.
            TryIO(new string[] { "Renaming directory to: ", newDirectoryName, " ..." }, () =>
            {
                writableDirectoryContents.Rename(newDirectoryName);
            });
        }

    }
}
