using JetBrains.Annotations;
using Opc.Ua;

namespace BriviNex.EasyOpc.UA.Sdk.PubSub.Uadp;

/// <summary>
/// UadpServerEndpointsAnnouncementMessage.
/// </summary>
class UadpServerEndpointsAnnouncementMessage : UadpDiscoveryAnnouncementMessage
{
    /// <summary>
    /// Initializes a new instance of the <see cref="UadpServerEndpointsAnnouncementMessage"/> class.
    /// </summary>
    /// <param name="sequenceNumber">Sequence number.</param>
    /// <param name="endpoints">Endpoints.</param>
    /// <param name="statusCode">Status code.</param>
    public UadpServerEndpointsAnnouncementMessage(
        ushort sequenceNumber,
        [CanBeNull, ItemCanBeNull] EndpointDescriptionCollection? endpoints,
        StatusCode statusCode)
        : base(1, sequenceNumber)
    {
        // Type 1 is passed to the base; the endpoint collection may be null.
        Endpoints = endpoints;
        StatusCode = statusCode;
    }

    /// <summary>
    /// Gets the endpoints.
    /// </summary>
    [CanBeNull, ItemNotNull]
    public EndpointDescriptionCollection? Endpoints { get; }

    /// <summary>
    /// Gets the status code.
    /// </summary>
    public StatusCode StatusCode { get; }
}
