namespace BriviNex.BaseLib.Connectivity.Point;

/// <summary>
///    An interface for entities that allow reading, writing or subscribing to a point.
/// </summary>
[System.Runtime.InteropServices.ComVisible(false)]
[System.CLSCompliant(true)]
public interface IPointActor
{
    /// <summary>
    ///    Determines whether the instance has been frozen.
    /// </summary>
    /// <value>
    ///    true if the instance has been frozen; false otherwise.
    /// </value>
    bool IsFrozen { get; }

    /// <summary>
    ///    Prevents any configuration changes.
    /// </summary>
    void Freeze();

    /// <summary>
    ///    Allows configuration changes to occur again, reverting the effect of the <see cref="Freeze"/> method.
    /// </summary>
    void Thaw();
}
