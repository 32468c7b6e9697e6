namespace BriviNex.BaseLib.Algorithms.Internal;

/// <summary>
/// Support for the enqueuing feature, handed to the transformers that put notifications into queues (the
/// <see cref="Transformation.InterfaceTransformerAttribute"/> parameter type that selects them).
/// </summary>
[ComVisible(false)]
public interface IEnqueuingSupport
{
}
