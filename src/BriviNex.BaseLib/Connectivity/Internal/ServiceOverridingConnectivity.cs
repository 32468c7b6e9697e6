using System;
using System.Diagnostics;
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;
using JetBrains.Annotations;
using BriviNex.BaseLib.Annotations;
using BriviNex.BaseLib.Diagnostics;
using BriviNex.BaseLib.Internal;

namespace BriviNex.BaseLib.Connectivity.Internal
{
    /// <summary>
    /// <strong>BaseLib:</strong> A connectivity that wraps other instance of connectivity, but overrides services
    /// by ones supplied from outside. Allows injecting a service instead of one nominally proovided by the service provider.
    /// </summary>
    /// <seealso cref="IConnectivity"/>
    /// <seealso cref="IServiceProvider"/>
    /// <seealso cref="BriviNex.BaseLib.Connectivity.IConnectivity"/>
    [CLSCompliant(true)]
    [ComVisible(false)]
    [Designable(false)]
    public class ServiceOverridingConnectivity : Object2, IConnectivity, IServiceOverrider
    {
        #region Instance fields

        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        [JetBrains.Annotations.NotNull]
        private readonly IConnectivity _innerConnectivity;

        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        [JetBrains.Annotations.NotNull]
        private readonly OverridingServiceProvider _overridingServiceProvider;

        #endregion

        #region Constructor
        /// <summary>
        /// Initializes a new instance of the <see cref="ServiceOverridingConnectivity" /> class.
        /// </summary>
        /// <param name="innerConnectivity">The inner connectivity.</param>
        public ServiceOverridingConnectivity([JetBrains.Annotations.NotNull] IConnectivity innerConnectivity)
        {
            // The inner connectivity is checked before either field is set, so both non-null
            // fields hold a value once construction completes.
            Always.RequiresNotNull(innerConnectivity, nameof(innerConnectivity));

            _innerConnectivity = innerConnectivity;
            // Services are looked up through this provider, which is built over the inner
            // connectivity. Overrides are registered on it, and lookups go to the inner
            // connectivity, which the provider is built on.
            _overridingServiceProvider = new OverridingServiceProvider(innerConnectivity);
        }

        #endregion

        #region Object Members

        /// <summary>
        /// Returns a <see cref="System.String" /> that represents this instance.
        /// </summary>
        /// <returns>
        /// A <see cref="System.String" /> that represents this instance.
        /// </returns>
        public override string ToString()
        {
            // Delegate to the inner connectivity
            return _innerConnectivity.ToString();
        }

        #endregion

        #region IServiceProvider Members

        /// <summary>
        /// Gets the service object of the specified type.
        /// </summary>
        /// <param name="serviceType">An object that specifies the type of service object to get.</param>
        /// <returns>
        /// A service object of type <paramref name="serviceType" />.-or-null if there is no service object of type <paramref name="serviceType" />.
        /// </returns>
        [CanBeNull]
        public object GetService([JetBrains.Annotations.NotNull] Type serviceType)
        {
            // The type is checked here before it reaches the provider, which then resolves it
            // against the overrides and the inner connectivity.
            return _overridingServiceProvider.GetService(Always.PassThroughNonNull(serviceType, nameof(serviceType)));
        }

        #endregion

        #region IServiceOverrider Members

        public void AddServiceOverride(Type serviceType, object serviceInstance)
        {
            // Only the service type is checked here. The instance goes to the provider unchecked.
            _overridingServiceProvider.AddServiceOverride(Always.PassThroughNonNull(serviceType, nameof(serviceType)), serviceInstance);
        }

        public void RemoveServiceOverride(Type serviceType)
        {
            // The service type is checked before removal. What happens when no override exists for
            // it is decided by the provider.
            _overridingServiceProvider.RemoveServiceOverride(Always.PassThroughNonNull(serviceType, nameof(serviceType)));
        }

        #endregion
    }
}
