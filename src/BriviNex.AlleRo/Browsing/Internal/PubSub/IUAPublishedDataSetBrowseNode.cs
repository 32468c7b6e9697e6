namespace BriviNex.EasyOpc.UA.Browsing.Internal.PubSub;

/// <summary>
/// Represents a tree node that can provide the <see cref="BriviNex.EasyOpc.UA.PubSub.Configuration.UAPublishedDataSetElement"/>
/// object.
/// </summary>
[System.Runtime.InteropServices.ComVisible(false)]
public interface IUAPublishedDataSetBrowseNode
{
    /// <summary>
    /// The name of the published data set.
    /// </summary>
    [System.Diagnostics.CodeAnalysis.DisallowNull]
    string PublishedDataSetName { get; }

    /// <summary>
    /// The folder path to the data set configuration element within the configuration.
    /// </summary>
    [System.Diagnostics.CodeAnalysis.MaybeNull]
    [JetBrains.Annotations.ItemNotNull]
    System.Collections.Generic.List<string> DataSetFolderPath { get; }

    /// <summary>
    /// Gets the <see cref="BriviNex.EasyOpc.UA.PubSub.Configuration.UAPublishedDataSetElement"/> object.
    /// </summary>
    [System.Diagnostics.CodeAnalysis.MaybeNull]
    BriviNex.EasyOpc.UA.PubSub.Configuration.UAPublishedDataSetElement PublishedDataSetElement { get; }

    /// <summary>
    /// Gets the <see cref="BriviNex.EasyOpc.UA.PubSub.Configuration.UAPublishedDataSetSourceElement"/> object.
    /// </summary>
    [return: System.Diagnostics.CodeAnalysis.MaybeNull]
    BriviNex.BaseLib.OperationModel.Generic.ValueResult<BriviNex.EasyOpc.UA.PubSub.Configuration.UAPublishedDataSetSourceElement> GetPublishedDataSetSourceElement();
}
