using JetBrains.Annotations;
using System;
using BriviNex.EasyOpc.UA.Sdk.PubSub;

namespace BriviNex.EasyOpc.UA.Toolkit.PubSub.Sdk;

/// <summary>
/// Discovery network message parser callbacks optimized for toolkit implementation.
/// </summary>
internal class ToolkitDiscoveryNetworkMessageParserCallbacks : INetworkMessageParserCallbacks
{
    /// <summary>
    /// Singleton.
    /// </summary>
    [NotNull]
    public static readonly ToolkitDiscoveryNetworkMessageParserCallbacks Instance = new();

    /// <summary>
    /// Constructor.
    /// </summary>
    protected ToolkitDiscoveryNetworkMessageParserCallbacks()
    {
    }

    #region Implementation of INetworkMessageParserCallbacks

    /// <summary>
    /// Filter DataSetClassId, to determine if we will try to parse the NetworkMessage.
    /// </summary>
    public virtual bool AcceptDataSetClassId(object publisherId, Guid dataSetClassId)
    {
        // Every data set class is accepted, so discovery messages are never filtered by class id.
        return true;
    }

    /// <summary>
    /// Filter NetworkMessage Origin, to determine if we will try to parse the NetworkMessage.
    /// </summary>
    public bool AcceptOrigin(object origin)
    {
        // All origins are accepted.
        return true;
    }

    /// <summary>
    /// Filter PublisherId, to determine if we will try to parse the NetworkMessage.
    /// </summary>
    public virtual bool AcceptPublisherId(object publisherId, bool wasCoercedToString)
    {
        // Only messages that carry a publisher id are parsed, whether or not it was coerced to a
        // string.
        return publisherId != null;
    }

    #endregion
}
