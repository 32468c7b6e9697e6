using BriviNex.BaseLib.Composition;

namespace BriviNex.BaseLib.Connectivity.Point.Internal;

/// <summary>
/// A service that creates parameter objects (used in point operations) of the types it lists.
/// </summary>
[ComVisible(false)]
[CLSCompliant(true)]
public interface ICreateParametersService : IObjectFactoryService
{
}
