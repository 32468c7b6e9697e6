/*
 * Tracks a frozen or thawed state for point actors and lets subclasses react to changes. Freeze
 * and Thaw set the state under a private lock. The setter calls OnFreeze or OnThaw only when the
 * value actually changes, so those hooks run while the lock is held.
 */
using System;
using System.Diagnostics;
using System.Runtime.InteropServices;

using JetBrains.Annotations;
using BriviNex.BaseLib.Testing;
using BriviNex.BaseLib.Threading;

namespace BriviNex.BaseLib.Connectivity.Point.Internal
{

[CLSCompliant(true)]
[ComVisible(false)]
[Tester(
    "BriviNex.UnitTestLib.Testers.DefaultCtorTester, BriviNex.UnitTestLib, Version=5.83.1181.1, Culture=neutral, PublicKeyToken=c45dd07c296c13ff")
]
public class PointActor : IPointActor
{
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    private bool _frozen;

    public bool IsFrozen
    {
        get => _frozen;
        // Example: Freeze, Freeze, Thaw calls OnFreeze once and OnThaw once, and a Thaw on a
        // never-frozen actor calls nothing.
        private set
        {
            // This protects us against Freeze .. Freeze, Thaw .. Thaw sequences which would be otherwise allowed.
            if (value == _frozen)
                return;

            _frozen = value;

            if (_frozen)
                OnFreeze();
            else OnThaw();
        }
    }

    public void Freeze()
    {
        lock (_serialize)
            IsFrozen = true;
    }

    public void Thaw()
    {
        lock (_serialize)
            IsFrozen = false;
    }

    /// <summary>
    /// Exposes the same lock that Freeze and Thaw take, so subclass code that locks on it cannot
    /// interleave with a state change.
    /// </summary>
    [NotNull]
    // ReSharper disable once ConvertToAutoProperty
    protected object Serialize => _serialize;

    protected virtual void OnFreeze()
    {
    }

    protected virtual void OnThaw()
    {
    }

    #region Object Invariant

    [UsedImplicitly]
    private void ObjectInvariant()
    {
    }

    #endregion

    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    [NotNull]
    private readonly object _serialize = new object();
}

} // namespace BriviNex.BaseLib.Connectivity.Point.Internal
