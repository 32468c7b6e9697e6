namespace BriviNex.BaseLib.Deployment.Application;

/// <summary>
/// Provides low-level settings to the application.
/// </summary>
[ComVisible(false)]
public static class ApplicationDeploymentUtilities
{
    /// <summary>
    /// Gets a value indicating whether the application was started via the ClickOnce technology.
    /// </summary>
    // ReSharper disable once InconsistentNaming
    public static bool PortableIsNetworkDeployed => false;
}
