/*
 * Wraps another generic server provider and writes two trace entries around each call it forwards:
 * a Verbose entry with the arguments before the call, and an Information entry with the arguments
 * and result after it. Both entries of one call carry the same id taken from a counter, so they
 * can be matched even when entries of several calls interleave in the log. The wrapper changes no
 * argument or result; it only observes.
 */
using BriviNex.EasyOpc.UA.NodeSpace;
using BriviNex.BaseLib.Diagnostics;
using BriviNex.BaseLib.Diagnostics.Managed;
using BriviNex.BaseLib.Identification;
using BriviNex.BaseLib.Instrumentation.Internal;
using JetBrains.Annotations;
using System.Diagnostics;

namespace BriviNex.EasyOpc.UA.Implementation
{
    internal class TracingUAGenericServerProvider : IUAGenericServerProvider, ITraceable
    {
        /// <summary>
        /// Names the single static trace source shared by every instance of this class, together
        /// with its switch.
        /// </summary>
        private const string TraceSourceName = "BriviNex.EasyOpc.UA.IUAGenericServerProvider";

        [NotNull]
        private readonly IUAGenericServerProvider _innerGenericServerProvider;

        public TracingUAGenericServerProvider([NotNull] IUAGenericServerProvider innerGenericServerProvider)
        {
            _innerGenericServerProvider = innerGenericServerProvider;
            // Reuses the lineage of the inner provider when it is traceable, so a chain of tracing
            // wrappers reports one lineage; otherwise a new one is created.
            TracingLineage = (innerGenericServerProvider as ITraceable)?.TracingLineage ?? Luid.NewLuid();
            // The counter is seeded with the lineage, so the ids it hands out belong to this
            // chain; it is created after TracingLineage is set because it reads that value.
            GroupingCounter = new LongObjectCounter<Luid>(TracingLineage);
        }

        public Luid TracingLineage { get; }

        // --- IUAGenericServerProvider members ---
        [CanBeNull]
        public object GetService([NotNull] System.Type serviceType)
        {
            // Taken before anything is written, so the entry and exit lines of this call share one
            // id.
            var methodId = GroupingCounter.Next();
            TraceSource.TraceEvent(TraceEventType.Verbose, 0, "{0} {1}: serviceType {2}", methodId,
                nameof(GetService), serviceType);
            // If the inner call throws, nothing catches it here and only the Verbose entry exists
            // for this id, so an unpaired id in the log marks a call that did not return.
            var result = _innerGenericServerProvider.GetService(serviceType);
            // result may be null when the inner provider has no such service; it is still logged
            // and returned as is.
            TraceSource.TraceInformation("{0} {1}: serviceType {2} -> {3}", methodId, nameof(GetService), serviceType,
                result);
            return result;
        }

        public bool AddDataSubscription(UAServerOperationContext serverOperationContext,
            UADataVariable dataVariable, IUADataSubscription dataSubscription)
        {
            var methodId = GroupingCounter.Next();
            TraceSource.TraceEvent(TraceEventType.Verbose, 0,
                "{0} {1}: serverOperationContext {2}, dataVariable {3}, dataSubscription {4}", methodId,
                nameof(AddDataSubscription), serverOperationContext, dataVariable, dataSubscription);
            var result =
                _innerGenericServerProvider.AddDataSubscription(serverOperationContext, dataVariable,
                    dataSubscription);
            TraceSource.TraceInformation(
                "{0} {1}: serverOperationContext {2}, dataVariable {3}, dataSubscription {4} -> {5}",
                methodId, nameof(AddDataSubscription), serverOperationContext, dataVariable, dataSubscription, result);
            return result;
        }

        public void ConversionError(UAServerOperationContext serverOperationContext, UADataVariable dataVariable,
            UADataVariableConversionAction action, UAServiceResult serviceResult)
        {
            // ConversionError has no result, so its exit line repeats the arguments, including the
            // service result that was reported.
            var methodId = GroupingCounter.Next();
            TraceSource.TraceEvent(TraceEventType.Verbose, 0,
                "{0} {1}: serverOperationContext {2}, dataVariable {3}, action {4}, serviceResult {5}",
                methodId, nameof(ConversionError), serverOperationContext, dataVariable, action, serviceResult);
            _innerGenericServerProvider.ConversionError(serverOperationContext, dataVariable, action, serviceResult);
            // Void methods end their exit line with a bare arrow, marking completion with no
            // result to show.
            TraceSource.TraceInformation(
                "{0} {1}: serverOperationContext {2}, dataVariable {3}, action {4}, serviceResult {5} ->",
                methodId, nameof(ConversionError), serverOperationContext, dataVariable, action, serviceResult);
        }

        public void ModifyDataSubscription(UAServerOperationContext serverOperationContext,
            UADataVariable dataVariable, IUADataSubscription dataSubscription)
        {
            var methodId = GroupingCounter.Next();
            TraceSource.TraceEvent(TraceEventType.Verbose, 0,
                "{0} {1}: serverOperationContext {2}, dataVariable {3}, dataSubscription {4}", methodId,
                nameof(ModifyDataSubscription), serverOperationContext, dataVariable, dataSubscription);
            _innerGenericServerProvider.ModifyDataSubscription(serverOperationContext, dataVariable,
                dataSubscription);
            TraceSource.TraceInformation(
                "{0} {1}: serverOperationContext {2}, dataVariable {3}, dataSubscription {4} ->", methodId,
                nameof(ModifyDataSubscription), serverOperationContext, dataVariable, dataSubscription);
        }

        public void Read(UAServerOperationContext serverOperationContext, UADataVariable dataVariable,
            out UAAttributeData attributeData)
        {
            var methodId = GroupingCounter.Next();
            TraceSource.TraceEvent(TraceEventType.Verbose, 0,
                "{0} {1}: serverOperationContext {2}, dataVariable {3}", methodId, nameof(Read), serverOperationContext,
                dataVariable);
            // attributeData appears only in the exit line because it is assigned by the inner
            // provider during this call.
            _innerGenericServerProvider.Read(serverOperationContext, dataVariable, out attributeData);
            TraceSource.TraceInformation(
                "{0} {1}: serverOperationContext {2}, dataVariable {3} -> attributeData {4}", methodId,
                nameof(Read), serverOperationContext, dataVariable, attributeData);
        }

        public void RemoveDataSubscription(UAServerOperationContext serverOperationContext,
            UADataVariable dataVariable, IUADataSubscription dataSubscription)
        {
            var methodId = GroupingCounter.Next();
            TraceSource.TraceEvent(TraceEventType.Verbose, 0,
                "{0} {1}: serverOperationContext {2}, dataVariable {3}, dataSubscription {4}", methodId,
                nameof(RemoveDataSubscription), serverOperationContext, dataVariable, dataSubscription);
            _innerGenericServerProvider.RemoveDataSubscription(serverOperationContext, dataVariable,
                dataSubscription);
            TraceSource.TraceInformation(
                "{0} {1}: serverOperationContext {2}, dataVariable {3}, dataSubscription {4} ->", methodId,
                nameof(RemoveDataSubscription), serverOperationContext, dataVariable, dataSubscription);
        }

        public UAStatusCode Write(UAServerOperationContext serverOperationContext, UADataVariable dataVariable,
            UAAttributeData attributeData)
        {
            var methodId = GroupingCounter.Next();
            TraceSource.TraceEvent(TraceEventType.Verbose, 0,
                "{0} {1}: serverOperationContext {2}, dataVariable {3}, attributeData {4}", methodId,
                nameof(Write), serverOperationContext, dataVariable, attributeData);
            // The status code from the inner provider is logged and then returned unchanged.
            var result =
                _innerGenericServerProvider.Write(serverOperationContext, dataVariable, attributeData);
            TraceSource.TraceInformation(
                "{0} {1}: serverOperationContext {2}, dataVariable {3}, attributeData {4} -> {5}",
                methodId,
                nameof(Write), serverOperationContext, dataVariable, attributeData, result);
            return result;
        }

        // --- Properties ---

        [NotNull]
        protected LongObjectCounter<Luid> GroupingCounter { get; }

        /// <summary>
        /// Created once for the class. The attributes declare a SourceSwitch whose default level is
        /// Error; while the switch stays at that level the Verbose and Information entries written
        /// above are filtered out, so tracing must be raised to see them.
        /// </summary>
        [NotNull]
        [Switch(TraceSourceName, typeof(SourceSwitch), SwitchDescription = "OPC UA generic server provider.")]
        [SwitchDefault(TraceSourceName, nameof(SourceLevels.Error))]
        [TraceSource(TraceSourceName)]
        private static TraceSource TraceSource { get; } = TraceSourceManager.Instance.ProtectedGetTraceSource(
            TraceSourceName);
    }
}
