using System;
using System.ComponentModel;
using System.Runtime.InteropServices;
using JetBrains.Annotations;
using BriviNex.BaseLib.Annotations;

namespace BriviNex.BaseLib.ComponentModel
{

/// <summary>
/// A component whose event notifications can be held back (locked) and delivered later (when unlocked).
/// </summary>
/// <remarks>
/// Calls to <see cref="LockEvents"/> and <see cref="UnlockEvents"/> nest; the events stay locked until the number of
/// unlocks equals the number of locks.
/// </remarks>
[CLSCompliant(true)]
[ComVisible(false)]
[PublicAPI]
public interface IEventLocking
{
    /// <summary>
    /// Determines whether events are currently locked.
    /// </summary>
    [Description("Determines whether events are currently locked.")]
    [DisplayName("Are Events Locked")]
    [DefaultValue(false)]
    [ThrowsNothing]
    bool AreEventsLocked { get; }

    /// <summary>
    /// Locks the events on the component.
    /// </summary>
    [Description("Locks the events on the component.")]
    [ThrowsNothing]
    void LockEvents();

    /// <summary>
    /// Unlocks the events on the component, delivering the notifications held back while they were locked.
    /// </summary>
    [Description("Unlocks the events on the component.")]
    void UnlockEvents();
}

}
