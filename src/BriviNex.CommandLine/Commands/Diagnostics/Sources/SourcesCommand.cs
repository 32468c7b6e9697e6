/*
 * Groups the trace source subcommands under a parent command and overrides no ExecuteCommand.
 * AddToParent registers a factory for it with the parent. After the base reset, Reset attaches
 * five child commands for reading source info, names and switch values and for setting switch
 * values.
 */
using McMaster.Extensions.CommandLineUtils;
using BriviNex.BaseLib;
using BriviNex.BaseLib.Diagnostics;


namespace BriviNex.CommandLine.Commands.Diagnostics.Sources
{
    internal class SourcesCommand : CommonCommandBase
    {
        /// <summary>
        /// Each argument is null-checked inline because the base constructor call runs before the
        /// body. parentCommand is checked again before its ServiceProvider is read.
        /// </summary>
        protected SourcesCommand(CommandLineApplication application, CommonCommandBase parentCommand)
            : base(Always.PassThroughNonNull(application, nameof(application)), Always.PassThroughNonNull(parentCommand, nameof(parentCommand)), Always.PassThroughNonNull(parentCommand, nameof(parentCommand)).ServiceProvider, null, 0)
        {
            application.Description = "View and modify trace sources that initiate trace messages";
        }

        public static void AddToParent(CommonCommandBase parentCommand)
        {
            Always.RequiresNotNull(parentCommand, nameof(parentCommand));
            // We need access to the parent class fields.
            parentCommand.AddCommand("sources|so", app => new SourcesCommand(app, parentCommand));
        }

        protected override void Reset(CommandBase parentCommand)
        {
            base.Reset(parentCommand);

            GetInfoCommand.AddToParent(this);
            GetSwitchValueCommand.AddToParent(this);
            InfosQCommand.AddToParent(this);
            NamesQCommand.AddToParent(this);
            SetSwitchValueCommand.AddToParent(this);
        }
    }
}
