using System;
using System.ComponentModel;
using System.Runtime.InteropServices;
using System.Runtime.Serialization;
using System.Xml.Serialization;

using JetBrains.Annotations;

using BriviNex.BaseLib.Annotations;
using BriviNex.BaseLib.Collections.Specialized;
using BriviNex.BaseLib.Security.Cryptography.PkiCertificates;
using BriviNex.BaseLib.Testing;

namespace BriviNex.EasyOpc.UA.Discovery
{
    /// <summary>
    /// An interface common for all types of application description.
    /// </summary>
    [ComVisible(false)]
    public interface IUAReadOnlyApplicationElement
    {
        /// <summary>
        /// A descriptive name for the application (not necessarily unique).
        /// </summary>
        [Description("A descriptive name for the application (not necessarily unique).")]
        [NotNull]
        string ApplicationName
        {
            // All getters here are marked as throwing nothing, so implementations must return a
            // value rather than throw.
            [ThrowsNothing]
            get;
        }
        /// <summary>
        /// The type of application.
        /// </summary>
        [Description("The type of application.")]
        UAApplicationTypes ApplicationType
        {
            [ThrowsNothing]
            get;
        }
        /// <summary>
        /// Application URI string. A unique identifier for the application instance.
        /// </summary>
        [Description("Application URI string. A unique identifier for the application instance.")]
        [NotNull]
        string ApplicationUriString
        {
            [ThrowsNothing]
            get;
        }
        /// <summary>
        /// The URL string that can be used to reach the application, using discovery.
        /// </summary>
        [Description("The URL string that can be used to reach the application, using discovery.")]
        [XmlIgnore]
        [IgnoreDataMember]
        [NotNull]
        string DiscoveryUriString
        {
            // This single URL is excluded from XML and data contract serialization, so it is not
            // round-tripped; only DiscoveryUriStrings is serialized.
            [ThrowsNothing]
            get;
        }
        /// <summary>
        /// The URLs that can be used to reach the application, using discovery.
        /// </summary>
        [Description("The URLs that can be used to reach the application, using discovery.")]
        [NotNull]
        [ItemNotNull]
        StringCollection DiscoveryUriStrings
        {
            [ThrowsNothing]
            get;
        }
        /// <summary>
        /// Product URI string. A unique identifier for the product.
        /// </summary>
        [Description("Product URI string. A unique identifier for the product.")]
        [NotNull]
        string ProductUriString
        {
            [ThrowsNothing]
            get;
        }
        /// <summary>
        /// The Server capabilities supported by the Server.
        /// </summary>
        [Description("The Server capabilities supported by the Server.")]
        [InvalidValue(null, typeof(ArgumentNullException))]
        [ItemNotNull]
        [NotNull]
        StringCollection ServerCapabilities
        {
            [ThrowsNothing]
            get;
        }
    }
}
