/*
 * Copies a file's contents from the parent's target position to an operating-system file path and
 * reports how many bytes were written. Options parsed in Reset set the copy buffer size and the
 * destination. ExecuteCommand hands the parent's target and the destination to SaveTo, which runs
 * the copy through TryIO and sets a result only when the copy succeeds.
 */
using McMaster.Extensions.CommandLineUtils;
using BriviNex.BaseLib.Diagnostics;
using BriviNex.BaseLib.Extensions;
using BriviNex.BaseLib.Extensions.FileProviders;

namespace BriviNex.CommandLine.Commands.FileProvider.FileInfo
{
    internal class SaveToCommand : ActionCommand
    {
        public const string BasicUsageExample = "";

        /// <summary>
        /// The copy buffer is 81920 bytes unless --copyBufferSize supplies a value, which is read
        /// with int.Parse.
        /// </summary>
        private int _copyBufferSize = 81920;
        /// <summary>
        /// Filled by the --osFilePath option handler and passed unchanged to SaveToOSFile.
        /// </summary>
        private string _destinationOSFilePath = "";

        #region Constructors and Destructors

        public SaveToCommand(CommandLineApplication application, CommandBase parentCommand)
            : base(Check.PassThroughNonNull(application, nameof(application)), parentCommand)
        {
            application.Description = "Save the contents of a file to an external destination";
        }

        #endregion

        public static void AddToParent(CommandBase parentCommand)
        {
            parentCommand.AddCommand("saveTo|st", app =>
            {
                // Constructor makes all the effects
                new SaveToCommand(app, parentCommand);
            });
        }

        protected override bool ExecuteCommand()
        {
            SaveTo(((TargetObjectCommand<FileSystemNodeTreePosition>)ParentCommand).Target, _destinationOSFilePath);
            return true; // Success
        }

        protected override void Reset(CommandBase parentCommand)
        {
            base.Reset(parentCommand);

            AddOption("--copyBufferSize|-cbs <int32>",
                $"The size of the copy buffer (default {_copyBufferSize})",
                (_application, _option) => _copyBufferSize = int.Parse(_option.Value()));
            AddOption("--osFilePath|-os <string>",
                "Destination operating system file path and name",
                (_application, _option) => _destinationOSFilePath = _option.ValueNotNull());
        }

        private void SaveTo(
            FileSystemNodeTreePosition fileSystemNodeTreePosition, string destinationOSFilePath)
        {
            // Starts at -1. The lambda assigns the count returned by SaveToOSFile, and a failed
            // TryIO returns before SetResultObject, so -1 is never reported.
            long bytesSaved = -1;
            if (!TryIO(new[] { "Saving file to: ", destinationOSFilePath, " ..." },
                () => bytesSaved = fileSystemNodeTreePosition.FileInfo.SaveToOSFile(destinationOSFilePath,
                    _copyBufferSize)))
                return; // Failure, e.g. exception handled

            // The byte count is stored, with the label "Bytes saved", as the command's result.
            SetResultObject(bytesSaved, "Bytes saved");
        }
    }
}
