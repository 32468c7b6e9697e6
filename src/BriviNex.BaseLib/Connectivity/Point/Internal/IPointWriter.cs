using System;
using System.Runtime.InteropServices;
using JetBrains.Annotations;
using BriviNex.BaseLib.Annotations;
using BriviNex.BaseLib.Licensing;

namespace BriviNex.BaseLib.Connectivity.Point.Internal
{

/// <summary>
/// Provides a "write" action for a point service.
/// </summary>
[CLSCompliant(true)]
[ComVisible(false)]
public interface IPointWriter : IPointActor
{
    /// <summary>
    /// Writes the value into a specific point.
    /// </summary>
    /// <param name="point">
    /// The point. Cannot be <see langword="null" />.
    /// </param>
    /// <param name="parameters">
    /// The parameters specific to the point implementation.  Cannot be <see langword="null" />.
    /// </param>
    /// <param name="arguments">
    /// The arguments of this point operation. Cannot be <see langword="null" />.
    /// </param>
    [Throws(typeof(ArgumentNullException))]
    [Throws(typeof(LicensingException))]
    [Throws(typeof(NotSupportedException))]
    void Write([NotNull] object point, [NotNull] object parameters, [NotNull] object arguments);
}

}
