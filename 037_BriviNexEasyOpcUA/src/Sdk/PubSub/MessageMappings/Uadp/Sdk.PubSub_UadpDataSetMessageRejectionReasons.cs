/*
 * Combinable flags, one bit per reason a UADP dataset message is rejected; for example,
 * SequenceNumber plus Status gives 0x28.
 */
using System;

namespace BriviNex.EasyOpc.UA.Sdk.PubSub.MessageMappings.Uadp
{
[Flags]
enum UadpDataSetMessageRejectionReasons
{
    None = 0,
    DataSetWriterId = 0x1,
    IsValid = 0x2,
    DataSetMessageType = 0x4,
    SequenceNumber = 0x8,
    Ordering = 0x10,
    Status = 0x20,
    ConfigurationVersion = 0x40,
}

}
