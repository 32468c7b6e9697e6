namespace BriviNex.EasyOpc.UA.Browsing.Internal.PubSub;

/// <summary>
/// Represents a tree node that can provide the <see cref="UAWriterGroupDescriptor"/> and
/// <see cref="BriviNex.EasyOpc.UA.PubSub.Configuration.UAWriterGroupElement"/> objects.
/// </summary>
[System.Runtime.InteropServices.ComVisible(false)]
public interface IUAWriterGroupBrowseNode
{
    /// <summary>
    /// Gets the <see cref="UAWriterGroupDescriptor"/> object.
    /// </summary>
    [System.Diagnostics.CodeAnalysis.DisallowNull]
    BriviNex.EasyOpc.UA.PubSub.UAWriterGroupDescriptor WriterGroupDescriptor { get; }

    /// <summary>
    /// Gets the <see cref="BriviNex.EasyOpc.UA.PubSub.Configuration.UAWriterGroupElement"/> object.
    /// </summary>
    [System.Diagnostics.CodeAnalysis.MaybeNull]
    BriviNex.EasyOpc.UA.PubSub.Configuration.UAWriterGroupElement WriterGroupElement { get; }
    
    /// <summary>
    /// Gets the <see cref="UAPubSubConnectionBrowseNode"/> that refers to the PubSub connection that this writer group
    /// belongs to.
    /// </summary>
    [System.Diagnostics.CodeAnalysis.MaybeNull]
    IUAPubSubConnectionBrowseNode PubSubConnectionBrowseNode { get; }

    /// <summary>
    /// Gets the <see cref="UAPubSubConfigurationBrowseNode"/> that refers to the PubSub configuration that this writer
    /// group belongs to.
    /// </summary>
    [System.Diagnostics.CodeAnalysis.MaybeNull]
    IUAPubSubConfigurationBrowseNode PubSubConfigurationBrowseNode { get; set; }
}
