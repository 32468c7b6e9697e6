/*
 * Flags naming why a parsed JSON network message was rejected; values combine bitwise.
 */
using System;

namespace BriviNex.UAPubSubJson.Sdk.PubSub
{
    [Flags]
    internal enum JsonNetworkMessageRejectionReasons
    {
        None = 0,

        MessageType = 1,

        PublisherId = 1 << 1,

        DataSetClassId = 1 << 2,
    }
}
