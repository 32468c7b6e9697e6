namespace BriviNex.BaseLib.Connectivity.Point;

/// <summary>
///    An interface for services that are capable of subscribing to points.
/// </summary>
[System.Diagnostics.Contracts.ContractClass(typeof(SubscribePointServiceContract))]
[BaseLib.Composition.InterfaceCompositor(typeof(Composition.SubscribePointServiceCompositor))]
[System.Runtime.InteropServices.ComVisible(false)]
[System.CLSCompliant(true)]
public interface ISubscribePointService : IOperatePointService
{
    /// <summary>
    ///    Creates a point subscriber.
    /// </summary>
    /// <returns>
    ///    Implementation of <see cref="IPointSubscriber"/>.
    /// </returns>
    [JetBrains.Annotations.NotNull]
    IPointSubscriber CreateSubscriber();
}
