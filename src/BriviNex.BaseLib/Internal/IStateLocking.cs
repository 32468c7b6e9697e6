using System;
using JetBrains.Annotations;

namespace BriviNex.BaseLib.Internal
{

/// <summary>
/// Defines an object that knows how to check and lock/unlock its state.
/// </summary>
[PublicAPI]
[CLSCompliant(true)]
[System.Runtime.InteropServices.ComVisible(false)]
public interface IStateLocking
{
    /// <summary>
    /// Is state locked?
    /// </summary>
    bool IsStateLocked { get; }

    /// <summary>
    /// Locks state.
    /// </summary>
    void LockState();

    /// <summary>
    /// Unlocks state.
    /// </summary>
    void UnlockState();
}

}
