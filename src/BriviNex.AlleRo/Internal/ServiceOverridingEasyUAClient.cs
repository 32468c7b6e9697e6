/*
 * Wraps an IEasyUAClient so that service lookups go through an overriding service provider built
 * over the same inner client, while the base class forwards every other member. AddServiceOverride
 * and RemoveServiceOverride change that provider's overrides.
 */
using System.Runtime.InteropServices;
using JetBrains.Annotations;
using Microsoft.Extensions.DependencyInjection;
using BriviNex.BaseLib.Diagnostics;
using BriviNex.BaseLib.Internal;
using BriviNex.BaseLib;

namespace BriviNex.EasyOpc.UA.Internal;

/// <summary>
/// A <see cref="ForwardingEasyUAClient"/> that has its service provider interface overridden.
/// </summary>
[ComVisible(false)]
public class ServiceOverridingEasyUAClient : ForwardingEasyUAClient, IServiceOverrider
{
    [NotNull]
    private readonly OverridingServiceProvider _overridingServiceProvider;

    /// <summary>
    /// Initializes a new instance.
    /// </summary>
    /// <param name="innerClient">The inner client.</param>
    public ServiceOverridingEasyUAClient([NotNull] IEasyUAClient innerClient) :
        base(innerClient.PassThroughNonNull(nameof(innerClient)))
    {
        // Built from the constructor argument rather than InnerClient, so the provider keeps this
        // client even if a derived class later replaces InnerClient.
        _overridingServiceProvider = new OverridingServiceProvider(innerClient);
    }

    /// <inheritdoc/>
    public void AddServiceOverride(Type serviceType, object? serviceInstance)
    {
        serviceType.RequiresNotNull();
        _overridingServiceProvider.AddServiceOverride(serviceType, serviceInstance);
    }

    /// <inheritdoc/>
    public void RemoveServiceOverride(Type serviceType)
    {
        serviceType.RequiresNotNull();
        _overridingServiceProvider.RemoveServiceOverride(serviceType);
    }

    /// <inheritdoc/>
    protected override object? GetService(Type serviceType, bool isRequired)
    {
        serviceType.RequiresNotNull();

        // Unlike the base method, IDisposable and IEasyUAClient requests do not return this
        // wrapper here; the overriding provider answers them.
        if (!isRequired)
            return _overridingServiceProvider.GetService(serviceType);
        return ((IServiceProvider)_overridingServiceProvider).GetRequiredService(serviceType);
    }
}
