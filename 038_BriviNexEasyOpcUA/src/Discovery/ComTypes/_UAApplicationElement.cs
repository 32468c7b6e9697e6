using System;
using System.Diagnostics.CodeAnalysis;
using System.Diagnostics.Contracts;
using System.Linq;
using System.Runtime.InteropServices;
using JetBrains.Annotations;
using BriviNex.BaseLib.Annotations;

namespace BriviNex.EasyOpc.UA.Discovery.ComTypes
{
    /// <summary>
    /// Contains information gathered about an OPC application (typically, an OPC-UA server).
    /// </summary>
    [CLSCompliant(false)]
    [ComVisible(true)]
    [Guid("50FBEB9F-3AB0-4C8F-850B-FE7DE3D9C1A4")]
    [InterfaceKind(ComInterfaceKind.DispatchOnly)]
    [ContractClass(typeof(_UAApplicationElementContract))]
    [MembersFrom(typeof(BriviNex.BaseLib.ComTypes._Info))]
    [SuppressMessage("Microsoft.Naming", "CA1707:IdentifiersShouldNotContainUnderscores",
        Justification = "Underscore prefix for the '...Class' interfaces to prevent namespace conflicts.")]
    [SuppressMessage("Microsoft.Naming", "CA1715:IdentifiersShouldHaveCorrectPrefix", MessageId = "I",
        Justification = "Matches the Class name.")]
    public interface _UAApplicationElement
    {
        /// <summary>
        /// A unique identifier for the product.
        /// </summary>
        [NotNull]
        [SuppressMessage("Microsoft.Design", "CA1056:UriPropertiesShouldNotBeStrings",
            Justification = "Embedding definition from UA specification.")]
        string ProductUriString { [return: NotNull] get; [param: CanBeNull] set; }

        /// <summary>
        /// A descriptive name for the the application (not necessarily unique).
        /// </summary>
        [NotNull]
        string ApplicationName { [return: NotNull] get; [param: CanBeNull] set; }

        /// <summary>
        /// A unique identifier for the application instance.
        /// </summary>
        [NotNull]
        [SuppressMessage("Microsoft.Design", "CA1056:UriPropertiesShouldNotBeStrings",
            Justification = "Embedding definition from UA specification.")]
        string ApplicationUriString { [return: NotNull] get; [param: CanBeNull] set; }

        /// <summary>
        /// The type of application.
        /// </summary>
        UAApplicationTypes ApplicationType { get; set; }

        /// <summary>
        /// An application name, if available. Otherwise, a server name.
        /// </summary>
        [NotNull]
        string ApplicationOrServerName { [return: NotNull] get; }

        /// <summary>
        /// The URI of the Gateway Server.
        /// </summary>
        [NotNull]
        [SuppressMessage("Microsoft.Design", "CA1056:UriPropertiesShouldNotBeStrings",
            Justification = "Embedding definition from UA specification.")]
        string GatewayServerUriString { [return: NotNull] get; [param: CanBeNull] set; }

        /// <summary>
        /// The set of Server capabilities supported by the Server.
        /// </summary>
        [NotNull]
        [SuppressMessage("Microsoft.Usage", "CA2227:CollectionPropertiesShouldBeReadOnly")]
        BriviNex.BaseLib.Collections.Specialized.StringCollection ServerCapabilities { [return: NotNull] get; set; }

        /// <summary>
        /// A URI that identifies the discovery profile supported by the URLs provided.
        /// </summary>
        [NotNull]
        [SuppressMessage("Microsoft.Design", "CA1056:UriPropertiesShouldNotBeStrings",
            Justification = "Embedding definition from UA specification.")]
        string DiscoveryProfileUriString { [return: NotNull] get; [param: CanBeNull] set; }

        /// <summary>
        /// The URL that can be used to reach the application, using discovery.
        /// </summary>
        [NotNull]
        [SuppressMessage("Microsoft.Design", "CA1056:UriPropertiesShouldNotBeStrings",
            Justification = "Embedding definition from UA specification.")]
        string DiscoveryUriString { [return: NotNull] get; [param: CanBeNull] set; }

        /// <summary>
        /// The name of the Server (specified in the mDNS announcement).
        /// </summary>
        [NotNull]
        [SuppressMessage("BriviNex.VSI", "CX5202:DescriptionTextMeetsStandard", MessageId = "CheckSpelling_mDNS", Justification = "mDNS (multicast DNS) standard.")]
        string ServerName { [return: NotNull] get; [param: CanBeNull] set; }

        /// <summary>
        /// Determines whether this application element describes a valid server application.
        /// </summary>
        bool IsValidServer { get; }

        /// <summary>
        /// Converts an application element returned by discovery to an endpoint descriptor.
        /// </summary>
        [NotNull]
        UAEndpointDescriptor ToUAEndpointDescriptor();
    }
}
