using System;

namespace BriviNex.UAPubSubJson.Sdk.PubSub
{
    /// <summary>
    /// Lists reasons for a DataSet message being rejected.
    /// </summary>
    [Flags]
    public enum JsonDataSetMessageRejectionReasons
    {
        /// <summary>
        /// Each reason has its own bit so that several reasons can be combined; None (zero) means
        /// no reason is set.
        /// </summary>
        None = 0,
        DataSetIndex = 1 << 0,
        DataSetWriterId = 1 << 1,
        DataSetMessageType = 1 << 2,
        MetaDataVersion = 1 << 3,
        Status = 1 << 4,
        DataSetWriterName = 1 << 5,
    }
}
