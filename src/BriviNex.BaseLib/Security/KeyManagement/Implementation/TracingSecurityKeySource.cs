/*
 * Wraps another key source and logs each GetSecurityKeys call through one static trace source,
 * returning the inner result unchanged. Each call takes a new group id from a counter seeded with
 * the tracing lineage, so the request line, the result line and the per-key lines of one call can
 * be matched in the log. The lineage is borrowed from the inner source when it is traceable, so a
 * chain of wrappers shares one identity; otherwise a new one is created.
 */
using System;
using JetBrains.Annotations;
using BriviNex.BaseLib.Annotations;
using BriviNex.BaseLib.Extensions.Internal;
using BriviNex.BaseLib.Instrumentation.Internal;
using BriviNex.BaseLib.OperationModel.Generic;
using BriviNex.BaseLib.Security.KeyManagement.Internal;

namespace BriviNex.BaseLib.Security.KeyManagement.Implementation {
using Diagnostics = System.Diagnostics;
using Identification = BriviNex.BaseLib.Identification;
using Managed = BriviNex.BaseLib.Diagnostics.Managed;
[Designable(false)]
internal class TracingSecurityKeySource : Object2, ISecurityKeySource, IFormattable, ITraceable {
  private const string TraceSourceName = "BriviNex.Security.KeyManagement.ISecurityKeySource";

  [NotNull]
  [Diagnostics.Switch(TraceSourceName, typeof(Diagnostics.SourceSwitch),
      SwitchDescription = "Source of security keys in security key management.")]
  [Managed.SwitchDefault(TraceSourceName, "Error")]
  [Managed.TraceSource(TraceSourceName)]
  private static Diagnostics.TraceSource TraceSource { get; } =
      Managed.TraceSourceManager.Instance.ProtectedGetTraceSource(TraceSourceName);

  public override string ToString() {
    var innerResult = _innerSecurityKeySource?.ToString();
    return "Tracing -> " + innerResult;
  }

  [NotNull]
  public string ToString([CanBeNull] string? format) {
    return ToString(format, null);
  }

  public string ToString([CanBeNull] string? format, [CanBeNull] IFormatProvider? formatProvider) {
    // The short "S" form is taken from the inner source, so the wrapper does not show in short
    // descriptions; every other format gives "Tracing -> " followed by the inner source's text.
    return format switch {
      "S" => _innerSecurityKeySource.FormatToString(format, formatProvider),
      _ => ToString() ?? "",
    };
  }

  public TracingSecurityKeySource([NotNull] ISecurityKeySource innerSecurityKeySource) {
    _innerSecurityKeySource = innerSecurityKeySource;
    TracingLineage = (innerSecurityKeySource as ITraceable)?.TracingLineage
        ?? Identification::Luid.NewLuid();
    GroupingCounter =
        new Identification::LongObjectCounter<Identification::Luid>(TracingLineage);
  }

  public ValueResult<SecurityKeysInfo> GetSecurityKeys(long startingTokenId,
      long requestedKeyCount) {
    // Taken once per call, before anything is logged, so every line written below carries the same
    // id for this request.
    var groupIdEvidence = GroupingCounter.Next();
    TraceSource.TraceEvent(Diagnostics.TraceEventType.Verbose, 0,
      "{0} {1}: startingTokenId {2}, requestedKeyCount {3}",
      groupIdEvidence, nameof(GetSecurityKeys), startingTokenId, requestedKeyCount);
    var result = _innerSecurityKeySource.GetSecurityKeys(startingTokenId, requestedKeyCount);
    if (result.Succeeded) {
      var value = result.Value;
      TraceSource.TraceInformation(
          "{0} {1}: startingTokenId {2}, requestedKeyCount {3} -> {4}",
          groupIdEvidence, nameof(GetSecurityKeys), startingTokenId, requestedKeyCount, value);
      // Logs one Verbose line per returned key, with the token id computed as FirstTokenId plus
      // the key's index.
      for (var i = 0; i < value.Keys.Length; i++) {
        TraceSource.TraceEvent(Diagnostics.TraceEventType.Verbose, 0,
          "{0} {1}: token Id {2} -> key {3}", groupIdEvidence, nameof(GetSecurityKeys),
          value.FirstTokenId + i, value.Keys[i]);
      }
    }
    else {
      TraceSource.TraceEvent(Diagnostics.TraceEventType.Error, 0,
        "{0} {1}: startingTokenId {2}, requestedKeyCount {3} -> *** {4}",
        groupIdEvidence, nameof(GetSecurityKeys), startingTokenId, requestedKeyCount,
        result.ErrorMessageBrief);
    }
    // The result is passed through as is: tracing never turns a failure into a success or the
    // reverse.
    return result;
  }

  [NotNull]
  protected Identification.LongObjectCounter<Identification.Luid> GroupingCounter { get; }

  public Identification.Luid TracingLineage { get; }

  [Diagnostics.DebuggerBrowsable(Diagnostics.DebuggerBrowsableState.Never)]
  [NotNull]
  private readonly ISecurityKeySource _innerSecurityKeySource;
}
}
