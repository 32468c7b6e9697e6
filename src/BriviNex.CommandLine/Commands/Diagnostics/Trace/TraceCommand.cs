/*
 * Forms the trace branch of the diagnostics tree. DiagnosticsCommand adds it through AddToParent,
 * and its Reset attaches the clear and entries? subcommands beneath it.
 */
using McMaster.Extensions.CommandLineUtils;

using BriviNex.BaseLib.Diagnostics;
using BriviNex.CommandLine.Commands.Diagnostics.Trace.EntriesQ;

namespace BriviNex.CommandLine.Commands.Diagnostics.Trace
{
    /// <summary>
    /// Command for tracing.
    /// </summary>
    internal class TraceCommand : CommonCommandBase
    {
        #region Construction

        /// <summary>
        /// Takes the parent's service provider; ClearCommand later reads that provider from this
        /// command to resolve the trace recording control.
        /// </summary>
        protected TraceCommand(CommandLineApplication application, CommonCommandBase parentCommand)
            : base(application.PassThroughNonNull(nameof(application)), parentCommand, parentCommand.PassThroughNonNull(nameof(parentCommand)).ServiceProvider, interactiveUsage: 0)
        {
            application.Description = "Collect, store, route and analyze tracing messages";
        }
        #endregion

        public static void AddToParent(CommonCommandBase parentCommand)
        {
            parentCommand.PassThroughNonNull(nameof(parentCommand));
            parentCommand.AddCommand("trace|t", app => new TraceCommand(app, parentCommand));
        }

        protected override void Reset(CommandBase parentCommand)
        {
            // The children are attached only after the base reset has run.
            base.Reset(parentCommand);

            ClearCommand.AddToParent(this);
            EntriesQCommand.AddToParent(this);
        }
    }
}
