using System.Runtime.InteropServices;

namespace BriviNex.EasyOpc.UA.Browsing
{
    /// <summary>
    ///   Specifies what is being browsed with an endpoint browse node.</summary>
    [ComVisible(false)]
    public enum UAEndpointBrowseType
    {
        /// <summary>
        /// Explicit values keep the numbering fixed, so reordering members does not change stored
        /// or passed values.
        /// </summary>
        SessionEndpoints = 0,
        DiscoveryEndpoints = 1,
        Applications = 2,
        Hosts = 3,
    }
}
