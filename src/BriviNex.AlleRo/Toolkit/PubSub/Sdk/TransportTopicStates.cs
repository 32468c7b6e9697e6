/*
 * Carries one optional per-topic state for each of the six topic kinds. OpenReceive passes the
 * state in each slot to the receive topic opened for the descriptor in the same slot. A state
 * whose descriptor is null is never used.
 */
using JetBrains.Annotations;

namespace BriviNex.EasyOpc.UA.Toolkit.PubSub.Sdk;

/// <remarks>
/// Using struct (value type) for tightly-coupled helper classes and data in general.
/// </remarks>
internal struct TransportTopicStates<TTopicState>
    where TTopicState : class
{
    /// <summary>
    /// Every slot may be null. The order of the parameters matches the order of the descriptor and
    /// handle constructors.
    /// </summary>
    public TransportTopicStates([CanBeNull] TTopicState application, [CanBeNull] TTopicState connection, [CanBeNull] TTopicState data,
        [CanBeNull] TTopicState endpoints, [CanBeNull] TTopicState metaData, [CanBeNull] TTopicState status)
    {
        this.Application = application;
        this.Connection = connection;
        this.Data = data;
        this.Endpoints = endpoints;
        this.MetaData = metaData;
        this.Status = status;
    }

    [CanBeNull]
    public TTopicState Application { get; }
    [CanBeNull]
    public TTopicState Connection { get; }
    [CanBeNull]
    public TTopicState Data { get; }
    [CanBeNull]
    public TTopicState Endpoints { get; }
    [CanBeNull]
    public TTopicState MetaData { get; }
    [CanBeNull]
    public TTopicState Status { get; }
}
