/*
 * Defines an abstract session layer that subclasses implement over the OPC UA client SDK. The
 * constructor takes an owning client session and an SDK application configuration, reads the
 * owner's engine, parameters, counters, policies, endpoint and timing once, and exposes them to
 * subclasses as read-only properties. Subclasses then implement opening, closing, reactivation,
 * subscription handling and service calls such as Browse, Read, Write and Call. Each service
 * operation returns a possibly null Exception and hands its results back through out parameters,
 * so callers inspect both the returned value and the out values.
 */
using System;
using System.Diagnostics;
using Opc.Ua;
using Opc.Ua.Client;
using BriviNex.BaseLib.Diagnostics;
using BriviNex.BaseLib.Timing;
using BriviNex.EasyOpc.UA.Engine;
using JetBrains.Annotations;

namespace BriviNex.EasyOpc.UA.Toolkit.Client
{
    internal abstract class UAVirtualSession
    {
        private readonly UAClientSessionBase clientSession;
        private readonly ApplicationConfiguration sdkApplicationConfiguration;

        protected UAVirtualSession([NotNull] UAClientSessionBase clientSession,
            [NotNull] ApplicationConfiguration sdkApplicationConfiguration)
        {
            // Each owner value is read once here. Because the properties below have only getters,
            // a later change to what the owner session returns is not seen through this object.
            this.ClientEngine = clientSession.ClientEngine;
            this.clientSession = clientSession;
            this.ClientSessionParameters = clientSession.ClientSessionParameters;
            this.Counters = clientSession.Counters;
            this.EffectiveCertificateAcceptancePolicy = clientSession.EffectiveCertificateAcceptancePolicy;
            this.EffectiveEndpointSelectionPolicy = clientSession.EffectiveEndpointSelectionPolicy;
            this.EndpointDescriptor = clientSession.EndpointDescriptor;
            // The profiling activity source and the trace source come from static members of the
            // session types rather than from the passed instance, so every virtual session gets
            // the same ones whichever owner it was built for.
            this.ProfilingActivitySource = UAClientSessionBase.ProfilingActivitySource;
            this.sdkApplicationConfiguration = sdkApplicationConfiguration;
            this.Timing = clientSession.Timing;
            this.TraceSource = UAClientSession.TraceSource;
        }

        [NotNull]
        protected UAClientSessionBase ClientSession
        {
            [Pure]
            get { return this.clientSession; }
        }

        [NotNull]
        protected ApplicationConfiguration SdkApplicationConfiguration
        {
            [Pure]
            get { return this.sdkApplicationConfiguration; }
        }

        [NotNull]
        protected UAClientEngine ClientEngine { get; }

        [NotNull]
        protected UAClientSessionParameters ClientSessionParameters { get; }

        [NotNull]
        protected SymbolicCounters Counters { get; }

        [NotNull]
        protected UACertificateAcceptancePolicy EffectiveCertificateAcceptancePolicy { get; }

        [NotNull]
        protected UAEndpointSelectionPolicy EffectiveEndpointSelectionPolicy { get; }

        [NotNull]
        protected UAEndpointDescriptor EndpointDescriptor { get; }

        [NotNull]
        protected ActivitySource ProfilingActivitySource { get; }

        [NotNull]
        protected ITiming Timing { get; }

        [NotNull]
        protected TraceSource TraceSource { get; }

        [CanBeNull]
        public abstract UACommunicationProfile CommunicationProfile { [Pure] get; }

        [CanBeNull]
        public abstract Subscription DefaultSdkSubscription { [Pure] get; }

        public abstract bool IsOpen { [Pure] get; }

        [NotNull]
        public abstract NamespaceTable SdkNamespaceUris { [Pure] get; }

        [CanBeNull]
        public abstract NodeId SdkSessionId { [Pure] get; }

        public abstract void AddSubscription([NotNull] Subscription sdkSubscription);

        /// <summary>
        /// The response header, browse results and diagnostics come back as out values annotated as
        /// possibly null, and their collections may hold null items, so callers check them before
        /// indexing.
        /// </summary>
        [CanBeNull]
        public abstract Exception Browse([CanBeNull] RequestHeader sdkRequestHeader,
            [CanBeNull] ViewDescription sdkViewDescription, uint requestedMaxReferencesPerNode,
            [NotNull, ItemNotNull] BrowseDescriptionCollection sdkBrowseDescriptionCollection,
            [CanBeNull] out ResponseHeader sdkResponseHeader,
            [CanBeNull, ItemCanBeNull] out BrowseResultCollection sdkBrowseResultCollection,
            [CanBeNull, ItemCanBeNull] out DiagnosticInfoCollection sdkDiagnosticInfoCollection);

        /// <summary>
        /// Following the OPC UA BrowseNext service, releaseContinuationPoints chooses between
        /// continuing the browses named by the given continuation points and releasing them.
        /// </summary>
        [CanBeNull]
        public abstract Exception BrowseNext([CanBeNull] RequestHeader sdkRequestHeader, bool releaseContinuationPoints,
            [NotNull, ItemNotNull] ByteStringCollection sdkContinuationPointCollection,
            [CanBeNull] out ResponseHeader sdkResponseHeader,
            [CanBeNull, ItemCanBeNull] out BrowseResultCollection sdkBrowseResultCollection,
            [CanBeNull, ItemCanBeNull] out DiagnosticInfoCollection sdkDiagnosticInfoCollection);

        [CanBeNull]
        public abstract Exception Call([CanBeNull] RequestHeader sdkRequestHeader,
            [NotNull, ItemNotNull] CallMethodRequestCollection sdkCallMethodRequestCollection, [CanBeNull] out ResponseHeader sdkResponseHeader,
            [CanBeNull, ItemCanBeNull] out CallMethodResultCollection sdkCallMethodResultCollection,
            [CanBeNull, ItemCanBeNull] out DiagnosticInfoCollection sdkDiagnosticInfoCollection);

        /// <summary>
        /// Takes its timeout in milliseconds and reports an SDK status code through an out value
        /// alongside the possibly null exception.
        /// </summary>
        [CanBeNull]
        public abstract Exception Close(int millisecondsTimeout, out StatusCode sdkStatusCode);

        /// <summary>
        /// Builds session info for the owner session passed in here, which can differ from the one
        /// stored at construction.
        /// </summary>
        [NotNull]
        public abstract UAClientSessionInfo CreateClientSessionInfo([NotNull] UAClientSessionBase clientSession);

        [CanBeNull]
        public abstract Exception Open();

        [CanBeNull]
        public abstract Exception Reactivate();

        /// <summary>
        /// Following the OPC UA Read service, maxAge bounds in milliseconds how old a server-cached
        /// value may be. Unlike the other services declared here, this one also reports a call
        /// duration through callTime.
        /// </summary>
        [CanBeNull]
        public abstract Exception Read([CanBeNull] RequestHeader sdkRequestHeader, double maxAge, TimestampsToReturn sdkTimestampsToReturn,
            [NotNull, ItemNotNull] ReadValueIdCollection sdkReadValueIdCollection, [CanBeNull] out ResponseHeader sdkResponseHeader,
            [CanBeNull, ItemCanBeNull] out DataValueCollection sdkDataValueCollection,
            [CanBeNull, ItemCanBeNull] out DiagnosticInfoCollection sdkDiagnosticInfoCollection, out TimeSpan callTime);

        /// <summary>
        /// Following the OPC UA RegisterNodes service, the output node IDs match the input
        /// collection by position. That lets callers pair each original node with the ID to use in
        /// later requests.
        /// </summary>
        [CanBeNull]
        public abstract Exception RegisterNodes([CanBeNull] RequestHeader sdkRequestHeader,
            [NotNull, ItemNotNull] NodeIdCollection sdkInputNodeIdCollection,
            [CanBeNull] out ResponseHeader sdkResponseHeader,
            [CanBeNull, ItemCanBeNull] out NodeIdCollection sdkOutputNodeIdCollection);

        public abstract void RemoveSubscription([NotNull] Subscription sdkSubscription);

        [CanBeNull]
        public abstract Exception TranslateBrowsePathsToNodeIds([CanBeNull] RequestHeader sdkRequestHeader,
            [NotNull, ItemNotNull] BrowsePathCollection sdkBrowsePathCollection, [CanBeNull] out ResponseHeader sdkResponseHeader,
            [CanBeNull, ItemCanBeNull] out BrowsePathResultCollection sdkBrowsePathResultCollection,
            [CanBeNull, ItemCanBeNull] out DiagnosticInfoCollection sdkDiagnosticInfoCollection);

        /// <summary>
        /// Unlike the other service calls, this one has no out values, so its returned exception is
        /// the only result.
        /// </summary>
        [CanBeNull]
        public abstract Exception UnregisterNodes([CanBeNull] RequestHeader sdkRequestHeader,
            [NotNull, ItemNotNull] NodeIdCollection nodesToUnregister);

        [CanBeNull]
        public abstract Exception Write([CanBeNull] RequestHeader sdkRequestHeader,
            [NotNull, ItemNotNull] WriteValueCollection sdkWriteValueCollection, [CanBeNull] out ResponseHeader sdkResponseHeader,
            [CanBeNull] out StatusCodeCollection sdkStatusCodeCollection,
            [CanBeNull, ItemCanBeNull] out DiagnosticInfoCollection sdkDiagnosticInfoCollection);

        /// <summary>
        /// A single static instance shared by all virtual sessions, so every subclass that returns
        /// it hands out the same object.
        /// </summary>
        [NotNull]
        protected static readonly NamespaceTable EmptySdkNamespaceTable = new NamespaceTable();
    }
}
