/*
 * Deletes the parent's target directory, optionally together with everything beneath it. The
 * option handler registered in Reset turns --recursive into _recursive. ExecuteCommand passes that
 * flag and the parent's target to Delete, which warns and returns when the contents are not
 * writable and otherwise calls Delete inside TryIO.
 */
using McMaster.Extensions.CommandLineUtils;
using BriviNex.BaseLib.Diagnostics;
using BriviNex.BaseLib.Extensions;
using BriviNex.BaseLib.Extensions.FileProviders;
using BriviNex.BaseLib.Extensions.Internal;

namespace BriviNex.CommandLine.Commands.FileProvider.DirectoryContents
{
    internal class DeleteCommand : ActionCommand
    {
        public const string BasicUsageExample = "";

        /// <summary>
        /// False unless --recursive/-r is present; the value is passed unchanged to the writable
        /// contents' Delete.
        /// </summary>
        private bool _recursive;

        #region Constructors and Destructors

        public DeleteCommand(CommandLineApplication application, CommandBase parentCommand)
            : base(Check.PassThroughNonNull(application, nameof(application)), parentCommand)
        {
            application.Description = "[Writable] Delete this directory and optionally its contents from a path";
        }

        #endregion

        public static void AddToParent(CommandBase parentCommand)
        {
            parentCommand.AddCommand("delete|d", app =>
            {
                // Constructor makes all the effects
                new DeleteCommand(app, parentCommand);
            });
        }

        protected override bool ExecuteCommand()
        {
            Delete(((TargetObjectCommand<FileSystemNodeTreePosition>)ParentCommand).Target, _recursive);
            return true; // Success
        }

        protected override void Reset(CommandBase parentCommand)
        {
            base.Reset(parentCommand);

            AddOption("--recursive|-r", "Delete subdirectories and files", CommandOptionType.NoValue,
                (_application, _option) => _recursive = _option.HasValue());
            AddUsageExample(BasicUsageExample);
        }

        private void Delete(FileSystemNodeTreePosition fileSystemNodeTreePosition, bool recursive)
        {
            var writableDirectoryContents = fileSystemNodeTreePosition.DirectoryContents
                as IWritableDirectoryContents;
            // A null cast result means the contents cannot be deleted through this interface, so
            // the command warns instead of throwing.
            if (writableDirectoryContents is null)
            {
                GenericInteraction.Warning(ServiceProvider,
                    "The directory contents is not writable", fileSystemNodeTreePosition.DirectoryContents);
                return;
            }

            // ToYesOrNoString puts the flag into the progress message, and the lambda that TryIO
            // runs captures the same value.
            TryIO(new[] { "Deleting directory, recursive: ", recursive.ToYesOrNoString(), "..." },
                () => writableDirectoryContents.Delete(recursive));
        }
    }
}
