using System;
using System.Diagnostics;
using System.Reflection;
using System.Runtime.InteropServices;
using JetBrains.Annotations;
using BriviNex.BaseLib.Annotations;
using BriviNex.BaseLib.Diagnostics;
using BriviNex.BaseLib.Identification;

namespace BriviNex.BaseLib.Instrumentation.Internal;

/// <summary>
/// Monitors specified APIs and calls the specified callback.
/// </summary>
[Designable(false)]
[ComVisible(false)]
public class ApiMonitor : Object2
{
    /// <summary>
    /// Each call made through this monitor takes the next id in this lineage. The enter and exit
    /// entries of one call share that id, which is how they are paired.
    /// </summary>
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    [NotNull]
    private readonly LongObjectCounter<Luid> _invocationCounter;

    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    [NotNull]
    private readonly Action<ApiMonitoringEntry> _monitoringApiAction;

    /// <summary>
    /// Constructor.
    /// </summary>
    /// <param name="monitoringApiAction">
    /// Action to be performed when an API call is monitored. It receives <see cref="EventArgs" />
    /// in form of <see cref="ApiMonitoringEntry" />.
    /// </param>
    /// <param name="lineage">
    /// Unique identification of this monitor's lineage.
    /// </param>
    /// <param name="targetOrSourceObject">
    /// Monitored object.
    /// </param>
    public ApiMonitor([NotNull] Action<ApiMonitoringEntry> monitoringApiAction, Luid lineage,
        [CanBeNull] object? targetOrSourceObject)
    {
        Always.RequiresNotNull(monitoringApiAction);

        _invocationCounter = new LongObjectCounter<Luid>(lineage);
        _monitoringApiAction = monitoringApiAction;

        TargetOrSourceObject = targetOrSourceObject;
    }

    /// <summary>
    /// Gets the target object of the monitor.
    /// </summary>
    /// <value>The target object of the monitor.</value>
    [CanBeNull]
    public object? TargetOrSourceObject { get; }

    /// <summary>
    /// Monitors calls to specified member.
    /// </summary>
    /// <param name="memberInfo">Member.</param>
    /// <param name="action">Action to call between "enter" and "leave".</param>
    /// <param name="parameters">Parameters to the method.</param>
    public void MonitorCall(
        [NotNull] MemberInfo memberInfo,
        [NotNull] Action action,
        [CanBeNull] [ItemCanBeNull] params object?[]? parameters)
    {
        Always.RequiresNotNull(memberInfo);
        Always.RequiresNotNull(action);

        // The id is taken before the enter entry is sent, so a call that fails still uses up an
        // id.
        var invocationId = _invocationCounter.Next();

        Exception? exception = null;
        try
        {
            // If reporting the enter entry throws, the action never runs. The finally block still
            // sends an exit entry for the same id.
            InvokeTargetOrSourceObjectMonitorApi(invocationId, memberInfo, false, parameters, null, null);

            try
            {
                action();
            }
            catch (Exception ex)
            {
                exception = ex;
                // Using a bare throw keeps the original stack trace. The exception is only
                // recorded here so the exit entry can carry it.
                throw;
            }
        }
        finally
        {
            // An exit entry is sent on every path, with the exception set only if the action
            // threw.
            InvokeTargetOrSourceObjectMonitorApi(invocationId, memberInfo, true, parameters, null, exception);
        }
    }

    /// <summary>
    /// Monitors calls to specified non-void member.
    /// </summary>
    /// <typeparam name="TResult">The type of member's result.</typeparam>
    /// <param name="memberInfo">Member.</param>
    /// <param name="function">Function to call between "enter" and "leave".</param>
    /// <param name="parameters">Parameters to the method.</param>
    /// <returns>
    /// Returns the result of the invocation.
    /// </returns>
    [CanBeNull]
    public TResult? MonitorCall<TResult>(
        [NotNull] MemberInfo memberInfo,
        [NotNull] Func<TResult?> function,
        [CanBeNull] [ItemCanBeNull] params object?[]? parameters)
    {
        Always.RequiresNotNull(memberInfo);
        Always.RequiresNotNull(function);

        var invocationId = _invocationCounter.Next();

        // The enter entry always carries default(TResult) as its return value, because the
        // function has not run yet.
        TResult? result = default;
        Exception? exception = null;
        try
        {
            InvokeTargetOrSourceObjectMonitorApi(invocationId, memberInfo, false, parameters, result, null);

            try
            {
                result = function();
            }
            catch (Exception ex)
            {
                exception = ex;
                throw;
            }

            return result;
        }
        finally
        {
            // If the function threw, result is still default, so the exit entry carries default
            // together with the exception.
            InvokeTargetOrSourceObjectMonitorApi(invocationId, memberInfo, true, parameters, result, exception);
        }
    }

    /// <summary>
    /// Monitors calls to specified non-void member with non-nullable result.
    /// </summary>
    /// <typeparam name="TResult">The type of member's result.</typeparam>
    /// <param name="methodBase">Member.</param>
    /// <param name="function">Function to call between "enter" and "leave".</param>
    /// <param name="parameters">Parameters to the method.</param>
    /// <returns>
    /// Returns the result of the invocation.
    /// </returns>
    [NotNull]
    public TResult MonitorCallNonNull<TResult>(
        [NotNull] MethodBase methodBase,
        [NotNull] Func<TResult> function,
        [CanBeNull] [ItemCanBeNull] params object?[]? parameters)
    {
        Always.RequiresNotNull(methodBase);
        Always.RequiresNotNull(function);

        // The ! only quiets the compiler's null analysis. If the function returns null, that null
        // is passed on unchanged.
        return MonitorCall(methodBase, function, parameters)!;
    }

    public override string ToString()
    {
        // Gives the counter and the monitored object's type name. The name is empty when there is
        // no target.
        return $"{nameof(ApiMonitor)} {_invocationCounter} on {TargetOrSourceObject?.GetType().Name}";
    }

    /// <summary>
    /// Calls the defined action with the specified instance of <see cref="ApiMonitoringEntry" />.
    /// </summary>
    /// <param name="apiMonitoringEntry">Object to pass to the action.</param>
    [CLSCompliant(false)]
    protected void InvokeMonitorApi([NotNull] ApiMonitoringEntry apiMonitoringEntry)
    {
        Always.RequiresNotNull(apiMonitoringEntry);

        // The action runs on the thread that made the call, inside MonitorCall, so anything it
        // throws reaches the monitored caller.
        _monitoringApiAction(apiMonitoringEntry);
    }

    /// <summary>
    /// Calls the defined action with the information registered when invoked on particular <see cref="MemberInfo" />.
    /// </summary>
    protected void InvokeTargetOrSourceObjectMonitorApi(LongObjectId<Luid> invocationId, [NotNull] MemberInfo memberInfo,
        bool isReturn, [CanBeNull] [ItemCanBeNull] object?[]? parameters, [CanBeNull] object? returnValue,
        [CanBeNull] Exception? exception)
    {
        Always.RequiresNotNull(memberInfo);

        // A new entry is built for each notification, with this monitor's target attached.
        InvokeMonitorApi(new ApiMonitoringEntry(invocationId, memberInfo, isReturn, TargetOrSourceObject, parameters,
            returnValue, exception));
    }
}
