using System;
using JetBrains.Annotations;

namespace BriviNex.BaseLib
{

/// <summary>
/// Defines the contract for objects that serve as a services providers and can have a service overriden,
/// possibly with a different instance.
/// </summary>
[PublicAPI]
[CLSCompliant(true)]
[System.Runtime.InteropServices.ComVisible(false)]
public interface IServiceOverrider
{
    /// <summary>
    /// Registers an object that overrides a service provided by <paramref name="serviceType"/>.
    /// </summary>
    /// <param name="serviceType">A <see cref="Type"/> object that specifies the type of service object
    /// to be replaced.</param>
    /// <param name="serviceInstance">An instance of the class implementing the service, or
    /// a null reference to remove the service override.</param>
    void AddServiceOverride([NotNull] Type serviceType, [CanBeNull] object serviceInstance);

    /// <summary>
    /// Removes an override for a service registered by <see cref="AddServiceOverride"/>.
    /// </summary>
    /// <param name="serviceType">An object that specifies the type of service override to remove.
    /// This parameter cannot be a null reference.</param>
    void RemoveServiceOverride([NotNull] Type serviceType);
}

}
