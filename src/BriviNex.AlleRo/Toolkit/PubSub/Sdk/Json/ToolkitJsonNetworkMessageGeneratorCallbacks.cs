using JetBrains.Annotations;
using Opc.Ua;
using BriviNex.EasyOpc.UA.Sdk.PubSub.Json;

namespace BriviNex.EasyOpc.UA.Toolkit.PubSub.Sdk.Json;

/// <summary>
/// Implements <see cref="IJsonNetworkMessageGeneratorCallbacks"/> for the toolkit.
/// </summary>
internal class ToolkitJsonNetworkMessageGeneratorCallbacks : IJsonNetworkMessageGeneratorCallbacks
{
    /// <summary>
    /// Constructor.
    /// </summary>
    public ToolkitJsonNetworkMessageGeneratorCallbacks([NotNull] JsonWriterGroupMessageDataType jsonWriterGroupMessageData)
    {
        // The reference is kept as given, so later changes to the writer group message settings
        // show through NetworkMessageContentMask on each read.
        JsonWriterGroupMessageData = jsonWriterGroupMessageData;
    }

    /// <summary>
    /// Gets the UA NetworkMessageContentMask (in toolkit's representation).
    /// </summary>
    public JsonNetworkMessageContentMask NetworkMessageContentMask =>
        (JsonNetworkMessageContentMask)JsonWriterGroupMessageData.NetworkMessageContentMask;

    /// <summary>
    /// Gets the JSON writer group message data.
    /// </summary>
    [NotNull]
    protected JsonWriterGroupMessageDataType JsonWriterGroupMessageData { get; }
}
