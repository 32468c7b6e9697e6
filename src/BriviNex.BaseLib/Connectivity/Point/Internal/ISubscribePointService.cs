using System;
using System.Runtime.InteropServices;
using JetBrains.Annotations;
using BriviNex.BaseLib.Composition;

namespace BriviNex.BaseLib.Connectivity.Point.Internal
{

/// <summary>
/// Provides subscribe action for points.
/// </summary>
[CLSCompliant(true)]
[ComVisible(false)]
[InterfaceCompositor(typeof(Composition.SubscribePointServiceCompositor))]
public interface ISubscribePointService : IOperatePointService
{
    /// <summary>
    /// Creates a point subscriber.
    /// </summary>
    /// <returns>
    /// An instance of <see cref="IPointSubscriber" />.
    /// </returns>
    [NotNull]
    IPointSubscriber CreateSubscriber();
}

}
