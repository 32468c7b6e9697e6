/*
 * Keeps one received server endpoints result: the endpoint collection, which may be null or hold
 * null entries, and its StatusCode. It also stores the tick count and DateTimeOffset of receipt.
 */
namespace BriviNex.EasyOpc.UA.Toolkit.PubSub.Discovery;

using System;
using JetBrains.Annotations;
using Opc.Ua;

/// <summary>
/// Implements a record in <see cref="ServerEndpointsReceivedTable"/>.
/// </summary>
internal struct ServerEndpointsRecord
{
    /// <summary></summary>
    public ServerEndpointsRecord(
        long tickReceived,
        DateTimeOffset dateTimeOffsetReceived,
        [CanBeNull, ItemCanBeNull] EndpointDescriptionCollection endpoints,
        StatusCode statusCode)
    {
        this.DateTimeOffsetReceived = dateTimeOffsetReceived;
        this.Endpoints = endpoints;
        this.StatusCode = statusCode;
        this.TickReceived = tickReceived;
    }

    public DateTimeOffset DateTimeOffsetReceived { get; }
    [CanBeNull, ItemCanBeNull]
    public EndpointDescriptionCollection Endpoints { get; }
    public StatusCode StatusCode { get; }
    public long TickReceived { get; }
}
