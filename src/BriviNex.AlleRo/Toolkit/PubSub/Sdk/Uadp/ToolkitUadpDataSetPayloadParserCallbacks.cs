/*
 * Filters the dataset messages in a received payload for one dataset reader. Writer IDs and
 * metadata versions are checked against the reader's configuration, where zero means any. Status
 * values and dataset message types are always accepted. In capture mode, field data is left
 * undecoded.
 */
using Opc.Ua;

using BriviNex.EasyOpc.UA.Sdk.PubSub.Uadp;

namespace BriviNex.EasyOpc.UA.Toolkit.PubSub.Sdk.Uadp;

// ----------------------------------------------------------------------------

internal class ToolkitUadpDataSetPayloadParserCallbacks : IUadpDataSetPayloadParserCallbacks
{
    public ToolkitUadpDataSetPayloadParserCallbacks([NotNull] DataSetReaderDataType dataSetReaderData, bool captureMode)
    {
        DataSetReaderData = dataSetReaderData;
        // Capture mode skips decoding of dataset field values.
        ShouldParseDataSetDataFields = !captureMode;
    }

    [NotNull]
    protected DataSetReaderDataType DataSetReaderData { get; }

    /// <inheritdoc />
    [MustUseReturnValue]
    public override string ToString()
    {
        return DataSetReaderData.Name ?? "";
    }

    /// <inheritdoc/>
    public bool ShouldParseDataSetDataFields { get; }

    /// <inheritdoc/>
    public virtual bool AcceptMetaDataVersion(ushort dataSetWriterId, uint majorVersion, uint minorVersion, bool mayAcceptMoreFields)
    {
        // Missing metadata or a missing configuration version counts as 0, which disables that
        // check.
        var majorVersionLimit = DataSetReaderData.DataSetMetaData?.ConfigurationVersion?.MajorVersion ?? 0;
        var minorVersionLimit = DataSetReaderData.DataSetMetaData?.ConfigurationVersion?.MinorVersion ?? 0;

        if (majorVersionLimit != 0 && majorVersion != majorVersionLimit)
            return false;

        if (minorVersionLimit == 0)
            return true;
        
        // For example, with a configured minor version of 10, mayAcceptMoreFields true accepts 12
        // and rejects 9, while false accepts only 10.
        return mayAcceptMoreFields ? minorVersion >= minorVersionLimit : minorVersion == minorVersionLimit;
    }

    /// <inheritdoc/>
    public virtual bool AcceptDataSetWriterId(ushort dataSetWriterId)
    {
        // Zero in the configuration accepts any writer. Otherwise the IDs must match exactly.
        return DataSetReaderData.DataSetWriterId == 0 || dataSetWriterId == DataSetReaderData.DataSetWriterId;
    }

    /// <inheritdoc/>
    public bool AcceptStatus(ushort dataSetWriterId, ushort status)
    {
        return true;
    }

    /// <inheritdoc/>
    public virtual bool AcceptDataSetMessageType(byte dataSetMessageType)
    {
        return true;
    }
}

// ----------------------------------------------------------------------------
