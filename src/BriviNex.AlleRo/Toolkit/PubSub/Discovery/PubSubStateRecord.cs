/*
 * Captures one received PubSub state entry: the state, whether it is cyclic, its next report time
 * and the name of its message mapping. It also stores a Timestamp and the tick count and
 * DateTimeOffset of receipt.
 */
namespace BriviNex.EasyOpc.UA.Toolkit.PubSub.Discovery;

using System;
using JetBrains.Annotations;
using Opc.Ua;

/// <summary>
/// Implements a record in <see cref="PubSubStateTable"/>.
/// </summary>
internal struct PubSubStateRecord
{
    /// <summary></summary>
    public PubSubStateRecord(
        long tickReceived,
        DateTimeOffset dateTimeOffsetReceived,
        DateTime timestamp,
        bool isCyclic,
        PubSubState pubSubState,
        DateTime nextReportTime,
        [NotNull] string messageMappingName)
    {
        this.DateTimeOffsetReceived = dateTimeOffsetReceived;
        this.IsCyclic = isCyclic;
        this.MessageMappingName = messageMappingName;
        this.NextReportTime = nextReportTime;
        this.PubSubState = pubSubState;
        this.TickReceived = tickReceived;
        this.Timestamp = timestamp;
    }

    public DateTimeOffset DateTimeOffsetReceived { get; }
    public bool IsCyclic { get; }
    /// <summary>
    /// MessageMappingName is the only reference-type member, and it is marked non-null.
    /// </summary>
    [NotNull]
    public string MessageMappingName { get; }
    public DateTime NextReportTime { get; }
    public PubSubState PubSubState { get; }
    public long TickReceived { get; }
    public DateTime Timestamp { get; }
}
