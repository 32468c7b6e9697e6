namespace BriviNex.EasyOpc.UA.Browsing.Internal.PubSub;

/// <summary>
/// Represents a tree node that can provide the <see cref="UADataSetWriterDescriptor"/> and
/// <see cref="BriviNex.EasyOpc.UA.PubSub.Configuration.UADataSetWriterElement"/> objects.
/// </summary>
[System.Runtime.InteropServices.ComVisible(false)]
public interface IUADataSetWriterBrowseNode
{
    /// <summary>
    /// Gets the <see cref="UADataSetWriterDescriptor"/> object.
    /// </summary>
    [System.Diagnostics.CodeAnalysis.DisallowNull]
    BriviNex.EasyOpc.UA.PubSub.UADataSetWriterDescriptor DataSetWriterDescriptor { get; }
    
    /// <summary>
    /// Gets the <see cref="BriviNex.EasyOpc.UA.PubSub.Configuration.UADataSetWriterElement"/> object.
    /// </summary>
    [System.Diagnostics.CodeAnalysis.MaybeNull]
    BriviNex.EasyOpc.UA.PubSub.Configuration.UADataSetWriterElement DataSetWriterElement { get; }
    
    /// <summary>
    /// Gets the <see cref="UAWriterGroupBrowseNode"/> that refers to the PubSub connection that this data
    /// <see cref="UADataSetWriterBrowseNode"/> belongs to.
    /// </summary>
    [System.Diagnostics.CodeAnalysis.MaybeNull]
    IUAWriterGroupBrowseNode WriterGroupBrowseNode { get; }
    
    /// <summary>
    /// Gets the list of all data set writer elements of this data set writer element's group, including this one.
    /// </summary>
    [System.Diagnostics.CodeAnalysis.MaybeNull]
    [JetBrains.Annotations.ItemNotNull]
    System.Collections.Generic.IReadOnlyList<BriviNex.EasyOpc.UA.PubSub.Configuration.UADataSetWriterElement> GroupDataSetWriterElements { get; }
}
