namespace BriviNex.EasyOpc.UA.Browsing.Internal.PubSub;

/// <summary>
/// Represents a tree node that can provide the <see cref="UAPubSubConnectionDescriptor"/> and
/// <see cref="BriviNex.EasyOpc.UA.PubSub.Configuration.UAPubSubConnectionElement"/> objects.
/// </summary>
[System.Runtime.InteropServices.ComVisible(false)]
public interface IUAPubSubConnectionBrowseNode
{
    /// <summary>
    /// Gets the <see cref="UAPubSubConnectionDescriptor"/> object.
    /// </summary>
    [System.Diagnostics.CodeAnalysis.DisallowNull]
    BriviNex.EasyOpc.UA.PubSub.UAPubSubConnectionDescriptor PubSubConnectionDescriptor { get; }

    /// <summary>
    /// Gets the <see cref="BriviNex.EasyOpc.UA.PubSub.Configuration.UAPubSubConnectionElement"/> object.
    /// </summary>
    [System.Diagnostics.CodeAnalysis.MaybeNull]
    BriviNex.EasyOpc.UA.PubSub.Configuration.UAPubSubConnectionElement PubSubConnectionElement { get; }
    
    /// <summary>
    /// Gets the <see cref="BriviNex.EasyOpc.UA.PubSub.Configuration.UAPubSubConfigurationElement"/> object.
    /// </summary>
    [System.Diagnostics.CodeAnalysis.MaybeNull]
    BriviNex.EasyOpc.UA.PubSub.Configuration.UAPubSubConfigurationElement PubSubConfigurationElement { get; }

    /// <summary>
    /// Gets the <see cref="UAPubSubConfigurationBrowseNode"/> that refers to the PubSub configuration that this
    /// PubSub connection belongs to.
    /// </summary>
    [System.Diagnostics.CodeAnalysis.MaybeNull]
    IUAPubSubConfigurationBrowseNode PubSubConfigurationBrowseNode { get; }
}
