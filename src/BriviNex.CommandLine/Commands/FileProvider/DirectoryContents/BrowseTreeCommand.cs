/*
 * Adds a "browseTree"/"bt" subcommand under a directory command. When run, it traverses the parent
 * command's FileSystemNodeTreePosition and stores the traversal as the command's result. The
 * includeFiles option is wired up in Reset and writes to a field that ExecuteCommand reads later,
 * so the option handlers must have run before execution.
 */
using McMaster.Extensions.CommandLineUtils;
using BriviNex.BaseLib.Diagnostics;
using BriviNex.BaseLib.Extensions;
using BriviNex.BaseLib.Extensions.FileProviders;
using BriviNex.BaseLib.Extensions.FileProviders.Internal;
using BriviNex.BaseLib.Interaction.Extensions;

namespace BriviNex.CommandLine.Commands.FileProvider.DirectoryContents
{
    internal class BrowseTreeCommand : ActionCommand
    {
        public const string BasicUsageExample = "";

        /// <summary>
        /// Defaults to true. One option handler sets it to true and the other runs bool.Parse on a
        /// supplied value, so an explicit "-if false" turns file entries off.
        /// </summary>
        private bool _includeFiles = true;

        #region Constructors and Destructors

        public BrowseTreeCommand(CommandLineApplication application, CommandBase parentCommand)
            : base(Check.PassThroughNonNull(application, nameof(application)), parentCommand)
        {
            application.Description = "Browse the tree of file system entries";
        }

        #endregion

        public static void AddToParent(CommandBase parentCommand)
        {
            parentCommand.AddCommand("browseTree|bt", app =>
            {
                // Constructor makes all the effects
                new BrowseTreeCommand(app, parentCommand);
            });
        }

        protected override bool ExecuteCommand()
        {
            // The cast assumes the parent is a TargetObjectCommand over
            // FileSystemNodeTreePosition, as DirectoryContentsCommand is; any other parent type
            // makes it throw InvalidCastException.
            BrowseTree(((TargetObjectCommand<FileSystemNodeTreePosition>)ParentCommand).Target, _includeFiles);
            return true; // Success
        }

        protected override void Reset(CommandBase parentCommand)
        {
            base.Reset(parentCommand);

            AddOption("--includeFiles|-if [<bool>]",
                $"Include file entries in the tree (default {_includeFiles})",
                CommandOptionType.SingleOrNoValue,
                (_application, _option) => _includeFiles = true,
                (_application, _option) =>
                    { if (_option.Value() is string value) _includeFiles = bool.Parse(value);

                }
            );

            RepeatCommand.AddToParent(this);
            AddUsageExample(BasicUsageExample);
        }

        private void BrowseTree(FileSystemNodeTreePosition fileSystemNodeTreePosition, bool includeFiles)
        {
            GenericInteraction.Information(ServiceProvider,
                "Browsing file system entry tree...");
            // The traversal goes to SetResultObject rather than being printed here, so the base
            // command's result handling decides how it is shown.
            SetResultObject(fileSystemNodeTreePosition.Traverse(includeFiles));
        }
    }
}
