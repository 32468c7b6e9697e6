/*
 * Wraps a DataSetWriterDataType as a PubSub configuration component that may have a parent. The
 * constructor null-checks the data and starts the base's enabled value from its Enabled property.
 */
using JetBrains.Annotations;
using Opc.Ua;
using BriviNex.BaseLib.Diagnostics;
using System.Runtime.InteropServices;

namespace BriviNex.EasyOpc.UA.Sdk.PubSub.Configuration;

/// <summary>
/// Client toolkit Publish-Subscribe data set writer configuration object.
/// </summary>
[CLSCompliant(false)]
[ComVisible(false)]
public class DataSetWriter([CanBeNull] PubSubComponent parent, [NotNull] DataSetWriterDataType dataSetWriterData)
    : PubSubObject<DataSetWriterDataType>(
        parent, dataSetWriterData.PassThroughNonNull(nameof(dataSetWriterData)), dataSetWriterData.PassThroughNonNull(nameof(dataSetWriterData)).Enabled)
{
    //
    // Protected methods - PubSubComponent implementation
    //

    /// <inheritdoc/>
    protected internal override bool GetEnabled()
    {
        return Data.Enabled;
    }

    /// <inheritdoc/>
    protected internal override void SetEnabled(bool enabled)
    {
        // Writes straight into Data, so the data object holds the only copy of the flag.
        Data.Enabled = enabled;
    }
}
