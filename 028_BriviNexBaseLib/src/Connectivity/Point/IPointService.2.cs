namespace BriviNex.BaseLib.Connectivity.Point;

/// <summary>
///    An interface for services that enable access to points. A point is an entity that is able
///    to hold a value, that is it can be read, written or subscribed to.
/// </summary>
[System.Diagnostics.Contracts.ContractClass(typeof(IPointServiceContract))]
[System.Runtime.InteropServices.ComVisible(false)]
[System.CLSCompliant(true)]
public interface IPointService
{
    /// <summary>
    ///    Determines whether a given point type is supported.
    /// </summary>
    /// <param name="pointType">
    ///    Type to be examined, typically a .NET type.
    /// </param>
    /// <returns>
    ///    true if the <paramref name="pointType"/> is supported; false otherwise.
    /// </returns>
    bool Supports([JetBrains.Annotations.NotNull] System.Type pointType);
}
