/*
 * Creates the directory that the parent command's target points at. ExecuteCommand takes the
 * target from the parent and passes it to Create. Create warns and returns when the contents are
 * not IWritableDirectoryContents; otherwise it runs Create inside TryIO with a progress message.
 * No options or arguments are added beyond what the base Reset registers.
 */
using McMaster.Extensions.CommandLineUtils;
using BriviNex.BaseLib.Diagnostics;
using BriviNex.BaseLib.Extensions;
using BriviNex.BaseLib.Extensions.FileProviders;

namespace BriviNex.CommandLine.Commands.FileProvider.DirectoryContents
{
    internal class CreateCommand : ActionCommand
    {
        public const string BasicUsageExample = "";

        #region Constructors and Destructors

        public CreateCommand(CommandLineApplication application, CommandBase parentCommand)
            : base(Check.PassThroughNonNull(application, nameof(application)), parentCommand)
        {
            application.Description = "[Writable] Create this directory";
        }

        #endregion

        public static void AddToParent(CommandBase parentCommand)
        {
            parentCommand.AddCommand("create|c", app =>
            {
                // Constructor makes all the effects
                new CreateCommand(app, parentCommand);
            });
        }

        protected override bool ExecuteCommand()
        {
            Create(((TargetObjectCommand<FileSystemNodeTreePosition>)ParentCommand).Target);
            return true; // Success
        }

        protected override void Reset(CommandBase parentCommand)
        {
            base.Reset(parentCommand);

            AddUsageExample(BasicUsageExample);
        }

        private void Create(FileSystemNodeTreePosition fileSystemNodeTreePosition)
        {
            // The cast is the writability check. A null result is reported as a warning, not an
            // exception.
            var writableDirectoryContents = fileSystemNodeTreePosition.DirectoryContents
                as IWritableDirectoryContents;
            if (writableDirectoryContents is null)
            {
                GenericInteraction.Warning(ServiceProvider,
                    "The directory contents is not writable", fileSystemNodeTreePosition.DirectoryContents);
                return;
            }

            // Failures are left to TryIO, and ExecuteCommand returns true whether or not the
            // creation succeeded.
            TryIO("Creating directory...",
                () => writableDirectoryContents.Create());
        }
    }
}
