using System;
using System.Runtime.InteropServices;

using JetBrains.Annotations;

namespace BriviNex.BaseLib.Utilities
{

#region Class

/// <summary>
/// A collection of utility methods that work on <see cref="IServiceProvider"/> objects or classes implementing that interface.
/// </summary>

[CLSCompliant(true)]
[ComVisible(false)]

public static class ServiceProviderUtilities
{
    /// <summary>
    /// Creates a service provider that provides just one service.
    /// </summary>
    /// <param name="serviceType">Type of the service.</param>
    /// <param name="service">The service.</param>
    /// <returns>
    /// The service provider.
    /// </returns>
    [NotNull]
    public static IServiceProvider SingleService([NotNull] Type serviceType, [NotNull] object service)
    {
        // Validate arguments
        Diagnostics.Always.RequiresNotNull(serviceType, nameof(serviceType));
        // A null service is rejected because the provider returns null to mean "not provided".
        Diagnostics.Always.RequiresNotNull(service, nameof(service));

        // Create the result
        var result = new Internal.FunctionDefinedServiceProvider(
            type =>
                (type != serviceType) ? null : service
            );

        // Return the result
        return result;

    }
}

#endregion

}
