using System;
using System.Collections;
using System.Collections.Generic;
using System.Diagnostics.CodeAnalysis;
using System.Diagnostics.Contracts;
using System.Linq;
using System.Runtime.InteropServices;
using JetBrains.Annotations;
using BriviNex.BaseLib.Collections.Generic;
using BriviNex.BaseLib.Collections.ObjectModel;
using BriviNex.BaseLib.Composition;
using BriviNex.BaseLib.Diagnostics.Contracts;
using MemberwiseKeyValuePair=System.Collections.Generic.KeyValuePair<System.IServiceProvider, object>;

namespace BriviNex.BaseLib
{
/// <summary>
/// Represents a service provider made up of multiple service providers.
/// </summary>
[CLSCompliant(true)]
[ComVisible(false)]
[SuppressMessage("Microsoft.Naming", "CA1710:IdentifiersShouldHaveCorrectSuffix")]
[SuppressMessage("ReSharper", "AutoPropertyCanBeMadeGetOnly.Local")]
public class CompositeServiceProvider: IEnumerable<IServiceProvider>, IServiceProvider
{
#region Private Fields

[NotNull]
private readonly Dictionary<Type, IInterfaceCompositor> _serviceCompositorDictionary = new Dictionary<Type, IInterfaceCompositor>();

/// <summary>
/// Providers and types are matched by reference, so two distinct providers that compare equal
/// through Equals are both kept as separate rows.
/// </summary>
[NotNull]
private readonly AssociativeMatrix<IServiceProvider, Type, object> _servicesByProviderAndType =
    new AssociativeMatrix<IServiceProvider, Type, object>(ReferenceEqualityComparer<IServiceProvider>.Instance, ReferenceEqualityComparer<Type>.Instance);

/// <summary>
/// Guards the provider matrix in Add, AddRange, Remove and ServiceProviders.
/// </summary>
[NotNull]
private readonly object _synchronize = new object();

#endregion

#region Construction

/// <summary>
/// Initializes a new instance of the <see cref="CompositeServiceProvider"/> class.
/// </summary>
public CompositeServiceProvider([NotNull] IInterfaceCompositorFactory interfaceCompositorFactory)
{
    ContractUtils.RequiresNotNull(interfaceCompositorFactory, nameof(interfaceCompositorFactory));
    InterfaceCompositorFactory = interfaceCompositorFactory;
}

#endregion

/// <summary>
/// Gets the interface compositor factory used to compose services (usually the same singleton compositor factory).
/// </summary>
[NotNull]
public IInterfaceCompositorFactory InterfaceCompositorFactory { get; private set; }

/// <summary>
/// Gets a collection of service providers.
/// </summary>
[NotNull]
public IEnumerable<IServiceProvider> ServiceProviders
{
    get
    {
        ContractUtils.EnsuresNotNullResult<IEnumerable<IServiceProvider>>();
        lock (_synchronize)
        {
            // Returns a copied list, so a caller can enumerate it outside the lock while providers
            // are added or removed.
            return (_servicesByProviderAndType.RowHeaders.ToList());
        }
    }
}

/// <summary>
/// Adds a service provider to this composite.
/// </summary>
[SuppressMessage("Microsoft.Design", "CA1062:ValidateArgumentsOfPublicMethods")]
public bool Add([NotNull] IServiceProvider serviceProvider)
{
    ContractUtils.RequiresNotNull(serviceProvider, nameof(serviceProvider));

    lock (_synchronize)
    {
        // Add returns false for a provider already present. In that case no change notification is
        // raised.
        var added = _servicesByProviderAndType.Add(serviceProvider);
        if (added)
        {
            OnServiceProvidersChanged();
        }
        return (added);
    }
}

/// <summary>
/// Adds a collection of service providers to this composite.
/// </summary>
[SuppressMessage("Microsoft.Design", "CA1062:ValidateArgumentsOfPublicMethods")]
public void AddRange([NotNull] IEnumerable<IServiceProvider> serviceProviders)
{
    ContractUtils.RequiresNotNull(serviceProviders, nameof(serviceProviders));

    lock (_synchronize)
    {
        foreach (var serviceProvider in serviceProviders)
        {
            // Duplicates are skipped by the matrix. The notification below fires once per call,
            // even for an empty sequence.
            _servicesByProviderAndType.Add(serviceProvider);
        }
        OnServiceProvidersChanged();
    }
}

/// <summary>
/// Removes a service provider from composite management collection.
/// </summary>
public bool Remove([NotNull] IServiceProvider serviceProvider)
{
    ContractUtils.RequiresNotNull(serviceProvider, nameof(serviceProvider));

    lock (_synchronize)
    {
        // Notification fires only when the provider was actually present.
        var result = _servicesByProviderAndType.Remove(serviceProvider);
        if (result)
        {
            OnServiceProvidersChanged();
        }
        return (result);
    }
}

/// <summary>
/// Returns an enumerator over the services of this object.
/// </summary>
/// <returns>
/// An <see cref="IEnumerator"/> that represents the services of this object.
/// </returns>
public IEnumerator<IServiceProvider> GetEnumerator()
{
    return (ServiceProviders.GetEnumerator());
}

IEnumerator IEnumerable.GetEnumerator()
{
    return (GetEnumerator());
}

/// <summary>
/// Returns an object that represents a service provided by this
/// <see cref="CompositeServiceProvider"/> instance.
/// </summary>
/// <returns>
/// A <see cref="object"/> that represents a service provided by
/// this <see cref="CompositeServiceProvider"/> instance; or <b>null</b> if this instance
/// does not offer this service.
/// </returns>
/// <param name="serviceType">
/// The <see cref="Type"/> of the requested service.
/// </param>
[CanBeNull]
[SuppressMessage("BriviNex.Contracts", "CX5100:ArgumentNotNullRequires", MessageId = "0#")]
public virtual object GetService([NotNull] Type serviceType)
{
    NoContract.RequiresNotNull(serviceType, nameof(serviceType));

    return (GetComposedService(serviceType));
}

/// <summary>
/// Returns an object that represents a service of specified <see cref="Type"/>.
/// </summary>
[CanBeNull]
protected object GetComposedService([NotNull] Type serviceType)
{
    ContractUtils.RequiresNotNull(serviceType, nameof(serviceType));

    return (GetComposedServiceUnsafe(serviceType));
}

/// <summary>
/// Returns an object that represents a service of specified <see cref="Type"/>.
/// </summary>
[CanBeNull]
protected TService GetComposedService<TService>()
    where TService : class
{
    return (TService) GetComposedService(typeof (TService));
}

private object GetComposedServiceUnsafe(Type serviceType)
{
    var serviceList = GetTypeServiceList(serviceType);

    // Example: with three providers where two return a non-null service, the count is 2 and
    // composition is used.
    switch (serviceList.Count)
    {
        case 0:
            // No provider offers such a service.
            return (null);

        case 1:
            // A particular service is offered by only one provider, do not use composition.
            return (serviceList[0]);

        // With several providers, a result comes only from a registered compositor. Otherwise the
        // answer is null, even though providers offer the service.
        default:
            // A particular service is offered by more than one provider, do composition
            // of the service interface.
            IInterfaceCompositor interfaceCompositor;
            if (_serviceCompositorDictionary.TryGetValue(serviceType, out interfaceCompositor))
            {
                return (interfaceCompositor.ComposedInterface);
            }
            return (null);
    }
}

/// <summary>
/// Notifies the object that providers have changed.
/// </summary>
protected virtual void OnServiceProvidersChanged()
{
}

[NotNull]
private List<object> GetTypeServiceList([NotNull] Type serviceType)
{
    #region Contracts

    ContractUtils.RequiresNotNull(serviceType, nameof(serviceType));
    ContractUtils.EnsuresNotNullResult<List<object>>();

    #endregion

    // Every provider is queried on each call, with no caching. Providers that return null are
    // dropped.
    return (ServiceProviders
        .Select(provider => new MemberwiseKeyValuePair(provider, provider.GetService(serviceType)))
        .Where(pair => pair.Value != null)
        .Select(pair => pair.Value)
        .ToList());
}

private void AddServiceCompositor([NotNull] Type serviceType, [CanBeNull] IInterfaceCompositor interfaceCompositor)
{
    ContractUtils.RequiresNotNull(serviceType, nameof(serviceType));
    // Measured before and after the change so that the notification fires only on the transition
    // from none to some matching entries.
    var wasEmpty = _serviceCompositorDictionary.Where(pair => pair.Value == null || pair.Value.ComposedInterfaceType == pair.Key).IsEmpty();
    _serviceCompositorDictionary.Add(serviceType, interfaceCompositor);
    var isEmpty = _serviceCompositorDictionary.Where(pair => pair.Value == null || pair.Value.ComposedInterfaceType == pair.Key).IsEmpty();
    if (wasEmpty && !isEmpty)
    {
        OnServiceProvidersChanged();
    }
}

private void RemoveServiceCompositor([NotNull] Type serviceType, [NotNull] IInterfaceCompositor interfaceCompositor)
{
    ContractUtils.RequiresNotNull(serviceType, nameof(serviceType));
    ContractUtils.RequiresNotNull(interfaceCompositor, nameof(interfaceCompositor));
    // Only compositors that report IsEmpty may be removed.
    Contract.Requires(interfaceCompositor.IsEmpty);

    // Notifies only when the last matching entry disappears.
    var wasEmpty = _serviceCompositorDictionary.Where(pair => pair.Value == null || pair.Value.ComposedInterfaceType == pair.Key).IsEmpty();
    _serviceCompositorDictionary.Remove(serviceType);
    var isEmpty = _serviceCompositorDictionary.Where(pair => pair.Value == null || pair.Value.ComposedInterfaceType == pair.Key).IsEmpty();
    if (!wasEmpty && isEmpty)
    {
        OnServiceProvidersChanged();
    }
}

}
}
