using System.Diagnostics;
using JetBrains.Annotations;
using BriviNex.BaseLib.Annotations;
using BriviNex.BaseLib.Collections.Generic.Internal.Extensions;
using BriviNex.BaseLib.Diagnostics;

namespace BriviNex.BaseLib.Internal;

/// <summary>
///     A service provider that overrides results of a different service provider.
/// </summary>
[CLSCompliant(true)]
[ComVisible(false)]
public class OverridingServiceProvider : IServiceOverrider, IServiceProvider
{
    #region Construction

    /// <summary>
    ///     Initializes a new instance of this class with the specified service provider to override.
    /// </summary>
    /// <param name="baseServiceProvider">
    ///     The service provider to override.
    /// </param>
    public OverridingServiceProvider([NotNull] IServiceProvider baseServiceProvider)
    {
        Always.RequiresNotNull(baseServiceProvider);
        _baseServiceProvider = baseServiceProvider;
    }

    /// <summary>
    ///     Initializes a new instance of this class with the specified service provider to override,
    ///     and an overriding service.
    /// </summary>
    /// <param name="baseServiceProvider">
    ///     The service provider to override.
    /// </param>
    /// <param name="serviceType">
    ///     The type of the overriding service.
    /// </param>
    /// <param name="serviceInstance">
    ///     The instance of the overriding service.
    /// </param>
    public OverridingServiceProvider([NotNull] IServiceProvider baseServiceProvider,
        [NotNull] Type serviceType, [CanBeNull] object? serviceInstance) :
        this(Always.PassThroughNonNull(baseServiceProvider))
    {
        Always.RequiresNotNull(serviceType);
        // The override is stored even when serviceInstance is null; a null then hides the base
        // provider's service for that type.
        AddServiceOverride(serviceType, serviceInstance);
    }

    #endregion

    /// <summary>
    ///     Gets the service provider that this instance overrides.
    /// </summary>
    /// <seealso cref="IServiceOverrider.BaseServiceProvider" />
    [NotNull]
    public IServiceProvider BaseServiceProvider
    {
        get { return _baseServiceProvider; }
    }

    #region Service Overrides

    /// <summary>
    ///     Adds an overriding service.
    /// </summary>
    /// <param name="serviceType">
    ///     The type of the service being overridden.
    /// </param>
    /// <param name="serviceInstance">
    ///     The instance of the service being overridden.
    /// </param>
    public void AddServiceOverride([NotNull] Type serviceType, [CanBeNull] object? serviceInstance)
    {
        Always.RequiresNotNull(serviceType);

        lock (_serviceDictionary)
        {
            // AddNew is used here instead of an indexer setter, so replacing an override means
            // removing it first.
            _serviceDictionary.AddNew(serviceType, serviceInstance);
        }
    }

    /// <summary>
    ///     Removes an overriding service.
    /// </summary>
    /// <param name="serviceType">
    ///     The type of the service being overridden.
    /// </param>
    public void RemoveServiceOverride([NotNull] Type serviceType)
    {
        Always.RequiresNotNull(serviceType);

        lock (_serviceDictionary)
        {
            // Once the override is removed, requests for this type go to the base provider again.
            _serviceDictionary.RemoveExisting(serviceType);
        }
    }

    #endregion

    #region IServiceProvider interface members

    /// <inheritdoc cref="IServiceProvider.GetService" />
    [CanBeNull]
    public object? GetService([NotNull] Type serviceType)
    {
        Always.RequiresNotNull(serviceType);

        lock (_serviceDictionary)
        {
            object? serviceInstance;
            // A stored null counts as an override and is returned as null; only a missing key
            // falls through to the base provider.
            return !_serviceDictionary.TryGetValue(serviceType, out serviceInstance)
                ? _baseServiceProvider.GetService(serviceType)
                : serviceInstance;
        }
    }

    #endregion

    #region Private fields

    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    [NotNull]
    private readonly IServiceProvider _baseServiceProvider;

    /// <summary>
    ///     A dictionary storing service override information.
    /// </summary>
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    [ElementsCanBeNull]
    [NotNull]
    private readonly Dictionary<Type, object?> _serviceDictionary = new();

    #endregion
}
