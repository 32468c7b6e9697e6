using JetBrains.Annotations;

namespace BriviNex.EasyOpc.UA.Sdk.PubSub.Json;

/// <summary>
/// Provides callback methods for JSON data message processing.
/// </summary>
internal interface IJsonDataMessageProcessorCallbacks
{
    /// <summary>
    /// Gets the reordering area size.
    /// </summary>
    int ReorderingAreaSize { get; }

    /// <summary>
    /// Gets the sequence restart threshold.
    /// </summary>
    int SequenceRestartThreshold { get; }

    /// <summary>
    /// Called when a data message has been received.
    /// </summary>
    void OnDataMessage([NotNull] JsonDataMessage jsonDataMessage, [NotNull] JsonDataSetMessage jsonDataSetMessage,
        [CanBeNull] DataSetFieldsData? dataSetFieldsData);

    /// <summary>
    /// Called when a keep-alive message has been received.
    /// </summary>
    void OnKeepAliveMessage([NotNull] JsonDataMessage jsonDataMessage, [NotNull] JsonDataSetMessage jsonDataSetMessage);
}
