/*
 * Copies the directory at the parent command's target position out to an operating-system
 * directory. Reset registers the buffer-size and destination-path options. ExecuteCommand takes
 * the target from the parent and calls SaveTo, which needs only IDirectoryContents2 rather than
 * writable contents, runs SaveToOSDirectory under TryIO and publishes the byte, file and directory
 * counts.
 */
using McMaster.Extensions.CommandLineUtils;

using BriviNex.BaseLib.Diagnostics;
using BriviNex.BaseLib.Extensions.FileProviders;

namespace BriviNex.CommandLine.Commands.FileProvider.DirectoryContents
{
    /// <summary>
    /// Command to invoke "SaveTo" action on an instance of <see cref="FileSystemNodeTreePosition"/> .
    /// </summary>
    // ReSharper disable once UnusedMember.Global
    internal class SaveToCommand : ActionCommand
    {
        public const string BasicUsageExample = "";

        #region ' Options and arguments '

        /// <summary>
        /// Defaults to 81920 bytes; --copyBufferSize replaces it before ExecuteCommand reads it.
        /// </summary>
        private int _copyBufferSize = 80 * 1024;
        private string _destinationOSDirectoryPath = "";

        #endregion

        public SaveToCommand(CommandLineApplication application, CommandBase parentCommand)
            : base(application.PassThroughNonNull(nameof(application)), parentCommand, null)
        {
            application.Description = "Save the contents of a directory to an external destination";
        }

        public static void AddToParent(CommandBase parentCommand)
        {
            parentCommand.AddCommand("saveTo|st", app => new SaveToCommand(app, parentCommand));
        }

        protected override bool ExecuteCommand()
        {
            // The parent must be a TargetObjectCommand<FileSystemNodeTreePosition>; otherwise the
            // cast throws InvalidCastException.
            var fileSystemNodeTreePosition = ((TargetObjectCommand<FileSystemNodeTreePosition>)ParentCommand).Target;
            this.SaveTo(fileSystemNodeTreePosition, _destinationOSDirectoryPath);
            return true;
        }

        protected override void Reset(CommandBase parentCommand)
        {
            base.Reset(parentCommand);

            // The default shown in help is taken from the field when Reset runs. A value that
            // int.Parse cannot read as a 32-bit integer throws FormatException or
            // OverflowException.
            AddOption("--copyBufferSize|-cbs <int32>", $"The size of the copy buffer (default {_copyBufferSize})", (_, option) =>
            {
                _copyBufferSize = int.Parse(option.Value());
            });

            AddOption("--osDirectoryPath|-os <string>", "Destination operating system directory path and name", (_, option) =>
            {
                _destinationOSDirectoryPath = option.ValueNotNull();
            });
        }

        // ------------------------------------------------------------

        private void SaveTo(FileSystemNodeTreePosition fileSystemNodeTreePosition, string destinationOSDirectoryPath)
        {
            // Reading the source needs only IDirectoryContents2, so contents that are not writable
            // can still be saved.
            if (fileSystemNodeTreePosition.DirectoryContents is not IDirectoryContents2 directoryContents2)
            {
                GenericInteraction.Warning(ServiceProvider, "The directory contents is not IDirectoryContents2", fileSystemNodeTreePosition.DirectoryContents);
                return;
            }

            // Stays (0, 0, 0) until the copy finishes; if TryIO returns false, the method returns
            // before publishing it.
            var results = default((long BytesCopied, long FilesCopied, long DirectoriesCopied));
            if (!TryIO(new string[] { "Saving directory to: ", destinationOSDirectoryPath, " ..." }, () =>
            {
                results = directoryContents2.SaveToOSDirectory(destinationOSDirectoryPath, _copyBufferSize, StringArrayProgress);
            }))
                return;

            SetResultObject(results, "(BytesCopied, FilesCopied, DirectoriesCopied)");
        }

    }
}
