/*
 * Moves the directory at the parent command's target position to a new path given as a positional
 * argument. Reset registers the argument, whose callbacks clear and then set the destination
 * field. ExecuteCommand reads the target and calls MoveTo, which warns and stops if the contents
 * are not writable, and otherwise runs the move under TryIO without setting a result.
 */
using McMaster.Extensions.CommandLineUtils;

using BriviNex.BaseLib.Diagnostics;
using BriviNex.BaseLib.Extensions.FileProviders;

namespace BriviNex.CommandLine.Commands.FileProvider.DirectoryContents
{
    /// <summary>
    /// Command to invoke "MoveTo" action on an instance of <see cref="FileSystemNodeTreePosition"/> .
    /// </summary>
    // ReSharper disable once UnusedMember.Global
    internal class MoveToCommand : ActionCommand
    {
        public const string BasicUsageExample = "";

        #region ' Options and arguments '

        private string _destinationDirectoryPath = "";

        #endregion

        public MoveToCommand(CommandLineApplication application, CommandBase parentCommand)
            : base(application.PassThroughNonNull(nameof(application)), parentCommand, null)
        {
            application.Description = "[Writable] Move this directory and its contents to a new path";
        }

        public static void AddToParent(CommandBase parentCommand)
        {
            parentCommand.AddCommand("moveTo|mt", app => new MoveToCommand(app, parentCommand));
        }

        protected override bool ExecuteCommand()
        {
            // The parent must be a TargetObjectCommand<FileSystemNodeTreePosition>, or this cast
            // throws.
            var fileSystemNodeTreePosition = ((TargetObjectCommand<FileSystemNodeTreePosition>)ParentCommand).Target;
            this.MoveTo(fileSystemNodeTreePosition, _destinationDirectoryPath);
            return true;
        }

        protected override void Reset(CommandBase parentCommand)
        {
            base.Reset(parentCommand);

            // The first callback empties the field so that a destination from an earlier run is
            // not reused; the second stores the parsed argument text.
            AddArgument("destinationDirectoryPath", "The name and path to which to move this directory", (_, _) =>
            {
                _destinationDirectoryPath = ""; // Reset value
            }, (_, argument) =>
            {
                _destinationDirectoryPath = argument.ValueNotNull();
            });
        }

        // ------------------------------------------------------------

        private void MoveTo(FileSystemNodeTreePosition fileSystemNodeTreePosition, string destinationDirectoryPath)
        {
            // The pattern match both tests for IWritableDirectoryContents and binds the typed
            // reference used inside the TryIO lambda.
            if (fileSystemNodeTreePosition.DirectoryContents is not IWritableDirectoryContents writableDirectoryContents)
            {
                GenericInteraction.Warning(ServiceProvider, "The directory contents is not writable", fileSystemNodeTreePosition.DirectoryContents);
                return;
            }

            // TryIO's result is not checked because nothing follows the move.
            TryIO(new string[] { "Moving directory to: ", destinationDirectoryPath, " ..." }, () =>
            {
                writableDirectoryContents.MoveTo(destinationDirectoryPath);
            });
        }

    }
}
