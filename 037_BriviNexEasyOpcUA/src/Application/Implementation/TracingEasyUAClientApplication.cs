/*
 * Wraps another IEasyUAClientApplication, forwards each interface member to it, and writes trace
 * events around those calls through one static TraceSource shared by all instances. Each traced
 * call first draws a grouping ID from a counter seeded with the tracing lineage. Every line that
 * call writes carries that ID, including later async callback and progress lines, so one call's
 * lines can be matched. Entry lines go out at Verbose, results at Information and failures at
 * Error. Caught exceptions are traced and rethrown with throw, so callers see the inner object's
 * results and exceptions unchanged.
 */
using System;
using System.Diagnostics;

using JetBrains.Annotations;

using BriviNex.BaseLib.Annotations;
using BriviNex.BaseLib.Diagnostics;
using BriviNex.BaseLib.Diagnostics.Managed;
using BriviNex.BaseLib.EventingModel;
using BriviNex.BaseLib.Identification;
using BriviNex.BaseLib.Instrumentation.Internal;
using BriviNex.BaseLib.Internal;
using BriviNex.BaseLib.Security.Cryptography.PkiCertificates;

using BriviNex.EasyOpc.UA.AddressSpace;
using BriviNex.EasyOpc.UA.Administration;
using BriviNex.EasyOpc.UA.AuxiliaryDataModel;
using BriviNex.EasyOpc.UA.Gds;
using BriviNex.EasyOpc.UA.OperationModel;
using BriviNex.EasyOpc.UA.Discovery;
using BriviNex.EasyOpc.UA.Extended.EventingModel;

namespace BriviNex.EasyOpc.UA.Application.Implementation
{
    /// <summary>
    /// Implementation of the <see cref="IEasyUAClientApplication"/> interface, with logging of method execution.
    /// </summary>
    [SurfacesPublicly(typeof(IEasyUAClientApplication))]
    internal class TracingEasyUAClientApplication : IEasyUAClientApplication, ITraceable
    {
        /// <summary>
        /// Name of the trace source
        /// </summary>
        private const string TraceSourceName = "BriviNex.EasyOpc.UA.IEasyUAClientApplication";

        // --------------------------------------------------------------------
        // Managed diagnostics-related elements
        // --------------------------------------------------------------------

        /// <summary>
        /// Returns the trace source instance.
        /// Bypasses the new <see cref="EasyLibManagedDiagnostics"/> stuff, in order not to force
        /// any initialization of global data in startup sequence.
        /// </summary>
        [NotNull]
        [Switch("BriviNex.EasyOpc.UA.IEasyUAClientApplication", typeof(SourceSwitch),
            SwitchDescription = "Management of the OPC UA client application.")]
        [SwitchDefault("BriviNex.EasyOpc.UA.IEasyUAClientApplication", "Error")]
        [TraceSource("BriviNex.EasyOpc.UA.IEasyUAClientApplication")]
        private static TraceSource TraceSource { get; } =
            TraceSourceManager.Instance.ProtectedGetTraceSource("BriviNex.EasyOpc.UA.IEasyUAClientApplication");

        // --------------------------------------------------------------------

        [NotNull]
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private readonly IEasyUAClientApplication _innerClientApplication;

        // --------------------------------------------------------------------

        public TracingEasyUAClientApplication([NotNull] IEasyUAClientApplication innerClientApplication)
        {
            // Every forwarded call goes to this instance; beyond it the wrapper keeps only the
            // lineage and the grouping counter set below.
            this._innerClientApplication = innerClientApplication;
            // If the real client is also traceable, take its lineage.
            // Otherwise, create a new lineage and use that.
            this.TracingLineage = (innerClientApplication as ITraceable)?.TracingLineage ?? Luid.NewLuid();
            // Must run after TracingLineage is assigned, because the counter is seeded with it.
            // The counter hands out the per-call grouping IDs used in all trace lines, so a
            // wrapper around a traceable inner client numbers its calls under the inner client's
            // lineage.
            this.GroupingCounter = new LongObjectCounter<Luid>(this.TracingLineage);
        }

        // --------------------------------------------------------------------

        public override string ToString() =>
            "Tracing -> " + this._innerClientApplication?.ToString();

        /// <summary>
        /// See base.
        /// </summary>
        public System.Collections.Generic.IReadOnlyDictionary<UAEndpointDescriptor, UANodeId> ApplicationIdDictionary
        {
            // Each read of this property draws a fresh grouping ID and writes one header line plus
            // one Verbose line per entry, so the cost of a read grows with the dictionary size; an
            // empty dictionary yields just the header line.
            get
            {
                var groupingId = this.GroupingCounter.Next();
                TraceSource.TraceEvent(TraceEventType.Verbose, 0, "{0} {1}:", groupingId, "ApplicationIdDictionary");
                var applicationIdDictionary = this._innerClientApplication.ApplicationIdDictionary;
                // The dictionary is enumerated here only to trace it; afterwards the same instance
                // obtained from the inner client is returned, not a copy.
                foreach (var pair in applicationIdDictionary)
                {
                    TraceSource.TraceEvent(TraceEventType.Verbose, 0, "{0} {1}: GDS endpoint descriptor {2} -> application ID {3}",
                        groupingId, "ApplicationIdDictionary", pair.Key, pair.Value);
                }
                return applicationIdDictionary;
            }
        }

        /// <summary>
        /// See base.
        /// </summary>
        public IPkiApplicationStoreGroup ApplicationStoreGroup
        {
            // Unlike most members, no Verbose entry line is written; a single Information line
            // records the grouping ID and the returned store group together, and each read draws a
            // new ID.
            get
            {
                var groupingId = this.GroupingCounter.Next();
                var result = this._innerClientApplication.ApplicationStoreGroup;
                TraceSource.TraceInformation("{0} {1}: -> {2}", groupingId, "ApplicationStoreGroup", result);
                return result;
            }
        }

        /// <summary>
        /// See base.
        /// </summary>
        public IAsyncResult BeginObtainNewCertificate(UAEndpointDescriptor gdsEndpointDescriptor,
            UAObtainNewCertificateParameters parameters, AsyncCallback asyncCallback, object state,
            IProgress<string[]> progress)
        {
            // Arguments are checked before a grouping ID is drawn, so a rejected null argument
            // produces no trace lines and consumes no ID.
            Always.RequiresNotNull(gdsEndpointDescriptor, nameof(gdsEndpointDescriptor));
            Always.RequiresNotNull(parameters, nameof(parameters));

            var groupingId = this.GroupingCounter.Next();
            TraceSource.TraceEvent(TraceEventType.Verbose, 0,
                "{0} {1}: GDS endpoint descriptor {2}, parameters {3}", groupingId, "BeginObtainNewCertificate",
                gdsEndpointDescriptor, parameters);

            // A null callback is passed to the inner client as null. Otherwise the caller's
            // callback is wrapped so that its invocation is traced under the grouping ID captured
            // from this call, and then it is invoked with the unchanged IAsyncResult.
            AsyncCallback innerAsyncCallback = null;
            if (asyncCallback != null)
            {
                innerAsyncCallback = asyncResult =>
                {
                    TraceSource.TraceInformation("{0} {1}: async callback",
                        groupingId, "BeginObtainNewCertificate");
                    // The caller's callback runs after the trace line; any exception it throws is
                    // not caught by the wrapper.
                    asyncCallback(asyncResult);
                };
            }

            // Progress reporting is wrapped the same way: null stays null, and otherwise each
            // report is traced and then forwarded to the caller's IProgress with the same array.
            IProgress<string[]> innerProgress = null;
            if (progress != null)
            {
                innerProgress = new ActionDefinedProgress<string[]>(a =>
                {
                    // String.Concat joins the reported strings with no separator, so a report of
                    // the two strings "ab" and "cd" is traced as "abcd".
                    TraceSource.TraceInformation("{0} {1}: progress {2}",
                        groupingId, "BeginObtainNewCertificate", String.Concat(a));
                    progress.Report(a);
                });
            }

            // The caller's state object is passed through untouched; only the callback and
            // progress arguments are replaced by the tracing wrappers.
            var result = this._innerClientApplication.BeginObtainNewCertificate(gdsEndpointDescriptor, parameters,
                innerAsyncCallback, state, innerProgress);

            // The IAsyncResult from the inner client is returned as is, so it can be handed to
            // EndObtainNewCertificate or CancelObtainNewCertificate on this wrapper, which forward
            // it to the inner client unchanged.
            TraceSource.TraceInformation("{0} {1}: GDS endpoint descriptor {2}, parameters {3} -> {4}",
                groupingId, "BeginObtainNewCertificate", gdsEndpointDescriptor, parameters, result);
            return result;
        }

        /// <summary>
        /// See base.
        /// </summary>
        public void CancelObtainNewCertificate(IAsyncResult asyncResult)
        {
            // Cancel has no catch block, so any exception from the inner client propagates without
            // an Error line; only the entry and completion lines are written.
            Always.RequiresNotNull(asyncResult, nameof(asyncResult));

            var groupingId = this.GroupingCounter.Next();
            TraceSource.TraceEvent(TraceEventType.Verbose, 0, "{0} {1}:", groupingId, "CancelObtainNewCertificate");
            this._innerClientApplication.CancelObtainNewCertificate(asyncResult);
            TraceSource.TraceInformation("{0} {1}: ->", groupingId, "CancelObtainNewCertificate");
        }

        /// <summary>
        /// See base.
        /// </summary>
        public IPkiCertificate EndObtainNewCertificate(IAsyncResult asyncResult)
        {
            Always.RequiresNotNull(asyncResult, nameof(asyncResult));

            // Each End call draws a new grouping ID, different from the one used by the matching
            // Begin call, so the two calls are not linked by ID in the trace.
            var groupingId = this.GroupingCounter.Next();
            TraceSource.TraceEvent(TraceEventType.Verbose, 0, "{0} {1}:", groupingId, "EndObtainNewCertificate");
            IPkiCertificate result;
            try
            {
                result = this._innerClientApplication.EndObtainNewCertificate(asyncResult);
            }
            catch (OperationCanceledException exception)
            {
                // Cancellation is traced with the whole exception, while a UAException below is
                // traced through its InnerException only; exception types other than these two
                // propagate with no Error line.
                TraceSource.TraceEvent(TraceEventType.Error, 0, "{0} {1}: -> *** {2}", groupingId,
                    "EndObtainNewCertificate", exception);
                // A bare throw rethrows the same exception object with its original stack trace,
                // so tracing does not change what the caller catches.
                throw;
            }
            catch (UAException exception)
            {
                // If the UAException has no inner exception, the line ends with an empty value,
                // because a null format argument renders as an empty string.
                TraceSource.TraceEvent(TraceEventType.Error, 0, "{0} {1}: -> *** {2}", groupingId,
                    "EndObtainNewCertificate", exception.InnerException);
                throw;
            }
            // Reached only when the inner call returned normally, so the certificate is traced
            // through its ToString at Information level.
            TraceSource.TraceInformation("{0} {1}: -> {2}", groupingId, "EndObtainNewCertificate", result);
            return result;
        }

        /// <summary>
        /// See base.
        /// </summary>
        public void ExportApplicationConfiguration(System.IO.Stream stream)
        {
            // The three export methods share one shape: validate the stream, trace entry, forward,
            // then either trace an Error with the UAException's inner exception and rethrow, or
            // trace completion.
            Always.RequiresNotNull(stream, nameof(stream));

            var groupingId = this.GroupingCounter.Next();
            // The stream is formatted with its ToString, so the trace shows whatever text the
            // stream type provides, not the data written to it.
            TraceSource.TraceEvent(TraceEventType.Verbose, 0, "{0} {1}: Stream {2}",
                groupingId, "ExportApplicationConfiguration", stream);
            try
            {
                // Writing to the stream is left to the inner client; the wrapper does not
                // position, flush or dispose it.
                this._innerClientApplication.ExportApplicationConfiguration(stream);
            }
            catch (UAException exception)
            {
                TraceSource.TraceEvent(TraceEventType.Error, 0, "{0} {1}: Stream {2} -> *** {3}",
                    groupingId, "ExportApplicationConfiguration", stream, exception.InnerException);
                throw;
            }
            TraceSource.TraceInformation("{0} {1}: Stream {2} ->",
                groupingId, "ExportApplicationConfiguration", stream);
        }

        /// <summary>
        /// See base.
        /// </summary>
        public void ExportRegisteredApplication(System.IO.Stream stream)
        {
            // Same pattern as ExportApplicationConfiguration, forwarding to the inner client's
            // ExportRegisteredApplication; failures other than UAException propagate with no Error
            // line.
            Always.RequiresNotNull(stream, nameof(stream));

            var groupingId = this.GroupingCounter.Next();
            TraceSource.TraceEvent(TraceEventType.Verbose, 0, "{0} {1}: Stream {2}",
                groupingId, "ExportRegisteredApplication", stream);
            try
            {
                this._innerClientApplication.ExportRegisteredApplication(stream);
            }
            catch (UAException exception)
            {
                TraceSource.TraceEvent(TraceEventType.Error, 0, "{0} {1}: Stream {2} -> *** {3}",
                    groupingId, "ExportRegisteredApplication", stream, exception.InnerException);
                throw;
            }
            TraceSource.TraceInformation("{0} {1}: Stream {2} ->",
                groupingId, "ExportRegisteredApplication", stream);
        }

        /// <summary>
        /// See base.
        /// </summary>
        public void ExportSecuredApplication(System.IO.Stream stream)
        {
            // Same pattern again, forwarding to ExportSecuredApplication; the stream is traced on
            // the entry, error and completion lines alike.
            Always.RequiresNotNull(stream, nameof(stream));

            var groupingId = this.GroupingCounter.Next();
            TraceSource.TraceEvent(TraceEventType.Verbose, 0, "{0} {1}: Stream {2}",
                groupingId, "ExportSecuredApplication", stream);
            try
            {
                this._innerClientApplication.ExportSecuredApplication(stream);
            }
            catch (UAException exception)
            {
                TraceSource.TraceEvent(TraceEventType.Error, 0, "{0} {1}: Stream {2} -> *** {3}",
                    groupingId, "ExportSecuredApplication", stream, exception.InnerException);
                throw;
            }
            TraceSource.TraceInformation("{0} {1}: Stream {2} ->",
                groupingId, "ExportSecuredApplication", stream);
        }

        // --------------------------------------------------------------------

        /// <summary>
        /// See base.
        /// </summary>
        public System.Collections.Generic.IReadOnlyDictionary<UANodeId, UAApplicationElement> FindGdsRegistrations(UAEndpointDescriptor gdsEndpointDescriptor)
        {
            // The result is traced at two levels: the entry count at Information, then one Verbose
            // line per application ID and element, so per-entry detail appears only when the
            // switch passes Verbose events.
            Always.RequiresNotNull(gdsEndpointDescriptor, nameof(gdsEndpointDescriptor));

            var groupingId = this.GroupingCounter.Next();
            TraceSource.TraceEvent(TraceEventType.Verbose, 0,
                "{0} {1}: GDS endpoint descriptor {2}", groupingId, "FindGdsRegistrations", gdsEndpointDescriptor);
            System.Collections.Generic.IReadOnlyDictionary<UANodeId, UAApplicationElement> result;
            try
            {
                result = this._innerClientApplication.FindGdsRegistrations(gdsEndpointDescriptor);
            }
            catch (UAException exception)
            {
                TraceSource.TraceEvent(TraceEventType.Error, 0,
                    "{0} {1}: GDS endpoint descriptor {2} -> *** {3}",
                    groupingId, "FindGdsRegistrations", gdsEndpointDescriptor, exception.InnerException);
                throw;
            }
            TraceSource.TraceInformation("{0} {1}: GDS endpoint descriptor {2} -> count {3}",
                groupingId, "FindGdsRegistrations", gdsEndpointDescriptor, result.Count);
            // Enumeration follows the count line, so an empty result produces only the count line
            // showing 0.
            foreach (var pair in result)
            {
                TraceSource.TraceEvent(TraceEventType.Verbose, 0,
                    "{0} {1}: application ID {2} -> application element {3}",
                    groupingId, "FindGdsRegistrations", pair.Key, pair.Value);
            }
            return result;
        }

        /// <summary>
        /// See base.
        /// </summary>
        public UAApplicationManifest GetApplicationManifest()
        {
            // Takes no arguments, so nothing is validated; the entry line holds only the grouping
            // ID and the member name.
            var groupingId = this.GroupingCounter.Next();
            TraceSource.TraceEvent(TraceEventType.Verbose, 0, "{0} {1}:", groupingId, "GetApplicationManifest");
            UAApplicationManifest result;
            try
            {
                result = this._innerClientApplication.GetApplicationManifest();
            }
            catch (UAException exception)
            {
                TraceSource.TraceEvent(TraceEventType.Error, 0, "{0} {1}: -> *** {2}", groupingId,
                    "GetApplicationManifest", exception.InnerException);
                throw;
            }
            TraceSource.TraceInformation("{0} {1}: -> {2}", groupingId, "GetApplicationManifest", result);
            return result;
        }

        /// <summary>
        /// See base.
        /// </summary>
        public IPkiCertificate GetInstanceCertificate()
        {
            // Same shape as GetApplicationManifest: no validation, one entry line, and on success
            // the returned certificate traced through its ToString.
            var groupingId = this.GroupingCounter.Next();
            TraceSource.TraceEvent(TraceEventType.Verbose, 0, "{0} {1}:", groupingId, "GetInstanceCertificate");
            IPkiCertificate result;
            try
            {
                result = this._innerClientApplication.GetInstanceCertificate();
            }
            catch (UAException exception)
            {
                TraceSource.TraceEvent(TraceEventType.Error, 0, "{0} {1}: -> *** {2}", groupingId,
                    "GetInstanceCertificate", exception.InnerException);
                throw;
            }
            TraceSource.TraceInformation("{0} {1}: -> {2}", groupingId, "GetInstanceCertificate", result);
            return result;
        }

        /// <summary>
        /// See base.
        /// </summary>
        public UATrustListMasks RefreshTrustLists(UAEndpointDescriptor gdsEndpointDescriptor)
        {
            // The returned trust list masks are traced through their ToString on the Information
            // line and returned unchanged.
            Always.RequiresNotNull(gdsEndpointDescriptor, nameof(gdsEndpointDescriptor));

            var groupingId = this.GroupingCounter.Next();
            TraceSource.TraceEvent(TraceEventType.Verbose, 0,
                "{0} {1}: GDS endpoint descriptor {2}", groupingId, "RefreshTrustLists", gdsEndpointDescriptor);
            UATrustListMasks result;
            try
            {
                result = this._innerClientApplication.RefreshTrustLists(gdsEndpointDescriptor);
            }
            catch (UAException exception)
            {
                TraceSource.TraceEvent(TraceEventType.Error, 0,
                    "{0} {1}: GDS endpoint descriptor {2} -> *** {3}",
                    groupingId, "RefreshTrustLists", gdsEndpointDescriptor, exception.InnerException);
                throw;
            }
            TraceSource.TraceInformation("{0} {1}: GDS endpoint descriptor {2} -> {3}",
                groupingId, "RefreshTrustLists", gdsEndpointDescriptor, result);
            return result;
        }

        /// <summary>
        /// See base.
        /// </summary>
        public void RemoveInstanceCertificate()
        {
            // As a void operation, success shows as a completion line that ends with a bare arrow
            // and no value.
            var groupingId = this.GroupingCounter.Next();
            TraceSource.TraceEvent(TraceEventType.Verbose, 0, "{0} {1}:", groupingId, "RemoveInstanceCertificate");
            try
            {
                this._innerClientApplication.RemoveInstanceCertificate();
            }
            catch (UAException exception)
            {
                TraceSource.TraceEvent(TraceEventType.Error, 0, "{0} {1}: -> *** {2}", groupingId,
                    "RemoveInstanceCertificate", exception.InnerException);
                throw;
            }
            TraceSource.TraceInformation("{0} {1}: ->", groupingId, "RemoveInstanceCertificate");
        }

        /// <summary>
        /// See base.
        /// </summary>
        public UANodeId RegisterToGds(UAEndpointDescriptor gdsEndpointDescriptor)
        {
            // The node ID returned by the inner client is traced and returned unchanged; a
            // UAException is traced through its inner exception and rethrown.
            Always.RequiresNotNull(gdsEndpointDescriptor, nameof(gdsEndpointDescriptor));

            var groupingId = this.GroupingCounter.Next();
            TraceSource.TraceEvent(TraceEventType.Verbose, 0,
                "{0} {1}: GDS endpoint descriptor {2}", groupingId, "RegisterToGds", gdsEndpointDescriptor);
            UANodeId result;
            try
            {
                result = this._innerClientApplication.RegisterToGds(gdsEndpointDescriptor);
            }
            catch (UAException exception)
            {
                TraceSource.TraceEvent(TraceEventType.Error, 0,
                    "{0} {1}: GDS endpoint descriptor {2} -> *** {3}",
                    groupingId, "RegisterToGds", gdsEndpointDescriptor, exception.InnerException);
                throw;
            }
            TraceSource.TraceInformation("{0} {1}: GDS endpoint descriptor {2} -> {3}",
                groupingId, "RegisterToGds", gdsEndpointDescriptor, result);
            return result;
        }

        /// <summary>
        /// See base.
        /// </summary>
        public void UnregisterFromGds(UAEndpointDescriptor gdsEndpointDescriptor)
        {
            // Mirrors RegisterToGds but has no result to trace, so success shows as the bare arrow
            // on the completion line.
            Always.RequiresNotNull(gdsEndpointDescriptor, nameof(gdsEndpointDescriptor));

            var groupingId = this.GroupingCounter.Next();
            TraceSource.TraceEvent(TraceEventType.Verbose, 0,
                "{0} {1}: GDS endpoint descriptor {2}", groupingId, "UnregisterFromGds", gdsEndpointDescriptor);
            try
            {
                this._innerClientApplication.UnregisterFromGds(gdsEndpointDescriptor);
            }
            catch (UAException exception)
            {
                TraceSource.TraceEvent(TraceEventType.Error, 0,
                    "{0} {1}: GDS endpoint descriptor {2} -> *** {3}",
                    groupingId, "UnregisterFromGds", gdsEndpointDescriptor, exception.InnerException);
                throw;
            }
            TraceSource.TraceInformation("{0} {1}: GDS endpoint descriptor {2} ->",
                groupingId, "UnregisterFromGds", gdsEndpointDescriptor);
        }

        /// <summary>
        /// See base.
        /// </summary>
        public UANodeId UpdateGdsRegistration(UAEndpointDescriptor gdsEndpointDescriptor)
        {
            // Follows the RegisterToGds pattern: validate, trace entry, forward, then trace either
            // the returned node ID or the UAException's inner exception before rethrowing.
            Always.RequiresNotNull(gdsEndpointDescriptor, nameof(gdsEndpointDescriptor));

            var groupingId = this.GroupingCounter.Next();
            TraceSource.TraceEvent(TraceEventType.Verbose, 0, "{0} {1}: GDS endpoint descriptor {2}",
                groupingId, "UpdateGdsRegistration", gdsEndpointDescriptor);
            UANodeId result;
            try
            {
                result = this._innerClientApplication.UpdateGdsRegistration(gdsEndpointDescriptor);
            }
            catch (UAException exception)
            {
                TraceSource.TraceEvent(TraceEventType.Error, 0,
                    "{0} {1}: GDS endpoint descriptor {2} -> *** {3}",
                    groupingId, "UpdateGdsRegistration", gdsEndpointDescriptor, exception.InnerException);
                throw;
            }
            // Completion lines are written only after the inner call returns, so a grouping ID
            // with an entry line but no completion line means the call threw.
            TraceSource.TraceInformation("{0} {1}: GDS endpoint descriptor {2} -> {3}",
                groupingId, "UpdateGdsRegistration", gdsEndpointDescriptor, result);
            return result;
        }

        // --------------------------------------------------------------------

        /// <summary>
        /// See <see cref="ITraceable"/>.
        /// </summary>
        public Luid TracingLineage { get; }

        /// <summary>
        /// For grouping counter by object identification.
        /// </summary>
        [NotNull]
        protected LongObjectCounter<Luid> GroupingCounter { get; }
    }
}
