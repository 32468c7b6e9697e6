/*
 * Combinable flags, one bit per reason a UADP network message is rejected; for example, Version
 * plus Security gives 0x81.
 */
using System;

namespace BriviNex.EasyOpc.UA.Sdk.PubSub.MessageMappings.Uadp
{
[Flags]
enum UadpNetworkMessageRejectionReasons
{
    None = 0,
    Version = 0x1,
    Chunked = 0x2,
    NetworkMessageType = 0x4,
    PublisherId = 0x8,
    DataSetClassId = 0x10,
    Group = 0x20,
    PromotedFields = 0x40,
    Security = 0x80,
}

}
