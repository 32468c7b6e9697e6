/*
 * Formats fixed English messages about queue overflow and callback failures, and passes each one
 * to RaiseLogEntry with a severity and a numeric event code. Overflow and clearing calls come in
 * pairs. The overflow call logs an error carrying the queue's capacity. The matching clearing call
 * logs information carrying the overflow count. Every method checks its arguments through Always
 * before formatting, so a rejected value ends the call before any entry is raised.
 */
using System;
using System.Globalization;

using JetBrains.Annotations;

using BriviNex.BaseLib.Diagnostics;
using BriviNex.BaseLib.Instrumentation;

namespace BriviNex.EasyOpc.DataAccess.Diagnostics
{
    // ReSharper disable once PartialTypeWithSinglePart
    public sealed partial class EasyDAClientEventSource
    {
        #region Custom messages

        /// <summary>
        /// Capacity is an int bound, while the clearing counterpart takes a long count, so the
        /// count it reports may exceed the int range.
        /// </summary>
        public void CallbackEnqueuerOverflow(int capacity)
        {
            Always.Requires<ArgumentOutOfRangeException>(capacity >= 0, nameof(capacity));
            RaiseLogEntry(
                String.Format(CultureInfo.CurrentCulture, "Callback enqueuer overflow. The bounded queue capacity is {0}.",
                capacity), LogEntryType.Error, 1101);
        }

        /// <summary>
        /// Zero passes the check and is logged as an overflow count of 0; only negative counts are
        /// rejected.
        /// </summary>
        public void CallbackEnqueuerOverflowClearing(long count)
        {
            Always.Requires<ArgumentOutOfRangeException>(count >= 0, nameof(count));

            RaiseLogEntry(
                String.Format(CultureInfo.CurrentCulture, "The overflow condition of the callback enqueuer is clearing. The overflow count was {0}.",
                    count), LogEntryType.Information, 1102);
        }

        public void CallbackError([NotNull] string name, [NotNull] string type, [NotNull] string source, [NotNull] string descend)
        {
            Always.RequiresNotNull(name, nameof(name));
            Always.RequiresNotNull(type, nameof(type));
            Always.RequiresNotNull(source, nameof(source));
            Always.RequiresNotNull(descend, nameof(descend));

            // The placeholders are out of order. For example, name "Poll", type "IOException" and
            // source "App" read as: an exception of type "IOException" from source "App" has
            // occurred in callback 'Poll'. The descend text then starts on its own line after the
            // CRLF.
            RaiseLogEntry(
                String.Format(CultureInfo.CurrentCulture, "CALLBACK ERROR. An exception of type \"{1}\" from source \"{2}\" has occurred in callback '{0}'. The exception descend follows.\r\n{3}",
                    name, type, source, descend), LogEntryType.Error, 101);
        }


        /// <summary>
        /// Follows the callback enqueuer pair above, but for the item changed queue and with its
        /// own event codes.
        /// </summary>
        public void EnqueuingItemChangedOverflow(int capacity)
        {
            Always.Requires<ArgumentOutOfRangeException>(capacity >= 0, nameof(capacity));
            RaiseLogEntry(
                String.Format(CultureInfo.CurrentCulture, "Overflow of the item changed queue. The bounded queue capacity is {0} events.",
                capacity), LogEntryType.Error, 1103);
        }

        public void EnqueuingItemChangedOverflowClearing(long count)
        {
            Always.Requires<ArgumentOutOfRangeException>(count >= 0, nameof(count));

            RaiseLogEntry(
                String.Format(CultureInfo.CurrentCulture, "The overflow condition of the item changed queue is clearing. The overflow event count was {0}.",
                    count), LogEntryType.Information, 1104);
        }

        /// <summary>
        /// Differs from CallbackError in wording and event code: it reports a failure while sending
        /// the callback. All four strings must be non-null, but empty strings are accepted.
        /// </summary>
        public void SendCallbackError([NotNull] string name, [NotNull] string type, [NotNull] string source, [NotNull] string descend)
        {
            Always.RequiresNotNull(name, nameof(name));
            Always.RequiresNotNull(type, nameof(type));
            Always.RequiresNotNull(source, nameof(source));
            Always.RequiresNotNull(descend, nameof(descend));

            RaiseLogEntry(String.Format(CultureInfo.CurrentCulture,
                "SEND CALLBACK ERROR. An exception of type \"{1}\" from source \"{2}\" has occurred while sending callback '{0}'. The exception descend follows.\r\n{3}",
                    name, type, source, descend), LogEntryType.Error, 102);
        }

        #endregion
    }
}
