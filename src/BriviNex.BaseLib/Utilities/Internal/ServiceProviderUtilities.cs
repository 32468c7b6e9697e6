using System;

using JetBrains.Annotations;

using BriviNex.BaseLib.Diagnostics;
using BriviNex.BaseLib.Internal;

namespace BriviNex.BaseLib.Utilities.Internal
{
    /// <summary>
    /// Service provider utilities.
    /// </summary>
    [CLSCompliant(true)]
    [System.Runtime.InteropServices.ComVisible(false)]
    public static class ServiceProviderUtilities
    {
        /// <summary>
        /// Creates a service provider that provides a single service.
        /// </summary>
        /// <param name="serviceType">
        /// The type of the service.
        /// </param>
        /// <param name="service">
        /// The service.
        /// </param>
        [NotNull]
        public static IServiceProvider SingleService([NotNull] Type serviceType, [NotNull] object service)
        {
            Always.RequiresNotNull(serviceType, nameof(serviceType));
            Always.RequiresNotNull(service, nameof(service));

            // The provider answers only an exact type match. A base type or interface of the
            // service yields null, so callers must ask with the same type that was registered.
            return new FunctionDefinedServiceProvider(
                type => type == serviceType ? service : null
            );
        }
    }
}
