/*
 * Empties the parent's target directory while keeping the directory itself. Reset sets _yes
 * through the option handler, and ExecuteCommand resolves the parent target and hands it to Clear.
 * Clear first checks that the contents are writable, then asks for confirmation unless --yes was
 * given, and only then runs the deletion through TryIO.
 */
using McMaster.Extensions.CommandLineUtils;
using BriviNex.BaseLib.Diagnostics;
using BriviNex.BaseLib.Extensions;
using BriviNex.BaseLib.Extensions.FileProviders;
using BriviNex.BaseLib.Interaction.Extensions;

namespace BriviNex.CommandLine.Commands.FileProvider.DirectoryContents
{
    internal class ClearCommand : ActionCommand
    {
        public const string BasicUsageExample = "";

        /// <summary>
        /// True only when --yes/-y is present; in that case the confirmation prompt is skipped
        /// entirely.
        /// </summary>
        private bool _yes;

        #region Constructors and Destructors

        public ClearCommand(CommandLineApplication application, CommandBase parentCommand)
            : base(Check.PassThroughNonNull(application, nameof(application)), parentCommand)
        {
            application.Description = "[Writable] Clear this directory, without deleting the directory itself";
        }

        #endregion

        public static void AddToParent(CommandBase parentCommand)
        {
            parentCommand.AddCommand("clear|clr", app =>
            {
                // Constructor makes all the effects
                new ClearCommand(app, parentCommand);
            });
        }

        protected override bool ExecuteCommand()
        {
            Clear(((TargetObjectCommand<FileSystemNodeTreePosition>)ParentCommand).Target);
            return true; // Success
        }

        protected override void Reset(CommandBase parentCommand)
        {
            base.Reset(parentCommand);

            AddOption("--yes|-y", "Suppress prompting for confirmation", CommandOptionType.NoValue,
                (_application, _option) => _yes = _option.HasValue());

            AddUsageExample(BasicUsageExample);
        }

        private void Clear(FileSystemNodeTreePosition fileSystemNodeTreePosition)
        {
            // Only IWritableDirectoryContents can be cleared. For any other contents the "as" cast
            // yields null, and the command warns and stops without throwing.
            var writableDirectoryContents = fileSystemNodeTreePosition.DirectoryContents
                as IWritableDirectoryContents;
            if (writableDirectoryContents is null)
            {
                GenericInteraction.Warning(ServiceProvider,
                    "The directory contents is not writable", fileSystemNodeTreePosition.DirectoryContents);
                return;
            }

            // With _yes set, the && short-circuits and AskYesNo is never called. Otherwise the
            // prompt defaults to false, its Result is read synchronously, and a false answer
            // returns before anything is deleted.
            if (!_yes && GenericInteraction.AskYesNo(ServiceProvider,
                    "",
                    "This will clear (delete) the contents of the directory. Are you sure?",
                    "BriviNex.{B17732E5}", false, -1).Result == false)
            {
                GenericInteraction.Information(ServiceProvider,
                    "Operation cancelled by the user.");
                return;
            }

            // TryIO shows the progress message and handles I/O failures. Its return value is
            // ignored here, and ExecuteCommand reports success either way.
            TryIO("Clearing directory...",
                () => writableDirectoryContents.Clear());
        }
    }
}
