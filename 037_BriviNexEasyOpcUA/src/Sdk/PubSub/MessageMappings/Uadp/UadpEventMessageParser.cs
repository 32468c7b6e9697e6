/*
 * Decodes a UADP event message body into an array of DataValues, one per encoded field. Encoding
 * flags other than zero are rejected before anything is read. Each field goes through
 * ParseVariantField with the same timestamp, picoseconds and status taken from the arguments. The
 * first failing field ends the parse.
 */
using JetBrains.Annotations;
using System;
using System.IO;
using Opc.Ua;
using BriviNex.BaseLib.Extensions.Internal;
using BriviNex.BaseLib.OperationModel;
using BriviNex.BaseLib.OperationModel.Generic;
using BriviNex.BaseLib.Portable;
using BriviNex.EasyOpc.UA.Sdk.Utilities;

namespace BriviNex.EasyOpc.UA.Sdk.PubSub.MessageMappings.Uadp
{
    internal class UadpEventMessageParser : UadpDataSetMessageParser
    {
        [NotNull]
        public ValueResult<UadpEventMessage> Parse(byte encodingFlags, DateTime timestamp, ushort picoseconds, UInt16 status, [NotNull] Stream stream)
        {
            // Only 0 is accepted; flags of 1 fail at once and leave the stream unread.
            if (encodingFlags != 0)
            {
                return ValueResult.Failure<UadpEventMessage>(new CustomException(
                    $"Invalid encoding flags ({encodingFlags}) in UADP event message."));
            }

            var decoder = new BinaryDecoder(stream, ServiceMessageContext);
            try
            {
                // The count is unsigned 16-bit, so 0 to 65535 entries; 0 yields an empty array and
                // success.
                UInt16 numberOfEntries = decoder.ReadUInt16(null);
                DataValue[] dataValues = new DataValue[numberOfEntries];
                for (int index = 0; index < numberOfEntries; index++)
                {
                    ValueResult<DataValue> entryResult = ParseVariantField(timestamp, picoseconds, status, decoder);
                    // The failure is returned as this method's result type, and the remaining
                    // fields stay unread.
                    if (!entryResult.Succeeded)
                        return ValueResult.FromFailed<UadpEventMessage>(entryResult);
                    dataValues[index] = entryResult.Value;
                }
                return ValueResult.Success(new UadpEventMessage(dataValues));
            }
            catch (Exception exception)
            {
                if (exception.IsExpectedException())
                {
                    // A short stream means the field count promised more entries than the bytes
                    // hold.
                    if (exception is EndOfStreamException)
                        exception.AddDetail("This may indicate a malformed UADP event message.");
                    return ValueResult.Failure<UadpEventMessage>(exception);
                }
                throw;
            }
        }
    }
}
