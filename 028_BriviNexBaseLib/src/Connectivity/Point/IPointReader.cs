namespace BriviNex.BaseLib.Connectivity.Point;

/// <summary>
///    An interface for readers, to support reading of points under a given technology.
/// </summary>
[System.Diagnostics.Contracts.ContractClass(typeof(IPointReaderContract))]
[System.Runtime.InteropServices.ComVisible(false)]
[System.CLSCompliant(true)]
public interface IPointReader : IPointActor
{
    /// <summary>
    ///    Reads the value associated with a point.
    /// </summary>
    /// <param name="point">
    ///    An instance of an object that represents a point.
    /// </param>
    /// <param name="parameters">
    ///    Parameters of the reader.
    /// </param>
    /// <param name="arguments">
    ///    Arguments of the reader.
    /// </param>
    void Read([JetBrains.Annotations.NotNull] object point, [JetBrains.Annotations.NotNull] object parameters, [JetBrains.Annotations.NotNull] object arguments);
}
