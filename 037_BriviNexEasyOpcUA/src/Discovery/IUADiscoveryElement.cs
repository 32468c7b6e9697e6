using System.Diagnostics.CodeAnalysis;
using System.Xml.Serialization;
using JetBrains.Annotations;
using BriviNex.BaseLib.Collections.Specialized;
using BriviNex.BaseLib.Security.Cryptography.PkiCertificates;
using BriviNex.EasyOpc.UA.Engine;
using System.Runtime.InteropServices;
using System.ComponentModel;

namespace BriviNex.EasyOpc.UA.Discovery
{
    /// <summary>
    /// Represents a discovery element.
    /// </summary>
    [ComVisible(false)]
    public interface IUADiscoveryElement : IUAApplicationElement
    {
        /// <summary>
        /// A URI string that identifies the discovery profile supported by the URLs provided.
        /// </summary>
        [Description("A URI string that identifies the discovery profile supported by the URLs provided.")]
        [NotNull]
        string DiscoveryProfileUriString { get; }

        /// <summary>
        /// The endpoint selection policy associated with the endpoint.
        /// </summary>
        [Description("The endpoint selection policy associated with the endpoint.")]
        [CanBeNull]
        UAEndpointSelectionPolicy EndpointSelectionPolicy { get; }

        /// <summary>
        /// The URL string for the endpoint.
        /// </summary>
        [Description("The URL string for the endpoint.")]
        [NotNull]
        string EndpointUriString { get; }

        /// <summary>
        /// The URI string of the Gateway Server.
        /// </summary>
        [Description("The URI string of the Gateway Server.")]
        [NotNull]
        string GatewayServerUriString { get; }

        /// <summary>
        /// The application instance certificate issued to the server.
        /// </summary>
        [Description("The application instance certificate issued to the server.")]
        [CanBeNull]
        IPkiCertificate ServerCertificate { get; }

        /// <summary>
        /// The encoded application instance certificate issued to the server.
        /// </summary>
        [Description("The encoded application instance certificate issued to the server.")]
        [CanBeNull]
        byte[] ServerCertificateByteArray { get; }

        /// <summary>
        /// The name of the Server (specified in the mDNS announcement).
        /// </summary>
        [Description("The name of the Server (specified in the mDNS announcement).")]
        [NotNull]
        string ServerName { get; }
    }
}
