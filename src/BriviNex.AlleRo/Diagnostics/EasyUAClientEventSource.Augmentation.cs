/*
 * Builds diagnostic messages for callback failures and for bounded queues that overflow and then
 * recover, and passes each message to RaiseLogEntry with a severity and a numeric ID. Each queue
 * has a pair of methods: the overflow method reports the queue capacity as an Error, and the
 * clearing method reports the overflow count as Information. The pairs take consecutive IDs from
 * 1101 to 1108, with the overflow ID first. The two callback error methods use 101 and 102.
 * Messages are formatted with the current culture, so the numbers follow the user's locale.
 */
using System.Globalization;
using JetBrains.Annotations;
using BriviNex.BaseLib;
using BriviNex.BaseLib.Instrumentation;

namespace BriviNex.EasyOpc.UA.Diagnostics
{
    partial class EasyUAClientEventSource
    {
        /// <summary>
        /// Logged as an Error with ID 1101; the matching clearing entry is 1102.
        /// </summary>
        internal void CallbackEnqueuerOverflow(int capacity)
        {
            RaiseLogEntry(
                string.Format(
                    CultureInfo.CurrentCulture,
                    "Callback enqueuer overflow. The bounded queue capacity is {0}.",
                    capacity),
                LogEntryType.Error,
                1101);
        }

        /// <summary>
        /// The count is a long, while the overflow methods take an int capacity.
        /// </summary>
        internal void CallbackEnqueuerOverflowClearing(long count)
        {
            RaiseLogEntry(
                string.Format(
                    CultureInfo.CurrentCulture,
                    "The overflow condition of the callback enqueuer is clearing. The overflow count was {0}.",
                    count),
                LogEntryType.Information,
                1102);
        }

        /// <summary>
        /// The placeholders are filled out of argument order: name "OnData", type "X" and source
        /// "Y" give 'An exception of type "X" from source "Y" has occurred in callback 'OnData'.'
        /// The descend text then follows after a CR LF.
        /// </summary>
        internal void CallbackError(
            [NotNull] string name,
            [NotNull] string type,
            [NotNull] string source,
            [NotNull] string descend)
        {
            // ID 101 marks an exception inside a callback, while SendCallbackError uses 102 for
            // one raised while sending it.
            RaiseLogEntry(
                string.Format(
                    CultureInfo.CurrentCulture,
                    "CALLBACK ERROR. An exception of type \"{1}\" from source \"{2}\" has occurred in callback '{0}'. The exception descend follows.\r\n{3}",
                    name,
                    type,
                    source,
                    descend),
                LogEntryType.Error,
                101);
        }

        /// <summary>
        /// Capacity is reported in events, and the paired clearing entry uses ID 1104.
        /// </summary>
        internal void EnqueuingDataChangeNotificationOverflow(int capacity)
        {
            RaiseLogEntry(string.Format(CultureInfo.CurrentCulture,
                "Overflow of the data change notification queue. The bounded queue capacity is {0} events.",
                capacity), LogEntryType.Error, 1103);
        }

        internal void EnqueuingDataChangeNotificationOverflowClearing(long count)
        {
            RaiseLogEntry(string.Format(CultureInfo.CurrentCulture,
                "The overflow condition of the data change notification queue is clearing. The overflow event count was {0}.",
                count), LogEntryType.Information, 1104);
        }

        internal void EnqueuingEventNotificationOverflow(int capacity)
        {
            RaiseLogEntry(string.Format(CultureInfo.CurrentCulture,
                "Overflow of the event notification queue. The bounded queue capacity is {0} events.",
                capacity), LogEntryType.Error, 1105);
        }

        internal void EnqueuingEventNotificationOverflowClearing(long count)
        {
            RaiseLogEntry(string.Format(CultureInfo.CurrentCulture,
                "The overflow condition of the event notification queue is clearing. The overflow event count was {0}.",
                count), LogEntryType.Information, 1106);
        }

        /// <summary>
        /// Overflow is logged as 1107, and the paired clearing entry uses 1108.
        /// </summary>
        internal void EnqueuingServerConditionChangedOverflow(int capacity)
        {
            RaiseLogEntry(string.Format(CultureInfo.CurrentCulture,
                "Overflow of the server condition changed queue. The bounded queue capacity is {0} events.",
                capacity), LogEntryType.Error, 1107);
        }

        internal void EnqueuingServerConditionChangedOverflowClearing(long count)
        {
            RaiseLogEntry(string.Format(CultureInfo.CurrentCulture,
                "The overflow condition of the server condition changed queue is clearing. The overflow event count was {0}.",
                count), LogEntryType.Information, 1108);
        }

        /// <summary>
        /// Takes the same arguments in the same placeholder order as CallbackError.
        /// </summary>
        internal void SendCallbackError(
            [NotNull] string name,
            [NotNull] string type,
            [NotNull] string source,
            [NotNull] string descend)
        {
            RaiseLogEntry(
                string.Format(
                    CultureInfo.CurrentCulture,
                    "SEND CALLBACK ERROR. An exception of type \"{1}\" from source \"{2}\" has occurred while sending callback '{0}'. The exception descend follows.\r\n{3}",
                    name,
                    type,
                    source,
                    descend),
                LogEntryType.Error,
                102);
        }
    }
}
