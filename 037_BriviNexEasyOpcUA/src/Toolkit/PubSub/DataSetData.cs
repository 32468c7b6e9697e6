/*
 * Holds the decoded content of one PubSub dataset message as read-only properties, together with
 * the header fields of the network message that delivered it. The public constructor stores each
 * argument as it is given. The internal constructor fills the same properties from a UADP network
 * message and one of its dataset messages, and derives the status code and configuration version
 * on the way.
 */
using System;
using System.Collections.Generic;
using System.Runtime.CompilerServices;
using JetBrains.Annotations;
using BriviNex.BaseLib.Diagnostics;
using BriviNex.EasyOpc.UA.Sdk.PubSub.MessageMappings.Uadp;
using Opc.Ua;

namespace BriviNex.EasyOpc.UA.Toolkit.PubSub
{
    [CLSCompliant(false)]
    internal class DataSetData
    {
        [NotNull]
        public ConfigurationVersionDataType ConfigurationVersion { get; }
        public Guid DataSetClassId { get; }
        [CanBeNull]
        public DataSetMetaDataType DataSetMetaData { get; }
        public ushort DataSetWriterId { get; }
        [CanBeNull]
        public Dictionary<ushort, DataValue> DataValuesByIndex { get; }
        [CanBeNull]
        public Dictionary<string, DataValue> DataValuesByName { get; }
        public uint GroupVersion { get; }
        public ushort Picoseconds { get; }
        [CanBeNull]
        public object PublisherId { get; }
        public StatusCode StatusCode { get; }
        public DateTime Timestamp { get; }
        public ushort WriterGroupId { get; }

        /// <summary>
        /// Assigns the arguments without checks or copies. The dictionaries and metadata object
        /// stay shared with the caller, and either dictionary may be null.
        /// </summary>
        public DataSetData([CanBeNull] object publisherId, Guid dataSetClassId, ushort writerGroupId, uint groupVersion, ushort dataSetWriterId, DateTime timestamp, ushort picoseconds, StatusCode statusCode,
                           [NotNull] ConfigurationVersionDataType configurationVersion,
                           [CanBeNull] DataSetMetaDataType dataSetMetaData,
                           [CanBeNull] Dictionary<ushort, DataValue> dataValuesByIndex,
                           [CanBeNull] Dictionary<string, DataValue> dataValuesByName)
        {
            ConfigurationVersion = configurationVersion;
            DataSetClassId = dataSetClassId;
            DataSetMetaData = dataSetMetaData;
            DataSetWriterId = dataSetWriterId;
            DataValuesByIndex = dataValuesByIndex;
            DataValuesByName = dataValuesByName;
            GroupVersion = groupVersion;
            Picoseconds = picoseconds;
            PublisherId = publisherId;
            StatusCode = statusCode;
            Timestamp = timestamp;
            WriterGroupId = writerGroupId;
        }

        /// <summary>
        /// The network message supplies the publisher, dataset class, writer group and group
        /// version. The dataset message supplies the writer id, timestamp, picoseconds, status and
        /// configuration version. The ushort-keyed dictionary fills DataValuesByIndex, and
        /// DataValuesByName stays null. The 16-bit status moves into the upper half of the 32-bit
        /// StatusCode, so 0x8000 becomes 0x80000000. Arguments are evaluated left to right, so the
        /// PassThroughNonNull call on uadpDataSetMessage runs before its Timestamp and Picoseconds
        /// are read.
        /// </summary>
        internal DataSetData([NotNull] UadpNetworkMessage uadpNetworkMessage, [NotNull] UadpDataSetMessage uadpDataSetMessage,
                             [CanBeNull] DataSetMetaDataType dataSetMetaData, [NotNull] Dictionary<ushort, DataValue> dataValuesByName)
            : this(Check.PassThroughNonNull(uadpNetworkMessage, nameof(uadpNetworkMessage)).PublisherId,
                   Check.PassThroughNonNull(uadpNetworkMessage, nameof(uadpNetworkMessage)).DataSetClassId,
                   Check.PassThroughNonNull(uadpNetworkMessage, nameof(uadpNetworkMessage)).WriterGroupId,
                   Check.PassThroughNonNull(uadpNetworkMessage, nameof(uadpNetworkMessage)).GroupVersion,
                   Check.PassThroughNonNull(uadpDataSetMessage, nameof(uadpDataSetMessage)).DataSetWriterId,
                   uadpDataSetMessage.Timestamp,
                   uadpDataSetMessage.Picoseconds,
                   (StatusCode) ((uint) uadpDataSetMessage.Status << 16),
                   new ConfigurationVersionDataType()
                   {
                       MajorVersion = Check.PassThroughNonNull(uadpDataSetMessage, nameof(uadpDataSetMessage)).ConfigurationVersionMajorVersion,
                       MinorVersion = Check.PassThroughNonNull(uadpDataSetMessage, nameof(uadpDataSetMessage)).ConfigurationVersionMinorVersion
                   },
                   dataSetMetaData,
                   Check.PassThroughNonNull(dataValuesByName, nameof(dataValuesByName)),
                   null)
        {
        }
    }
}
