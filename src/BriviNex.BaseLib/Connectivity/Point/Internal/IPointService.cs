using System;
using System.Runtime.InteropServices;
using JetBrains.Annotations;

namespace BriviNex.BaseLib.Connectivity.Point.Internal
{

/// <summary>
/// A base interface for point services.
/// </summary>
[CLSCompliant(true)]
[ComVisible(false)]
public interface IPointService
{
    /// <summary>
    /// Determines whether points of the specified type are supported by this service (point type has been registered
    /// with the service by a provider).
    /// </summary>
    /// <param name="pointType">
    /// Type of the point.
    /// </param>
    /// <returns>
    /// <see langword="true" /> if the specified point type is supported; otherwise, <see langword="false" />.
    /// </returns>
    bool Supports([NotNull] Type pointType);
}

}
