/*
 * Supplies the writer-side settings that the JSON dataset message generator asks for, reading them
 * from the connection, writer group and dataset writer configuration given at construction.
 */
using System;

using JetBrains.Annotations;

using BriviNex.EasyOpc.UA.Sdk.PubSub.Json;

namespace BriviNex.EasyOpc.UA.Toolkit.PubSub.Sdk.Json
{
    internal class ToolkitJsonDataSetMessageGeneratorCallbacks : IJsonDataSetMessageGeneratorCallbacks
    {
        [NotNull]
        private readonly Opc.Ua.WriterGroupDataType _writerGroupData;

        public ToolkitJsonDataSetMessageGeneratorCallbacks([NotNull] Opc.Ua.PubSubConnectionDataType pubSubConnectionData,
            [NotNull] Opc.Ua.WriterGroupDataType writerGroupData,
            [NotNull] Opc.Ua.JsonDataSetWriterMessageDataType jsonDataSetWriterMessageData)
        {
            PubSubConnectionData = pubSubConnectionData;
            _writerGroupData = writerGroupData;
            JsonDataSetWriterMessageData = jsonDataSetWriterMessageData;
        }

        [NotNull]
        protected Opc.Ua.PubSubConnectionDataType PubSubConnectionData { get; }

        [NotNull]
        protected Opc.Ua.JsonDataSetWriterMessageDataType JsonDataSetWriterMessageData { get; }

        /// <summary>
        /// The configured mask value is passed unchanged into the SDK enum through int.
        /// </summary>
        public Opc.Ua.JsonDataSetMessageContentMask DataSetMessageContentMask =>
            (Opc.Ua.JsonDataSetMessageContentMask) (int) JsonDataSetWriterMessageData.DataSetMessageContentMask;

        /// <summary>
        /// A negative keep-alive time yields -1. Otherwise the period is the keep-alive time minus
        /// the publishing interval, never below 0: 5000 and 1000 give 4000, while 500 and 1000 give
        /// 0.
        /// </summary>
        public virtual double KeepAlivePeriod
        {
            get
            {
                double keepAliveTime = _writerGroupData.KeepAliveTime;
                if (keepAliveTime < 0)
                    return -1;
                return Math.Max(keepAliveTime - _writerGroupData.PublishingInterval, 0);
            }
        }

        public object PublisherId => PubSubConnectionData.PublisherId.Value;

        public string WriterGroupName => _writerGroupData.Name;
    }
}
