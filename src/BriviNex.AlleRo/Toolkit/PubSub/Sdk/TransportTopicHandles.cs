/*
 * Carries the six topic handles produced by TransportTopicDescriptors.OpenReceive, one slot per
 * topic kind, each possibly null. Enumerating the struct yields only the handles that are set.
 * Callers can therefore walk every opened topic without checking each slot.
 */
using System.Collections.Generic;
using JetBrains.Annotations;

namespace BriviNex.EasyOpc.UA.Toolkit.PubSub.Sdk;

/// <remarks>
/// Using struct (value type) for tightly-coupled helper classes and data in general.
/// </remarks>
internal readonly struct TransportTopicHandles : IEnumerable<object>
{
    public TransportTopicHandles([CanBeNull] object application, [CanBeNull] object connection, [CanBeNull] object data, [CanBeNull] object endpoints,
        [CanBeNull] object metaData, [CanBeNull] object status)
    {
        this.Application = application;
        this.Connection = connection;
        this.Data = data;
        this.Endpoints = endpoints;
        this.MetaData = metaData;
        this.Status = status;
    }

    [CanBeNull]
    public object Application { get; }
    [CanBeNull]
    public object Connection { get; }
    [CanBeNull]
    public object Data { get; }
    [CanBeNull]
    public object Endpoints { get; }
    [CanBeNull]
    public object MetaData { get; }
    [CanBeNull]
    public object Status { get; }

    /// <summary>
    /// Yields the non-null handles in the fixed order application, connection, data, endpoints,
    /// metadata, status. For example, with only Data and Status set, it yields two items, Data
    /// first and then Status. With all six null, it yields nothing.
    /// </summary>
    public IEnumerator<object> GetEnumerator()
    {
        if (this.Application != null)
            yield return this.Application;
        if (this.Connection != null)
            yield return this.Connection;
        if (this.Data != null)
            yield return this.Data;
        if (this.Endpoints != null)
            yield return this.Endpoints;
        if (this.MetaData != null)
            yield return this.MetaData;
        if (this.Status != null)
            yield return this.Status;
    }

    System.Collections.IEnumerator System.Collections.IEnumerable.GetEnumerator()
    {
        return this.GetEnumerator();
    }
}
