namespace BriviNex.EasyOpc.UA.Browsing.Internal.PubSub;

/// <summary>
/// Represents a tree node that can provide the <see cref="BriviNex.EasyOpc.UA.PubSub.Configuration.IUAReadOnlyPubSubConfiguration"/>
/// object.
/// </summary>
[System.Runtime.InteropServices.ComVisible(false)]
public interface IUAPubSubConfigurationBrowseNode
{
    /// <summary>
    /// Gets the <see cref="BriviNex.EasyOpc.UA.PubSub.Configuration.IUAReadOnlyPubSubConfiguration"/> object.
    /// </summary>
    [return: System.Diagnostics.CodeAnalysis.MaybeNull]
    BriviNex.BaseLib.OperationModel.Generic.ValueResult<BriviNex.EasyOpc.UA.PubSub.Configuration.IUAReadOnlyPubSubConfiguration> GetPubSubConfiguration();
    
    /// <summary>
    /// Gets the <see cref="BriviNex.EasyOpc.UA.PubSub.UAPubSubResolverDescriptor"/> object.
    /// </summary>
    [System.Diagnostics.CodeAnalysis.MaybeNull]
    BriviNex.EasyOpc.UA.PubSub.UAPubSubResolverDescriptor PubSubResolverDescriptor { get; }
}
