/*
 * Holds a discovery announcement with one writer ID, its data set metadata and a status code. Each
 * value is stored as passed to the constructor and exposed through a read-only property.
 */
using System.Diagnostics;
using JetBrains.Annotations;
using Opc.Ua;

namespace BriviNex.EasyOpc.UA.Sdk.PubSub.MessageMappings.Uadp
{
    [DebuggerNonUserCode]
    internal class UadpDataSetMetaDataMessage: UadpDiscoveryAnnouncementMessage
    {
        public UadpDataSetMetaDataMessage(ushort dataSetWriterId, [CanBeNull] DataSetMetaDataType metaData, StatusCode statusCode)
        {
            DataSetWriterId = dataSetWriterId;
            MetaData = metaData;
            StatusCode = statusCode;
        }

        public ushort DataSetWriterId { get; }
        /// <summary>
        /// Null is accepted, and nothing here checks it against StatusCode.
        /// </summary>
        [CanBeNull]
        public DataSetMetaDataType MetaData { get; }
        public StatusCode StatusCode { get; }
    }
}
