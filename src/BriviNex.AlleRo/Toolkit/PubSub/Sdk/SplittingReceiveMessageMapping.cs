/*
 * Combines several receive message mappings behind one mapping, passing transport lifecycle calls
 * and capability queries to all of them. For each reader, one processor is created from each inner
 * mapping and all are wrapped in a DynamicDistributingNetworkMessageProcessor. Its routing
 * function sends a message either to every inner processor or to the one processor of the mapping
 * that GetReceiveMessageMappingFunction picks. List order sets the order of lifecycle calls and
 * processor creation, and the first creation failure aborts the whole build.
 */
using System.Linq;
using System;
using System.Collections.Generic;
using JetBrains.Annotations;
using BriviNex.BaseLib.Collections.Generic.Internal;
using BriviNex.BaseLib.Collections.Generic.Internal.Extensions;
using BriviNex.BaseLib.Collections.Generic.Utilities;
using BriviNex.BaseLib.Diagnostics;
using BriviNex.BaseLib.OperationModel;
using BriviNex.BaseLib.OperationModel.Generic;
using BriviNex.BaseLib.Timing;
using BriviNex.EasyOpc.UA.Sdk.PubSub;
using BriviNex.EasyOpc.UA.Sdk.PubSub.DataTypes;
using Opc.Ua;
using BriviNex.EasyOpc.UA.Sdk.PubSub.Internal;

#pragma warning disable SA1402 // FileMayOnlyContainASingleClass

namespace BriviNex.EasyOpc.UA.Toolkit.PubSub.Sdk
{
    /// <summary>
    /// A receive message mapping that internally groups multiple receive message mappings.
    /// </summary>
    internal class SplittingReceiveMessageMapping : ReceiveMessageMapping<MultiValuedDataSetReaderMessageDataType>
    {
        /// <summary>
        /// Inner mappings, fixed at construction; each gets its own processor per reader and is
        /// keyed by instance when routing.
        /// </summary>
        [NotNull]
        [ItemNotNull]
        private readonly IReadOnlyList<IReceiveMessageMapping>
            _receiveMessageMappingList;

        /// <summary>
        /// Constructor.
        /// </summary>
        public SplittingReceiveMessageMapping([NotNull] ITiming timing, [NotNull] ISystemClock systemClock,
            [NotNull] [ItemNotNull] IReadOnlyList<IReceiveMessageMapping> receiveMessageMappingList,
            [NotNull] Func<(long Tick, DateTimeOffset DateTimeOffset, (object TopicHandle, byte[] Payload,
                    bool IsMetaData, bool IsClosed)),
                IReceiveMessageMapping>
                getReceiveMessageMappingFunction)
            : base(Check.PassThroughNonNull(timing, nameof(timing)), Check.PassThroughNonNull(systemClock, nameof(systemClock)))
        {
            // The selector is stored as given and must return one of the listed mapping instances,
            // since routing looks up its result by reference.
            GetReceiveMessageMappingFunction = getReceiveMessageMappingFunction;
            _receiveMessageMappingList = receiveMessageMappingList;
        }

        /// <summary>
        /// Invoked after the transport is started.
        /// </summary>
        public override void TransportStarted(Transport transport)
        {
            // The composite's own base handling runs before the inner mappings are told, in list
            // order.
            base.TransportStarted(transport);
            _receiveMessageMappingList.ForAll(mapping => mapping.TransportStarted(transport));
        }

        /// <summary>
        /// Invoked before the transport is stopped.
        /// </summary>
        public override void TransportStopping(Transport transport)
        {
            // Stopping also runs the base first, then tells the inner mappings in the same order
            // as starting, not reversed.
            base.TransportStopping(transport);
            _receiveMessageMappingList.ForAll(mapping => mapping.TransportStopping(transport));
        }

        /// <summary>
        /// Determines wheter this mapping will accept any input content type.
        /// </summary>
        public override bool AcceptInputContentType(string inputContentType)
        {
            // True when at least one inner mapping accepts the type; an empty list gives false.
            return _receiveMessageMappingList.Any(mapping => mapping.AcceptInputContentType(inputContentType));
        }

        /// <summary>
        /// Determines wheter this mapping will accept any input encoding name.
        /// </summary>
        public override bool AcceptInputEncodingName(string inputEncodingName)
        {
            // Same any-of rule as for content types.
            return _receiveMessageMappingList.Any(mapping => mapping.AcceptInputEncodingName(inputEncodingName));
        }

        /// <summary>
        /// Gets the function resolving a received message to processing the message.
        /// </summary>
        [NotNull]
        protected Func<(long Tick, DateTimeOffset DateTimeOffset, (object TopicHandle, byte[] Payload, bool
            IsMetaData, bool IsClosed)),
            IReceiveMessageMapping> GetReceiveMessageMappingFunction { get; }

        /// <summary>
        /// Creates a data plane network message processor.
        /// </summary>
        protected override ValueResult<INetworkMessageProcessor> CreateDataPlaneNetworkMessageProcessor(
            ReaderGroupDataType readerGroupData,
            DataSetReaderDataType dataSetReaderData,
            MultiValuedDataSetReaderMessageDataType multiValuedDataSetReaderMessageData,
            KeyValuePairCollection promotedFieldsFilter, bool captureMode)
        {
            // Each inner mapping builds its own data plane processor from the same reader
            // settings, promoted field filter and capture flag.
            return CreateDynamicDistributingNetworkMessageProcessor(
                mapping => mapping.CreateDataPlaneNetworkMessageProcessor(
                    readerGroupData, dataSetReaderData, promotedFieldsFilter, captureMode));
        }

        /// <summary>
        /// Creates a discovery network message processor.
        /// </summary>
        protected override ValueResult<INetworkMessageProcessor> CreateDiscoveryNetworkMessageProcessor(
            ReaderGroupDataType readerGroupData,
            DataSetReaderDataType dataSetReaderData,
            MultiValuedDataSetReaderMessageDataType multiValuedDataSetReaderMessageData)
        {
            // Discovery processors are built the same way, one per inner mapping.
            return CreateDynamicDistributingNetworkMessageProcessor(
                mapping => mapping.CreateDiscoveryNetworkMessageProcessor(readerGroupData, dataSetReaderData));
        }

        /// <summary>
        /// Runs the given factory once per inner mapping and wraps the results in a distributor
        /// that picks target processors per message.
        /// </summary>
        [NotNull]
        private ValueResult<INetworkMessageProcessor> CreateDynamicDistributingNetworkMessageProcessor(
            [NotNull] Func<IReceiveMessageMapping,
                ValueResult<INetworkMessageProcessor>> createNetworkMessageProcessorFunction)
        {
            // Create network message processors for each mapping.
            var networkMessageProcessorSet =
                new HashSet<INetworkMessageProcessor>(ReferenceEqualityComparer<INetworkMessageProcessor>.Default);
            // Both collections compare by reference, so instances stay apart even if their types
            // override Equals.
            var networkMessageProcessorDictionary =
                new Dictionary<IReceiveMessageMapping, INetworkMessageProcessor>(ReferenceEqualityComparer<
                        IReceiveMessageMapping>.
                    Default);

            foreach (var mapping in _receiveMessageMappingList)
            {
                // Processors are created in list order; the first failure is returned as it is,
                // and the processors already built are not wrapped.
                var createResult = createNetworkMessageProcessorFunction(mapping);
                if (!createResult.Succeeded)
                {
                    return createResult;
                }

                var networkMessageProcessor = createResult.Value;
                // The set is the full target list for multicast, while the dictionary finds the
                // processor belonging to a chosen mapping.
                networkMessageProcessorSet.AddNew(networkMessageProcessor);
                networkMessageProcessorDictionary.AddNew(mapping, networkMessageProcessor);
            }

            // With an empty mapping list this still succeeds, wrapping an empty set.
            var networkMessageProcessorResult =
                ValueResult.Success(
                    (INetworkMessageProcessor)new DynamicDistributingNetworkMessageProcessor(
                        networkMessageProcessorSet,
                        value =>
                        {
                            var message = value.Item3;
                            // A message with neither origin nor buffer goes to every inner
                            // processor.
                            if (message.Origin == null && message.Buffer == null)
                            {
                                // Special case: multicasting
                                return networkMessageProcessorSet;
                            }

                            // Otherwise the selector picks the mapping; if it returns an instance
                            // not in the list, the dictionary indexer throws KeyNotFoundException.
                            var mapping = GetReceiveMessageMappingFunction(value);
                            return EnumerableUtilities.One(networkMessageProcessorDictionary[mapping]); // Distribute to the network message processor for the mapping
                        }));
            return networkMessageProcessorResult;
        }
    }
}
