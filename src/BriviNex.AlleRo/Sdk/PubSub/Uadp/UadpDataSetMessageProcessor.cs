/*
 * Base for processors that observe pairs of a UADP network message and a dataset message. It holds
 * the callback objects that subclasses use while parsing and reporting. OnNext forwards each pair
 * to the abstract Process, and completion and error notifications are ignored.
 */
using System;
using BriviNex.EasyOpc.UA.Sdk.PubSub.Internal;

namespace BriviNex.EasyOpc.UA.Sdk.PubSub.Uadp;

internal abstract class UadpDataSetMessageProcessor : MessageProcessor, IObserver<(UadpNetworkMessage, UadpDataSetMessage)>
{
    [JetBrains.Annotations.NotNull]
    public IDataSetMessageProcessorCallbacks DataSetMessageProcessorCallbacks { get; }

    [JetBrains.Annotations.NotNull]
    public IUadpDataSetPayloadParserCallbacks UadpDataSetPayloadParserCallbacks { get; }

    [JetBrains.Annotations.NotNull]
    public IUadpRawDataParserCallbacks UadpRawDataParserCallbacks { get; }

    [JetBrains.Annotations.NotNull]
    protected IDataSetMetaDataCallback DataSetMetaDataCallback { get; }

    [JetBrains.Annotations.NotNull]
    protected IUadpDataSetMessageProcessorCallbacks UadpDataSetMessageProcessorCallbacks { get; }

    /// <summary>
    /// Subclasses decode the dataset message in the context of its network message. This runs
    /// synchronously inside OnNext.
    /// </summary>
    protected abstract void Process(
        [JetBrains.Annotations.NotNull] UadpNetworkMessage uadpNetworkMessage,
        [JetBrains.Annotations.NotNull] UadpDataSetMessage uadpDataSetMessage);

    /// <summary>
    /// Stores the arguments as given, with no null checks here.
    /// </summary>
    protected UadpDataSetMessageProcessor(
        [JetBrains.Annotations.NotNull] IDataSetMessageProcessorCallbacks dataSetMessageProcessorCallbacks,
        [JetBrains.Annotations.NotNull] IUadpDataSetPayloadParserCallbacks uadpDataSetPayloadParserCallbacks,
        [JetBrains.Annotations.NotNull] IUadpRawDataParserCallbacks uadpRawDataParserCallbacks,
        [JetBrains.Annotations.NotNull] IUadpDataSetMessageProcessorCallbacks uadpDataSetMessageProcessorCallbacks,
        [JetBrains.Annotations.NotNull] IDataSetMetaDataCallback dataSetMetaDataCallback)
    {
        DataSetMessageProcessorCallbacks = dataSetMessageProcessorCallbacks;
        UadpDataSetPayloadParserCallbacks = uadpDataSetPayloadParserCallbacks;
        UadpRawDataParserCallbacks = uadpRawDataParserCallbacks;
        UadpDataSetMessageProcessorCallbacks = uadpDataSetMessageProcessorCallbacks;
        DataSetMetaDataCallback = dataSetMetaDataCallback;
    }

    /// <summary>
    /// Does nothing, so the end of the observed sequence triggers no cleanup.
    /// </summary>
    public void OnCompleted()
    {
        // Dummy
    }

    /// <summary>
    /// The error is dropped without being logged or rethrown.
    /// </summary>
    public void OnError(Exception error)
    {
        // Dummy
    }

    /// <summary>
    /// Item1 is passed on as the network message and Item2 as the dataset message.
    /// </summary>
    public void OnNext((UadpNetworkMessage, UadpDataSetMessage) value)
    {
        Process(value.Item1, value.Item2);
    }
}
