using JetBrains.Annotations;
using BriviNex.BaseLib.Diagnostics;
using BriviNex.BaseLib.OperationModel;
using BriviNex.EasyOpc.UA.Sdk.PubSub;
using System;
using Opc.Ua;

namespace BriviNex.EasyOpc.UA.Toolkit.PubSub.Sdk;

/// <summary>
/// Discovery network message processor callbacks optimized for toolkit implementation.
/// </summary>
internal class ToolkitDiscoveryNetworkMessageProcessorCallbacks :
    INetworkMessageProcessorCallbacks,
    IParsingErrorCallback
{
    /// <summary>
    /// Constructor.
    /// </summary>
    public ToolkitDiscoveryNetworkMessageProcessorCallbacks([NotNull] PubSubConnectionDataType pubSubConnectionData,
        [NotNull] IDiscoverySink discoverySink)
    {
        // Save
        this.DiscoverySink = discoverySink;
        // No null checks are made here, unlike the data-plane counterpart, so a null sink fails
        // only at the first parse error.
        this.PubSubConnectionData = pubSubConnectionData;
    }

    #region Implementation of INetworkMessageProcessorCallbacks

    /// <summary>
    /// Determines if the message origin passes the filter.
    /// </summary>
    public bool AllowMessageOrigin(object origin)
    {
        // Discovery admits every origin, and both successful messages and transport messages are
        // ignored; only parse failures reach the sink.
        return true;
    }

    /// <summary>
    /// Called when the parsing of a network message succeeds.
    /// </summary>
    public void OnNetworkMessage(NetworkMessage networkMessage)
    {
    }

    #endregion // Implementation of INetworkMessageProcessorCallbacks

    #region Implementation of IParsingErrorCallback

    /// <summary>
    /// OnParseFailure
    /// </summary>
    public void OnParseFailure(long tick, DateTimeOffset dateTimeOffset, object? target, object? source,
        OperationResult operationResult, PubSubLocators pubSubLocators)
    {
        // Discovery errors carry the tick and timestamp to the sink, whereas the data-plane
        // callback drops them.
        this.DiscoverySink.OnError(tick, dateTimeOffset, operationResult, this.PubSubConnectionData, pubSubLocators);
    }
    
    #endregion // Implementation of IParsingErrorCallback
       
    #region Implementation of ITransportMessageCallback
    
    /// <summary>
    /// Called when a transport message is received.
    /// </summary>
    public void OnTransportMessage(long tickReceived, DateTimeOffset dateTimeOffsetReceived, (object? Origin, byte[]? Buffer, bool Retain, bool Compressed) transportMessage)
    {
    }
    
    #endregion // Implementation of ITransportMessageCallback
    
    #region Other operations
    
    [NotNull]
    protected IDiscoverySink DiscoverySink { get; }

    [NotNull]
    protected PubSubConnectionDataType PubSubConnectionData { get; }
    
    #endregion // Other operations
}
