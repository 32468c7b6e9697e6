/*
 * Clears recorded trace entries by resolving ITraceRecordingControl from the command's service
 * provider and calling ClearTraceEntries on it. When that service is not registered, it reports a
 * fault through GenericInteraction instead.
 */
using McMaster.Extensions.CommandLineUtils;

using Microsoft.Extensions.DependencyInjection;

using BriviNex.BaseLib.Diagnostics;

namespace BriviNex.CommandLine.Commands.Diagnostics.Trace
{
    /// <summary>
    /// Command to clear collected entries.
    /// </summary>
    public class ClearCommand : CommonCommandBase
    {
        #region Construction

        public ClearCommand(CommandLineApplication application, CommandBase parentCommand)
            : base(application.PassThroughNonNull(nameof(application)), parentCommand, parentCommand.PassThroughNonNull(nameof(parentCommand)).ServiceProvider)
        {
            application.Description = "Clear collected trace entries";
        }

        public static void AddToParent(CommandBase parentCommand)
        {
            parentCommand.PassThroughNonNull(nameof(parentCommand));
            parentCommand.AddCommand("clear|c", app => new ClearCommand(app, parentCommand));
        }
        #endregion

        protected override bool ExecuteCommand()
        {
            // The return value is true whether or not the service was found; the missing-service
            // case is reported only through GenericInteraction.Fault.
            ClearEntries();
            return true;
        }

        private void ClearEntries()
        {
            // GetService returns null rather than throwing when no ITraceRecordingControl is
            // registered, and the check below handles that case.
            var traceRecordingControl = ServiceProvider.GetService<ITraceRecordingControl>();
            if (traceRecordingControl == null)
            {
                GenericInteraction.Fault(ServiceProvider, "Trace recording control service not available.");
                return;
            }
            traceRecordingControl.ClearTraceEntries();
        }
    }
}
