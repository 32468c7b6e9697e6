/*
 * Wraps another key provider and writes trace messages around each of its three calls, returning
 * the inner result unchanged. Each call first takes an id from GroupingCounter so that its request
 * and outcome messages can be matched. It logs the arguments at Verbose, forwards the call, then
 * logs success at Information or failure at Error with the brief error message. The wrapper takes
 * the inner provider's tracing lineage when that provider is itself traceable, so stacked tracing
 * wrappers report under one lineage.
 */
namespace BriviNex.BaseLib.Security.KeyManagement.Implementation
{
    using System;
    using System.Diagnostics;
    using JetBrains.Annotations;
    using BriviNex.BaseLib.Annotations;
    using BriviNex.BaseLib.Diagnostics.Managed;
    using BriviNex.BaseLib.Identification;
    using BriviNex.BaseLib.Instrumentation.Internal;
    using BriviNex.BaseLib.OperationModel;
    using BriviNex.BaseLib.OperationModel.Generic;

    [DesignableAttribute(false)]
    internal class TracingSecurityKeyProvider : Object2, Internal.ISecurityKeyProvider, ITraceable
    {
        /// <summary>
        /// Names both the trace source and its switch; the attributes on TraceSource below name
        /// Error as the switch default.
        /// </summary>
        private const string TraceSourceName = "BriviNex.Security.KeyManagement.ISecurityKeyProvider";

        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        [NotNull]
        private readonly Internal.ISecurityKeyProvider _innerSecurityKeyProvider;

        /// <summary>
        /// The constructor does not check for null; ISecurityKeyProviderExtension.Trace checks the
        /// inner provider before calling it.
        /// </summary>
        public TracingSecurityKeyProvider([NotNull] Internal.ISecurityKeyProvider innerSecurityKeyProvider)
        {
            _innerSecurityKeyProvider = innerSecurityKeyProvider;

            // Reusing the inner lineage ties this wrapper's messages to the inner provider's. A
            // new Luid is made only when that lineage is not available.
            this.TracingLineage = (innerSecurityKeyProvider as ITraceable)?.TracingLineage ?? Luid.NewLuid();
            // Created once per wrapper; its Next() values tag the messages of each call.
            this.GroupingCounter = new LongObjectCounter<Luid>(this.TracingLineage);
        }

        #region Overrides of Object

        public override string ToString()
        {
            return "Tracing -> " + _innerSecurityKeyProvider?.ToString();
        }

        #endregion

        #region Implementation of ISecurityKeyProvider

        public Luid TracingLineage { get; }

        public ValueResult<long> GetSecurityTokenId(double tick, string securityGroupId)
        {
            var id = this.GroupingCounter.Next();

            // The Verbose request line is written before the inner call, so a call that throws
            // still leaves its arguments in the trace, though no outcome line follows.
            TraceSource.TraceEvent(TraceEventType.Verbose, 0, "{0} {1}: tick {2}, securityGroupId {3}",
                id, nameof(GetSecurityTokenId), tick, securityGroupId);

            var result = _innerSecurityKeyProvider.GetSecurityTokenId(tick, securityGroupId);
            if (result.Succeeded)
            {
                TraceSource.TraceInformation("{0} {1}: tick {2}, securityGroupId {3} -> {4}", id,
                    nameof(GetSecurityTokenId), tick, securityGroupId, result.Value);
            }
            else
            {
                TraceSource.TraceEvent(TraceEventType.Error, 0, "{0} {1}: tick {2}, securityGroupId {3} -> *** {4}",
                    id, nameof(GetSecurityTokenId), tick, securityGroupId, result.ErrorMessageBrief);
            }

            // The inner result is returned as is; tracing never changes success or failure.
            return result;
        }

        public ValueResult<(string, byte[])> GetSecurityKey(string securityGroupId, long securityTokenId)
        {
            var id = this.GroupingCounter.Next();

            TraceSource.TraceEvent(TraceEventType.Verbose, 0, "{0} {1}: securityGroupId {2}, securityTokenId {3}",
                id, nameof(GetSecurityKey), securityGroupId, securityTokenId);

            var result = _innerSecurityKeyProvider.GetSecurityKey(securityGroupId, securityTokenId);
            if (result.Succeeded)
            {
                var securitySpec = result.Value;
                var uriString = securitySpec.Item1;
                var securityKey = securitySpec.Item2;

                // Information level records only the policy URI and the key length in brackets;
                // for example, a 32-byte key shows as [32].
                TraceSource.TraceInformation(
                    "{0} {1}: securityGroupId {2}, securityTokenId {3} -> {4} ; key [{5}]", id, nameof(GetSecurityKey),
                    securityGroupId, securityTokenId, uriString, securityKey.Length);
                // The key array itself is passed only at Verbose level, so it is written only when
                // the switch allows Verbose messages.
                TraceSource.TraceEvent(TraceEventType.Verbose, 0,
                    "{0} {1}: securityGroupId {2}, securityTokenId {3} -> key {4}", id, nameof(GetSecurityKey),
                    securityGroupId, securityTokenId, securityKey);
            }
            else
            {
                TraceSource.TraceEvent(TraceEventType.Error, 0,
                    "{0} {1}: securityGroupId {2}, securityTokenId {3} -> *** {4}", id, nameof(GetSecurityKey),
                    securityGroupId, securityTokenId, result.ErrorMessageBrief);
            }

            return result;
        }

        public OperationResult RefreshSecurityKeys(string securityGroupId, long firstSecurityTokenId)
        {
            var id = this.GroupingCounter.Next();

            TraceSource.TraceEvent(TraceEventType.Verbose, 0, "{0} {1}: securityGroupId {2}, firstSecurityTokenId {3}",
                id, nameof(RefreshSecurityKeys), securityGroupId, firstSecurityTokenId);

            var result = _innerSecurityKeyProvider.RefreshSecurityKeys(securityGroupId, firstSecurityTokenId);
            if (result.Succeeded)
            {
                // A successful refresh carries no value, so only the word success is logged.
                TraceSource.TraceInformation("{0} {1}: securityGroupId {2}, firstSecurityTokenId {3} -> success", id,
                    nameof(RefreshSecurityKeys), securityGroupId, firstSecurityTokenId);
            }
            else
            {
                TraceSource.TraceEvent(TraceEventType.Error, 0,
                    "{0} {1}: securityGroupId {2}, firstSecurityTokenId {3} -> *** {4}", id,
                    nameof(RefreshSecurityKeys), securityGroupId, firstSecurityTokenId, result.ErrorMessageBrief);
            }

            return result;
        }

        #endregion

        #region Trace Source

        [NotNull]
        [Switch(TraceSourceName, typeof(SourceSwitch), SwitchDescription = "Provider of a security key in security key management.")]
        [Diagnostics.Managed.SwitchDefault(TraceSourceName, "Error")]
#pragma warning disable 618
        [TraceSource(TraceSourceName)]
#pragma warning restore 618
        private static TraceSource TraceSource { get; } = TraceSourceManager.Instance.ProtectedGetTraceSource(TraceSourceName);

        #endregion

        /// <summary>
        /// One counter per instance, shared by all three methods, so ids follow the order of calls
        /// across them.
        /// </summary>
        [NotNull]
        protected LongObjectCounter<Luid> GroupingCounter { get; }
    }
}
