/*
 * Records a single StatusCode together with the tick count and DateTimeOffset of receipt, in a
 * read-only struct.
 */
namespace BriviNex.EasyOpc.UA.Toolkit.PubSub.Discovery;

using System;
using Opc.Ua;

/// <summary>
/// Implements a record in <see cref="StatusCodeReceivedTable"/>.
/// </summary>
internal struct StatusCodeRecord
{
    /// <summary></summary>
    public StatusCodeRecord(
        long tickReceived,
        DateTimeOffset dateTimeOffsetReceived,
        StatusCode statusCode)
    {
        this.DateTimeOffsetReceived = dateTimeOffsetReceived;
        this.StatusCode = statusCode;
        this.TickReceived = tickReceived;
    }

    public DateTimeOffset DateTimeOffsetReceived { get; }
    public StatusCode StatusCode { get; }
    public long TickReceived { get; }
}
