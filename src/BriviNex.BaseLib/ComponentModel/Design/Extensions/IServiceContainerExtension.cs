/*
 * Extension methods that wrap an IServiceContainer in a wrapper container, or add a service only
 * when none is present yet. AsAutoAccumulating builds a new AutoAccumulatingServiceContainer on
 * every call. AsSideFeeding reuses an existing SideFeedingServiceContainer and attaches the extra
 * containers to it. WeakAddService checks with GetService before calling AddService.
 */
using System.ComponentModel.Design;
using System.Runtime.InteropServices;
using JetBrains.Annotations;
using BriviNex.BaseLib.Diagnostics;

namespace BriviNex.BaseLib.ComponentModel.Design.Extensions;

/// <summary>
/// Extension methods for <see cref="System.ComponentModel.Design.IServiceContainer"/>.
/// </summary>
[ComVisible(false)]
[CLSCompliant(true)]
public static class IServiceContainerExtension
{
    /// <summary>
    /// Turns the service container into an <see cref="AutoAccumulatingServiceContainer"/>.
    /// </summary>
    /// <seealso cref="AutoAccumulatingServiceContainer"/>
    [NotNull]
    public static AutoAccumulatingServiceContainer AsAutoAccumulating(
        [NotNull] this IServiceContainer serviceContainer)
    {
        // The same container is passed as both arguments, so it also serves as the service
        // provider; the second null check repeats the first.
        return new AutoAccumulatingServiceContainer(Always.PassThroughNonNull(serviceContainer, nameof(serviceContainer)),
            Always.PassThroughNonNull(serviceContainer, nameof(serviceContainer)));
    }

    /// <summary>
    /// Turns the service container into an <see cref="AutoAccumulatingServiceContainer"/>, using a specified
    /// service provider.
    /// </summary>
    /// <seealso cref="AutoAccumulatingServiceContainer"/>
    [NotNull]
    public static AutoAccumulatingServiceContainer AsAutoAccumulating(
        [NotNull] this IServiceContainer serviceContainer, [NotNull] IServiceProvider serviceProvider)
    {
        return new AutoAccumulatingServiceContainer(
            Always.PassThroughNonNull(serviceContainer, nameof(serviceContainer)),
            Always.PassThroughNonNull(serviceProvider, nameof(serviceProvider)));
    }

    #region AsSideFeeding method

    /// <summary>
    /// Turns the service container into a <see cref="SideFeedingServiceContainer"/>.
    /// </summary>
    /// <seealso cref="SideFeedingServiceContainer"/>
    [NotNull]
    public static SideFeedingServiceContainer AsSideFeeding([NotNull] this IServiceContainer serviceContainer,
        [ItemNotNull, NotNull] params IServiceContainer[] sideFedServiceContainerArray)
    {
        Always.RequiresNotNull(serviceContainer, nameof(serviceContainer));
        // Both checks run before anything is added, so a null argument or element is rejected
        // before the result is changed.
        Always.RequiresAllNotNull(sideFedServiceContainerArray, nameof(sideFedServiceContainerArray));

        // A container that already is a SideFeedingServiceContainer is reused rather than wrapped
        // again, so repeated calls add to one instance and the returned object may be the argument
        // itself.
        var result = serviceContainer as SideFeedingServiceContainer ?? new SideFeedingServiceContainer(serviceContainer);
        foreach (IServiceContainer sideFedServiceContainer in sideFedServiceContainerArray)
        {
            result.Add(sideFedServiceContainer);
        }
        return result;
    }

    #endregion

    #region Extension methods

    /// <summary>
    /// Returns true when the instance was added, and false when the container already resolved a
    /// service for the type; in that case the existing service is left untouched.
    /// </summary>
    public static bool WeakAddService([NotNull] this IServiceContainer serviceContainer, [NotNull] Type serviceType,
        [NotNull] object serviceInstance)
    {
        Always.RequiresNotNull(serviceContainer, nameof(serviceContainer));
        Always.RequiresNotNull(serviceType, nameof(serviceType));
        Always.RequiresNotNull(serviceInstance, nameof(serviceInstance));

        // Any non-null result from GetService counts as an existing service, whatever its origin.
        var oldService = serviceContainer.GetService(serviceType);
        if (oldService == null)
        {
            serviceContainer.AddService(serviceType, serviceInstance);
            return true;
        }
        return false;
    }

    #endregion
}
