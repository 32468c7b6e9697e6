/*
 * Base class for PubSub transports that exchange messages through topics on a channel, which a
 * subclass supplies through ChannelTopics. Each Join override first runs the base Transport logic.
 * Then, if a channel is set, it asks virtual descriptor methods for topics, opens them, and passes
 * the resulting handles or receive states to an overload hook for the subclass. The handles are
 * kept in three dictionaries keyed by the configuration object. Each Disjoin override looks its
 * handles up, hands them to a matching hook and closes them. When ChannelTopics is null, all topic
 * work is skipped and the hooks receive null.
 */
using System;
using System.Collections.Generic;
using JetBrains.Annotations;
using Opc.Ua;
using BriviNex.BaseLib.Annotations;
using BriviNex.BaseLib.Collections.Generic.Internal;
using BriviNex.BaseLib.Collections.Generic.Internal.Extensions;
using BriviNex.BaseLib.Communication.Internal;
using BriviNex.BaseLib.Diagnostics;
using BriviNex.BaseLib.Extensions.Internal;
using BriviNex.BaseLib.OperationModel;
using BriviNex.BaseLib.OperationModel.Generic;
using BriviNex.BaseLib.Portable;
using BriviNex.BaseLib.Timing;
using BriviNex.BaseLib.Communication;
// ReSharper disable FileNamespaceMismatch
// ReSharper disable RedundantNameQualifier
#nullable enable

namespace BriviNex.EasyOpc.UA.Toolkit.PubSub.Sdk;

[PublicAPI, ExceptionContractVerification(true), ExceptionContractAnnotation(true)]
internal abstract class TopicalizedTransport<TReceiveTopicDescriptor, TSendTopicDescriptor>: Transport
    where TReceiveTopicDescriptor: class
    where TSendTopicDescriptor: class
{
    /// <summary>
    /// Open data send topics, one per writer group, recorded by the base body of the
    /// JoinWriterGroup hook. Keys compare by reference, so two writer group objects with equal
    /// content still get separate entries.
    /// </summary>
    [NotNull, ElementsNotNull]
    private readonly Dictionary<WriterGroupDataType, object> _dataSendTopicHandleDictionary =
        new(ReferenceEqualityComparer<WriterGroupDataType>.Default);

    /// <summary>
    /// Open metadata send topics, one per dataset writer. Only writers whose metadata descriptor
    /// was non-null get an entry.
    /// </summary>
    [NotNull, ElementsNotNull]
    private readonly Dictionary<DataSetWriterDataType, object> _metaDataSendTopicHandleDictionary =
        new(ReferenceEqualityComparer<DataSetWriterDataType>.Default);

    /// <summary>
    /// While this stays null, the class opens and closes no topics at all.
    /// </summary>
    private IChannelTopics<TReceiveTopicDescriptor, TSendTopicDescriptor>? _channelTopics;

    /// <summary>
    /// Holds all handles opened by OpenReceive for one dataset reader. An entry is added after the
    /// reader hook runs and removed on disjoin.
    /// </summary>
    [NotNull]
    private readonly Dictionary<DataSetReaderDataType, TransportTopicHandles> _receiveTopicHandlesDictionary =
        new(ReferenceEqualityComparer<DataSetReaderDataType>.Default);

    /// <summary>
    /// Every argument is checked for null before it is passed on to the base transport.
    /// </summary>
    [ThrowsNothing]
    protected TopicalizedTransport([NotNull] ITiming timing, [NotNull] ISystemClock systemClock, [NotNull] DataTypeSchemaHeader dataTypeSchemaHeader, [NotNull] PubSubConnectionDataType pubSubConnectionData, [NotNull, ItemCanBeNull] PublishedDataSetDataTypeCollection publishedDataSetDataCollection, [NotNull] IServiceProvider serviceProvider)
        : base(Check.PassThroughNonNull(timing, nameof(timing)),
            Check.PassThroughNonNull(systemClock, nameof(systemClock)),
            Check.PassThroughNonNull(dataTypeSchemaHeader, nameof(dataTypeSchemaHeader)),
            Check.PassThroughNonNull(pubSubConnectionData, nameof(pubSubConnectionData)),
            Check.PassThroughNonNull(publishedDataSetDataCollection, nameof(publishedDataSetDataCollection)),
            Check.PassThroughNonNull(serviceProvider, nameof(serviceProvider)))
    {
    }

    /// <summary>
    /// Set by the subclass. Join and Disjoin read it at call time, so a handle opened under one
    /// channel is closed through whatever channel is set at disjoin.
    /// </summary>
    [CanBeNull]
    [ThrowsNothing]
    protected IChannelTopics<TReceiveTopicDescriptor, TSendTopicDescriptor>? ChannelTopics
    {
        get => _channelTopics;
        set => _channelTopics = value;
    }

    /// <exception cref="System.ArgumentNullException"></exception>
    /// <exception cref="System.InvalidOperationException"></exception>
    [Throws(typeof(ArgumentNullException))]
    [Throws(typeof(InvalidOperationException))]
    protected override void DisjoinDataSetReader(ReaderGroupDataType readerGroupData, DataSetReaderDataType dataSetReaderData)
    {
        base.DisjoinDataSetReader(readerGroupData, dataSetReaderData);

        // Find the receive topic handles
        TransportTopicHandles? receiveTopicHandles = default;
        // Handles are looked up only while a channel is set. The entry is removed and each handle
        // is passed to CloseReceiveTopic before the hook runs, so the hook receives handles that
        // are already closed.
        if (ChannelTopics is not null && _receiveTopicHandlesDictionary.TryGetValue(dataSetReaderData, out var foundReceiveTopicHandles))
        {
            receiveTopicHandles = foundReceiveTopicHandles;
            _receiveTopicHandlesDictionary.RemoveExisting(dataSetReaderData);

            foundReceiveTopicHandles.ForAll(handle =>
            {
                ChannelTopics.CloseReceiveTopic(handle);
            });
        }

        // This runs even when nothing was found or no channel is set; receiveTopicHandles is then
        // null.
        DisjoinDataSetReader(readerGroupData, dataSetReaderData, receiveTopicHandles);
    }

    /// <summary>
    /// Hook for subclasses; the base does no work here.
    /// </summary>
    [ThrowsNothing]
    protected virtual void DisjoinDataSetReader([NotNull] ReaderGroupDataType readerGroupData, [NotNull] DataSetReaderDataType dataSetReaderData, TransportTopicHandles? receiveTopicHandles)
    {
    }

    /// <exception cref="System.ArgumentNullException"></exception>
    /// <exception cref="System.InvalidOperationException"></exception>
    [Throws(typeof(ArgumentNullException))]
    [Throws(typeof(InvalidOperationException))]
    protected override void DisjoinDataSetWriter(WriterGroupDataType writerGroupData, DataSetWriterDataType dataSetWriterData)
    {
        base.DisjoinDataSetWriter(writerGroupData, dataSetWriterData);

        // Find and close resources obtained by .JoinDataSetWriter()
        object? metaDataSendTopicHandle = null;
        // Without a channel the handle stays null, so the hook receives null and nothing is
        // closed.
        if (ChannelTopics is not null)
            _metaDataSendTopicHandleDictionary.TryGetValue(dataSetWriterData, out metaDataSendTopicHandle);

        // Unlike the reader path, the hook runs before the topic is closed, so a subclass can
        // still use the metadata handle. An entry exists only if the base body of the
        // JoinDataSetWriter hook recorded it.
        DisjoinDataSetWriter(writerGroupData, dataSetWriterData, metaDataSendTopicHandle);
        if (metaDataSendTopicHandle is not null)
        {
            _metaDataSendTopicHandleDictionary.RemoveExisting(dataSetWriterData);
            // A non-null handle can only come from the lookup above, which ran only with a channel
            // set. The hook must therefore not clear ChannelTopics.
            ChannelTopics!.CloseSendTopic(metaDataSendTopicHandle);
        }
    }

    /// <exception cref="System.ArgumentNullException"></exception>
    /// <exception cref="System.InvalidOperationException"></exception>
    [Throws(typeof(ArgumentNullException))]
    [Throws(typeof(InvalidOperationException))]
    protected virtual void DisjoinDataSetWriter([NotNull] WriterGroupDataType writerGroupData, [NotNull] DataSetWriterDataType dataSetWriterData, [CanBeNull] object? metaDataSendTopicHandle)
    {
    }

    /// <exception cref="System.ArgumentNullException"></exception>
    /// <exception cref="System.InvalidOperationException"></exception>
    [Throws(typeof(ArgumentNullException))]
    [Throws(typeof(InvalidOperationException))]
    protected override void DisjoinWriterGroup(WriterGroupDataType writerGroupData)
    {
        base.DisjoinWriterGroup(writerGroupData);

        // Find and close resources obtained by JoinWriterGroup
        object? dataSendTopicHandle = null;
        if (ChannelTopics is not null)
            _dataSendTopicHandleDictionary.TryGetValue(writerGroupData, out dataSendTopicHandle);

        // Same order as for dataset writers: the hook runs first, then the handle is removed and
        // closed.
        DisjoinWriterGroup(writerGroupData, dataSendTopicHandle);
        if (dataSendTopicHandle is not null)
        {
            _dataSendTopicHandleDictionary.RemoveExisting(writerGroupData);
            ChannelTopics!.CloseSendTopic(dataSendTopicHandle);
        }
    }

    /// <exception cref="System.ArgumentNullException"></exception>
    /// <exception cref="System.InvalidOperationException"></exception>
    [Throws(typeof(ArgumentNullException))]
    [Throws(typeof(InvalidOperationException))]
    protected virtual void DisjoinWriterGroup([NotNull] WriterGroupDataType writerGroupData, [CanBeNull] object dataSendTopicHandle)
    {
    }

    /// <summary>
    /// The default fails with a usage error, so subclasses that send must override it. A failed
    /// result makes JoinWriterGroup report a source failure and skip the hook, so no data topic is
    /// recorded for the group.
    /// </summary>
    [NotNull]
    [ThrowsNothing]
    protected virtual ValueResult<TSendTopicDescriptor> GetDataSendTopicDescriptor([NotNull] WriterGroupDataType writerGroupData)
    {
        return ValueResult.Failure<TSendTopicDescriptor>(new CustomException("Usage error. GetDataSendTopicDescriptor not implemented.").SetErrorId("BriviNex.{EEFDB513}"));
    }

    /// <summary>
    /// This default also fails. An override may return a successful null descriptor to mean the
    /// writer has no metadata topic, and JoinDataSetWriter then skips opening one.
    /// </summary>
    [NotNull]
    [ThrowsNothing]
    protected virtual ValueResult<TSendTopicDescriptor> GetMetaDataSendTopicDescriptor([NotNull] WriterGroupDataType writerGroupData, [NotNull] DataSetWriterDataType dataSetWriterData)
    {
        return ValueResult.Failure<TSendTopicDescriptor>(new CustomException("Usage error. GetDataSendTopicDescriptor not implemented.").SetErrorId("BriviNex.{AA5F0B4B}"));
    }

    /// <summary>
    /// Promoted-field filters apply only to "ua-data" states. For the other five message types
    /// built in JoinDataSetReader this returns null. For data, the filter is read from the reader's
    /// custom properties, resolved against DataTypeSchemaHeader.
    /// </summary>
    [CanBeNull, ItemCanBeNull]
    [ThrowsNothing]
    protected KeyValuePairCollection? GetPromotedFieldsFilter([NotNull] ReceiveTopicState receiveTopicState)
    {
        if (receiveTopicState.UAMessageType != "ua-data")
        {
            return null;
        }

        var customProperties = new ToolkitDataSetReaderDataCustomProperties(DataTypeSchemaHeader, receiveTopicState.DataSetReaderData);
        return customProperties.PromotedFieldsFilter;
    }

    /// <summary>
    /// The default fails with a usage error, which JoinDataSetReader sinks as a failure for this
    /// reader before the hook runs.
    /// </summary>
    [NotNull]
    [ThrowsNothing]
    protected virtual ValueResult<TransportTopicDescriptors<TReceiveTopicDescriptor>> GetReceiveTopicDescriptors([NotNull] ReaderGroupDataType readerGroupData, [NotNull] DataSetReaderDataType dataSetReaderData, [NotNull] ToolkitDataSetReaderDataCustomProperties toolkitDataSetReaderDataCustomProperties)
    {
        return ValueResult.Failure<TransportTopicDescriptors<TReceiveTopicDescriptor>>(new CustomException("Usage error. GetReceiveTopicDescriptors not implemented.").SetErrorId("BriviNex.{A56B2040}"));
    }

    /// <exception cref="System.ArgumentException"></exception>
    /// <exception cref="System.ArgumentNullException"></exception>
    /// <exception cref="System.InvalidOperationException"></exception>
    [Throws(typeof(ArgumentException))]
    [Throws(typeof(ArgumentNullException))]
    [Throws(typeof(InvalidOperationException))]
    protected override void JoinDataSetReader(ReaderGroupDataType readerGroupData, DataSetReaderDataType dataSetReaderData)
    {
        base.JoinDataSetReader(readerGroupData, dataSetReaderData);

        // Both stay null when no channel is set, and the hook then receives null states.
        TransportTopicDescriptors<TReceiveTopicDescriptor>? receiveTopicDescriptors = default;
        TransportTopicStates<ReceiveTopicState>? receiveTopicStates = default;

        // Transport topic handling
        IChannelTopics<TReceiveTopicDescriptor, TSendTopicDescriptor>? channelTopics = ChannelTopics;
        // The channel is copied to a local first, so the capability check and the later
        // OpenReceive use the same channel even if the hook changes ChannelTopics.
        if (channelTopics is not null)
        {
            if (!channelTopics.CanReceive)
            {
                // Failures are sunk with the reader and the method returns before the hook, so
                // nothing is opened or recorded for this reader.
                SinkFailure(OperationResult.Failure(new CustomException("The topicalized transport cannot join the dataset reader, because the channel topics do not support receiving.").SetErrorId("BriviNex.{307DAB7E}")), readerGroupData, dataSetReaderData);
                return;
            }

            // Custom properties
            var customProperties = new ToolkitDataSetReaderDataCustomProperties(DataTypeSchemaHeader, dataSetReaderData);

            // Obtain topic descriptors
            ValueResult<TransportTopicDescriptors<TReceiveTopicDescriptor>> receiveTopicDescriptorsResult =
                GetReceiveTopicDescriptors(readerGroupData, dataSetReaderData, customProperties);
            if (!receiveTopicDescriptorsResult.Succeeded)
            {
                // A failed descriptor result is passed on unchanged as the sink failure.
                SinkFailure(receiveTopicDescriptorsResult, readerGroupData, dataSetReaderData);
                return;
            }

            receiveTopicDescriptors = receiveTopicDescriptorsResult.Value;

            // Topic states
            var applicationTopicState = new ReceiveTopicState(readerGroupData, dataSetReaderData, "ua-application");
            var connectionTopicState = new ReceiveTopicState(readerGroupData, dataSetReaderData, "ua-connection");
            var dataTopicState = new ReceiveTopicState(readerGroupData, dataSetReaderData, "ua-data");
            var endpointsTopicState = new ReceiveTopicState(readerGroupData, dataSetReaderData, "ua-endpoints");
            var metadataTopicState = new ReceiveTopicState(readerGroupData, dataSetReaderData, "ua-metadata");
            var statusTopicState = new ReceiveTopicState(readerGroupData, dataSetReaderData, "ua-status");

            receiveTopicStates = new TransportTopicStates<ReceiveTopicState>(applicationTopicState, connectionTopicState, dataTopicState, endpointsTopicState, metadataTopicState, statusTopicState);
        }

        // The hook runs before any topic is opened, so whatever it sets up is already in place
        // when OpenReceive starts.
        JoinDataSetReader(readerGroupData, dataSetReaderData, receiveTopicStates);

        // Open the receive topics and collect their handles
        if (channelTopics is not null)
        {
            // Both values are non-null here: with a channel set, the branch above either filled
            // them or returned early. OpenReceive opens the described topics on this channel with
            // these states and returns their handles.
            TransportTopicHandles receiveTopicHandles =
                receiveTopicDescriptors!.Value.OpenReceive<ReceiveTopicState, TSendTopicDescriptor>(channelTopics, receiveTopicStates!.Value);

            // Stored so that DisjoinDataSetReader can find and close these handles.
            _receiveTopicHandlesDictionary.AddNew(dataSetReaderData, receiveTopicHandles);
        }
    }

    /// <exception cref="System.ArgumentNullException"></exception>
    /// <exception cref="System.InvalidOperationException"></exception>
    [Throws(typeof(ArgumentNullException))]
    [Throws(typeof(InvalidOperationException))]
    protected virtual void JoinDataSetReader([NotNull] ReaderGroupDataType readerGroupData, [NotNull] DataSetReaderDataType dataSetReaderData, TransportTopicStates<ReceiveTopicState>? receiveTopicStates)
    {
    }

    /// <exception cref="System.ArgumentException"></exception>
    /// <exception cref="System.ArgumentNullException"></exception>
    /// <exception cref="System.InvalidOperationException"></exception>
    [Throws(typeof(ArgumentException))]
    [Throws(typeof(ArgumentNullException))]
    [Throws(typeof(InvalidOperationException))]
    protected override void JoinDataSetWriter(WriterGroupDataType writerGroupData, DataSetWriterDataType dataSetWriterData)
    {
        base.JoinDataSetWriter(writerGroupData, dataSetWriterData);

        // If a channel is set, prepare an open meta data send topic for the transport
        object? metaDataSendTopicHandle = null;
        if (ChannelTopics is not null)
        {
            // Determine topic descriptor
            ValueResult<TSendTopicDescriptor> topicDescriptorResult = GetMetaDataSendTopicDescriptor(writerGroupData, dataSetWriterData);
            // On failure the writer is reported and the method returns without calling the hook,
            // so no metadata handle is recorded.
            if (!topicDescriptorResult.Succeeded)
            {
                SourceFailure(topicDescriptorResult, writerGroupData, dataSetWriterData);
                return;
            }
            // A successful null descriptor means the writer has no metadata topic; the handle then
            // stays null for the hook.
            TSendTopicDescriptor topicDescriptor = topicDescriptorResult.Value;

            // If there is a topic provided with the writer..
            if (topicDescriptor is not null)
            {
                // Open a send topic
                metaDataSendTopicHandle = ChannelTopics.OpenSendTopic(topicDescriptor, writerGroupData);
            }
        }

        // Complete the derived class implementation
        JoinDataSetWriter(writerGroupData, dataSetWriterData, metaDataSendTopicHandle);
    }

    /// <exception cref="System.ArgumentNullException"></exception>
    /// <exception cref="System.InvalidOperationException"></exception>
    [Throws(typeof(ArgumentNullException))]
    [Throws(typeof(InvalidOperationException))]
    protected virtual void JoinDataSetWriter([NotNull] WriterGroupDataType writerGroupData, [NotNull] DataSetWriterDataType dataSetWriterData, [CanBeNull] object metaDataSendTopicHandle)
    {
        // Only this base body records the handle. An override that does not call base leaves the
        // handle out of the dictionary, and DisjoinDataSetWriter will then not close it.
        if (metaDataSendTopicHandle is not null)
        {
            // Remember the mapping
            _metaDataSendTopicHandleDictionary.AddNew(dataSetWriterData, metaDataSendTopicHandle);
        }
    }

    /// <exception cref="System.ArgumentException"></exception>
    /// <exception cref="System.ArgumentNullException"></exception>
    /// <exception cref="System.InvalidOperationException"></exception>
    [Throws(typeof(ArgumentException))]
    [Throws(typeof(ArgumentNullException))]
    [Throws(typeof(InvalidOperationException))]
    protected override void JoinWriterGroup(WriterGroupDataType writerGroupData)
    {
        base.JoinWriterGroup(writerGroupData);

        // If a channel is set, prepare an open data send topic for the transport
        object? dataSendTopicHandle = null;
        IChannelTopics<TReceiveTopicDescriptor, TSendTopicDescriptor>? channelTopics = ChannelTopics;
        if (channelTopics is not null)
        {
            // Check channel capabilities
            if (!channelTopics!.CanSend)
            {
                // A channel that cannot send makes the group fail before any descriptor is
                // requested. The dataset writer argument is default because the failure concerns
                // the whole group, and no hook is called.
                SourceFailure(OperationResult.Failure(new CustomException("The topicalized transport cannot join the writer group, because the channel topics do not support sending.").SetErrorId("BriviNex.{DD60E734}")), writerGroupData, default);
                return;
            }

            // Determine topic descriptor
            ValueResult<TSendTopicDescriptor> topicDescriptorResult = GetDataSendTopicDescriptor(writerGroupData);
            if (!topicDescriptorResult.Succeeded)
            {
                SourceFailure(topicDescriptorResult, writerGroupData, default);
                return;
            }
            // The returned descriptor is used as is to open the single data send topic for this
            // writer group.
            TSendTopicDescriptor topicDescriptor = topicDescriptorResult.Value;

            // Open a send topic
            dataSendTopicHandle = channelTopics.OpenSendTopic(topicDescriptor, writerGroupData);
        }

        // Complete the derived class implementation
        JoinWriterGroup(writerGroupData, dataSendTopicHandle);
    }

    /// <exception cref="System.ArgumentNullException"></exception>
    /// <exception cref="System.InvalidOperationException"></exception>
    [Throws(typeof(ArgumentNullException))]
    [Throws(typeof(InvalidOperationException))]
    protected virtual void JoinWriterGroup([NotNull] WriterGroupDataType writerGroupData, [CanBeNull] object dataSendTopicHandle)
    {
        // As with the dataset writer hook, the handle is recorded only if overrides call this base
        // body. DisjoinWriterGroup relies on the record to close the topic.
        if (dataSendTopicHandle is not null)
        {
            // Remember the mapping
            _dataSendTopicHandleDictionary.AddNew(writerGroupData, dataSendTopicHandle);
        }
    }
}
