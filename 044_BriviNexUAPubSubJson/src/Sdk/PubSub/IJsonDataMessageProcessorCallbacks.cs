/*
 * Callbacks a JSON data message processor uses to hand each data message to its owner, together
 * with the dataset message and its decoded fields. Keep-alive messages come through a separate
 * method without field data, and a reordering area size is read from the owner.
 */
using JetBrains.Annotations;
using BriviNex.EasyOpc.UA.Sdk.PubSub;
using BriviNex.UAPubSubJson.Sdk.PubSub;

namespace BriviNex.UAPubSubJson.Sdk.PubSub
{
    /// <summary>
    /// Specifies callback methods on <see cref="JsonDataMessageProcessor"/>.
    /// </summary>
    internal interface IJsonDataMessageProcessorCallbacks
    {
        int ReorderingAreaSize { get; }

        void OnDataMessage([NotNull] JsonDataMessage jsonDataMessage, [NotNull] JsonDataSetMessage jsonDataSetMessage, [NotNull] DataSetFieldsData dataSetFieldsData);

        void OnKeepAliveMessage([NotNull] JsonDataMessage jsonDataMessage, [NotNull] JsonDataSetMessage jsonDataSetMessage);
    }
}
