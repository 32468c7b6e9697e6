/*
 * Lists the entries of the parent's target directory as the command's result. The class derives
 * from ArgumentsActionCommand over VoidObject and supplies VoidObject.Instance as its argument
 * object. ExecuteCommand passes the parent's target to FileInfosQuery, which enumerates it and
 * stores the sequence with SetResultObject.
 */
using McMaster.Extensions.CommandLineUtils;
using BriviNex.BaseLib.Diagnostics;
using BriviNex.BaseLib.Extensions;
using BriviNex.BaseLib.Extensions.FileProviders;
using BriviNex.BaseLib.Extensions.FileProviders.Internal;
using BriviNex.BaseLib.Internal;

namespace BriviNex.CommandLine.Commands.FileProvider.DirectoryContents
{
    internal class FileInfosQCommand : ArgumentsActionCommand<VoidObject>
    {
        public const string BasicUsageExample = "";

        #region Constructors and Destructors

        public FileInfosQCommand(CommandLineApplication application, CommandBase parentCommand)
            : base(Check.PassThroughNonNull(application, nameof(application)), parentCommand,
                null, () => VoidObject.Instance)
        {
            application.Description = "Display the file infos in the directory";
        }

        #endregion

        public static void AddToParent(CommandBase parentCommand)
        {
            parentCommand.AddCommand("fileInfos?|fi?", app =>
            {
                // Constructor makes all the effects 
                new FileInfosQCommand(app, parentCommand);
            });
        }
        protected override bool ExecuteCommand()
        {
            FileInfosQuery(((TargetObjectCommand<FileSystemNodeTreePosition>)ParentCommand).Target);
            return true; // Success
        }

        protected override void Reset(CommandBase parentCommand)
        {
            base.Reset(parentCommand);

            RepeatCommand.AddToParent(this);
            AddUsageExample(BasicUsageExample);
        }

        private void FileInfosQuery(FileSystemNodeTreePosition fileSystemNodeTreePosition)
        {
            // The result of Enumerate is stored as-is; if it is lazy, the directory is read when
            // the result is consumed rather than here.
            var fileInfos = fileSystemNodeTreePosition.Enumerate();
            SetResultObject(fileInfos);
        }
    }
}
