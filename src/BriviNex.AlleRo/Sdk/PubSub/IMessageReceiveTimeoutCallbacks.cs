using System.Runtime.InteropServices;
using JetBrains.Annotations;
using BriviNex.BaseLib.OperationModel;

namespace BriviNex.EasyOpc.UA.Sdk.PubSub;

/// <summary>
/// Provides callback methods for message receive timeout.
/// </summary>
[CLSCompliant(false)]
[ComVisible(false)]
public interface IMessageReceiveTimeoutCallbacks
{
    /// <summary>
    /// Message receive timeout in milliseconds; or Timeout.Infinity if not applicable.
    /// </summary>
    int MessageReceiveTimeout { get; }

    /// <summary>
    /// Called when a message was dropped because of an error.
    /// </summary>
    void OnMessageDroppedWithError([NotNull] INetworkMessageProcessor networkMessageProcessor, [NotNull] OperationResult operationResult);

    /// <summary>
    /// Called when a message receive timeout expired.
    /// </summary>
    void OnMessageReceiveTimeout([NotNull] INetworkMessageProcessor networkMessageProcessor, long messageInterval);

    /// <summary>
    /// Called when a previous message receive timeout that had already been announced is now considered to be cleared.
    /// </summary>
    void OnMessageReceiveTimeoutCleared([NotNull] INetworkMessageProcessor networkMessageProcessor);
}
