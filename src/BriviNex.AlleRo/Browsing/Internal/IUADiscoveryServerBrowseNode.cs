namespace BriviNex.EasyOpc.UA.Browsing.Internal;

/// <summary>
/// The discovery server node offers only the browse type and the display choice, and both can be
/// set.
/// </summary>
[System.Runtime.InteropServices.ComVisible(false)]
public interface IUADiscoveryServerBrowseNode
{
    /// <summary>
    /// The type of endpoint that should be browsed when each instance of this tree node is used.
    /// </summary>
    UAEndpointBrowseType EndpointBrowseType { get; set; }

    /// <summary>
    /// How the discovery endpoint is displayed for this node.
    /// </summary>
    UAEndpointDisplay DiscoveryEndpointDisplay { get; set; }
}
