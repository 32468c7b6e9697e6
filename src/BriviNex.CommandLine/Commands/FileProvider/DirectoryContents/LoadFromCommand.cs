/*
 * Copies an operating-system directory into the directory at the parent command's target position.
 * Reset registers the buffer-size and source-path options, whose callbacks fill the fields.
 * ExecuteCommand reads the target from the parent and calls LoadFrom, which requires writable
 * contents, runs the copy under TryIO and publishes the byte, file and directory counts as the
 * result.
 */
using McMaster.Extensions.CommandLineUtils;

using BriviNex.BaseLib.Diagnostics;
using BriviNex.BaseLib.Extensions.FileProviders;

namespace BriviNex.CommandLine.Commands.FileProvider.DirectoryContents
{
    /// <summary>
    /// Command to invoke "Load" action on an instance of <see cref="FileSystemNodeTreePosition"/> .
    /// </summary>
    // ReSharper disable once UnusedMember.Global
    internal class LoadFromCommand : ActionCommand
    {
        public const string BasicUsageExample = "";

        #region ' Options and arguments '

        /// <summary>
        /// Defaults to 81920 bytes (80 × 1024) unless --copyBufferSize is given; the value is
        /// passed to LoadFromOSDirectory.
        /// </summary>
        private int _copyBufferSize = 80 * 1024;
        private string _sourceOSDirectoryPath = "";

        #endregion

        public LoadFromCommand(CommandLineApplication application, CommandBase parentCommand)
            : base(application.PassThroughNonNull(nameof(application)), parentCommand, null)
        {
            application.Description = "[Writable] Load a directory with a contents from an external source";
        }

        public static void AddToParent(CommandBase parentCommand)
        {
            parentCommand.AddCommand("loadFrom|lf", app => new LoadFromCommand(app, parentCommand));
        }

        protected override bool ExecuteCommand()
        {
            // Assumes the parent is a TargetObjectCommand<FileSystemNodeTreePosition>; any other
            // parent makes this cast throw InvalidCastException.
            var fileSystemNodeTreePosition = ((TargetObjectCommand<FileSystemNodeTreePosition>)ParentCommand).Target;
            this.LoadFrom(fileSystemNodeTreePosition, _sourceOSDirectoryPath);
            return true;
        }

        protected override void Reset(CommandBase parentCommand)
        {
            base.Reset(parentCommand);

            // The help text is interpolated when Reset runs, so it shows the field's value at that
            // moment. int.Parse throws on text that is not a 32-bit integer.
            AddOption("--copyBufferSize|-cbs <int32>", $"The size of the copy buffer (default {_copyBufferSize})", (_, option) =>
            {
                _copyBufferSize = int.Parse(option.Value());
            });

            AddOption("--osDirectoryPath|-os <string>", "Source operating system directory path and name", (_, option) =>
            {
                _sourceOSDirectoryPath = option.ValueNotNull();
            });
        }

        // ------------------------------------------------------------

        private void LoadFrom(FileSystemNodeTreePosition fileSystemNodeTreePosition, string sourceOSDirectoryPath)
        {
            if (fileSystemNodeTreePosition.DirectoryContents is not IWritableDirectoryContents writableDirectoryContents)
            {
                GenericInteraction.Warning(ServiceProvider, "The directory contents is not writable", fileSystemNodeTreePosition.DirectoryContents);
                return;
            }

            // Starts as (0, 0, 0) and is published only when TryIO reports success.
            var results = default((long BytesCopied, long FilesCopied, long DirectoriesCopied));
            if (!TryIO(new string[] { "Loading directory from: ", sourceOSDirectoryPath, " ..." }, () =>
            {
                results = writableDirectoryContents.LoadFromOSDirectory(sourceOSDirectoryPath, _copyBufferSize, StringArrayProgress);
            }))
                return;

            // The label string names the tuple's fields for display.
            SetResultObject(results, "(BytesCopied, FilesCopied, DirectoriesCopied)");
        }

    }
}
