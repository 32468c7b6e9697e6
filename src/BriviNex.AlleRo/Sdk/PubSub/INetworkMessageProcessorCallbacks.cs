using System.Runtime.InteropServices;
using JetBrains.Annotations;

namespace BriviNex.EasyOpc.UA.Sdk.PubSub;

/// <summary>
/// Provides callback methods for the <see cref="NetworkMessageReceiver"/> classes.
/// </summary>
[CLSCompliant(false)]
[ComVisible(false)]
public interface INetworkMessageProcessorCallbacks: IParsingErrorCallback
{
    /// <summary>
    /// Called to determine whether a traffic message from a specific origin should be parsed.
    /// </summary>
    bool AllowMessageOrigin([NotNull] object origin);

    /// <summary>
    /// Called when traffic message has been parsed.
    /// </summary>
    void OnNetworkMessage([NotNull] NetworkMessage networkMessage);

    /// <summary>
    /// Called when the transport message is about to be parsed.
    /// </summary>
    void OnTransportMessage(
        long tickReceived,
        DateTimeOffset dateTimeOffsetReceived,
        (object? Origin, byte[]? Buffer, bool Retain, bool Compressed) transportMessage);
}
