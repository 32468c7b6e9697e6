namespace BriviNex.EasyOpc.UA.Browsing.Internal;

[System.Runtime.InteropServices.ComVisible(false)]
public interface IUAEndpointBrowseNode
{
    /// <summary>
    /// This may be null when the node has no application information, for example when it was not
    /// reached through discovery.
    /// </summary>
    [System.Diagnostics.CodeAnalysis.MaybeNull]
    string ApplicationName { get; }

    [System.Diagnostics.CodeAnalysis.MaybeNull]
    BriviNex.EasyOpc.UA.Discovery.UADiscoveryElement DiscoveryElement { get; }

    /// <summary>
    /// The type of endpoint that should be browsed when each instance of this tree node is used.
    /// </summary>
    UAEndpointBrowseType EndpointBrowseType { get; set; }

    [System.Diagnostics.CodeAnalysis.DisallowNull]
    UAEndpointDescriptor EndpointDescriptor { get; }

    [System.Diagnostics.CodeAnalysis.MaybeNull]
    [JetBrains.Annotations.ItemNotNull]
    System.Collections.Generic.ISet<string> ServerCapabilitySet { get; }

    /// <summary>
    /// Holds a Guid choice that can be set; the shown code does not say what an empty Guid means
    /// here.
    /// </summary>
    System.Guid TreatAsChoice { get; set; }

    /// <summary>
    /// Returns another endpoint node for the caller to use, and never null.
    /// </summary>
    [JetBrains.Annotations.NotNull]
    BriviNex.EasyOpc.UA.Browsing.Internal.IUAEndpointBrowseNode Duplicate();
}
