/*
 * Exposes one dataset writer's UADP settings to the dataset message generator and formatter. The
 * configured size, content mask, dataset offset and network message number come from the writer's
 * UADP message settings, and the writer ID comes from the writer itself. Data values pass to
 * formatting unchanged. All members read the objects given to the constructor, so later changes to
 * those objects show up on the next read.
 */
using Opc.Ua;

using BriviNex.BaseLib.OperationModel;
using BriviNex.BaseLib.OperationModel.Generic;
using BriviNex.EasyOpc.UA.Sdk.PubSub.Uadp;

namespace BriviNex.EasyOpc.UA.Toolkit.PubSub.Sdk.Uadp;

// ----------------------------------------------------------------------------

internal class ToolkitUadpDataSetMessageDataGeneratorCallbacks : IUadpDataSetMessageDataGeneratorCallbacks, IUadpDataSetMessageFormatterCallbacks
{
    [NotNull]
    private readonly DataSetWriterDataType _dataSetWriterData;

    public ToolkitUadpDataSetMessageDataGeneratorCallbacks([NotNull] DataSetWriterDataType dataSetWriterData,
        [NotNull] UadpWriterGroupMessageDataType uadpWriterGroupMessageData,
        [NotNull] UadpDataSetWriterMessageDataType uadpDataSetWriterMessageData)
    {
        DataSetWriterMessageData = uadpDataSetWriterMessageData;
        _dataSetWriterData = dataSetWriterData;
        WriterGroupMessageData = uadpWriterGroupMessageData;
    }

    /// <inheritdoc/>
    public virtual ushort ConfiguredSize => DataSetWriterMessageData.ConfiguredSize;

    /// <inheritdoc/>
    public virtual UadpDataSetMessageContentMask DataSetMessageContentMask =>
        (UadpDataSetMessageContentMask)(int)DataSetWriterMessageData.DataSetMessageContentMask;

    /// <inheritdoc/>
    public virtual ushort DataSetOffset => DataSetWriterMessageData.DataSetOffset;

    /// <inheritdoc/>
    public virtual ushort DataSetWriterId => _dataSetWriterData.DataSetWriterId;

    /// <inheritdoc/>
    public virtual ushort NetworkMessageNumber => DataSetWriterMessageData.NetworkMessageNumber;

    /// <inheritdoc/>
    public ValueResult<DataValue> ConvertDataValueForFormatting(DataValue dataValue,
        DataSetMetaDataType? dataSetMetaData, bool rawDataRepresentation)
    {
        // No conversion takes place. The metadata and rawDataRepresentation are ignored, and the
        // formatter receives exactly the value given.
        return ValueResult.Success(dataValue);
    }

    [NotNull]
    protected UadpDataSetWriterMessageDataType DataSetWriterMessageData { get; }

    [NotNull]
    protected UadpWriterGroupMessageDataType WriterGroupMessageData { get; }
}

// ----------------------------------------------------------------------------
