/*
 * Receives parsed JSON metadata messages, drops the tick and origin, and passes each message to a
 * splitting observer keyed by data set writer id and name. Each key's target is a plain observer
 * that calls ProcessMessage, which forwards the message to the OnMetaDataMessage callback. Unlike
 * data messages, no sequence filtering or reordering is applied. Completion and errors go to the
 * splitter unchanged.
 */
using System;
using JetBrains.Annotations;
using BriviNex.BaseLib.Metatypes;
using BriviNex.BaseLib.Reactive;
using BriviNex.BaseLib.Utilities;
using BriviNex.EasyOpc.UA.Sdk.PubSub;

// ReSharper disable UnusedVariable

namespace BriviNex.UAPubSubJson.Sdk.PubSub;

#region JsonMetaDataMessageProcessor class

internal class JsonMetaDataMessageProcessor : IObserver<(long, object, JsonMetaDataMessage)>
{
    #region Construction

    public JsonMetaDataMessageProcessor([NotNull] IJsonMetaDataMessageProcessorCallbacks jsonMetaDataMessageProcessorCallbacks)
    {
        JsonMetaDataMessageProcessorCallbacks = jsonMetaDataMessageProcessorCallbacks;
        _dynamicSplittingObserver =
            new DynamicSplittingObserver<JsonMetaDataMessage, (ushort, string)>(GetSplittingKey, CreateTargetObserver);
    }

    #endregion

    #region Private methods

    /// <summary>
    /// Unlike the data processor's key, this key has no message index, so all metadata from one
    /// writer id and name shares a key, including id 0.
    /// </summary>
    private static (ushort, string) GetSplittingKey([NotNull] JsonMetaDataMessage metaDataMessage)
    {
        var id = metaDataMessage.DataSetWriterId;
        var name = metaDataMessage.DataSetWriterName;
        return (id, name);
    }

    public void OnCompleted()
    {
        _dynamicSplittingObserver.OnCompleted();
    }

    public void OnError(Exception error)
    {
        _dynamicSplittingObserver.OnError(error);
    }

    public void OnNext((long, object, JsonMetaDataMessage) value)
    {
        Process(value);
    }

    #endregion

    #region Protected methods

    [NotNull]
    protected IJsonMetaDataMessageProcessorCallbacks JsonMetaDataMessageProcessorCallbacks { get; }

    protected virtual void ProcessMessage([NotNull] JsonMetaDataMessage jsonMetaDataMessage)
    {
        JsonMetaDataMessageProcessorCallbacks.OnMetaDataMessage(jsonMetaDataMessage);
    }

    #endregion

    #region Private properties

    [NotNull]
    private readonly DynamicSplittingObserver<JsonMetaDataMessage, (ushort, string)>
        _dynamicSplittingObserver;

    #endregion

    #region Private methods

    [NotNull]
    private IObserver<JsonMetaDataMessage> CreateTargetObserver((ushort, string) keyTuple)
    {
        // The key tuple is not used. Each key gets its own observer, and every one of them runs
        // the same ProcessMessage.
        return new ActionDefinedObserver<JsonMetaDataMessage>(ProcessMessage);
    }

    private void Process((long, object, JsonMetaDataMessage) input)
    {
        var (_, _, jsonMetaDataMessage) = input;
        _dynamicSplittingObserver.OnNext(jsonMetaDataMessage);
    }

    #endregion
}

#endregion
