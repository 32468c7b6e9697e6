namespace BriviNex.BaseLib.Connectivity.Point;

/// <summary>
///    An interface for writers, to support writing of points under a given technology.
/// </summary>
[System.Diagnostics.Contracts.ContractClass(typeof(IPointWriterContract))]
[System.Runtime.InteropServices.ComVisible(false)]
[System.CLSCompliant(true)]
public interface IPointWriter : IPointActor
{
    /// <summary>
    ///    Writes the value associated with a point.
    /// </summary>
    /// <param name="point">
    ///    An instance of an object that represents a point.
    /// </param>
    /// <param name="parameters">
    ///    Parameters of the writer.
    /// </param>
    /// <param name="arguments">
    ///    Arguments of the writer.
    /// </param>
    void Write([JetBrains.Annotations.NotNull] object point, [JetBrains.Annotations.NotNull] object parameters, [JetBrains.Annotations.NotNull] object arguments);
}
