/*
 * Carries the header values and the still-encoded payload bytes of a single UADP data set message.
 * All values are set once by the constructor and exposed through get-only properties.
 * UadpKeepAliveMessageProcessor reads MessageData by wrapping it in a read-only MemoryStream and
 * passing that stream to its parser. The payload is therefore decoded only by whichever processor
 * handles the message.
 */
using System;

namespace BriviNex.EasyOpc.UA.Sdk.PubSub.MessageMappings.Uadp
{
    internal class UadpDataSetMessage
    {
        ///// <summary>
        ///// Constructor.
        ///// </summary>
        public UadpDataSetMessage(ushort dataSetWriterId, int dataSetMessageIndex, bool isValid, byte encodingFlags,
           byte dataSetMessageType, int dataSetMessageSequenceNumber, DateTime timestamp, ushort picoseconds, ushort status,
           uint configurationVersionMajorVersion, uint configurationVersionMinorVersion, [global::JetBrains.Annotations.NotNullAttribute] byte[] messageData)
        {
            ConfigurationVersionMajorVersion = configurationVersionMajorVersion;
            ConfigurationVersionMinorVersion = configurationVersionMinorVersion;
            DataSetMessageIndex = dataSetMessageIndex;
            DataSetMessageSequenceNumber = dataSetMessageSequenceNumber;
            DataSetMessageType = dataSetMessageType;
            DataSetWriterId = dataSetWriterId;
            EncodingFlags = encodingFlags;
            IsValid = isValid;
            // Stored without copying, so a stream built over MessageData later reads the caller's
            // array itself.
            MessageData = messageData;
            Picoseconds = picoseconds;
            Status = status;
            Timestamp = timestamp;
        }

        public uint ConfigurationVersionMajorVersion
        {
            get;
        }

        public uint ConfigurationVersionMinorVersion
        {
            get;
        }

        public int DataSetMessageIndex
        {
            get;
        }

        public int DataSetMessageSequenceNumber
        {
            get;
        }

        public byte DataSetMessageType
        {
            get;
        }

        public ushort DataSetWriterId
        {
            get;
        }

        public byte EncodingFlags
        {
            get;
        }

        public bool IsValid
        {
            get;
        }

        [global::JetBrains.Annotations.NotNullAttribute]
        public byte[] MessageData
        {
            get;
        }

        public ushort Picoseconds
        {
            get;
        }

        public ushort Status
        {
            get;
        }

        public DateTime Timestamp
        {
            get;
        }
    }
}
