using System.Collections;
using System.Diagnostics;
using System.Reactive.Linq;
using JetBrains.Annotations;
using BriviNex.BaseLib.Annotations;
using BriviNex.BaseLib.Collections.Generic;
using BriviNex.BaseLib.Collections.Generic.Internal;
using BriviNex.BaseLib.Collections.Generic.Internal.Extensions;
using BriviNex.BaseLib.Collections.ObjectModel.Internal;
using BriviNex.BaseLib.Composition;
using BriviNex.BaseLib.Diagnostics;
using BriviNex.BaseLib.Extensions.Internal;

namespace BriviNex.BaseLib.Internal;

/// <summary>
///     A service provider that holds a collection of other service providers.
/// </summary>
/// <remarks>
///     <para>
///         When a service (e.g. an interface) is requested, this service provider asks the requests the service from
///         its individual providers, and composes the result, if the services are implementations of an interface.
///         The default implementation composes all services from these service providers using
///         the <see cref="BriviNex.BaseLib.Composition.InterfaceCompositor" />, if the service types are interfaces.
///         If the service types are not interfaces, the actual service value is returned.
///         Derived classes of this class may override its default behavior. Derived classes of this class may also
///         provide additional properties for obtaining composed instances of a specific interface type.
///     </para>
///     <para>
///         This service provider can serve, for example, multicast events of the services it contains.
///         To do that, base it on a <see cref="BriviNex.BaseLib.Composition.MulticastCompositeInterfaceCompositor" />.
///         For an example, see <see cref="NullMulticastCompositeServiceProvider" />.
///     </para>
/// </remarks>
/// <seealso cref="BriviNex.BaseLib.Internal.NullMulticastCompositeServiceProvider" />
[CLSCompliant(true)]
[ComVisible(false)]
public class CompositeServiceProvider : INonNullEnumerable<IServiceProvider>, IServiceProvider
{
    #region Construction

    /// <summary>
    ///     Initializes a new instance of this class using the given interface compositor factory and a
    ///     <see cref="NullServiceProvider" /> as the associated service provider.
    /// </summary>
    /// <param name="interfaceCompositorFactory">
    ///     The interface compositor factory.
    /// </param>
    public CompositeServiceProvider([NotNull] IInterfaceCompositorFactory interfaceCompositorFactory) :
        this(Always.PassThroughNonNull(interfaceCompositorFactory),
            NullServiceProvider.Instance)
    {
    }

    /// <summary>
    ///     Initializes a new instance of this class using the given interface compositor factory and a
    ///     service provider.
    /// </summary>
    /// <param name="interfaceCompositorFactory">
    ///     The interface compositor factory.
    /// </param>
    /// <param name="serviceProvider">
    ///     The service provider associated with this one.
    /// </param>
    public CompositeServiceProvider([NotNull] IInterfaceCompositorFactory interfaceCompositorFactory,
        [NotNull] IServiceProvider serviceProvider)
    {
        // Both arguments are kept for the lifetime of the object and used inside the lock, so they
        // must be set once here.
        Always.RequiresNotNull(interfaceCompositorFactory);
        Always.RequiresNotNull(serviceProvider);

        _interfaceCompositorFactory = interfaceCompositorFactory;
        _serviceProvider = serviceProvider;
    }

    #endregion

    #region Service Provider List

    /// <summary>
    ///     The list of providers.
    /// </summary>
    /// <remarks>
    ///     <para>
    ///         <b>ServiceProviders</b> returns a copy of the list so it can be safely enumerated.
    ///     </para>
    /// </remarks>
    [NotNull]
    public IEnumerable<IServiceProvider> ServiceProviders
    {
        get
        {
            // Returns a snapshot so callers can enumerate while providers are added or removed;
            // the row keys are the registered providers.
            lock (_synchronize)
                return _servicesByProviderAndType.RowKeys.ToList();
        }
    }

    /// <summary>
    ///     Adds the given service provider to this service provider's collection of service providers.
    /// </summary>
    /// <param name="serviceProvider">
    ///     The service provider to add.
    /// </param>
    /// <returns>
    ///     <c>true</c> if this item was added, <c>false</c> otherwise (e.g. if this instance is already included).
    /// </returns>
    public bool Add([NotNull] IServiceProvider serviceProvider)
    {
        Always.RequiresNotNull(serviceProvider);

        lock (_synchronize)
        {
            // Providers are compared by reference, so the same instance is registered only once.
            if (_servicesByProviderAndType.ContainsRowKey(serviceProvider))
                return false;

            // Fills the new row only for service types already queried through GetTypeServiceList;
            // other types are filled in lazily when first requested.
            _servicesByProviderAndType.AddRow(serviceProvider);
            foreach (Type serviceType in _servicesByProviderAndType.ColumnKeys)
            {
                object service = serviceProvider.GetService(serviceType);
                if (service != null)
                    _servicesByProviderAndType[serviceProvider, serviceType] = service;
            }

            // Adds the new provider's services to compositors that already exist, so composed
            // services handed out earlier include it. A type mapped to a null compositor is
            // skipped.
            foreach (KeyValuePair<Type, object> keyValuePair in _servicesByProviderAndType.GetRow(serviceProvider))
            {
                Type serviceType = keyValuePair.Key;
                object service = keyValuePair.Value;
                if (service != null)
                {
                    IInterfaceCompositor? compositor;
                    if (_serviceCompositorDictionary.TryGetValue(serviceType, out compositor))
                    {
                        if (compositor != null)
                            compositor.Add(service);
                    }
                }
            }

            // Called while still holding the lock, so an override must not block on another thread
            // that needs this lock.
            OnServiceProvidersChanged();
            return true;
        }
    }

    /// <summary>
    ///     Add all the given service providers to the collection of service providers.
    /// </summary>
    /// <param name="serviceProviders">
    ///     The items to add.
    /// </param>
    /// <seealso cref="Add" />
    public void AddRange([NotNull] IEnumerable<IServiceProvider?> serviceProviders)
    {
        Always.RequiresNotNull(serviceProviders);

        foreach (IServiceProvider? serviceProvider in serviceProviders)
        {
            // A null element reaches Add and fails its null check, so the elements added before it
            // stay added.
            Add(serviceProvider!);
        }
    }

    /// <summary>
    ///     Remove all service providers.
    /// </summary>
    public void Clear()
    {
        // Works on a snapshot, since Remove changes the set being read.
        foreach (IServiceProvider serviceProvider in ServiceProviders.ToList())
        {
            Remove(serviceProvider);
        }
    }

    /// <summary>
    ///     Removes the given service provider to this service provider's collection of service providers.
    /// </summary>
    /// <param name="serviceProvider">
    ///     The service provider to remove.
    /// </param>
    /// <returns>
    ///     <c>true</c> if this item was removed, <c>false</c> otherwise (e.g. if this instance is not included).
    /// </returns>
    public bool Remove([NotNull] IServiceProvider serviceProvider)
    {
        Always.RequiresNotNull(serviceProvider);

        lock (_synchronize)
        {
            IEnumerable<KeyValuePair<Type, object?>> pairs;
            if (!_servicesByProviderAndType.TryGetRow(serviceProvider, out pairs))
                return false;

            foreach (KeyValuePair<Type, object?> keyValuePair in pairs)
            {
                Type serviceType = keyValuePair.Key;
                object? service = keyValuePair.Value;
                if (service != null)
                {
                    // A compositor dropped earlier after emptying leaves its column in place, so
                    // this lookup may find no entry.
                    IInterfaceCompositor? compositor;
                    _serviceCompositorDictionary.TryGetValue(serviceType, out compositor);
                    if (compositor != null)
                    {
                        compositor.Remove(service);

                        // Drops an empty compositor so the next request builds a fresh one from
                        // the remaining providers.
                        if (compositor.IsEmpty)
                            RemoveServiceCompositor(serviceType, compositor);
                    }
                }
            }

            // The row is removed only after compositor cleanup, because that cleanup iterates this
            // row's pairs.
            _servicesByProviderAndType.RemoveRow(serviceProvider);
            OnServiceProvidersChanged();
            return true;
        }
    }

    #endregion

    #region IEnumerable Members

    /// <inheritdoc cref="IEnumerable{T}.GetEnumerator" />
    public IEnumerator<IServiceProvider> GetEnumerator()
    {
        // Enumerates a copy, so changing the providers during enumeration does not invalidate the
        // enumerator.
        return new List<IServiceProvider>(ServiceProviders).GetEnumerator();
    }

    IEnumerator IEnumerable.GetEnumerator()
    {
        return GetEnumerator();
    }

    #endregion

    #region IServiceProvider Members

    /// <inheritdoc cref="IServiceProvider.GetService" />
    [CanBeNull]
    public virtual object? GetService([NotNull] Type serviceType)
    {
        Always.RequiresNotNull(serviceType);

        return GetComposedService(serviceType);
    }

    #endregion

    #region Protected methods

    /// <summary>
    ///     Gets the composed service of the specified type.
    /// </summary>
    /// <returns>
    ///     The composed service.
    ///     Returns <c>null</c> if there is no service of the specified type.
    /// </returns>
    /// <param name="serviceType">
    ///     The type of the service (typically an interface) to retrieve.
    /// </param>
    /// <remarks>
    ///     This method overrides GetService. When a service (e.g. an interface) is requested,
    ///     asks the requests the service from its individual providers, and composes the result, if the services are
    ///     implementations of an interface.
    ///     The default implementation composes all services from these service providers using
    ///     the <see cref="BriviNex.BaseLib.Composition.InterfaceCompositor" />, if the service types are interfaces.
    ///     If the service types are not interfaces, the actual service value is returned.
    ///     Derived classes of this class may override its default behavior.
    ///     The GetService method was refactored in v1.7 so that functionality provided by this method can be used by
    ///     derived classes.
    /// </remarks>
    [CanBeNull]
    protected object? GetComposedService([NotNull] Type serviceType)
    {
        Always.RequiresNotNull(serviceType);

        lock (_synchronize)
        {
            IInterfaceCompositor? compositor;
            if (!_serviceCompositorDictionary.TryGetValue(serviceType, out compositor))
            {
                // A factory result of null marks the type as not composable; that null is cached
                // too, so the factory is asked only once per type.
                compositor = _interfaceCompositorFactory.Create(serviceType, _serviceProvider);
                if (compositor != null)
                {
                    foreach (object service in GetTypeServiceList(serviceType))
                    {
                        compositor.Add(service);
                    }
                }

                AddServiceCompositor(serviceType, compositor);
            }

            // Without a compositor, one service is returned as is, and zero or several give null.
            // For example, two providers each offering a string service yield null.
            if (compositor == null)
            {
                // Not a composition-able type, we can only return anything if there is one individual service
                // of the specific type available. If there are multiple services, we return null,
                // as we do not know which one to return.
                List<object> services = GetTypeServiceList(serviceType);
                // The result is not checked against serviceType; the caller's cast may fail.
                return services.Count == 1 ? services[0] : null;
                // Note that the result can be implicitly upcasted, because it is not yet typed (an object); however,
                // this cast can fail as we do not check whether the type of the single object is serviceType. We are counting on the design
                // of the behavior described by the method (e.g. on behavior of the super class) in that this situation would not happen.
            }

            // The same compositor instance is returned on every call until it empties and is
            // removed.
            return compositor;
        }
    }

    /// <summary>
    ///     Gets the composed service of the specified type.
    /// </summary>
    /// <typeparam name="TService">
    ///     The type of the service (typically an interface) to retrieve.
    /// </typeparam>
    /// <returns>
    ///     The composed service.
    ///     Returns <c>null</c> if there is no service of the specified type.
    /// </returns>
    /// <remarks>
    ///     This is a convenience method call that allows handling services of different types in a uniform way.
    /// </remarks>
    [CanBeNull]
    protected TService? GetComposedService<TService>()
        where TService : class
    {
        // This is a reference cast, so it throws InvalidCastException if the uncomposed single
        // service is not a TService.
        return (TService?) GetComposedService(typeof(TService));
    }

    /// <summary>
    ///     Method called every time the list of service providers changes.
    /// </summary>
    /// <remarks>
    ///     Derived classes may override this method to perform specific actions on a change.
    /// </remarks>
    protected virtual void OnServiceProvidersChanged()
    {
    }

    #endregion

    #region UsedImplicitlyAttribute-declared methods

    /// <summary>
    ///     Represents an instance-based invariant.
    /// </summary>
    [UsedImplicitly]
    private void ObjectInvariant()
    {
#pragma warning disable 1030
        // Invariant: _interfaceCompositorFactory != null
        // Invariant: _serviceProvider != null
        // Invariant: _serviceCompositorDictionary != null
#pragma warning restore 1030
    }

    #endregion

    #region Private methods

    [ItemNotNull]
    [NotNull]
    private List<object> GetTypeServiceList([NotNull] Type serviceType)
    {
        // Queries every provider once per service type and caches the results, including nulls, in
        // a new column. It is called only while holding the lock.
        if (!(_servicesByProviderAndType.ContainsColumnKey(serviceType)))
        {
            IEnumerable<KeyValuePair<IServiceProvider, object>> column =
                ServiceProviders.Select(
                    provider => new KeyValuePair<IServiceProvider, object>(provider, provider.GetService(serviceType)));
            _servicesByProviderAndType.SetColumn(serviceType, column);
        }

        // Null cells mark providers that lack the service and are filtered out here.
        return _servicesByProviderAndType.GetColumnValues(serviceType)
            .Where(service => service != null).ToList();
    }

    private void AddServiceCompositor([NotNull] Type serviceType,
        [CanBeNull] IInterfaceCompositor? interfaceCompositor)
    {
        // A null compositor is stored on purpose, to cache a "not composable" result.
        _serviceCompositorDictionary.AddNew(serviceType, interfaceCompositor);
    }

    private void RemoveServiceCompositor([NotNull] Type serviceType,
        [NotNull] IInterfaceCompositor interfaceCompositor)
    {
        _serviceCompositorDictionary.RemoveExisting(serviceType);
        (interfaceCompositor as IDisposable)?.Dispose();
    }

    #endregion

    #region Private fields

    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    [NotNull]
    private readonly IInterfaceCompositorFactory _interfaceCompositorFactory;

    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    [ElementsCanBeNull]
    [NotNull]
    private readonly Dictionary<Type, IInterfaceCompositor> _serviceCompositorDictionary =
        new Dictionary<Type, IInterfaceCompositor>();

    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    [NotNull]
    private readonly AssociativeMatrix<IServiceProvider, Type, object> _servicesByProviderAndType =
        new AssociativeMatrix<IServiceProvider, Type, object>(ReferenceEqualityComparer<IServiceProvider>.Default,
            ReferenceEqualityComparer<Type>.Default);

    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    [NotNull]
    private readonly IServiceProvider _serviceProvider;

    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    [NotNull]
    private readonly object _synchronize = new object();

    #endregion
}
