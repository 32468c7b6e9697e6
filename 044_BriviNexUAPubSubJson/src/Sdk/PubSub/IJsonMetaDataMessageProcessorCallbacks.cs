using JetBrains.Annotations;
using BriviNex.UAPubSubJson.Sdk.PubSub;

namespace BriviNex.UAPubSubJson.Sdk.PubSub
{
    /// <summary>
    /// Specifies callback methods on <see cref="JsonMetaDataMessageProcessor"/>.
    /// </summary>
    internal interface IJsonMetaDataMessageProcessorCallbacks
    {
        /// <summary>
        /// Called for each metadata message processed.
        /// </summary>
        void OnMetaDataMessage([NotNull] JsonMetaDataMessage jsonMetaDataMessage);
    }
}
