namespace BriviNex.BaseLib.Connectivity.Point;

/// <summary>
///    An interface for services that are capable of writing points.
/// </summary>
[System.Diagnostics.Contracts.ContractClass(typeof(WritePointServiceContract))]
[BaseLib.Composition.InterfaceCompositor(typeof(Composition.WritePointServiceCompositor))]
[System.Runtime.InteropServices.ComVisible(false)]
[System.CLSCompliant(true)]
public interface IWritePointService : IOperatePointService
{
    /// <summary>
    ///    Creates a point writer.
    /// </summary>
    /// <returns>
    ///    Implementation of <see cref="IPointWriter"/>.
    /// </returns>
    [JetBrains.Annotations.NotNull]
    IPointWriter CreateWriter();
}
