/*
 * Announcement that holds a writer group configuration, a list of writer IDs and a list of status
 * codes, all set once in the constructor.
 */
using System.Diagnostics;
using JetBrains.Annotations;
using Opc.Ua;

namespace BriviNex.EasyOpc.UA.Sdk.PubSub.MessageMappings.Uadp
{
    [DebuggerNonUserCode]
    internal class UadpDataSetWriterConfigurationMessage : UadpDiscoveryAnnouncementMessage
    {
        /// <summary>
        /// No null or length checks are made, so the NotNull hints are not enforced. The
        /// collections are kept as the caller's instances, so the caller's later changes show
        /// through.
        /// </summary>
        public UadpDataSetWriterConfigurationMessage([NotNull] UInt16Collection dataSetWriterIds,
            [NotNull] WriterGroupDataType dataSetWriterConfig, [NotNull] StatusCodeCollection statusCodes)
        {
            DataSetWriterConfig = dataSetWriterConfig;
            DataSetWriterIds = dataSetWriterIds;
            StatusCodes = statusCodes;
        }

        [NotNull]
        public WriterGroupDataType DataSetWriterConfig { get; }
        [NotNull]
        public UInt16Collection DataSetWriterIds { get; }
        [NotNull]
        public StatusCodeCollection StatusCodes { get; }
    }
}
