using System;
using System.Diagnostics;
using System.Runtime.InteropServices;

using JetBrains.Annotations;

namespace BriviNex.BaseLib.Connectivity.Point.Internal;

/// <summary>
/// Class PointActor.
/// </summary>
[CLSCompliant(true)]
[ComVisible(false)]
[Testing.Tester("BriviNex.UnitTestLib.Testers.DefaultCtorTester, BriviNex.UnitTestLib, Version=5.84.374.1, Culture=neutral, PublicKeyToken=c45dd07c296c13ff")]
public class PointActor : IPointActor
{
    /// <summary>
    /// Gets value that determines whether the principal is frozen.
    /// </summary>
    /// <value>
    /// Determines whether the principal is frozen.
    /// </value>
    /// <threadsafety
    /// static="true"
    /// instance="true"
    /// />
    public bool IsFrozen
    {
        // This read happens without the lock, so a caller can see a value that a concurrent Freeze
        // or Thaw is still changing.
        get { return _frozen; }

        private set
        {
            // Setting the current value again is a no-op, so OnFreeze and OnThaw only run on a
            // real transition. For example, calling Freeze twice invokes OnFreeze once.
            if (value == _frozen)
                return;

            // The field is updated before the hook runs, so an override of OnFreeze or OnThaw
            // already sees the new IsFrozen value.
            _frozen = value;

            if (_frozen)
                OnFreeze();
            else
                OnThaw();
        }
    }

    /// <summary>
    /// Freezes the principal. After this method is called, the mutable properties of the principal
    /// can no longer be changed.
    /// </summary>
    /// <threadsafety static="true" instance="true" />
    public void Freeze()
    {
        // The transition and its hook run under the lock. Overrides of OnFreeze and OnThaw
        // therefore run while the lock is held and must not block on another thread that needs the
        // same lock.
        lock (_serialize)
        {
            IsFrozen = true;
        }
    }

    /// <summary>
    /// Thaws the principal. After this method is called, the mutable properties of the principal
    /// can be changed.
    /// </summary>
    /// <threadsafety static="true" instance="true" />
    public void Thaw()
    {
        lock (_serialize)
        {
            IsFrozen = false;
        }
    }

    /// <summary>
    /// Gets an object that can be used for locking to serialize access to this object.
    /// </summary>
    /// <value>
    /// The object that can be used for locking.
    /// </value>
    /// <threadsafety
    /// static="true"
    /// instance="true"
    /// />
    [NotNull]
    protected object Serialize
    {
        // Derived classes lock on this same object, so their own mutations are serialized together
        // with Freeze and Thaw.
        get { return _serialize; }
    }

    /// <summary>
    /// Called when the principal is freezed.
    /// </summary>
    protected virtual void OnFreeze()
    { }

    /// <summary>
    /// Called when the principal is thawed.
    /// </summary>
    protected virtual void OnThaw()
    { }

    [UsedImplicitly]
    private void ObjectInvariant()
    { }

#region Private Fields

    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    [NotNull]
    private readonly object _serialize = new();

    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    private bool _frozen;

#endregion
}
