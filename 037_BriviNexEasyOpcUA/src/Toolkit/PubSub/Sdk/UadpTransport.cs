/*
 * Publisher and subscriber wiring for the UADP message mapping on top of the generic message
 * channel transport. When a data source is set, each writer group gets a network message generator
 * and a payload generator, each enabled dataset writer gets a dataset message generator registered
 * with its group's payload generator, and SendDataSets runs the group's payload generator on each
 * tick. When a data sink is set, each dataset reader gets a network message processor whose error
 * events are forwarded to ReaderError. The three dictionaries are shared state guarded by
 * _serialize, and AddWriterGroup must run for a group before AddDataSetWriter for its writers.
 */
using System;
using System.Collections.Generic;
using JetBrains.Annotations;
using Opc.Ua;
using BriviNex.BaseLib;
using BriviNex.BaseLib.Collections.Generic.Extensions;
using BriviNex.BaseLib.Communication;
using BriviNex.BaseLib.Diagnostics;
using BriviNex.BaseLib.Net.Internal;
using BriviNex.BaseLib.OperationModel;
using BriviNex.BaseLib.OperationModel.Generic;
using BriviNex.BaseLib.Portable;
using BriviNex.BaseLib.Reactive;
using BriviNex.BaseLib.Timing;
using BriviNex.EasyOpc.UA.Sdk.PubSub.MessageMappings.Uadp;
using BriviNex.EasyOpc.UA.Sdk.Utilities;
using BriviNex.EasyOpc.UA.Toolkit.PubSub.Security;
using BriviNex.EasyOpc.UA.Toolkit.PubSub.Sdk.MessageMappings.Uadp;
using BriviNex.EasyOpc.UA.Toolkit.Sdk;

namespace BriviNex.EasyOpc.UA.Toolkit.PubSub.Sdk
{
    /// <summary>
    /// Implements a message channel transport that uses the UADP message mapping.
    /// </summary>
    internal abstract class UadpTransport: MessageChannelTransport<(object, byte[]), byte[], DatagramConnectionTransportDataType>
    {
        #region Constructor

        /// <summary>
        /// Constructor.
        /// </summary>
        /// <param name="timing"></param>
        /// <param name="securityMethodsProvider"></param>
        /// <param name="securityKeyProviderControl"></param>
        /// <param name="dataTypeSchemaHeader"></param>
        /// <param name="pubSubConnectionData"></param>
        /// <param name="publishedDataSetDataCollection"></param>
        protected UadpTransport([NotNull] ITiming timing, [NotNull] ISecurityMethodsProvider securityMethodsProvider,
            [NotNull] ISecurityKeyProviderControl securityKeyProviderControl, [NotNull] DataTypeSchemaHeader dataTypeSchemaHeader,
            [NotNull] PubSubConnectionDataType pubSubConnectionData, [NotNull] PublishedDataSetDataTypeCollection publishedDataSetDataCollection)
            : base(Check.PassThroughNonNull(timing, nameof(timing)), Check.PassThroughNonNull(securityMethodsProvider, nameof(securityMethodsProvider)),
                Check.PassThroughNonNull(dataTypeSchemaHeader, nameof(dataTypeSchemaHeader)), Check.PassThroughNonNull(pubSubConnectionData, nameof(pubSubConnectionData)),
                Check.PassThroughNonNull(publishedDataSetDataCollection, nameof(publishedDataSetDataCollection)))
        {
            // The base constructor does not take this provider, so it is kept here for the network
            // message processors created in CreateObserver.
            SecurityKeyProviderControl = securityKeyProviderControl;
        }

        #endregion

        #region Abstract and virtual methods

        /// <summary>
        /// Reports a reader error raised by a network message processor.
        /// </summary>
        /// <param name="sender"> Sender.</param>
        /// <param name="e"> Event arguments.</param>
        private void ToolkitUadpNetworkMessageProcessorOnError([NotNull] object sender,
            [NotNull] DataEventArgs<(PubSubConnectionDataType PubSubConnectionData, ReaderGroupDataType ReaderGroupData, DataSetReaderDataType DataSetReaderData)> e)
        {
            // The null-conditional call makes this a no-op when no ReaderError handler is set.
            ReaderError?.ErrorSituation(e.Data.PubSubConnectionData, e.Data.ReaderGroupData, e.Data.DataSetReaderData);
        }

        /// <summary>
        /// Reports that a reader error raised by a network message processor has been resolved.
        /// </summary>
        /// <param name="sender">  Sender.</param>
        /// <param name="e"> Event arguments.</param>
        private void ToolkitUadpNetworkMessageProcessorOnErrorCleared([NotNull] object sender,
            [NotNull] DataEventArgs<(PubSubConnectionDataType PubSubConnectionData, ReaderGroupDataType ReaderGroupData ,DataSetReaderDataType DataSetReaderData)> e)
        {
            ReaderError?.ErrorResolved(e.Data.PubSubConnectionData, e.Data.ReaderGroupData ,e.Data.DataSetReaderData);
        }


        #endregion

        #region Protected properties

        /// <summary>
        /// Obtains the security key provider control.
        /// </summary>
        [NotNull]
        protected ISecurityKeyProviderControl SecurityKeyProviderControl { get; }

        #endregion

        #region Super class overrides

        /// <summary>
        /// Adds a dataset writer and, when publishing, its dataset message generator.
        /// </summary>
        /// <param name="writerGroupData"> Writer group data.</param>
        /// <param name="dataSetWriterData"> Dataset writer data.</param>
        public override void AddDataSetWriter(WriterGroupDataType writerGroupData, DataSetWriterDataType dataSetWriterData)
        {
            // The base registration happens even when no generator is made below, so the base
            // class tracks the writer whether or not this instance publishes.
            base.AddDataSetWriter(writerGroupData, dataSetWriterData);

            // Without a data source there is nothing to publish, so no generator is created;
            // AddWriterGroup skips its generators in the same case.
            if (DataSource == null)
                return;

            // Disabled writers get no generator, so SendDataSets never produces messages for them.
            if (!dataSetWriterData.Enabled)
                return;

            lock (_serialize)
            {
                // The Dictionary indexer throws KeyNotFoundException if AddWriterGroup was not
                // called for this group while a data source was set.
                var generatorPair = _writerGroupGeneratorDictionary[writerGroupData];
                var networkMessageGenerator = generatorPair.Item1;
                var dataSetPayloadGenerator = generatorPair.Item2;
                // The group's network message generator is passed in so that the dataset message
                // generator's OnFormatFailure can call its ReportFormattingError.
                var dataSetMessageGenerator = new ToolkitUadpDataSetMessageGenerator(PubSubConnectionData,
                    writerGroupData, dataSetWriterData, PublishedDataSetDataCollection, networkMessageGenerator, DataSource);

                _dataSetWriterGeneratorDictionary.AddNew(dataSetWriterData, dataSetMessageGenerator);
                // From here on, the payload generator includes this writer's messages whenever
                // SendDataSets runs for the group.
                dataSetPayloadGenerator.AddDataSetMessageGenerator(dataSetMessageGenerator);
            }
        }

        /// <summary>
        /// Adds a writer group and, when publishing, its network message and payload generators.
        /// </summary>
        /// <param name="writerGroupData"> Writer group data.</param>
        public override void AddWriterGroup(WriterGroupDataType writerGroupData)
        {
            base.AddWriterGroup(writerGroupData);

            if (DataSource == null)
                return;

            lock (_serialize)
            {
                // Both generators of a group are created together and stored as one pair; Item1 is
                // the network generator and Item2 the payload generator.
                var networkMessageGenerator = new ToolkitUadpNetworkMessageGenerator(PubSubConnectionData, writerGroupData, SecurityMethodsProvider);
                var dataSetPayloadGenerator = new ToolkitUadpDataSetPayloadGenerator(writerGroupData, networkMessageGenerator);

                _writerGroupGeneratorDictionary.AddNew(writerGroupData, (networkMessageGenerator, dataSetPayloadGenerator));

                // MessageChannel is read once into a local so the null check and the Subscribe
                // call use the same instance.
                var messageChannel = MessageChannel;
                if (messageChannel != null)
                {
                    // Subscribing the channel to the generator is what sends generated network
                    // messages out; the returned handle is kept so RemoveWriterGroup can end the
                    // subscription.
                    var disposable = networkMessageGenerator.Subscribe(messageChannel);
                    _writerGroupSubscriptionDictionary.AddNew(writerGroupData, disposable);
                }
            }
        }

        /// <summary>
        /// Removes a dataset writer together with its generators.
        /// </summary>
        /// <param name="writerGroupData"> Writer group data.</param>
        /// <param name="dataSetWriterData"> Dataset writer data.</param>
        public override void RemoveDataSetWriter(WriterGroupDataType writerGroupData, DataSetWriterDataType dataSetWriterData)
        {
            // A writer that never got a generator (no data source, or disabled) is not in the
            // dictionary, and the TryGetValue calls let removal pass without error.
            lock (_serialize)
            {
                if (_dataSetWriterGeneratorDictionary.TryGetValue(dataSetWriterData, out var dataSetMessageGenerator))
                {
                    if (_writerGroupGeneratorDictionary.TryGetValue(writerGroupData, out var generatorPair))
                    {
                        // The generator is detached from the payload generator first, so the next
                        // SendDataSets for this group no longer includes it.
                        generatorPair.Item2.RemoveDataSetMessageGenerator(dataSetMessageGenerator);
                    }

                    _dataSetWriterGeneratorDictionary.RemoveExisting(dataSetWriterData);
                }
            }
            // The base call is made after the lock is released, so base code never runs while
            // _serialize is held.
            base.RemoveDataSetWriter(writerGroupData, dataSetWriterData);
        }

        /// <summary>
        /// Removes a writer group, disposing its message channel subscription.
        /// </summary>
        /// <param name="writerGroupData">  Writer group data.</param>
        public override void RemoveWriterGroup(WriterGroupDataType writerGroupData)
        {
            lock (_serialize)
            {
                // A group added while MessageChannel was null has no subscription entry, so only
                // the generator pair is removed for it.
                if (_writerGroupSubscriptionDictionary.TryGetValue(writerGroupData, out var group))
                {
                    // Disposing ends the channel's subscription to the group's network generator
                    // before the pair is dropped.
                    group.Dispose();
                    _writerGroupSubscriptionDictionary.RemoveExisting(writerGroupData);
                }
                // Dictionary.Remove returns false instead of throwing when the group has no
                // generators, for example when no data source was set.
                _writerGroupGeneratorDictionary.Remove(writerGroupData);
            }
            base.RemoveWriterGroup(writerGroupData);
        }

        /// <summary>
        /// Starts the transport.
        /// </summary>
        public override void Start()
        {
            base.Start();
        }

        /// <summary>
        /// Stops the transport.
        /// </summary>
        public override void Stop()
        {
            base.Stop();
        }

        /// <summary>
        /// Creates the observer that processes received network messages for the given dataset reader.
        /// </summary>
        /// <param name="readerGroupData"> Reader group data.</param>
        /// <param name="dataSetReaderData"> Dataset reader group data.</param>
        protected override ValueResult<IObserver<(long, (object DataSetMessage, byte[] ReceivedBuffer))>>
            CreateObserver(ReaderGroupDataType readerGroupData, DataSetReaderDataType dataSetReaderData)
        {
            // With no data sink, the list stays empty and no processor is created for the reader.
            var observerList = new List<IObserver<(long, (object, byte[]))>>();
            if (DataSink != null)
            {
                // The reader's message settings must carry a UADP reader message body; otherwise
                // the failure result is returned and no observer is created.
                var messageDataResult = dataSetReaderData.MessageSettings.GetBodyNotNull<UadpDataSetReaderMessageDataType>(
                    $"{nameof(DataSetReaderDataType)}.{nameof(DataSetReaderDataType.MessageSettings)}");
                if (!messageDataResult.Succeeded)
                    return ValueResult.FromFailed<IObserver<(long, (object, byte[]))>>(messageDataResult);
                var messageData = messageDataResult.Value;

                var toolkitUadpNetworkMessageProcessor = new ToolkitUadpNetworkMessageProcessor(Timing, DataTypeSchemaHeader,
                    PubSubConnectionData, readerGroupData, dataSetReaderData, messageData, SecurityMethodsProvider, SecurityKeyProviderControl, DataSink);
                // Both handlers forward the processor's reader identity to ReaderError, which
                // signals the error situation and its resolution.
                toolkitUadpNetworkMessageProcessor.Error += ToolkitUadpNetworkMessageProcessorOnError;
                toolkitUadpNetworkMessageProcessor.ErrorCleared += ToolkitUadpNetworkMessageProcessorOnErrorCleared;
                observerList.Add(toolkitUadpNetworkMessageProcessor);
            }
            // The list holds zero or one processor at this point, and the compositor turns it into
            // the single observer the base class attaches.
            return ValueResult.Success(ObserverCompositor<(long, (object, byte[]))>.NullOrSingleOrComposite(observerList));
        }

        /// <summary>
        /// Generates and sends the datasets of the writer group.
        /// </summary>
        /// <param name="currentTick"> Current time stamp.</param>
        /// <param name="writerGroupData"> Writer group data.</param>
        protected override void SendDataSets(long currentTick, WriterGroupDataType writerGroupData)
        {
            (ToolkitUadpNetworkMessageGenerator, ToolkitUadpDataSetPayloadGenerator) generatorPair;
            // The lock covers only the lookup; Generate runs outside it, so adding or removing
            // writers is not blocked while messages are generated.
            lock (_serialize)
            {
                // Groups without generators, such as those added without a data source, are
                // skipped silently.
                if (!_writerGroupGeneratorDictionary.TryGetValue(writerGroupData, out generatorPair))
                    return;
            }
            // The payload generator assembles the dataset messages of its writers for this tick
            // and hands them to the group's network generator, which feeds the subscribed message
            // channel.
            generatorPair.Item2.Generate(currentTick, generatorPair.Item1);
        }

        #endregion

        #region Private fields

        /// <summary>
        /// This lock serializes all access to the three dictionaries below across the add, remove
        /// and send paths.
        /// </summary>
        [NotNull]
        private readonly object _serialize = new object();

        /// <summary>
        /// Maps each enabled dataset writer to its generator so RemoveDataSetWriter can find and
        /// detach it from the payload generator.
        /// </summary>
        [NotNull]
        private readonly Dictionary<DataSetWriterDataType, ToolkitUadpDataSetMessageGenerator> _dataSetWriterGeneratorDictionary =
            new Dictionary<DataSetWriterDataType, ToolkitUadpDataSetMessageGenerator>();

        /// <summary>
        /// Holds each writer group's network generator (Item1) and payload generator (Item2);
        /// AddDataSetWriter relies on an entry already being present.
        /// </summary>
        [NotNull]
        private readonly Dictionary<WriterGroupDataType, (ToolkitUadpNetworkMessageGenerator, ToolkitUadpDataSetPayloadGenerator)> _writerGroupGeneratorDictionary =
            new Dictionary<WriterGroupDataType, (ToolkitUadpNetworkMessageGenerator, ToolkitUadpDataSetPayloadGenerator)>();

        /// <summary>
        /// Holds the channel subscription for each writer group that was added while a message
        /// channel existed.
        /// </summary>
        [NotNull]
        private readonly Dictionary<WriterGroupDataType, IDisposable> _writerGroupSubscriptionDictionary =
            new Dictionary<WriterGroupDataType, IDisposable>();

        #endregion
    }
}
