using System.ComponentModel;

using BriviNex.BaseLib.Annotations;
using BriviNex.BaseLib.ComponentModel.Internal;

namespace BriviNex.UAPubSubJson.Sdk.PubSub
{
    /// <summary>
    /// Determines the level by which a JSON message is prettified.
    /// </summary>
    [Designable(true)]
    [DisplayName2(@"JSON Message Prettification Level")]
    public enum JsonMessagePrettificationLevel
    {
        /// <summary>
        /// The JSON message is not prettified.
        /// </summary>
        [Description("The JSON message is not prettified.")]
        [DisplayName2(@"None")]
        None,

        /// <summary>
        /// The message is prettified to the network message level.
        /// </summary>
        [Description("The message is prettified to the network message level.")]
        [DisplayName2(@"Network Message")]
        NetworkMessage,

        /// <summary>
        /// The message is prettified to the network message data level.
        /// </summary>
        [Description("The message is prettified to the network message data level.")]
        [DisplayName2(@"Network Message Data")]
        NetworkMessageData,

        /// <summary>
        /// The message is prettified to the dataset message level.
        /// </summary>
        [Description("The message is prettified to the dataset message level.")]
        [DisplayName2(@"DataSet Message")]
        DataSetMessage,

        /// <summary>
        /// The message is prettified to the dataset message data level.
        /// </summary>
        [Description("The message is prettified to the dataset message data level.")]
        [DisplayName2(@"DataSet Message Data")]
        DataSetMessageData,
    }
}
