using JetBrains.Annotations;
using BriviNex.UAPubSubJson.Sdk.PubSub;
using Opc.Ua;

namespace BriviNex.UAPubSubJson.Toolkit
{
    /////////////////////////////////////////////////////////////////////////////////////////////
    /// <summary>
    /// Toolkit JSON NetworkMessage generator callbacks class.
    /// </summary>
    ///
    /// <threadsafety static="true" instance="false"/>

    // Concrete type

    internal class ToolkitJsonNetworkMessageGeneratorCallbacks : IJsonNetworkMessageGeneratorCallbacks
    {
        /////////////////////////////////////////////////////////////////////////////////////////////
        /// <summary>
        /// Initializes a new instance of the <see cref="ToolkitJsonNetworkMessageGeneratorCallbacks"/> class.
        /// </summary>

        public ToolkitJsonNetworkMessageGeneratorCallbacks([NotNull] JsonWriterGroupMessageDataType jsonWriterGroupMessageData)
        {
            // The settings are kept by reference, so the mask reflects later changes to them.
            JsonWriterGroupMessageData = jsonWriterGroupMessageData;
        }

        /////////////////////////////////////////////////////////////////////////////////////////////
        /// <summary>
        /// Content mask used to control the content of JSON-encoded NetworkMessages.
        /// </summary>

        public JsonNetworkMessageContentMask NetworkMessageContentMask => (JsonNetworkMessageContentMask)
            JsonWriterGroupMessageData.NetworkMessageContentMask;
            // We are basically forced to use a cast here...

        [NotNull] protected JsonWriterGroupMessageDataType JsonWriterGroupMessageData { get; }
    }
}
