using System;
using System.Diagnostics;
using JetBrains.Annotations;
using BriviNex.BaseLib.Instrumentation;
using BriviNex.BaseLib.Testing;

namespace BriviNex.EasyOpc.UA.PubSub.Diagnostics
{
    /// <summary>
    /// Contains instrumentation events for the EasyUASubscriber library.
    /// </summary>
    [TesterAttribute("BriviNex.UnitTestLib.Testers.DefaultCtorTester, BriviNex.UnitTestLib, Version=5.84.374.1, Culture=neutral, PublicKeyToken=c45dd07c296c13ff")]
    internal sealed class EasyUASubscriberEventSource : NotifyingEventSource
    {
        /// <summary>
        /// The source name to be used for event tracing.
        /// </summary>
        public const string Name = "BriviNex-EasyUASubscriber";

        /// <summary>
        /// Initializes a new instance of the <see cref="EasyUASubscriberEventSource"/> class.
        /// </summary>
        private EasyUASubscriberEventSource() : base(Name)
        {
        }

        /// <summary>
        /// Log instance representing the tracing event source.
        /// </summary>
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        [NotNull]
        private static readonly EasyUASubscriberEventSource ALog = new EasyUASubscriberEventSource();

        /// <summary>
        /// Log instance representing the tracing event source.
        /// </summary>
        [NotNull]
        public static EasyUASubscriberEventSource Log
        {
            // One shared instance per process; the constructor is private so event tracing sees a
            // single source under this name.
            get { return ALog; }
        }

        /// <summary>
        /// Called by reflection from the testing tooling, so it must stay even though nothing here
        /// calls it.
        /// </summary>
        [UsedImplicitly]
        private static void ClassInvariant()
        {
        }

        /// <summary>
        /// Indicates that the callback enqueuing has overflown the bounded queue.
        /// </summary>
        /// <param name="capacity">
        /// The capacity of the bounded queue.
        /// </param>
        /// <remarks>
        /// This is a notable ERROR event, which means that it will be written to the event log by default. The code of this event is set to 1101.
        /// </remarks>
        internal void CallbackEnqueuerOverflow(int capacity)
        {
            // Event code 1101 pairs with 1102 below: one marks the start of an overflow, the other
            // its clearing.
            RaiseLogEntry($"Callback enqueuer overflow. The bounded queue capacity is {capacity}.", LogEntryType.Error, 1101);
        }

        /// <summary>
        /// Indicates that the callback enqueuer has gotten rid of pending overflow conditions.
        /// </summary>
        /// <param name="count">
        /// The number of events dropped during the overflow condition.
        /// </param>
        /// <remarks>
        /// This is a notable INFORMATIONAL event, which means that it will be written to the event log by default. The code of this event is set to 1102.
        /// </remarks>
        internal void CallbackEnqueuerOverflowClearing(long count)
        {
            // The count is a long because drops can accumulate across a long overflow episode
            // beyond the int range.
            RaiseLogEntry($"The overflow condition of the callback enqueuer is clearing. The overflow count was {count}.", LogEntryType.Informational, 1102);
        }

        /// <summary>
        /// Tells of an exception thrown from a user callback.
        /// </summary>
        /// <param name="name">
        /// Canonical name of the callback, e.g. GroupCallback, ServerShutdown.
        /// </param>
        /// <param name="type">
        /// Type name of the exception, e.g. System.InvalidOperationException.
        /// </param>
        /// <param name="source">
        /// Source property of the exception.
        /// </param>
        /// <param name="descend">
        /// A string full of information about the exception, including the descend into inner exceptions.
        /// </param>
        /// <remarks>
        /// This is a notable ERROR event, which means that it will be written to the event log by default. The code of this event is set to 101.
        /// </remarks>
        internal void CallbackError([NotNull] string name, [NotNull] string type, [NotNull] string source, [NotNull] string descend)
        {
            // The descend text is placed after a line break so the multi-line exception detail
            // stays readable in the log entry.
            RaiseLogEntry($"CALLBACK ERROR. An exception of type \"{type}\" from source \"{source}\" has occurred in callback '{name}'. The exception descend follows.\r\n{descend}", LogEntryType.Error, 101);
        }

        /// <summary>
        /// Indicates that the dataset message handling has overflown the bounded queue.
        /// </summary>
        /// <param name="capacity">
        /// The capacity of the queue.
        /// </param>
        /// <remarks>
        /// This is a notable ERROR event with the code of 1103.
        /// </remarks>
        internal void EnqueuingDataSetMessageOverflow(int capacity)
        {
            // Codes 1103 to 1108 come in error and clearing pairs, one pair per queue; keep them
            // distinct from the callback enqueuer codes.
            RaiseLogEntry($"Overflow of the data set message queue. The bounded queue capacity is {capacity} events.", LogEntryType.Error, 1103);
        }

        /// <summary>
        /// Indicates that the dataset message handling has cleared its overflow condition.
        /// </summary>
        /// <param name="count">
        /// The number of events dropped during the overflow condition.
        /// </param>
        /// <remarks>
        /// This is a notable INFORMATIONAL event with the code of 1104.
        /// </remarks>
        internal void EnqueuingDataSetMessageOverflowClearing(long count)
        {
            // Informational clearing entry matching the 1103 overflow entry for the data set
            // message queue.
            RaiseLogEntry($"The overflow condition of the data set message queue is clearing. The overflow event count was {count}.", LogEntryType.Informational, 1104);
        }

        /// <summary>
        /// Indicates that the resolver access handling has overflown the bounded queue.
        /// </summary>
        /// <param name="capacity">
        /// The capacity of the queue.
        /// </param>
        /// <remarks>
        /// This is a notable ERROR event with the code of 1105.
        /// </remarks>
        internal void EnqueuingResolverAccessOverflow(int capacity)
        {
            // Resolver access queue overflow; its clearing counterpart is 1106.
            RaiseLogEntry($"Overflow of the resolver access queue. The bounded queue capacity is {capacity} events.", LogEntryType.Error, 1105);
        }

        /// <summary>
        /// Indicates that the resolver access handling has cleared its overflow condition.
        /// </summary>
        /// <param name="count">
        /// The number of events dropped during the overflow condition.
        /// </param>
        /// <remarks>
        /// This is a notable INFORMATIONAL event with the code of 1106.
        /// </remarks>
        internal void EnqueuingResolverAccessOverflowClearing(long count)
        {
            // Informational clearing entry matching the 1105 resolver access overflow.
            RaiseLogEntry($"The overflow condition of the resolver access queue is clearing. The overflow event count was {count}.", LogEntryType.Informational, 1106);
        }

        /// <summary>
        /// Indicates that the subscription resolved handling has overflown the bounded queue.
        /// </summary>
        /// <param name="capacity">
        /// The capacity of the queue.
        /// </param>
        /// <remarks>
        /// This is a notable ERROR event with the code of 1107.
        /// </remarks>
        internal void EnqueuingSubscriptionResolvedOverflow(int capacity)
        {
            // Subscription resolved queue overflow; its clearing counterpart is 1108.
            RaiseLogEntry($"Overflow of the subscription resolved queue. The bounded queue capacity is {capacity} events.", LogEntryType.Error, 1107);
        }

        /// <summary>
        /// Indicates that the subscription resolved handling has cleared its overflow condition.
        /// </summary>
        /// <param name="count">
        /// The number of events dropped during the overflow condition.
        /// </param>
        /// <remarks>
        /// This is a notable INFORMATIONAL event with the code of 1108.
        /// </remarks>
        internal void EnqueuingSubscriptionResolvedOverflowClearing(long count)
        {
            // Informational clearing entry matching the 1107 subscription resolved overflow.
            RaiseLogEntry($"The overflow condition of the subscription resolved queue is clearing. The overflow event count was {count}.", LogEntryType.Informational, 1108);
        }

        /// <summary>
        /// Tells of an exception thrown from a user callback.
        /// </summary>
        /// <param name="name">
        /// Canonical name of the callback, e.g. GroupCallback, ServerShutdown.
        /// </param>
        /// <param name="type">
        /// Type name of the exception, e.g. System.InvalidOperationException.
        /// </param>
        /// <param name="source">
        /// Source property of the exception.
        /// </param>
        /// <param name="descend">
        /// A string full of information about the exception, including the descend into inner exceptions.
        /// </param>
        /// <remarks>
        /// This is an ERROR event, which means that it will be written to the event log by default. The code of this event is set to 102.
        /// </remarks>
        internal void SendCallbackError([NotNull] string name, [NotNull] string type, [NotNull] string source, [NotNull] string descend)
        {
            // Code 102 separates failures while sending a callback from failures inside the
            // callback itself, which use 101.
            RaiseLogEntry($"SEND CALLBACK ERROR. An exception of type \"{type}\" from source \"{source}\" has occurred while sending callback '{name}'. The exception descend follows.\r\n{descend}", LogEntryType.Error, 102);
        }
    }
}
