/*
 * Announcement holding a publisher's endpoint descriptions and a status code. The collection may
 * be null, is stored as the given instance, and is not checked against the status.
 */
using System.Diagnostics;
using JetBrains.Annotations;
using Opc.Ua;

namespace BriviNex.EasyOpc.UA.Sdk.PubSub.MessageMappings.Uadp
{
    [DebuggerNonUserCode]
    internal class UadpPublisherEndpointsMessage : UadpDiscoveryAnnouncementMessage
    {
        public UadpPublisherEndpointsMessage([CanBeNull] EndpointDescriptionCollection endpoints, StatusCode statusCode)
        {
            Endpoints = endpoints;
            StatusCode = statusCode;
        }

        [CanBeNull]
        public EndpointDescriptionCollection Endpoints { get; }
        public StatusCode StatusCode { get; }
    }
}
