using System;
using JetBrains.Annotations;
using BriviNex.BaseLib.OperationModel;

namespace BriviNex.EasyOpc.UA.Sdk.PubSub.Uadp;

/// <summary>
/// Dummy UADP data set message processor callbacks.
/// </summary>
class DummyUadpDataSetMessageProcessorCallbacks : IUadpDataSetMessageProcessorCallbacks, IParsingErrorCallback
{
    /// <summary>
    /// Initializes a new instance of the <see cref="DummyUadpDataSetMessageProcessorCallbacks"/> class.
    /// </summary>
    protected DummyUadpDataSetMessageProcessorCallbacks()
    {
    }

    /// <summary>
    /// Called when parsing fails.
    /// </summary>
    /// <param name="tick">Tick.</param>
    /// <param name="dateTimeOffset">Date and time offset.</param>
    /// <param name="target">Target.</param>
    /// <param name="source">Source.</param>
    /// <param name="operationResult">Operation result.</param>
    /// <param name="pubSubLocators">PubSub locators.</param>
    public void OnParseFailure(
        long tick,
        DateTimeOffset dateTimeOffset,
        object target,
        object source,
        OperationResult operationResult,
        PubSubLocators pubSubLocators)
    {
    }

    /// <summary>
    /// Called on a data delta frame message.
    /// </summary>
    /// <param name="uadpNetworkMessage">UADP network message.</param>
    /// <param name="uadpDataSetMessage">UADP data set message.</param>
    /// <param name="dataSetFieldsData">Data set fields data.</param>
    public void OnDataDeltaFrameMessage(
        UadpNetworkMessage uadpNetworkMessage,
        UadpDataSetMessage uadpDataSetMessage,
        DataSetFieldsData dataSetFieldsData)
    {
    }

    /// <summary>
    /// Called on a data key frame message.
    /// </summary>
    /// <param name="uadpNetworkMessage">UADP network message.</param>
    /// <param name="uadpDataSetMessage">UADP data set message.</param>
    /// <param name="dataSetFieldsData">Data set fields data.</param>
    public void OnDataKeyFrameMessage(
        UadpNetworkMessage uadpNetworkMessage,
        UadpDataSetMessage uadpDataSetMessage,
        DataSetFieldsData dataSetFieldsData)
    {
    }

    /// <summary>
    /// Called on an event message.
    /// </summary>
    /// <param name="uadpNetworkMessage">UADP network message.</param>
    /// <param name="uadpDataSetMessage">UADP data set message.</param>
    /// <param name="dataSetFieldsData">Data set fields data.</param>
    public void OnEventMessage(
        UadpNetworkMessage uadpNetworkMessage,
        UadpDataSetMessage uadpDataSetMessage,
        DataSetFieldsData dataSetFieldsData)
    {
    }

    /// <summary>
    /// Called on a keep-alive message.
    /// </summary>
    /// <param name="uadpNetworkMessage">UADP network message.</param>
    /// <param name="uadpDataSetMessage">UADP data set message.</param>
    /// <param name="dataSetData">Data set data.</param>
    public void OnKeepAliveMessage(
        UadpNetworkMessage uadpNetworkMessage,
        UadpDataSetMessage uadpDataSetMessage,
        DataSetData dataSetData)
    {
    }

    /// <summary>
    /// Gets the shared instance.
    /// </summary>
    [NotNull]
    public static readonly DummyUadpDataSetMessageProcessorCallbacks Instance = new();
}
