using System.Diagnostics.CodeAnalysis;
using System.Runtime.Serialization;
using System.Xml.Serialization;
using JetBrains.Annotations;
using BriviNex.BaseLib.Annotations;
using BriviNex.BaseLib.Collections.Specialized;
using BriviNex.BaseLib.Testing;
using System.Runtime.InteropServices;
using System.ComponentModel;

namespace BriviNex.EasyOpc.UA.Discovery
{
    /// <summary>
    /// A generic interface of OPC UA discovery elements.
    /// </summary>
    [ComVisible(false)]
    public interface IUAApplicationElement
    {
        /// <summary>
        /// A descriptive name for the application (not necessarily unique).
        /// </summary>
        [Description("A descriptive name for the application (not necessarily unique).")]
        [NotNull]
        string ApplicationName { get; }

        /// <summary>
        /// The type of application.
        /// </summary>
        [Description("The type of application.")]
        UAApplicationTypes ApplicationType { get;}

        /// <summary>
        /// Application URI string. A unique identifier for the application instance.
        /// </summary>
        [Description("Application URI string. A unique identifier for the application instance.")]
        [NotNull]
        string ApplicationUriString { get; }

        /// <summary>
        /// The URL string that can be used to reach the application, using discovery.
        /// </summary>
        [Description("The URL string that can be used to reach the application, using discovery.")]
        [XmlIgnore]
        [IgnoreDataMember]
        [NotNull]
        string DiscoveryUriString { get; }

        /// <summary>
        /// The URLs that can be used to reach the application, using discovery.
        /// </summary>
        [Description("The URLs that can be used to reach the application, using discovery.")]
        [NotNull]
        [ElementsNotNull]
        StringCollection DiscoveryUriStrings { get; }

        /// <summary>
        /// Product URI string. A unique identifier for the product.
        /// </summary>
        [Description("Product URI string. A unique identifier for the product.")]
        [NotNull]
        string ProductUriString { get; }

        /// <summary>
        /// The Server capabilities supported by the Server.
        /// </summary>
        [Description("The Server capabilities supported by the Server.")]
        [NotNull]
        [ElementsNotNull]
        [InvalidValue(null, typeof(System.ArgumentNullException))]
        StringCollection ServerCapabilities { get; }
    }
}
