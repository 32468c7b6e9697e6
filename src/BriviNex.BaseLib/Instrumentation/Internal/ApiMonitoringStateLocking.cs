using BriviNex.BaseLib.ComponentModel.Linking;
using System;
using System.Diagnostics;
using System.Reflection;
using System.Runtime.InteropServices;
using JetBrains.Annotations;
using BriviNex.BaseLib.Diagnostics;
using BriviNex.BaseLib.Identification;
using BriviNex.BaseLib.Internal;

namespace BriviNex.BaseLib.Instrumentation.Internal;

/// <summary>
/// State locking object that monitors the calls made to an inner state locking object.
/// </summary>
[ComVisible(false)]
public class ApiMonitoringStateLocking : IApiMonitoring, IStateLocking
{
    /// <summary>
    /// These reflection lookups run once, when the type is initialized. If a member of
    /// IStateLocking is renamed, the lookup yields null, and the type fails to initialize.
    /// </summary>
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    [NotNull]
    private static readonly MethodInfo IsStateLockedGetMethodInfo =
        typeof(IStateLocking).GetProperty(nameof(IStateLocking.IsStateLocked))!.GetGetMethod()!;

    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    [NotNull]
    private static readonly MethodInfo LockStateMethodInfo = typeof(IStateLocking).GetMethod(nameof(IStateLocking.LockState))!;

    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    [NotNull]
    private static readonly MethodInfo UnlockStateMethodInfo = typeof(IStateLocking).GetMethod(nameof(IStateLocking.UnlockState))!;

    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    [NotNull]
    private readonly ApiMonitor _apiMonitor;

    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    [NotNull]
    private readonly IStateLocking _innerStateLocking;

    /// <summary>
    /// Constructor.
    /// </summary>
    /// <param name="innerStateLocking">Inner state locking object to use.</param>
    /// <param name="lineage">
    /// Unique identification of this monitor's lineage.
    /// </param>
    public ApiMonitoringStateLocking([NotNull] IStateLocking innerStateLocking, Luid lineage)
    {
        Always.RequiresNotNull(innerStateLocking);

        // The lambda reads MonitorApi each time an entry arrives, so subscribers added after
        // construction are still reached. With no subscribers, entries are dropped. The inner
        // object is recorded as the monitored target.
        _apiMonitor = new ApiMonitor(
            entry => MonitorApi?.Invoke(
                this, new DataEventArgs<ApiMonitoringEntry>(entry)
            ),
            lineage, innerStateLocking);
        _innerStateLocking = innerStateLocking;
    }

    /// <summary>
    /// Raised when a call to the inner state locking object is monitored.
    /// </summary>
    [field: NonSerialized]
    public event DataEventHandler<ApiMonitoringEntry>? MonitorApi;

    #region IStateLocking Members

    /// <summary>
    /// Gets a value indicating whether is state lock is locked.
    /// </summary>
    /// <value>
    ///   <c>true</c> if state lock is locked; otherwise, <c>false</c>.
    /// </value>
    /// <seealso cref="LockState"/>
    /// <seealso cref="UnlockState"/>
    public bool IsStateLocked
    {
        get
        {
            // Even a read of the property produces an enter entry and an exit entry.
            return _apiMonitor.MonitorCall(IsStateLockedGetMethodInfo,
                () => _innerStateLocking.IsStateLocked);
        }
    }

    /// <summary>
    /// Puts a lock on manipulating a state.
    /// </summary>
    /// <seealso cref="IsStateLocked"/>
    /// <seealso cref="UnlockState"/>
    public void LockState()
    {
        // Exceptions from the inner object are rethrown after the exit entry has been sent.
        _apiMonitor.MonitorCall(LockStateMethodInfo,
            () => _innerStateLocking.LockState());
    }

    /// <summary>
    /// Removes a lock on manipulating a state.
    /// </summary>
    /// <seealso cref="IsStateLocked"/>
    /// <seealso cref="LockState"/>
    public void UnlockState()
    {
        _apiMonitor.MonitorCall(UnlockStateMethodInfo,
            () => _innerStateLocking.UnlockState());
    }

    #endregion
}
