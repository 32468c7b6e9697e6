#region Using Directives

using System.ComponentModel;
using System.Runtime.InteropServices;

using JetBrains.Annotations;

using BriviNex.BaseLib.Annotations;
using BriviNex.BaseLib.ComponentModel.Internal;

#endregion

namespace BriviNex.EasyOpc.UA.PubSub
{
    /// <summary>
    /// The kinds of OPC UA PubSub resolvers.
    /// </summary>
    [ComVisible(true)]
    [Guid("0C8800DB-E907-4F63-AB82-57EE28F02A44")]
    [Designable]
    [DisplayName2("OPC UA PubSub Resolver Kind")]
    [Description("The kinds of OPC UA PubSub resolvers.")]
    public enum UAPubSubResolverKind
    {
        /// <summary>
        /// No PubSub resolver. Enum value is <c>0</c>.
        /// </summary>
        [DisplayName2("None")]
        [Description("No PubSub resolver. Enum value is 0.")]
        None = 0,

        /// <summary>
        /// A PubSub resolver that uses the PubSub discovery mechanism. Enum value is <c>1</c>.
        /// </summary>
        [DisplayName2("PubSub Discovery")]
        [Description("A PubSub resolver that uses the PubSub discovery mechanism. Enum value is 1.")]
        PubSubDiscovery = 1,

        /// <summary>
        /// A PubSub resolver that uses a publisher configuration residing in an OPC UA server. Enum value is <c>2</c>.
        /// </summary>
        [DisplayName2("Publisher Endpoint")]
        [Description("A PubSub resolver that uses a publisher configuration residing in an OPC UA server. Enum value is 2.")]
        PublisherEndpoint = 2,

        /// <summary>
        /// A PubSub resolver based on a file that contains the publisher configuration. Enum value is <c>3</c>.
        /// </summary>
        [DisplayName2("Publisher File")]
        [Description("A PubSub resolver based on a file that contains the publisher configuration. Enum value is 3.")]
        PublisherFile = 3,
    }
}
