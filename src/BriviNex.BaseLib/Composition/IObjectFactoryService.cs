using System;
using System.Collections.Generic;
using System.Runtime.InteropServices;
using JetBrains.Annotations;

namespace BriviNex.BaseLib.Composition
{

/// <summary>
/// Object factory service.
/// </summary>
/// <remarks>
/// <para>
/// Content of the service depends on the provider used.
/// </para>
/// </remarks>
[CLSCompliant(true)]
[ComVisible(false)]
public interface IObjectFactoryService
{
    /// <summary>
    /// Collection of types of objects that can be created by the object factory service. Read-Only.
    /// </summary>
    [NotNull]
    IEnumerable<Type> Types
    {
        // Read-only sequence; CreateObject is meant for types listed here and never returns null.
        get;
    }

    /// <summary>
    /// Instantiates and returns an object of a specific type.
    /// </summary>
    /// <param name="type">
    /// Type of the object. Cannot be <see langword="null" />.
    /// </param>
    /// <returns>
    /// The instantiated object.
    /// </returns>
    [NotNull]
    object CreateObject([NotNull] Type type);
}

}
