using System;
using System.Runtime.InteropServices;

namespace BriviNex.BaseLib.Connectivity.Point.Internal;

/// <summary>
/// Provides methods for freezing and thawing point actors (readers, subscribers, writers).
/// </summary>
[CLSCompliant(true)]
[ComVisible(false)]
public interface IPointActor
{
    /// <summary>
    /// Determines whether the point actor is currently frozen.
    /// </summary>
    bool IsFrozen
    {
        // While frozen, an actor is not expected to act; Freeze and Thaw switch this flag.
        get;
    }

    /// <summary>
    /// Freezes the actor.
    /// </summary>
    void Freeze();

    /// <summary>
    /// Thaws this actor.
    /// </summary>
    void Thaw();
}
