using System;
using System.Runtime.InteropServices;
using JetBrains.Annotations;
using BriviNex.BaseLib.Annotations;
using BriviNex.BaseLib.Licensing;

namespace BriviNex.BaseLib.Connectivity.Point.Internal
{

/// <summary>
/// Provides a "read" action for a point service.
/// </summary>
[CLSCompliant(true)]
[ComVisible(false)]
public interface IPointReader : IPointActor
{
    /// <summary>
    /// Reads the value of a specific point.
    /// </summary>
    /// <param name="point">
    /// The point.
    /// </param>
    /// <param name="parameters">
    /// The parameters specific to the point implementation.
    /// </param>
    /// <param name="arguments">
    /// The arguments of this point operation.
    /// </param>
    [Throws(typeof(ArgumentNullException))]
    [Throws(typeof(LicensingException))]
    [Throws(typeof(NotSupportedException))]
    void Read([NotNull] object point, [NotNull] object parameters, [NotNull] object arguments);
}

}
