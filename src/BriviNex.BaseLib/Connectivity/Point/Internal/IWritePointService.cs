using System;
using System.Runtime.InteropServices;
using JetBrains.Annotations;
using BriviNex.BaseLib.Composition;

namespace BriviNex.BaseLib.Connectivity.Point.Internal
{

/// <summary>
/// Provides "write" action for a point service.
/// </summary>
[CLSCompliant(true)]
[ComVisible(false)]
[InterfaceCompositor(typeof(Composition.WritePointServiceCompositor))]
public interface IWritePointService : IOperatePointService
{
    /// <summary>
    /// Creates the point writer.
    /// </summary>
    /// <returns>
    /// An instance of <see cref="IPointWriter" />.
    /// </returns>
    [NotNull]
    IPointWriter CreateWriter();
}

}
