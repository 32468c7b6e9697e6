namespace BriviNex.EasyOpc.UA.Browsing.Internal.PubSub;

/// <summary>
/// Represents a tree node that can provide the <see cref="BriviNex.EasyOpc.UA.PubSub.Configuration.UADataSetMetaData"/> object.
/// </summary>
[System.Runtime.InteropServices.ComVisible(false)]
public interface IUADataSetMetaDataBrowseNode
{
    /// <summary>
    /// Gets the data set metadata according to all information that is has. Note that not always all metadata is available.
    /// </summary>
    [JetBrains.Annotations.NotNull]
    BriviNex.BaseLib.OperationModel.Generic.ValueResult<BriviNex.EasyOpc.UA.PubSub.Configuration.UADataSetMetaData> GetDataSetMetaData();
    
    /// <summary>
    /// Gets the <see cref="UAPubSubConfigurationBrowseNode"/> that refers to the PubSub configuration that this data
    /// <see cref="UADataSetWriterBrowseNode"/> belongs to.
    /// </summary>
    [System.Diagnostics.CodeAnalysis.MaybeNull]
    IUAPubSubConfigurationBrowseNode PubSubConfigurationBrowseNode { get; set; }

    /// <summary>
    /// Data set writer associated with the metadata.
    /// </summary>
    [System.Diagnostics.CodeAnalysis.MaybeNull]
    IUADataSetWriterBrowseNode DataSetWriterBrowseNode { get; }

    /// <summary>
    /// Published data set associated with the metadata.
    /// </summary>
    [System.Diagnostics.CodeAnalysis.MaybeNull]
    IUAPublishedDataSetBrowseNode PublishedDataSetBrowseNode { get; }
}
