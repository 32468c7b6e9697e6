/*
 * Stores one received PubSub connection configuration, which may be null, with the tick count and
 * DateTimeOffset of its receipt. All members are get-only and set once in the constructor.
 */
namespace BriviNex.EasyOpc.UA.Toolkit.PubSub.Discovery;

using System;
using JetBrains.Annotations;
using Opc.Ua;
using BriviNex.BaseLib.Diagnostics;

/// <summary>
/// A record in <see cref="PubSubConnectionDataReceivedTable"/>.
/// </summary>
internal struct PubSubConnectionRecord
{
    /// <summary></summary>
    public PubSubConnectionRecord(
        long tickReceived,
        DateTimeOffset dateTimeOffsetReceived,
        [CanBeNull] PubSubConnectionDataType pubSubConnectionData)
    {
        this.DateTimeOffsetReceived = dateTimeOffsetReceived;
        this.PubSubConnectionData = pubSubConnectionData;
        this.TickReceived = tickReceived;
    }

    public DateTimeOffset DateTimeOffsetReceived { get; }
    [CanBeNull]
    public PubSubConnectionDataType PubSubConnectionData { get; }
    public long TickReceived { get; }
}
