using System.ComponentModel;

using BriviNex.BaseLib.ComponentModel.Internal;

namespace BriviNex.UAPubSubJson.Sdk.PubSub
{
    /// <summary>
    /// Specifies a DataSet message type.
    /// </summary>
    public enum JsonDataSetMessageType
    {
        /// <summary>
        /// Key frame message type. A key frame DataSetMessage includes values for all fields of the DataSet.
        /// </summary>
        [DisplayName2("Key Frame")]
        [Description("Key frame message type. A key frame DataSetMessage includes values for all fields of the DataSet.")]
        KeyFrame = 0,

        /// <summary>
        /// Delta frame message type. A delta frame DataSetMessage only contains the subset that changed since the previous DataSetMessage.
        /// </summary>
        [DisplayName2("Delta Frame")]
        [Description("Delta frame message type. A delta frame DataSetMessage only contains the subset that changed since the previous DataSetMessage.")]
        DeltaFrame = 1,

        /// <summary>
        /// Event message type. A DataSet is collected from a list of Event fields.
        /// </summary>
        [DisplayName2("Event")]
        [Description("Event message type. A DataSet is collected from a list of Event fields.")]
        Event = 2,

        /// <summary>
        /// Keep-alive message type. When no DataSetMessages are sent for a configured time period, a keep alive DataSetMessage is sent to signal the Subscribers that the Publisher is still alive. Keep-alive messages are DataSetMessages without any Payload field.
        /// </summary>
        [DisplayName2("Keep-alive")]
        [Description("Keep-alive message type. When no DataSetMessages are sent for a configured time period, a keep alive DataSetMessage is sent to signal the Subscribers that the Publisher is still alive. Keep-alive messages are DataSetMessages without any Payload field.")]
        KeepAlive = 3,
    }
}
