using System;
using System.Runtime.InteropServices;
using JetBrains.Annotations;

namespace BriviNex.BaseLib.Connectivity.Point.Internal
{

/// <summary>
/// Provides operate methods for point service implementations.
/// </summary>
[CLSCompliant(true)]
[ComVisible(false)]
public interface IOperatePointService : IPointService
{
    /// <summary>
    /// Gets the type of the arguments.
    /// </summary>
    /// <param name="pointType">
    /// Type of the point.
    /// </param>
    [NotNull]
    Type GetArgumentsType([NotNull] Type pointType);

    /// <summary>
    /// Gets the type of the parameters.
    /// </summary>
    /// <param name="pointType">
    /// Type of the point.
    /// </param>
    [NotNull]
    Type GetParametersType([NotNull] Type pointType);

    /// <summary>
    /// Determines whether the specified point succeedes by inspecting the arguments specific to the point implementation.
    /// </summary>
    /// <param name="point">
    /// The point.
    /// </param>
    /// <param name="arguments">
    /// The arguments of this point operation.
    /// </param>
    /// <returns>
    /// If point operation succeedes.
    /// </returns>
    bool Succeeded([NotNull] object point, [NotNull] object arguments);
}

}
