using System;
using System.Collections;
using System.Runtime.InteropServices;
using JetBrains.Annotations;

namespace BriviNex.BaseLib.ComponentModel.Internal
{

/// <summary>
/// Provides a way to get Types that derive from a given type.
/// </summary>
[ComVisible(false)]
[CLSCompliant(true)]
public interface IGetTypesService
{
    /// <summary>
    /// Gets a collection of types that are derived from or implement the specified type.
    /// </summary>
    [CanBeNull]
    Exception TryGetTypes([NotNull] Type baseType, [ItemNotNull, CanBeNull] out ICollection types);
}

}
