/*
 * Creates a subdirectory path under the parent's target directory. The argument handlers
 * registered in Reset capture the path into _path. ExecuteCommand then passes it, with the
 * parent's target, to CreateSubdirectory, which checks writability and runs the creation inside
 * TryIO.
 */
using McMaster.Extensions.CommandLineUtils;
using BriviNex.BaseLib.Diagnostics;
using BriviNex.BaseLib.Extensions;
using BriviNex.BaseLib.Extensions.FileProviders;

namespace BriviNex.CommandLine.Commands.FileProvider.DirectoryContents
{
    internal class CreateSubdirectoryCommand : ActionCommand
    {
        public const string BasicUsageExample = "";

        /// <summary>
        /// One argument handler resets it to empty and the other sets it from the argument's
        /// non-null value. It is read only when the command executes.
        /// </summary>
        private string _path = "";

        #region Constructors and Destructors

        public CreateSubdirectoryCommand(CommandLineApplication application, CommandBase parentCommand)
            : base(Check.PassThroughNonNull(application, nameof(application)), parentCommand)
        {
            application.Description =
                "[Writable] Create a subdirectory or subdirectories on the specified path";
        }

        #endregion

        public static void AddToParent(CommandBase parentCommand)
        {
            parentCommand.AddCommand("createSubdirectory|cs", app =>
            {
                // Constructor makes all the effects
                new CreateSubdirectoryCommand(app, parentCommand);
            });
        }

        protected override bool ExecuteCommand()
        {
            CreateSubdirectory(((TargetObjectCommand<FileSystemNodeTreePosition>)ParentCommand).Target, _path);
            return true; // Success
        }

        protected override void Reset(CommandBase parentCommand)
        {
            base.Reset(parentCommand);

            AddArgument("path", "The path of the subdirectory to be created", (_application, _argument) => _path = "",
                (_application, _argument) => _path = _argument.ValueNotNull());
        }

        private void CreateSubdirectory(FileSystemNodeTreePosition fileSystemNodeTreePosition, string path)
        {
            var writableDirectoryContents = fileSystemNodeTreePosition.DirectoryContents
                as IWritableDirectoryContents;
            // Contents that are not writable get a warning naming the contents object, and nothing
            // is created.
            if (writableDirectoryContents is null)
            {
                GenericInteraction.Warning(ServiceProvider,
                    "The directory contents is not writable", fileSystemNodeTreePosition.DirectoryContents);
                return;
            }

            // The message is built from parts; for a path a/b it reads "Creating subdirectory,
            // path: a/b ...". The path is passed unchanged to the writable contents'
            // CreateSubdirectory.
            TryIO(new[] { "Creating subdirectory, path: ", path, " ..." },
                () => writableDirectoryContents.CreateSubdirectory(path));
        }
    }
}
