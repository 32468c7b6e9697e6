using System;
using System.Runtime.InteropServices;
using JetBrains.Annotations;
using BriviNex.BaseLib.Annotations;
using BriviNex.BaseLib.Composition;

namespace BriviNex.BaseLib.Connectivity.Point.Internal
{

/// <summary>
/// Inspects an object that potentially describes a point using a point inspect service.
/// </summary>
[CLSCompliant(true)]
[ComVisible(false)]
[InterfaceCompositor(typeof(Composition.InspectPointServiceCompositor))]
public interface IInspectPointService : IPointService
{
    /// <summary>
    /// Determines if a given point represents a "demo" point.
    /// </summary>
    [Throws(typeof(NotSupportedException))]
    [Throws(typeof(ArgumentNullException))]
    bool IsDemo([NotNull] object point);
}

}
