/*
 * Sets how long its parent command runs and then runs that parent, as the "!wait" subcommand. The
 * duration lives on the nearest CommonCommandBase ancestor, reached through the CommonCommand
 * property. The constructor and Reset read it to show the current default in help text, and the
 * duration argument's execution callback overwrites it. RunCommand then either executes the
 * interactive parent synchronously with empty actions or calls the parent's own Run.
 */
using System;
using System.Diagnostics;
using McMaster.Extensions.CommandLineUtils;
using BriviNex.BaseLib.Diagnostics;
using BriviNex.BaseLib.Threading.Utilities;
using BriviNex.BaseLib.Utilities.Internal;

namespace BriviNex.CommandLine.Commands
{
    // --- Main Structure ---

    public class WaitCommand : CommandBase
    {
        #region Creation

        /// <summary>
        /// Initializes a new instance of the <see cref="WaitCommand"/> class.
        /// </summary>
        ///
        protected WaitCommand(CommandLineApplication application, CommandBase parentCommand)
            : base(Always.PassThroughNonNull(application), Always.PassThroughNonNull(parentCommand),
                Always.PassThroughNonNull(parentCommand).ServiceProvider, null)
        {
            // A null timespan means there is no default to show, so the description is left
            // without the "(default ...)" suffix.
            var nullableDefaultTimeSpan = CommonCommand.NullableExecutionTimeSpan;
            var descriptiveText = "Specify how long will the parent command execute";
            if (nullableDefaultTimeSpan != null)
            {
                descriptiveText +=
                    $" (default {TimeoutUtilities.TimeoutToString((TimeSpan) nullableDefaultTimeSpan)})";
            }
            application.Description = descriptiveText;
        }

        public static void AddToParent(CommandBase parentCommand)
        {
            Always.RequiresNotNull(parentCommand, nameof(parentCommand));
            parentCommand.AddCommand("!wait",
                (CommandLineApplication app) => { var _ = new WaitCommand(app, parentCommand); }
            );
        }

        #endregion

        #region Public Methods

        #region Public Properties

        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        public CommonCommandBase CommonCommand => FindAncestorCommand<CommonCommandBase>();

        #endregion

        #region Overridden Methods

        protected override void Reset(CommandBase parentCommand)
        {
            // Built before base.Reset from the ancestor's timespan as it stands now, so the help
            // text shows the default at the time of this reset.
            var nullableDefaultTimeSpan = CommonCommand.NullableExecutionTimeSpan;
            var executionTimeSpanDescription = "Execution timespan (e.g. hh:mm, or hh:mm:ss)";
            if (nullableDefaultTimeSpan != null)
            {
                executionTimeSpanDescription +=
                    $"; default {TimeoutUtilities.TimeoutToString((TimeSpan) nullableDefaultTimeSpan)}";
            }
            base.Reset(parentCommand);
            Application.HelpOption("-?|-h|--help");
            // Command arguments
            // ReSharper disable once RedundantLambdaParameterType
            AddArgument("duration", executionTimeSpanDescription,
                (CommandLineApplication application, CommandArgument argument) => //  <---- Parser populating method
                {
                },
                (CommandLineApplication application, CommandArgument argument) => //  <---- Execution method
                {
                    // ParseDuration reads the text with the invariant culture, so the forms in the
                    // parameter help below (milliseconds, a timespan such as "01:30", or
                    // "Infinite") do not depend on the machine's culture. The parsed value
                    // replaces the ancestor's timespan.
                    CommonCommand.NullableExecutionTimeSpan =
                        TimeSpanUtilities.ParseDuration(argument.ValueNotNull(),
                            global::System.Globalization.CultureInfo.InvariantCulture, !ProgramOptions.CaseSensitive);
                }
            );
            AddParameter("duration", "<milliseconds>|<timeSpan>|Infinite");
        }

        protected override int RunCommand()
        {
            // When the parent is the interactive command itself, its timed execution is driven
            // directly with no-op actions. Every other parent, including an interactive one that
            // is not a CommonCommandBase, falls through to a normal Run.
            if (ParentCommand == InteractiveCommand)
            {
                // We are running in interactive context.
                if (ParentCommand is CommonCommandBase commonCommand)
                {
                    commonCommand.ExecuteSynchronously(
                        () => { },
                        () => { },
                        null
                    );
                    return 0;
                }
            }
            return ParentCommand.Run();
        }

        #endregion

        #endregion
    }
}
