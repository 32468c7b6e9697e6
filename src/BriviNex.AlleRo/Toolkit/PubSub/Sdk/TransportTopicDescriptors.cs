/*
 * Holds up to six optional topic descriptors, one for each topic kind: application, connection,
 * data, endpoints, metadata and status. OpenReceive turns them into open receive topics on a
 * channel. For each descriptor that is set, it pairs the descriptor with the state in the same
 * slot of a TransportTopicStates value. The resulting handles are gathered into a
 * TransportTopicHandles value, in the same slots. Any slot left null here stays null in the
 * handles, and no topic is opened for it.
 */
using JetBrains.Annotations;
using BriviNex.BaseLib.Communication.Internal;
using BriviNex.BaseLib.Communication;

namespace BriviNex.EasyOpc.UA.Toolkit.PubSub.Sdk;

/// <remarks>
/// Using struct (value type) for tightly-coupled helper classes and data in general.
/// </remarks>
// ReSharper disable once TypeParameterCanBeVariant
internal readonly struct TransportTopicDescriptors<TTopicDescriptor>
    where TTopicDescriptor : class
{
    /// <summary>
    /// Any combination of nulls is accepted, including all six, which yields a struct that opens
    /// nothing.
    /// </summary>
    public TransportTopicDescriptors([CanBeNull] TTopicDescriptor application, [CanBeNull] TTopicDescriptor connection, [CanBeNull] TTopicDescriptor data,
        [CanBeNull] TTopicDescriptor endpoints, [CanBeNull] TTopicDescriptor metaData, [CanBeNull] TTopicDescriptor status)
    {
        this.Application = application;
        this.Connection = connection;
        this.Data = data;
        this.Endpoints = endpoints;
        this.MetaData = metaData;
        this.Status = status;
    }

    [CanBeNull]
    public TTopicDescriptor Application { get; }
    [CanBeNull]
    public TTopicDescriptor Connection { get; }
    [CanBeNull]
    public TTopicDescriptor Data { get; }
    [CanBeNull]
    public TTopicDescriptor Endpoints { get; }
    [CanBeNull]
    public TTopicDescriptor MetaData { get; }
    [CanBeNull]
    public TTopicDescriptor Status { get; }

    /// <summary>
    /// Topics are opened in slot order, from application through status. Each open receive call
    /// gets the state from the matching slot, so a descriptor in Data is always paired with
    /// transportTopicStates.Data.
    /// </summary>
    public TransportTopicHandles OpenReceive<TTopicState, TSendTopicDescriptor>([NotNull] IChannelTopics<TTopicDescriptor, TSendTopicDescriptor> channelTopics,
        TransportTopicStates<TTopicState> transportTopicStates)
        where TTopicState : class
    {
        // A null descriptor skips the channel call entirely, so the matching state is ignored and
        // the handle slot stays null.
        var applicationHandle = this.Application == null ? null : channelTopics.OpenReceiveTopic(this.Application, transportTopicStates.Application);
        var connectionHandle = this.Connection == null ? null : channelTopics.OpenReceiveTopic(this.Connection, transportTopicStates.Connection);
        var dataHandle = this.Data == null ? null : channelTopics.OpenReceiveTopic(this.Data, transportTopicStates.Data);
        var endpointsHandle = this.Endpoints == null ? null : channelTopics.OpenReceiveTopic(this.Endpoints, transportTopicStates.Endpoints);
        var metaDataHandle = this.MetaData == null ? null : channelTopics.OpenReceiveTopic(this.MetaData, transportTopicStates.MetaData);
        var statusHandle = this.Status == null ? null : channelTopics.OpenReceiveTopic(this.Status, transportTopicStates.Status);

        return new TransportTopicHandles(applicationHandle, connectionHandle, dataHandle, endpointsHandle, metaDataHandle, statusHandle);
    }
}
