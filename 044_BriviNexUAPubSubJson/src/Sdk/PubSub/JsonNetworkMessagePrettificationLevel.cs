using System.ComponentModel;

using JetBrains.Annotations;

using BriviNex.BaseLib.Annotations;
using BriviNex.BaseLib.ComponentModel.Internal;
using BriviNex.UAPubSubJson.Internal;

namespace BriviNex.UAPubSubJson.Sdk.PubSub
{
    /// <summary>
    /// Specifies a prettification level for JSON-encoded network messages.
    /// </summary>
    [PublicAPI]
    [DisplayName2("JSON Network Message Prettification Level")]
    [Designable]
    public enum JsonNetworkMessagePrettificationLevel
    {
        /// <summary>
        /// The JSON network message is not prettified.
        /// </summary>
        [DisplayName2("None")]
        [Description("The JSON network message is not prettified.")]
        None = 0,

        /// <summary>
        /// The message is prettified to the network message level.
        /// </summary>
        [DisplayName2("Network Message")]
        [Description("The message is prettified to the network message level.")]
        NetworkMessage = 1,

        /// <summary>
        /// The message is prettified to the network message data level.
        /// </summary>
        [DisplayName2("Network Message Data")]
        [Description("The message is prettified to the network message data level.")]
        NetworkMessageData = 2,

        /// <summary>
        /// The message is prettified to the dataset message level.
        /// </summary>
        [DisplayName2("DataSet Message")]
        [Description("The message is prettified to the dataset message level.")]
        DataSetMessage = 3,

        /// <summary>
        /// The message is prettified to the dataset message data level.
        /// </summary>
        [DisplayName2("DataSet Message Data")]
        [Description("The message is prettified to the dataset message data level.")]
        DataSetMessageData = 4,
    }
}
