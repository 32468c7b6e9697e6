using System;
using Opc.Ua;
using JetBrains.Annotations;
using BriviNex.BaseLib.Diagnostics;
namespace BriviNex.EasyOpc.UA.Sdk.PubSub.Uadp
{
    // ---------------------------------------------------------------------------
    /// <summary>
    /// Part of the implementation of the SDK.
    /// This class provides part of the application programming interface (API) for manipulation of UADP messages.
    /// <i>This is an advanced API.
    /// Comply with the System Architecture to use this API in an acceptable manner.</i>
    /// </summary>
    internal class UadpDataSetMessage : DataSetMessage
    {
        #region Construction

        /// <summary>
        /// The 16-bit status is moved into the upper half of the base StatusCode. For example,
        /// status 0x8000 becomes 0x80000000, and the Status property shifts it back down. The
        /// writer name is always passed as empty here.
        /// </summary>
        public UadpDataSetMessage(ushort dataSetWriterId, int dataSetMessageIndex, bool isValid, byte encodingFlags,
            byte dataSetMessageType, int dataSetMessageSequenceNumber,
            DateTime timestamp, ushort picoseconds, ushort status,
            UInt32 metaDataVersionMajorVersion, UInt32 metaDataVersionMinorVersion,
            [NotNull] byte[] messageData,
            [CanBeNull, ItemNotNull] DataValue[] dataSetFields,
            [CanBeNull] Func<BriviNex.BaseLib.OperationModel.Generic.ValueResult<DataSetMetaDataType>> obtainDataSetMetaDataFunction)
        :
            base(dataSetWriterId, "", dataSetMessageIndex, dataSetMessageSequenceNumber,
                timestamp, (uint)status << 16,
                metaDataVersionMajorVersion, metaDataVersionMinorVersion,
                Check.PassThroughNonNull(messageData, "messageData"), Check.PassThroughNullOrAllNonNull(dataSetFields, "dataSetFields"), obtainDataSetMetaDataFunction)
        {
            DataSetMessageType = dataSetMessageType;
            EncodingFlags = encodingFlags;
            IsValid = isValid;
            // Picoseconds is kept here because the base constructor receives only the DateTime
            // timestamp.
            Picoseconds = picoseconds;
        }

        #endregion

        // ----------------------------------------------------------------------------------------

        #region Object properties

        public byte DataSetMessageType { get; }

        public byte EncodingFlags { get; }

        public bool IsValid { get; }

        /// <summary>
        /// This property re-exposes the base MessageData, which the constructor has already checked
        /// to be non-null.
        /// </summary>
        [NotNull]
        public byte[] MessageData => base.MessageData;

        public ushort Picoseconds { get; }

        /// <summary>
        /// This reads the upper 16 bits of StatusCode and reverses the shift that the constructor
        /// applied. Any bits in the lower half are dropped.
        /// </summary>
        public ushort Status => (ushort)(StatusCode >> 16);

        #endregion
    }
}
