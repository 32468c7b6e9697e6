using System;
using System.Runtime.InteropServices;
using JetBrains.Annotations;
using BriviNex.BaseLib.Composition;

namespace BriviNex.BaseLib.Connectivity.Point.Internal
{

/// <summary>
/// Provides read action for points.
/// </summary>
[CLSCompliant(true)]
[ComVisible(false)]
[InterfaceCompositor(typeof(Composition.ReadPointServiceCompositor))]
public interface IReadPointService : IOperatePointService
{
    /// <summary>
    /// Creates a point reader.
    /// </summary>
    /// <returns>
    /// An instance of <see cref="IPointReader" />.
    /// </returns>
    [NotNull]
    IPointReader CreateReader();
}

}
