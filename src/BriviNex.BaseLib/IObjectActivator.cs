using System;
using JetBrains.Annotations;
using BriviNex.BaseLib.Annotations;

namespace BriviNex.BaseLib
{

/// <summary>
/// An <see cref="IObjectFactory"/> capable of returning a result from object activation.
/// </summary>
[PublicAPI]
[CLSCompliant(true)]
[System.Runtime.InteropServices.ComVisible(false)]
public interface IObjectActivator
{
    /// <summary>
    /// Tries to create a typed instance.
    /// </summary>
    /// <param name="typeName">Type name of the type to create an instance of.</param>
    /// <param name="args">Arguments to pass to the type's constructor.</param>
    /// <param name="typedInstance">Typed instance, or null.</param>
    /// <returns>Null if no exception; the exception caught otherwise.</returns>
    [CanBeNull]
    Exception TryCreateTypedInstance<TInstance>([NotNull] string typeName, [CanBeNull] [ElementsCanBeNull] object[] args, [CanBeNull] out TInstance typedInstance);
}

}
