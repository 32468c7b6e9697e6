using System.Runtime.InteropServices;
using JetBrains.Annotations;
using BriviNex.BaseLib.OperationModel;
using BriviNex.BaseLib.OperationModel.Generic.Internal;

namespace BriviNex.EasyOpc.UA.Sdk.PubSub;

/// <summary>
/// Represents a network message processor.
/// </summary>
[CLSCompliant(false)]
[ComVisible(false)]
public interface INetworkMessageProcessor : IObserver<(long TickReceived, DateTimeOffset DateTimeOffsetReceived, (object? Origin, byte[]? Buffer, bool Retain, bool Compressed) NetworkMessage)>
{
    /// <summary>
    /// Occurs when a traffic message has been parsed.
    /// </summary>
    public event EventHandler<ValueEventArgs<NetworkMessage>> MessageAccepted;

    /// <summary>
    /// Occurs when a traffic message failed parsing.
    /// </summary>
    public event OperationEventHandler ParsingFailed;
}
