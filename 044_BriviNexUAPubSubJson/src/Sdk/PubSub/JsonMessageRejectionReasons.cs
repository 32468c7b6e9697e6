using System;

namespace BriviNex.UAPubSubJson.Sdk.PubSub
{
    /// <summary>
    /// Lists reasons for a JSON-encoded message being rejected.
    /// </summary>
    [Flags]
    public enum JsonMessageRejectionReasons
    {
        /// <summary>
        /// Flags with one bit per reason; None is zero.
        /// </summary>
        None = 0,
        Origin = 1 << 0,
        MessageType = 1 << 1,
        PublisherId = 1 << 2,
        DataSetClassId = 1 << 3,
    }
}
