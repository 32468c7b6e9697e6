namespace BriviNex.BaseLib.Connectivity.Point;

/// <summary>
///    An interface for services that are capable of reading points.
/// </summary>
[System.Diagnostics.Contracts.ContractClass(typeof(ReadPointServiceContract))]
[BaseLib.Composition.InterfaceCompositor(typeof(Composition.ReadPointServiceCompositor))]
[System.Runtime.InteropServices.ComVisible(false)]
[System.CLSCompliant(true)]
public interface IReadPointService : IOperatePointService
{
    /// <summary>
    ///    Creates a point reader.
    /// </summary>
    /// <returns>
    ///    Implementation of <see cref="IPointReader"/>.
    /// </returns>
    [JetBrains.Annotations.NotNull]
    IPointReader CreateReader();
}
