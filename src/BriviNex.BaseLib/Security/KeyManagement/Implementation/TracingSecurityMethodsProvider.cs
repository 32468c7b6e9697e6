using System.Diagnostics;
using JetBrains.Annotations;
using BriviNex.BaseLib.Annotations;
using BriviNex.BaseLib.Identification;
using BriviNex.BaseLib.Instrumentation.Internal;
using BriviNex.BaseLib.OperationModel.Generic;
using BriviNex.BaseLib.Security.KeyManagement.Internal;

namespace BriviNex.BaseLib.Security.KeyManagement.Implementation
{

/// <summary>
/// Wraps another provider and logs each obtain call with its arguments and result, returning the
/// inner result unchanged.
/// </summary>
[Designable(false)]
internal class TracingSecurityMethodsProvider : Object2, ISecurityMethodsProvider, ITraceable
{

/// <summary>
/// This source name differs from the one SecurityMethodsProvider uses, so call-level tracing here
/// and per-operation tracing there are switched on separately.
/// </summary>
private const string TraceSourceName = "BriviNex.Security.KeyManagement.ISecurityMethodsProvider";

#region Private fields

[DebuggerBrowsable(DebuggerBrowsableState.Never)]
[NotNull]
private readonly ISecurityMethodsProvider _innerSecurityMethodsProvider;

#endregion

/// <summary>
/// Constructor.
/// </summary>
public TracingSecurityMethodsProvider(
	[NotNull]
	ISecurityMethodsProvider innerSecurityMethodsProvider)
{
	_innerSecurityMethodsProvider = innerSecurityMethodsProvider;
	// The inner provider's lineage is reused when it has one, so trace lines from both providers
	// can be matched up; otherwise a new one is made.
	TracingLineage = (innerSecurityMethodsProvider as ITraceable)?.TracingLineage ?? Luid.NewLuid();
	GroupingCounter = new(TracingLineage);
}

#region ISecurityMethodsProvider implementation

/// <summary>
/// Returns a string that represents the current object.
/// </summary>
/// <returns>
/// A string that represents the current object.
/// </returns>
public override string ToString()
{
	return "Tracing -> " + _innerSecurityMethodsProvider;
}

/// <summary>
/// Obtains security methods (functions) to be used at the receiver to process received messages.
/// </summary>
/// <param name="securityGroupId">Identifies the grouping of security keys as used by a specific policy.</param>
/// <param name="securityTokenId">Security token (key) identifier.</param>
/// <returns>Result of the operation.</returns>
public ValueResult<ReceiverSecurityMethods> ObtainReceiverSecurityMethods(
	[NotNull]
	string securityGroupId,
	uint securityTokenId)
{
	// Each call gets its own id from the counter, so the start line and the result or error line
	// can be paired in the trace.
	LongObjectId<Luid> id = GroupingCounter.Next();
	// The arguments are logged at Verbose before the call, so they show in the trace even if the
	// inner provider throws.
	TraceSource.TraceEvent(TraceEventType.Verbose, 0, "{0} {1}: securityGroupId {2}, securityTokenId {3}", id, nameof(ObtainReceiverSecurityMethods), securityGroupId, securityTokenId);
	ValueResult<ReceiverSecurityMethods> result = _innerSecurityMethodsProvider.ObtainReceiverSecurityMethods(securityGroupId, securityTokenId);
	if (result.Succeeded)
	{
		ReceiverSecurityMethods value = result.Value;
		TraceSource.TraceInformation("{0} {1}: securityGroupId {2}, securityTokenId {3} -> {4}", id, nameof(ObtainReceiverSecurityMethods), securityGroupId, securityTokenId, value);
	}
	else
	{
		// Failures are logged at Error, which the default Error level of the source still shows,
		// while successes need Information.
		TraceSource.TraceEvent(TraceEventType.Error, 0, "{0} {1}: securityGroupId {2}, securityTokenId {3} -> *** {4}", id, nameof(ObtainReceiverSecurityMethods), securityGroupId, securityTokenId, result.ErrorMessageBrief);
	}

	return result;
}

/// <summary>
/// Obtains security methods (functions) to be used at the sender to protect messages to be sent.
/// </summary>
/// <param name="securityGroupId">Identifies the grouping of security keys as used by a specific policy.</param>
/// <param name="tick">UTC date and time where the key is in effect.</param>
/// <returns>Result of the operation.</returns>
public ValueResult<SenderSecurityMethods> ObtainSenderSecurityMethods(
	[NotNull]
	string securityGroupId,
	double tick)
{
	LongObjectId<Luid> id = GroupingCounter.Next();
	TraceSource.TraceEvent(TraceEventType.Verbose, 0, "{0} {1}: securityGroupId {2}, tick {3}", id, nameof(ObtainSenderSecurityMethods), securityGroupId, tick);
	ValueResult<SenderSecurityMethods> result = _innerSecurityMethodsProvider.ObtainSenderSecurityMethods(securityGroupId, tick);
	if (result.Succeeded)
	{
		SenderSecurityMethods value = result.Value;
		TraceSource.TraceInformation("{0} {1}: securityGroupId {2}, tick {3} -> {4}", id, nameof(ObtainSenderSecurityMethods), securityGroupId, tick, value);
	}
	else
	{
		TraceSource.TraceEvent(TraceEventType.Error, 0, "{0} {1}: securityGroupId {2}, tick {3} -> *** {4}", id, nameof(ObtainSenderSecurityMethods), securityGroupId, tick, result.ErrorMessageBrief);
	}

	return result;
}

#endregion

/// <summary>
/// Tracing lineage.
/// </summary>
public Luid TracingLineage { get; }

/// <summary>
/// Object counter.
/// </summary>
[NotNull]
protected LongObjectCounter<Luid> GroupingCounter { get; }

/// <summary>
/// The diagnostic TraceSource.
/// </summary>
[NotNull]
[Switch(
	TraceSourceName,
	typeof(SourceSwitch),
	SwitchDescription = "Provider of security methods in security key management."
)]
[Diagnostics.Managed.SwitchDefault(TraceSourceName, nameof(SourceLevels.Error))]
[Diagnostics.Managed.TraceSource(TraceSourceName)]
private static TraceSource TraceSource { get; } = Diagnostics.Managed.TraceSourceManager.Instance.ProtectedGetTraceSource(TraceSourceName);

}

}
