using JetBrains.Annotations;
using Opc.Ua;

namespace BriviNex.EasyOpc.UA.Sdk.PubSub.Uadp;

/// <summary>
/// UadpDataSetMetaDataAnnouncementMessage.
/// </summary>
class UadpDataSetMetaDataAnnouncementMessage : UadpDiscoveryAnnouncementMessage
{
    /// <summary>
    /// Initializes a new instance of the <see cref="UadpDataSetMetaDataAnnouncementMessage"/> class.
    /// </summary>
    /// <param name="sequenceNumber">Sequence number.</param>
    /// <param name="dataSetWriterId">Data set writer ID.</param>
    /// <param name="metaData">Meta data.</param>
    /// <param name="statusCode">Status code.</param>
    public UadpDataSetMetaDataAnnouncementMessage(
        ushort sequenceNumber,
        ushort dataSetWriterId,
        [CanBeNull] DataSetMetaDataType? metaData,
        StatusCode statusCode)
        : base(2, sequenceNumber)
    {
        // Type 2 is passed to the base; the metadata may be null.
        DataSetWriterId = dataSetWriterId;
        MetaData = metaData;
        StatusCode = statusCode;
    }

    /// <summary>
    /// Gets the data set writer ID.
    /// </summary>
    public ushort DataSetWriterId { get; }

    /// <summary>
    /// Gets the meta data.
    /// </summary>
    [CanBeNull]
    public DataSetMetaDataType? MetaData { get; }

    /// <summary>
    /// Gets the status code.
    /// </summary>
    public StatusCode StatusCode { get; }
}
