using System;
using System.Runtime.InteropServices;
using JetBrains.Annotations;

namespace BriviNex.BaseLib.Composition
{

/// <summary>
/// Provides method for creation of interface compositors.
/// </summary>
[ComVisible(false)]
public interface IInterfaceCompositorFactory
{
    /// <summary>
    /// Creates an interface compositor for the specified interface.
    /// </summary>
    /// <param name="type">
    /// Type of the interface which the interface compositor will help to compose. Cannot be <see langword="null" />.
    /// </param>
    /// <param name="serviceProvider">
    /// Service provider for services potentially needed by the interface compositor. Cannot be <see langword="null" />.
    /// </param>
    /// <returns>
    /// An interface compositor instantiated for the interface of the provided type.
    /// </returns>
    [CanBeNull]
    IInterfaceCompositor Create([NotNull] Type type, [NotNull] IServiceProvider serviceProvider);
}

}
