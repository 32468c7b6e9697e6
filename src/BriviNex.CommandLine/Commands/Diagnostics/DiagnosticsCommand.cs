/*
 * Groups the program-wide diagnostics subcommands under one parent. AddToParent registers it
 * through a factory, and each Reset attaches the application-info, sources, switches and trace
 * children with this command as their parent.
 */
using McMaster.Extensions.CommandLineUtils;

using BriviNex.BaseLib.Diagnostics;
using BriviNex.CommandLine.Commands.Diagnostics.Sources;
using BriviNex.CommandLine.Commands.Diagnostics.Switches;
using BriviNex.CommandLine.Commands.Diagnostics.Trace;

namespace BriviNex.CommandLine.Commands.Diagnostics
{
    /// <summary>
    /// Command for diagnostics specific to this application.
    /// </summary>
    internal class DiagnosticsCommand : CommonCommandBase
    {
        #region Construction

        /// <summary>
        /// The service provider comes from the parent, so this command resolves services from the
        /// parent's provider. The parent is checked before its ServiceProvider is read.
        /// </summary>
        protected DiagnosticsCommand(CommandLineApplication application, CommonCommandBase parentCommand)
            : base(application.PassThroughNonNull(nameof(application)), parentCommand, parentCommand.PassThroughNonNull(nameof(parentCommand)).ServiceProvider, interactiveUsage: 0)
        {
            application.Description = "Control and use program-wide diagnostics";
        }
        #endregion

        public static void AddToParent(CommonCommandBase parentCommand)
        {
            parentCommand.PassThroughNonNull(nameof(parentCommand));
            parentCommand.AddCommand("!diagnostics|!d", app => new DiagnosticsCommand(app, parentCommand));
        }

        protected override void Reset(CommandBase parentCommand)
        {
            // The base reset runs first, and the children are added after it through their own
            // AddToParent factories.
            base.Reset(parentCommand);
            CollectApplicationInfoCommand.AddToParent(this);
            SourcesCommand.AddToParent(this);
            SwitchesCommand.AddToParent(this);
            TraceCommand.AddToParent(this);
        }
    }
}
