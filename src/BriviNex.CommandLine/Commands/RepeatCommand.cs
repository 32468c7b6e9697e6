/*
 * Runs the parent command repeatedly, either a fixed number of times or without a count limit.
 * Between runs it waits a set interval and stops early when the parent's execution time span has
 * elapsed or a key press is seen. Reset registers the two arguments, whose application callbacks
 * restore the defaults and whose bind callbacks parse the user's text. RunCommand then loops over
 * ParentCommand.Run and returns the last exit code.
 */
using System;
using System.Diagnostics;
using System.Globalization;
using System.Threading;
using McMaster.Extensions.CommandLineUtils;
using McMaster.Extensions.CommandLineUtils.HelpText;
using BriviNex.BaseLib.Console;
using BriviNex.BaseLib.Diagnostics;
using BriviNex.BaseLib.Extensions.Internal;
using BriviNex.BaseLib.Interaction.Extensions;
using BriviNex.BaseLib.Threading.Utilities;
using BriviNex.BaseLib.Timing;
using BriviNex.BaseLib.Utilities.Internal;

namespace BriviNex.CommandLine.Commands
{
    /// <summary>
    /// Represents the '!repeat' command.
    /// </summary>
    public class RepeatCommand : CommandBase
    {
        /// <summary>
        /// Constructor.
        /// </summary>
        /// <param name="application"></param>
        /// <param name="parentCommand"></param>
        protected RepeatCommand(CommandLineApplication application, CommonCommandBase parentCommand)
            : base(Always.PassThroughNonNull(application), Always.PassThroughNonNull(parentCommand),
                Always.PassThroughNonNull(parentCommand).ServiceProvider)
        {
            application.Description = string.Format("Repeat the parent command (default: {0} times)", RepeatCount);
        }

        /// <summary>
        /// Adds a child '!repeat' command to a given parent command.
        /// </summary>
        /// <param name="parentCommand"></param>
        public static void AddToParent(CommonCommandBase parentCommand)
        {
            Always.RequiresNotNull(parentCommand);
            // The factory only constructs the command; the constructor call is what attaches it to
            // the parent's application.
            parentCommand.AddCommand("!repeat", application => { new RepeatCommand(application, parentCommand); });
        }

        /// <summary>
        /// The parent command associated with this command.
        /// </summary>
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        public new CommonCommandBase ParentCommand
        {
            get { return (CommonCommandBase)base.ParentCommand; }
        }

        /// <summary>
        /// See the base class for details.
        /// </summary>
        /// <param name="parentCommand"></param>
        protected override void Reset(CommandBase parentCommand)
        {
            base.Reset(parentCommand);

            this.Application.HelpOption("-?|-h|--help");
            AddArgument("repeatCount",
                string.Format("Repeat count (default {0})", RepeatCount),
                application: (_, __) => RepeatCount = RepeatCommand.DefaultRepeatCount,
                bind: (_, argument) =>
                {
                    var text = argument.ValueNotNull();
                    // "Infinite" is trimmed and matched case-insensitively unless
                    // ProgramOptions.CaseSensitive is set, and it maps to the sentinel -1. Any
                    // other text goes to long.Parse untrimmed. For example, "-5" parses but is
                    // then rejected by the RepeatCount setter.
                    RepeatCount = StringUtilities.OrdinalEquals(text.Trim(), "Infinite", !ProgramOptions.CaseSensitive) ? -1
                        : long.Parse(text, CultureInfo.InvariantCulture);
                }
            );
            AddArgument("interval", string.Format("Interval between repeats (default {0})", _interval),
                application: (_, __) => _interval = RepeatCommand.DefaultInterval,
                bind: (_, argument) => _interval = TimeSpanUtilities.ParseDuration(argument.ValueNotNull(),
                    CultureInfo.InvariantCulture, !ProgramOptions.CaseSensitive)
            );
            AddParameter("repeatCount", "<int64>/Infinite");

            // Gives this '!repeat' command its own '!wait' child.
            WaitCommand.AddToParent(this);
        }

        /// <summary>
        /// See the base class for details.
        /// </summary>
        /// <returns></returns>
        protected override int RunCommand()
        {
            var repeatCountText = RepeatCount == -1L ? "Infinite" : RepeatCount.ToString();
            // This value is a TimeSpan, not text, and the parent must have it set.
            // Timeout.InfiniteTimeSpan turns off the elapsed-time limit below.
            var maximumDurationText = ParentCommand.NullableExecutionTimeSpan!.Value;

            GenericInteraction!.Information(ServiceProvider,
                "Executing ", repeatCountText, " times with interval ", _interval.ToStringWithInfinite(),
                " for ", maximumDurationText.ToStringWithInfinite(), " (press 'X' to stop)...");
            int lastReturnCode = 0;
            long startTicks = SystemTiming.Instance.GetTickCount64();
            long i = 0;
            // A RepeatCount of -1 drops the count limit, so only the time limit, the key press or
            // a failing run can end the loop.
            while ((RepeatCount == -1L) || (i < RepeatCount))
            {
                // The first run starts at once; the time check and the interval wait happen only
                // before later runs.
                if (i != 0)
                {
                    if (maximumDurationText != Timeout.InfiniteTimeSpan)
                    {
                        // Elapsed milliseconds are measured from the start of the loop. With a 5 s
                        // span, no new run begins once 5000 ms have passed, but a run already
                        // under way is not cut short.
                        if (SystemTiming.Instance.GetTickCount64() - startTicks >=
                            maximumDurationText.TotalMilliseconds)
                            break;
                    }

                    // The predicate watches for an 'X' or 'x' key press during the interval wait;
                    // a false result ends the loop.
                    if (!ThreadUtilities.SpinSleepUntilTimeSpan(() => ConsoleUtilities.KeyPressed("Xx"), _interval))
                        break;
                }

                lastReturnCode = ParentCommand.Run();
                // A nonzero exit code stops the repetition, and that code becomes the command's
                // result.
                if (lastReturnCode != 0)
                    break;

                i++;
            }

            // Returns 0 if the loop never ran, for example with a repeat count of 0.
            return lastReturnCode;
        }

        [DebuggerBrowsableAttribute(DebuggerBrowsableState.Never)]
        private long RepeatCount
        {
            get => _repeatCount;
            set
            {
                // Only values from -1 upward are accepted, so -1 remains the only negative value
                // and always means an unlimited count.
                Always.Requires<ArgumentOutOfRangeException>(-1L <= value);
                _repeatCount = value;
            }
        }

        [DebuggerBrowsableAttribute(DebuggerBrowsableState.Never)]
        private TimeSpan _interval = RepeatCommand.DefaultInterval;

        [DebuggerBrowsableAttribute(DebuggerBrowsableState.Never)]
        private long _repeatCount = RepeatCommand.DefaultRepeatCount;

        /// <summary>
        /// Default repeat count.
        /// </summary>
        public const int DefaultRepeatCount = 3;

        /// <summary>
        /// Default interval.
        /// </summary>
        public static readonly TimeSpan DefaultInterval = TimeSpan.FromSeconds(1);

    } // class RepeatCommand
}
