using JetBrains.Annotations;
using Opc.Ua;

namespace BriviNex.EasyOpc.UA.Sdk.PubSub.Uadp;

/// <summary>
/// UadpDataSetWriterConfigurationAnnouncementMessage.
/// </summary>
class UadpDataSetWriterConfigurationAnnouncementMessage : UadpDiscoveryAnnouncementMessage
{
    /// <summary>
    /// Initializes a new instance of the <see cref="UadpDataSetWriterConfigurationAnnouncementMessage"/> class.
    /// </summary>
    /// <param name="sequenceNumber">Sequence number.</param>
    /// <param name="dataSetWriterIds">Data set writer IDs.</param>
    /// <param name="dataSetWriterConfig">Data set writer config.</param>
    /// <param name="statusCodes">Status codes.</param>
    public UadpDataSetWriterConfigurationAnnouncementMessage(
        ushort sequenceNumber,
        [NotNull] UInt16Collection dataSetWriterIds,
        [NotNull] WriterGroupDataType dataSetWriterConfig,
        [NotNull] StatusCodeCollection statusCodes)
        : base(3, sequenceNumber)
    {
        // Type 3 is passed to the base; writer IDs and status codes are stored as given, without
        // checking whether their counts agree.
        DataSetWriterConfig = dataSetWriterConfig;
        DataSetWriterIds = dataSetWriterIds;
        StatusCodes = statusCodes;
    }

    /// <summary>
    /// Gets the data set writer configuration.
    /// </summary>
    [NotNull]
    public WriterGroupDataType DataSetWriterConfig { get; }

    /// <summary>
    /// Gets the data set writer IDs.
    /// </summary>
    [NotNull]
    public UInt16Collection DataSetWriterIds { get; }

    /// <summary>
    /// Gets the status codes.
    /// </summary>
    [NotNull]
    public StatusCodeCollection StatusCodes { get; }
}
