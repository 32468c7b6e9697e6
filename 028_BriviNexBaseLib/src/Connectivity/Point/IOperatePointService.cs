namespace BriviNex.BaseLib.Connectivity.Point;

/// <summary>
///    An interface for services that are capable of operating with points.
/// </summary>
[System.Diagnostics.Contracts.ContractClass(typeof(IOperatePointServiceContract))]
[System.Runtime.InteropServices.ComVisible(false)]
[System.CLSCompliant(true)]
public interface IOperatePointService : IPointService
{
    /// <summary>
    ///    Determines an additional arguments a given provider has when operating a point of a given type.
    /// </summary>
    /// <param name="pointType">
    ///    Point type to operate with.
    /// </param>
    /// <returns>
    ///    Type of *additional* arguments the provider has when operating a point of a given type.
    /// </returns>
    [JetBrains.Annotations.NotNull]
    System.Type GetArgumentsType([JetBrains.Annotations.NotNull] System.Type pointType);

    /// <summary>
    ///    Determines a parameter type the provider has when operating a point of a given type.
    /// </summary>
    /// <param name="pointType">
    ///    Type to get parameter type for.
    /// </param>
    /// <returns>
    ///    Type of the parameter.
    /// </returns>
    [JetBrains.Annotations.NotNull]
    System.Type GetParametersType([JetBrains.Annotations.NotNull] System.Type pointType);

    /// <summary>
    ///    Determines whether the operation was successful.
    /// </summary>
    /// <param name="point">
    ///    Point of operation.
    /// </param>
    /// <param name="arguments">
    ///    The arguments to use.
    /// </param>
    /// <returns>
    ///    true if operation is successful; otherwise false.
    /// </returns>
    bool Succeeded([JetBrains.Annotations.NotNull] object point, [JetBrains.Annotations.NotNull] object arguments);
}
