/*
 * Lists the ways an endpoint can be displayed, built from its URI, scheme, application name,
 * security policy, mode and profile.
 */
using System.Runtime.InteropServices;

namespace BriviNex.EasyOpc.UA.Browsing
{
    /// <summary>
    ///   Specifies how an endpoint is displayed.</summary>
    [ComVisible(false)]
    public enum UAEndpointDisplay
    {
        UriAndPolicySpecifier = 0,
        UriAndApplicationName = 1,
        Scheme = 2,
        SchemeAndPolicySpecifier = 3,
        PolicyAndModeAndProfile = 4,
    }
}
