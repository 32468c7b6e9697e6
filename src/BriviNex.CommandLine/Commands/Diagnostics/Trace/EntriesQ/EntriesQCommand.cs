/*
 * Exposes the trace-entries display from EntriesQCommandBase under the names "entries?" and "e?",
 * and supplies only its own description.
 */
using McMaster.Extensions.CommandLineUtils;

using BriviNex.BaseLib.Diagnostics;

namespace BriviNex.CommandLine.Commands.Diagnostics.Trace.EntriesQ
{
    /// <summary>
    /// Command to show collected entries.
    /// </summary>
    public class EntriesQCommand : EntriesQCommandBase
    {
        #region Construction

        public EntriesQCommand(CommandLineApplication application, CommandBase parentCommand)
            : base(application.PassThroughNonNull(nameof(application)), parentCommand)
        {
            application.Description = "Show all collected trace entries";
        }

        /// <summary>
        /// 'new' hides the inherited AddToParent, so a call made through EntriesQCommand runs this
        /// version, which constructs an EntriesQCommand.
        /// </summary>
        public static new void AddToParent(CommandBase parentCommand)
        {
            parentCommand.PassThroughNonNull(nameof(parentCommand));
            parentCommand.AddCommand("entries?|e?", app => new EntriesQCommand(app, parentCommand));
        }
        #endregion
    }
}
