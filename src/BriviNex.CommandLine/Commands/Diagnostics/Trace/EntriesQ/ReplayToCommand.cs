/*
 * Redirects an entries listing into a trace listener instead of printing it. The subcommand does
 * no work of its own. BeforeRun marks the ancestor EntriesQCommandBase for replay by giving it a
 * non-null listener name, and the argument callbacks then overwrite that name. RunCommand runs the
 * parent, so the parent's filtering and replay logic does the actual work.
 */
using System.Diagnostics;
using McMaster.Extensions.CommandLineUtils;
using BriviNex.BaseLib.Diagnostics;

namespace BriviNex.CommandLine.Commands.Diagnostics.Trace.EntriesQ
{
    public class ReplayToCommand : CommandBase
    {
        protected ReplayToCommand(CommandLineApplication application, CommandBase parentCommand) :
            base(application.PassThroughNonNull(nameof(application)), parentCommand.PassThroughNonNull(nameof(parentCommand)), parentCommand.PassThroughNonNull(nameof(parentCommand)).ServiceProvider, null)
        {
            application.Description = "Replay the collected trace entries to the specified listener";
        }

        public static void AddToParent(CommandBase parentCommand)
        {
            parentCommand.PassThroughNonNull(nameof(parentCommand))
                .AddCommand("replayTo|rt", app => _ = new ReplayToCommand(app, parentCommand));
        }

        /// <summary>
        /// FindAncestorCommand locates the enclosing entries command, which is the one whose Reset
        /// attached this subcommand.
        /// </summary>
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        public EntriesQCommandBase EntriesQCommandBase => FindAncestorCommand<EntriesQCommandBase>();

        protected override void BeforeRun()
        {
            this.EntriesQCommandBase.ReplayToListenerName = "";
            base.BeforeRun();
        }

        protected override void Reset(CommandBase parentCommand)
        {
            base.Reset(parentCommand);
            this.Application.HelpOption("-?|-h|--help");
            // The first callback sets the name to null, which sends the parent back to normal
            // output. The second stores the listener name given on the command line.
            AddArgument("listenerName", "Name of the trace listener to replay the entries to",
                (application, argument) => this.EntriesQCommandBase.ReplayToListenerName = null,
                (application, argument) => this.EntriesQCommandBase.ReplayToListenerName = argument.ValueNotNull());
            AddParameter("listenerName", "<string>");
        }

        protected override int RunCommand()
        {
            return ParentCommand.Run();
        }
    }
}
