/*
 * Represents a JSON discovery message that reports a publisher's PubSub state, together with an
 * IsCyclic flag and the time of the next report. Origin must be non-null, but the publisher id may
 * be null here, and no writer group name is passed to the base.
 */
using System;
using System.Runtime.InteropServices;

using JetBrains.Annotations;

using Opc.Ua;

using BriviNex.BaseLib.Diagnostics;

namespace BriviNex.EasyOpc.UA.Sdk.PubSub.Json
{
    [CLSCompliant(false)]
    [ComVisible(false)]
    public class JsonStatusMessage : JsonDiscoveryMessage
    {
        public JsonStatusMessage(
            long tickReceivedOrGenerated, DateTimeOffset dateTimeOffsetReceivedOrGenerated,
            [NotNull] object origin, [CanBeNull] object publisherId,
            [CanBeNull] string messageId, [CanBeNull] string messageType, DateTime timestamp,
            bool isCyclic, PubSubState status, DateTime nextReportTime, bool retain, bool compressed)
        : base(
            tickReceivedOrGenerated, dateTimeOffsetReceivedOrGenerated,
            origin.PassThroughNonNull(nameof(origin)), publisherId, null,
            messageId, messageType, timestamp, retain, compressed)
        {
            IsCyclic = isCyclic;
            NextReportTime = nextReportTime;
            Status = status;
        }

        public bool IsCyclic { get; }
        public DateTime NextReportTime { get; }
        public PubSubState Status { get; }

        /// <summary>
        /// Returns a human readable representation of this instance.
        /// </summary>
        /// <returns>
        /// A <see cref="String"/> that contains a human readable representation of this instance.
        /// </returns>
        [MustUseReturnValue]
        public override string ToString()
        {
            // All three fields are always appended, for example ", isCyclic=True,
            // status=Operational, nextReportTime=" followed by the DateTime in the current
            // culture's default format.
            return
                base.ToString() +
                $", isCyclic={IsCyclic}, status={Status}, nextReportTime={NextReportTime}";
        }
    }
}
