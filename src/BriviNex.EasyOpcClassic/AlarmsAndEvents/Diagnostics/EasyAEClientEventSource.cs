/*
 * Formats and emits diagnostic log entries through one shared instance of this event source. The
 * private constructor passes the fixed Name to the base class, and the static field created when
 * the type initializes holds the only instance, reached through Log. Each public method checks its
 * arguments, builds a message with the current culture and hands it to RaiseLogEntry with an entry
 * type and a numeric id. Overflow reports are logged as errors, and the matching clearing reports
 * as information.
 */
using System;
using System.Diagnostics;
using System.Globalization;
using System.Runtime.InteropServices;

using JetBrains.Annotations;

using BriviNex.BaseLib.Diagnostics;
using BriviNex.BaseLib.Instrumentation;
using BriviNex.BaseLib.Testing;

namespace BriviNex.EasyOpc.AlarmsAndEvents.Diagnostics
{
    /// <summary>
    /// Diagnostic event source.
    /// </summary>
    [ComVisible(false)]
    [Tester("BriviNex.UnitTestLib.Testers.DefaultCtorTester, BriviNex.UnitTestLib, Version=5.84.374.1, Culture=neutral, PublicKeyToken=c45dd07c296c13ff")]
    public sealed class EasyAEClientEventSource : NotifyingEventSource
    {
        /// <summary>
        /// Name of this event source.
        /// </summary>
        public const string Name = "BriviNex-EasyAEClient";

        /// <summary>
        /// Backing field for Log; hidden from the debugger view.
        /// </summary>
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        [NotNull]
        private static readonly EasyAEClientEventSource ALog = new EasyAEClientEventSource();

        /// <summary>
        /// Private so that the ALog field holds the only instance created in the shown code.
        /// </summary>
        private EasyAEClientEventSource() : base(Name)
        {
        }

        /// <summary>
        /// Retrieves the single instance of the diagnostic event source.
        /// </summary>
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        [NotNull]
        public static EasyAEClientEventSource Log => ALog;

        [UsedImplicitly]
        private static void ClassInvariant()
        {
        }

        /// <summary>
        /// Reports an overflow of the bounded callback queue. A negative capacity fails the check
        /// before anything is logged.
        /// </summary>
        public void CallbackEnqueuerOverflow(int capacity)
        {
            Always.Requires<ArgumentOutOfRangeException>(capacity >= 0, nameof(capacity));

            RaiseLogEntry(string.Format(CultureInfo.CurrentCulture,
                "Callback enqueuer overflow. The bounded queue capacity is {0}.", capacity),
                LogEntryType.Error, 1101);
        }

        /// <summary>
        /// Pairs with CallbackEnqueuerOverflow: it uses id 1102 instead of 1101 and the Information
        /// type. The count is a long, and it must not be negative.
        /// </summary>
        public void CallbackEnqueuerOverflowClearing(long count)
        {
            Always.Requires<ArgumentOutOfRangeException>(count >= 0, nameof(count));

            RaiseLogEntry(string.Format(CultureInfo.CurrentCulture,
                "The overflow condition of the callback enqueuer is clearing. The overflow count was {0}.", count),
                LogEntryType.Information, 1102);
        }

        /// <summary>
        /// All four strings must be non-null; each one is checked in turn before formatting.
        /// </summary>
        public void CallbackError([NotNull] string name, [NotNull] string type, [NotNull] string source,
            [NotNull] string descend)
        {
            Always.RequiresNotNull(name, nameof(name));
            Always.RequiresNotNull(type, nameof(type));
            Always.RequiresNotNull(source, nameof(source));
            Always.RequiresNotNull(descend, nameof(descend));

            // The placeholders are out of order: for name "A", type "B" and source "C", the text
            // reads exception of type "B" from source "C" in callback 'A'. The descend text
            // follows after a CRLF.
            RaiseLogEntry(string.Format(CultureInfo.CurrentCulture,
                "CALLBACK ERROR. An exception of type \"{1}\" from source \"{2}\" has occurred in callback '{0}'. The exception descend follows.\r\n{3}",
                name, type, source, descend),
                LogEntryType.Error, 101);
        }

        /// <summary>
        /// Reports an overflow of the notification queue, with id 1105. A negative capacity is
        /// rejected.
        /// </summary>
        public void EnqueuingNotificationOverflow(int capacity)
        {
            Always.Requires<ArgumentOutOfRangeException>(capacity >= 0, nameof(capacity));

            RaiseLogEntry(string.Format(CultureInfo.CurrentCulture,
                "Overflow of the notification queue. The bounded queue capacity is {0} events.", capacity),
                LogEntryType.Error, 1105);
        }

        /// <summary>
        /// Clearing counterpart of EnqueuingNotificationOverflow, with id 1106.
        /// </summary>
        public void EnqueuingNotificationOverflowClearing(long count)
        {
            Always.Requires<ArgumentOutOfRangeException>(count >= 0, nameof(count));

            RaiseLogEntry(string.Format(CultureInfo.CurrentCulture,
                "The overflow condition of the notification queue is clearing. The overflow event count was {0}.", count),
                LogEntryType.Information, 1106);
        }

        /// <summary>
        /// Same checks and placeholder order as CallbackError, but it reports a failure while
        /// sending the callback, with id 102.
        /// </summary>
        public void SendCallbackError([NotNull] string name, [NotNull] string type, [NotNull] string source,
            [NotNull] string descend)
        {
            Always.RequiresNotNull(name, nameof(name));
            Always.RequiresNotNull(type, nameof(type));
            Always.RequiresNotNull(source, nameof(source));
            Always.RequiresNotNull(descend, nameof(descend));

            RaiseLogEntry(string.Format(CultureInfo.CurrentCulture,
                "SEND CALLBACK ERROR. An exception of type \"{1}\" from source \"{2}\" has occurred while sending callback '{0}'. The exception descend follows.\r\n{3}",
                name, type, source, descend),
                LogEntryType.Error, 102);
        }
    }
}
