/*
 * Wraps an inner Data Access client so that every forwarded operation runs inside a profiling
 * span, and records which servers those operations touch. Each public override starts an activity
 * on the profiling source, may report server descriptors to the other-party source through
 * ClientTelemetry, and then defers to ForwardingEasyDAClient, which calls the inner client.
 * Item-change and eventing-failure callbacks from the inner client are also wrapped in spans.
 * Disposal ends with a ClientTelemetry flush after the base has shut down.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Linq;

using JetBrains.Annotations;

using BriviNex.BaseLib;
using BriviNex.BaseLib.Annotations;
using BriviNex.BaseLib.Diagnostics;
using BriviNex.BaseLib.Diagnostics.Managed;
using BriviNex.BaseLib.OperationModel;

using BriviNex.EasyOpc.DataAccess.AddressSpace;
using BriviNex.EasyOpc.DataAccess.Internal;
using BriviNex.EasyOpc.DataAccess.OperationModel;
using BriviNex.EasyOpc.Implementation;
using BriviNex.EasyOpc.Internal;


namespace BriviNex.EasyOpc.DataAccess.Telemetry
{
    /// <summary>
    /// Decorator over ForwardingEasyDAClient. Span kinds follow one pattern: Server for
    /// request/response calls, Consumer for subscription management, and Client for event
    /// callbacks.
    /// </summary>
    internal class TelemeteringEasyDAClient : ForwardingEasyDAClient
    {
        /// <summary>
        /// Must match the name string in the ActivitySource attribute on OtherPartyActivitySource,
        /// because the lookup uses this constant.
        /// </summary>
        private const string OtherPartyActivitySourceName = "BriviNex.EasyOpc.DataAccess.IEasyDAClient.OtherParty";

        /// <summary>
        /// Must match the name string in the ActivitySource attribute on ProfilingActivitySource.
        /// </summary>
        private const string ProfilingActivitySourceName = "BriviNex.EasyOpc.DataAccess.IEasyDAClient.Profiling";

        /// <summary>
        /// Shared by all instances. ClientTelemetry receives it to record the servers being
        /// contacted, not to time calls.
        /// </summary>
        [ActivitySource("BriviNex.EasyOpc.DataAccess.IEasyDAClient.OtherParty",
            ServiceName = "EasyDAClient",
            ServiceNamespace = "BriviNex.EasyOpc.DataAccess",
            TelemetryArea = "OtherParty")]
        [NotNull]
        private static ActivitySource OtherPartyActivitySource { get; } =
            ActivitySourceManager.Instance.ProtectedGetActivitySource(OtherPartyActivitySourceName);

        /// <summary>
        /// Source for the timing spans. StartActivity returns null when nothing listens, which is
        /// why every tag call below uses the null-conditional operator.
        /// </summary>
        [ActivitySource("BriviNex.EasyOpc.DataAccess.IEasyDAClient.Profiling",
            ServiceName = "EasyDAClient",
            ServiceNamespace = "BriviNex.EasyOpc.DataAccess",
            TelemetryArea = "Profiling")]
        [NotNull]
        private static ActivitySource ProfilingActivitySource { get; } =
            ActivitySourceManager.Instance.ProtectedGetActivitySource(ProfilingActivitySourceName);

        /// <summary>
        /// Only BrowseServers reads this, passing it to ClientTelemetry together with the
        /// discovered server elements.
        /// </summary>
        [NotNull]
        private readonly ServerDatabase _serverDatabase = ServerDatabase.Instance;

        /// <summary>
        /// The inner client passes through PassThroughNonNull on its way to the base constructor,
        /// which does the actual forwarding.
        /// </summary>
        public TelemeteringEasyDAClient([NotNull] IEasyDAClient innerClient)
            : base(innerClient.PassThroughNonNull(nameof(innerClient)))
        {
        }

        public override string[] BrowseAccessPaths(ServerDescriptor serverDescriptor, DANodeDescriptor nodeDescriptor)
        {
            // The using declaration ends the span when the method exits, including on an
            // exception. The span therefore covers both the recording step and the inner call.
            using var activity = ProfilingActivitySource.StartActivity(ActivityKind.Server, name: "BrowseAccessPaths");

            // Runs before the inner call, so the server is recorded even if browsing then fails.
            ClientTelemetry.RecordServerDescriptor(OtherPartyActivitySource, serverDescriptor, "BrowseAccessPaths");

            var result = base.BrowseAccessPaths(serverDescriptor, nodeDescriptor);

            // The tag is added after the inner call returns, so a throwing call leaves the span
            // without a Count.
            activity?.AddTag("Count", result.Length);

            return result;
        }

        public override DANodeElementCollection BrowseNodes(ServerDescriptor serverDescriptor,
            DANodeDescriptor parentNodeDescriptor, DABrowseParameters browseParameters)
        {
            using var activity = ProfilingActivitySource.StartActivity(ActivityKind.Server, name: "BrowseNodes");

            ClientTelemetry.RecordServerDescriptor(OtherPartyActivitySource, serverDescriptor, "BrowseNodes");

            var result = base.BrowseNodes(serverDescriptor, parentNodeDescriptor, browseParameters);

            activity?.AddTag("Count", result.Count);

            return result;
        }

        public override DAPropertyElementCollection BrowseProperties(ServerDescriptor serverDescriptor,
            DANodeDescriptor nodeDescriptor)
        {
            using var activity = ProfilingActivitySource.StartActivity(ActivityKind.Server, name: "BrowseProperties");

            ClientTelemetry.RecordServerDescriptor(OtherPartyActivitySource, serverDescriptor, "BrowseProperties");

            var result = base.BrowseProperties(serverDescriptor, nodeDescriptor);

            activity?.AddTag("Count", result.Count);

            return result;
        }

        public override ServerElementCollection BrowseServers(string location, OpcTechnologies technologies)
        {
            // Order matters here: prepare first, then browse, then record the response.
            ClientTelemetry.PrepareRecordServerElements();

            ServerElementCollection response;

            // An explicit block rather than a using declaration, so the span closes before
            // RecordServerElements runs and the recording time stays out of the measured duration.
            using (var activity = ProfilingActivitySource.StartActivity(ActivityKind.Server, name: "BrowseServers"))
            {
                response = base.BrowseServers(location, technologies);
                activity?.AddTag("Count", response.Count);
            }

            // Reached only if browsing succeeded. The result is tagged with the DA server family
            // and checked against the server database.
            ClientTelemetry.RecordServerElements(OtherPartyActivitySource, response, ServerFamilies.DA, _serverDatabase);

            return response;
        }

        /// <summary>
        /// Consumer kind, like the other subscribe and unsubscribe overrides.
        /// </summary>
        public override void ChangeMultipleItemSubscriptions(DAHandleGroupArguments[] argumentsArray)
        {
            using var activity =
                ProfilingActivitySource.StartActivity(ActivityKind.Consumer, name: "ChangeMultipleItemSubscriptions");

            // Count is the number of argument entries. It is tagged before the call, so it is
            // present even if the inner call throws.
            activity?.AddTag("Count", argumentsArray.Length);

            base.ChangeMultipleItemSubscriptions(argumentsArray);
        }

        /// <summary>
        /// Timed only; no server is recorded because the call takes just a handle.
        /// </summary>
        public override EasyDAItemSubscriptionArguments GetItemSubscriptionArguments(int handle)
        {
            using var activity =
                ProfilingActivitySource.StartActivity(ActivityKind.Server, name: "GetItemSubscriptionArguments");

            return base.GetItemSubscriptionArguments(handle);
        }

        public override ValueResult[] GetMultiplePropertyValues(DAPropertyArguments[] argumentsArray)
        {
            using var activity = ProfilingActivitySource.StartActivity(ActivityKind.Server,
                name: "GetMultiplePropertyValues");

            // Select is lazy, so the descriptors are produced only when RecordServerDescriptors
            // enumerates them, one per argument entry. For an empty array, nothing is recorded.
            ClientTelemetry.RecordServerDescriptors(OtherPartyActivitySource,
                argumentsArray.Select(arguments => arguments.ServerDescriptor), "GetMultiplePropertyValues");

            activity?.AddTag("Count", argumentsArray.Length);

            return base.GetMultiplePropertyValues(argumentsArray);
        }

        public override bool IsKnownItemSubscriptionHandle(int handle)
        {
            using var activity =
                ProfilingActivitySource.StartActivity(ActivityKind.Server, name: "IsKnownItemSubscriptionHandle");

            return base.IsKnownItemSubscriptionHandle(handle);
        }

        [Throws(typeof(ArgumentOutOfRangeException))]
        public override EasyDAItemChangedEventArgs[] PullMultipleItemChanges(
            [ValueLimits(1, Int32.MaxValue)] int maximumCount,
            [ValueLimits(-1, Int32.MaxValue)] int millisecondsTimeout)
        {
            using var activity =
                ProfilingActivitySource.StartActivity(ActivityKind.Server, name: "PullMultipleItemChanges");

            // Timeout is tagged before the call so it appears even when the pull throws. Unlike
            // the other Count tags, maximumCount is not recorded.
            activity?.AddTag("Timeout", millisecondsTimeout);

            var result = base.PullMultipleItemChanges(maximumCount, millisecondsTimeout);

            // The null-conditional guards a null result; in that case the Count tag gets a null
            // value.
            activity?.AddTag("Count", result?.Length);

            return result;
        }

        /// <summary>
        /// Follows the same pattern as GetMultiplePropertyValues: open the span, record one
        /// descriptor per argument, tag the count, then forward.
        /// </summary>
        public override DAVtqResult[] ReadMultipleItems(DAReadItemArguments[] argumentsArray)
        {
            using var activity =
                ProfilingActivitySource.StartActivity(ActivityKind.Server, name: "ReadMultipleItems");

            ClientTelemetry.RecordServerDescriptors(OtherPartyActivitySource,
                argumentsArray.Select(arguments => arguments.ServerDescriptor), "ReadMultipleItems");

            activity?.AddTag("Count", argumentsArray.Length);

            return base.ReadMultipleItems(argumentsArray);
        }

        public override int[] SubscribeMultipleItems(EasyDAItemSubscriptionArguments[] itemSubscriptionArgumentsArray)
        {
            using var activity =
                ProfilingActivitySource.StartActivity(ActivityKind.Consumer, name: "SubscribeMultipleItems");

            // Descriptors are recorded before subscribing, so servers are noted even if the
            // subscription is rejected.
            ClientTelemetry.RecordServerDescriptors(OtherPartyActivitySource,
                itemSubscriptionArgumentsArray.Select(arguments => arguments.ServerDescriptor),
                "SubscribeMultipleItems");

            activity?.AddTag("Count", itemSubscriptionArgumentsArray.Length);

            return base.SubscribeMultipleItems(itemSubscriptionArgumentsArray);
        }

        /// <summary>
        /// No Count tag because there is no argument list; the number of items removed is not
        /// observed here.
        /// </summary>
        public override void UnsubscribeAllItems()
        {
            using var activity =
                ProfilingActivitySource.StartActivity(ActivityKind.Consumer, name: "UnsubscribeAllItems");

            base.UnsubscribeAllItems();
        }

        public override void UnsubscribeMultipleItems(IEnumerable<int> handlesToUnsubscribe)
        {
            using var activity =
                ProfilingActivitySource.StartActivity(ActivityKind.Consumer, name: "UnsubscribeMultipleItems");

            // Count() enumerates the sequence here, and the base call enumerates it again, so a
            // lazily generated sequence is produced twice.
            activity?.AddTag("Count", handlesToUnsubscribe.Count());

            base.UnsubscribeMultipleItems(handlesToUnsubscribe);
        }

        /// <summary>
        /// Same pattern as WriteMultipleItems; only the argument type differs.
        /// </summary>
        public override OperationResult[]
            WriteMultipleItemValues(DAItemValueArguments[] argumentsArray)
        {
            using var activity =
                ProfilingActivitySource.StartActivity(ActivityKind.Server, name: "WriteMultipleItemValues");

            ClientTelemetry.RecordServerDescriptors(OtherPartyActivitySource,
                argumentsArray.Select(arguments => arguments.ServerDescriptor), "WriteMultipleItemValues");

            activity?.AddTag("Count", argumentsArray.Length);

            return base.WriteMultipleItemValues(argumentsArray);
        }

        public override OperationResult[] WriteMultipleItems(DAItemVtqArguments[] argumentsArray)
        {
            using var activity = ProfilingActivitySource.StartActivity(ActivityKind.Server, name: "WriteMultipleItems");

            ClientTelemetry.RecordServerDescriptors(OtherPartyActivitySource,
                argumentsArray.Select(arguments => arguments.ServerDescriptor), "WriteMultipleItems");

            activity?.AddTag("Count", argumentsArray.Length);

            return base.WriteMultipleItems(argumentsArray);
        }

        protected override void InnerClientOnEventingFailure(object sender, FailureEventArgs failureEventArgs)
        {
            // This overload takes the name first. Client kind marks the span as a callback from
            // the inner client rather than a call into it.
            using var activity = ProfilingActivitySource.StartActivity("EventingFailure", ActivityKind.Client);

            base.InnerClientOnEventingFailure(sender, failureEventArgs);
        }

        protected override void InnerClientOnItemChanged(object sender, EasyDAItemChangedEventArgs itemChangedEventArgs)
        {
            // The span lasts while base dispatches the change, so subscriber handler time is
            // included in its duration.
            using var activity = ProfilingActivitySource.StartActivity("ItemChanged", ActivityKind.Client);

            base.InnerClientOnItemChanged(sender, itemChangedEventArgs);
        }

        protected override void InnerDispose(bool disposing)
        {
            // The base is disposed first, so any telemetry produced during shutdown is flushed
            // below. The flush runs whatever the value of disposing.
            base.InnerDispose(disposing);
            
            // Finish up the telemetry stuff
            ClientTelemetry.Flush();
        }
    }
}
