using System.ComponentModel;
using System.Runtime.InteropServices;
using System.Xml.Serialization;

using JetBrains.Annotations;
using BriviNex.BaseLib.Annotations;
using BriviNex.BaseLib.Security.Cryptography.PkiCertificates;
using BriviNex.BaseLib.Testing;
using BriviNex.EasyOpc.UA.Engine;

namespace BriviNex.EasyOpc.UA.Discovery
{
    /// <summary>
    /// An interface common for all types of a read-only discovery element.
    /// </summary>
    [ComVisible(false)]
    public interface IUAReadOnlyDiscoveryElement: IUAReadOnlyApplicationElement
    {
        /// <summary>
        /// A URI string that identifies the discovery profile supported by the URLs provided.
        /// </summary>
        [Description("A URI string that identifies the discovery profile supported by the URLs provided.")]
        [NotNull]
        string DiscoveryProfileUriString
        {
            // These getters are marked as throwing nothing, and string values are never null.
            [ThrowsNothing]
            get;
        }

        /// <summary>
        /// The endpoint selection policy associated with the endpoint.
        /// </summary>
        [Description("The endpoint selection policy associated with the endpoint.")]
        [CanBeNull]
        UAEndpointSelectionPolicy EndpointSelectionPolicy
        {
            // May be null when no selection policy applies to the endpoint.
            [ThrowsNothing]
            get;
        }

        /// <summary>
        /// The URL string for the endpoint.
        /// </summary>
        [Description("The URL string for the endpoint.")]
        [NotNull]
        string EndpointUriString
        {
            [ThrowsNothing]
            get;
        }

        /// <summary>
        /// The URI string of the Gateway Server.
        /// </summary>
        [Description("The URI string of the Gateway Server.")]
        [NotNull]
        string GatewayServerUriString
        {
            [ThrowsNothing]
            get;
        }
        /// <summary>
        /// The application instance certificate issued to the server.
        /// </summary>
        [Description("The application instance certificate issued to the server.")]
        [CanBeNull]
        IPkiCertificate ServerCertificate
        {
            // Either certificate property may be null, for example when the server supplied no
            // certificate.
            [ThrowsNothing]
            get;
        }
        /// <summary>
        /// The encoded application instance certificate issued to the server.
        /// </summary>
        [Description("The encoded application instance certificate issued to the server.")]
        [CanBeNull]
        byte[] ServerCertificateByteArray
        {
            [ThrowsNothing]
            get;
        }
        /// <summary>
        /// The name of the Server (specified in the mDNS announcement).
        /// </summary>
        [Description("The name of the Server (specified in the mDNS announcement).")]
        [NotNull]
        string ServerName
        {
            [ThrowsNothing]
            get;
        }
    }
}
