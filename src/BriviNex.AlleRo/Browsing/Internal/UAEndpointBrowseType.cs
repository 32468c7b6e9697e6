namespace BriviNex.EasyOpc.UA.Browsing.Internal;

/// <summary>
/// The type of endpoint to browse.
/// </summary>
[System.Runtime.InteropServices.ComVisible(false)]
public enum UAEndpointBrowseType
{
    /// <summary>
    /// Browse endpoints via Session Services.
    /// </summary>
    SessionEndpoints,

    /// <summary>
    /// Browse endpoints via Discovery Server Services.
    /// </summary>
    DiscoveryEndpoints,

    /// <summary>
    /// Browse applications via Discovery Server Services.
    /// </summary>
    Applications,

    /// <summary>
    /// Browse hosts listed in the catalog.
    /// </summary>
    Hosts,

    /// <summary>
    /// Browse the address space of the server via Session Services.
    /// </summary>
    AddressSpace,

    /// <summary>
    /// Browse nothing under the endpoint (UANodeBrowseable does not browse its address space).
    /// </summary>
    None
}
