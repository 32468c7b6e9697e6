using JetBrains.Annotations;

namespace BriviNex.EasyOpc.UA.Sdk.PubSub.Json;

/// <summary>
/// Provides callback methods for JSON discovery message processing.
/// </summary>
internal interface IJsonDiscoveryMessageProcessorCallbacks
{
    /// <summary>
    /// Called on receiving a <see cref="JsonApplicationDescriptionMessage"/>.
    /// </summary>
    void OnApplicationDescriptionMessage([NotNull] JsonApplicationDescriptionMessage jsonApplicationDescriptionMessage);

    /// <summary>
    /// Called on receiving a <see cref="JsonMetaDataMessage"/>.
    /// </summary>
    void OnMetaDataMessage([NotNull] JsonMetaDataMessage jsonMetaDataMessage);

    /// <summary>
    /// Called on receiving a <see cref="JsonPubSubConnectionMessage"/>.
    /// </summary>
    void OnPubSubConnectionMessage([NotNull] JsonPubSubConnectionMessage jsonPubSubConnectionMessage);

    /// <summary>
    /// Called on receiving a <see cref="JsonServerEndpointsMessage"/>.
    /// </summary>
    void OnServerEndpointsMessage([NotNull] JsonServerEndpointsMessage jsonServerEndpointsMessage);

    /// <summary>
    /// Called on receiving a <see cref="JsonStatusMessage"/>.
    /// </summary>
    void OnStatusMessage([NotNull] JsonStatusMessage jsonStatusMessage);

    /// <summary>
    /// Called when the type of the received message is not recognized.
    /// </summary>
    void OnUnknownMessageType([NotNull] Type messageType);
}
