namespace BriviNex.EasyOpc.UA.Browsing.Internal;

/// <summary>
/// How discovery endpoints are displayed.
/// </summary>
[System.Runtime.InteropServices.ComVisible(false)]
public enum UAEndpointDisplay
{
    /// <summary>
    /// Displays the URI of the endpoint and its profile specifier if present.
    /// </summary>
    UriAndProfileSpecifier,

    /// <summary>
    /// Displays the URI of the endpoint, followed by the name of the application used to obtain the data.
    /// </summary>
    UriAndApplicationName,

    /// <summary>
    /// Displays the scheme of the endpoint.
    /// </summary>
    Scheme,

    /// <summary>
    /// Displays the scheme of the endpoint and its profile specifier if present.
    /// </summary>
    SchemeAndProfileSpecifier,

    /// <summary>
    /// Displays the security policy, the message mode, and the profile from the endpoint.
    /// </summary>
    PolicyAndModeAndProfile,
}
