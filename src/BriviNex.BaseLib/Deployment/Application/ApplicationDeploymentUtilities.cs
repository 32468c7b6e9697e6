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

    /// <summary>
    /// Attempts to get the ClickOnce deployment of the current application.
    /// </summary>
    /// <returns><c>null</c> on success; otherwise the exception that tells why there is no current deployment.</returns>
    [CanBeNull]
    public static Exception TryGetCurrentDeployment([CanBeNull] out System.Deployment.Application.ApplicationDeployment applicationDeployment)
    {
        try
        {
            applicationDeployment = System.Deployment.Application.ApplicationDeployment.CurrentDeployment;
            return null;
        }
        catch (System.Deployment.Application.InvalidDeploymentException exception)
        {
            applicationDeployment = null;
            return exception;
        }
    }
}
