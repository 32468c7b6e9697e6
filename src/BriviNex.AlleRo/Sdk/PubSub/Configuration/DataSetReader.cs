/*
 * Wraps a DataSetReaderDataType as a PubSub configuration component that may have a parent. The
 * constructor null-checks the data and takes the base's initial enabled value from its Enabled
 * property.
 */
using JetBrains.Annotations;
using Opc.Ua;
using BriviNex.BaseLib.Diagnostics;
using System.Runtime.InteropServices;

namespace BriviNex.EasyOpc.UA.Sdk.PubSub.Configuration;

/// <summary>
/// Client toolkit Publish-Subscribe data set reader configuration object.
/// </summary>
[CLSCompliant(false)]
[ComVisible(false)]
public class DataSetReader([CanBeNull] PubSubComponent parent, [NotNull] DataSetReaderDataType dataSetReaderData)
    : PubSubObject<DataSetReaderDataType>(
        parent, dataSetReaderData.PassThroughNonNull(nameof(dataSetReaderData)), dataSetReaderData.PassThroughNonNull(nameof(dataSetReaderData)).Enabled)

{    
    //
    // Protected methods - PubSubComponent implementation
    //

    /// <inheritdoc/>
    protected internal override bool GetEnabled()
    {
        // Reads Data rather than a private field, so there is only one enabled value to keep in
        // step.
        return Data.Enabled;
    }

    /// <inheritdoc/>
    protected internal override void SetEnabled(bool enabled)
    {
        Data.Enabled = enabled;
    }
}
