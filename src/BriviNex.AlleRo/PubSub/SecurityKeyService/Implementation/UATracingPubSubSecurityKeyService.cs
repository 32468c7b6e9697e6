/*
 * Wraps an inner security key service with the write operations of the key service and traces each
 * call, while the read-only tracing base class supplies the read operations. Each write method
 * first checks its arguments and then writes a Verbose request line. It then forwards the call to
 * the inner service. If the inner service throws a UAException, the method writes an Error line
 * and rethrows it; otherwise it writes an Information line with the outcome.
 */
using System;
using JetBrains.Annotations;
using BriviNex.BaseLib;
using BriviNex.BaseLib.Collections.Specialized;
using BriviNex.BaseLib.Diagnostics;
using BriviNex.BaseLib.Diagnostics.Managed;
using BriviNex.BaseLib.OperationModel;
using BriviNex.BaseLib.Security.KeyManagement;
using BriviNex.EasyOpc.UA.OperationModel;
using BriviNex.BaseLib.Annotations;

namespace BriviNex.EasyOpc.UA.PubSub.SecurityKeyService.Implementation
{

[SurfacesPubliclyAttribute(typeof(IUAPubSubSecurityKeyService))]
internal class UATracingPubSubSecurityKeyService: UATracingReadOnlyPubSubSecurityKeyService, IUAPubSubSecurityKeyService
{
    #region Private fields

    /// <summary>
    /// Also names the switch that controls the trace level, defaulting to Error.
    /// </summary>
    private const string TraceSourceName = "BriviNex.EasyOpc.UA.IUAPubSubSecurityKeyService";

    [NotNull]
    private readonly IUAPubSubSecurityKeyService _innerPubSubSecurityKeyService;

    #endregion

    #region Construction

    /// <summary>
    /// The null check sits inside the base-constructor argument because the base call runs before
    /// this body, so a null inner service is rejected before the base class receives it.
    /// </summary>
    public UATracingPubSubSecurityKeyService([NotNull] IUAPubSubSecurityKeyService innerPubSubSecurityKeyService)
        : base(Check.PassThroughNonNull(innerPubSubSecurityKeyService, nameof(innerPubSubSecurityKeyService)))
    {
        // The base class wraps the same inner service for the read-only operations; this field
        // serves the write operations.
        this._innerPubSubSecurityKeyService = innerPubSubSecurityKeyService;
    }

    #endregion

    #region Private static properties

    /// <summary>
    /// This is static, so one trace source is fetched once and shared by every instance. While the
    /// switch stays at its Error default, the Verbose and Information lines below are filtered out
    /// and only failures appear.
    /// </summary>
    [NotNull]
    [System.Diagnostics.Switch(TraceSourceName, typeof(System.Diagnostics.SourceSwitch), SwitchDescription = "Access to OPC UA PubSub Security Key Service model (SKS).")]
    [SwitchDefault(TraceSourceName, "Error")]
    [BriviNex.BaseLib.Diagnostics.Managed.TraceSource(TraceSourceName)]
    // ncrunch: no coverage start
    private static System.Diagnostics.TraceSource TraceSource { get; } = TraceSourceManager.Instance.
        ProtectedGetTraceSource(TraceSourceName);
    // ncrunch: no coverage end

    #endregion

    #region Implementation of IUAPubSubSecurityKeyService

    public string AddSecurityGroup(string securityGroupName, double keyLifetime, string securityPolicyUriString, long maximumFutureKeyCount, long maximumPastKeyCount)
    {
        #region Require

        Always.RequiresNotNull(securityGroupName, nameof(securityGroupName));
        // A zero lifetime passes this check. NaN fails it, because NaN >= 0 is false.
        Always.Requires(keyLifetime >= 0, nameof(keyLifetime));
        Always.RequiresNotNull(securityPolicyUriString, nameof(securityPolicyUriString));
        // The parameter is a long, but only the uint range 0 to 4294967295 is accepted, so
        // 4294967296 or -1 raises ArgumentOutOfRangeException before any tracing or forwarding
        // happens.
        Always.Requires<ArgumentOutOfRangeException>((maximumFutureKeyCount >= 0) && (!(maximumFutureKeyCount > uint.MaxValue)), nameof(maximumFutureKeyCount));
        Always.Requires<ArgumentOutOfRangeException>((maximumPastKeyCount >= 0) && (!(maximumPastKeyCount > uint.MaxValue)), nameof(maximumPastKeyCount));

        #endregion

        // The grouping id ties the request, error and result trace lines of one call together.
        var groupingId = GroupingCounter.Next();
        TraceSource.TraceEvent(System.Diagnostics.TraceEventType.Verbose, 0,
            "{0} {1}: securityGroupName {2}, keyLifetime {3}, securityPolicyUriString {4}, maximumFutureKeyCount {5}, maximumPastKeyCount {6}",
            groupingId, nameof(AddSecurityGroup), securityGroupName, keyLifetime, securityPolicyUriString, maximumFutureKeyCount, maximumPastKeyCount);
        // This is declared outside the try block so the value is still in scope for the
        // Information line and the return after the try.
        string returnValue;
        try
        {
            returnValue = _innerPubSubSecurityKeyService.AddSecurityGroup(securityGroupName, keyLifetime, securityPolicyUriString, maximumFutureKeyCount, maximumPastKeyCount);
        }
        catch (UAException exception)
        {
            // The trace logs the UAException's InnerException rather than the UAException itself;
            // a null inner exception is formatted as empty text. Exceptions other than UAException
            // skip this block and produce no Error line.
            TraceSource.TraceEvent(System.Diagnostics.TraceEventType.Error, 0,
                "{0} {1}: securityGroupName {2}, keyLifetime {3}, securityPolicyUriString {4}, maximumFutureKeyCount {5}, maximumPastKeyCount {6} -> *** {7}",
                groupingId, nameof(AddSecurityGroup), securityGroupName, keyLifetime, securityPolicyUriString, maximumFutureKeyCount, maximumPastKeyCount, exception.InnerException);
            // Rethrows unchanged, keeping the stack trace, so tracing does not alter the caller's
            // observed behavior.
            throw;
        }
        // This line is reached only on success and records the group id string returned by the
        // inner service.
        TraceSource.TraceInformation("{0} {1}: securityGroupName {2}, keyLifetime {3}, securityPolicyUriString {4}, maximumFutureKeyCount {5}, maximumPastKeyCount {6} -> {7}",
            groupingId, nameof(AddSecurityGroup), securityGroupName, keyLifetime, securityPolicyUriString, maximumFutureKeyCount, maximumPastKeyCount, returnValue);
        return returnValue;
    }
    
    public void RemoveSecurityGroup(string securityGroupId)
    {
        #region Require

        Always.RequiresNotNull(securityGroupId, nameof(securityGroupId));

        #endregion
        
        // Each call gets a new grouping id even when the same group id is removed again.
        var groupingId = GroupingCounter.Next();
        TraceSource.TraceEvent(System.Diagnostics.TraceEventType.Verbose, 0,
            "{0} {1}: securityGroupId {2}", groupingId, nameof(RemoveSecurityGroup), securityGroupId);
        try
        {
            _innerPubSubSecurityKeyService.RemoveSecurityGroup(securityGroupId);
        }
        catch (UAException exception)
        {
            // As in AddSecurityGroup, only a UAException is traced here, and the trace shows its
            // inner exception.
            TraceSource.TraceEvent(System.Diagnostics.TraceEventType.Error, 0,
                "{0} {1}: securityGroupId {2} -> *** {3}", groupingId, nameof(RemoveSecurityGroup), securityGroupId, exception.InnerException);
            throw;
        }
        // Written only when the removal returns normally.
        TraceSource.TraceInformation("{0} {1}: securityGroupId {2} ->", groupingId, nameof(RemoveSecurityGroup), securityGroupId);
    }

    #endregion

}
}
