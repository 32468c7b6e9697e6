using System;
using System.Diagnostics.CodeAnalysis;
using System.Diagnostics.Contracts;
using System.Linq;
using System.Runtime.InteropServices;
using JetBrains.Annotations;
using BriviNex.BaseLib.Annotations;
using BriviNex.BaseLib.Collections.Specialized;
using BriviNex.BaseLib.Testing;

namespace BriviNex.EasyOpc.UA.Discovery
{
    /// <summary>
    /// Contains information gathered about an OPC application (typically, an OPC-UA server).
    /// </summary>
    [ComVisible(false)]
    [ContractClass(typeof(IUAApplicationElementContract))]
    public interface IUAApplicationElement
    {
        /// <summary>
        /// A unique identifier for the product.
        /// </summary>
        [NotNull]
        [SuppressMessage("Microsoft.Design", "CA1056:UriPropertiesShouldNotBeStrings",
            Justification = "Embedding definition from UA specification.")]
        string ProductUriString { [return: NotNull] get; }

        /// <summary>
        /// A descriptive name for the the application (not necessarily unique).
        /// </summary>
        [NotNull]
        string ApplicationName { [return: NotNull] get; }

        /// <summary>
        /// A unique identifier for the application instance.
        /// </summary>
        [NotNull]
        [SuppressMessage("Microsoft.Design", "CA1056:UriPropertiesShouldNotBeStrings",
            Justification = "Embedding definition from UA specification.")]
        string ApplicationUriString { [return: NotNull] get; }

        /// <summary>
        /// The type of application.
        /// </summary>
        UAApplicationTypes ApplicationType { get; }

        /// <summary>
        /// The URI of the Gateway Server.
        /// </summary>
        [NotNull]
        [SuppressMessage("Microsoft.Design", "CA1056:UriPropertiesShouldNotBeStrings",
            Justification = "Embedding definition from UA specification.")]
        string GatewayServerUriString { [return: NotNull] get; }

        /// <summary>
        /// The set of Server capabilities supported by the Server.
        /// </summary>
        [NotNull]
        [PropertyBehavior(true)]
        [InvalidValue(null, typeof(ArgumentNullException))]
        [SuppressMessage("Microsoft.Usage", "CA2227:CollectionPropertiesShouldBeReadOnly")]
        StringCollection ServerCapabilities { [return: NotNull] get; }

        /// <summary>
        /// A URI that identifies the discovery profile supported by the URLs provided.
        /// </summary>
        [NotNull]
        [SuppressMessage("Microsoft.Design", "CA1056:UriPropertiesShouldNotBeStrings",
            Justification = "Embedding definition from UA specification.")]
        string DiscoveryProfileUriString { [return: NotNull] get; }

        /// <summary>
        /// The URL that can be used to reach the application, using discovery.
        /// </summary>
        [NotNull]
        [SuppressMessage("Microsoft.Design", "CA1056:UriPropertiesShouldNotBeStrings",
            Justification = "Embedding definition from UA specification.")]
        string DiscoveryUriString { [return: NotNull] get; }

        /// <summary>
        /// The name of the Server (specified in the mDNS announcement).
        /// </summary>
        [NotNull]
        [SuppressMessage("BriviNex.VSI", "CX5202:DescriptionTextMeetsStandard", MessageId = "CheckSpelling_mDNS", Justification = "mDNS (multicast DNS) standard.")]
        string ServerName { [return: NotNull] get; }
    }
}
