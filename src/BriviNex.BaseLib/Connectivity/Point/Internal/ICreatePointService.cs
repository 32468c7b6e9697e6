using BriviNex.BaseLib.Composition;

namespace BriviNex.BaseLib.Connectivity.Point.Internal;

/// <summary>
/// A service that creates points of the types it lists.
/// </summary>
[ComVisible(false)]
[CLSCompliant(true)]
public interface ICreatePointService : IObjectFactoryService
{
}
