/*
 * Wraps byte payloads into UADP NetworkMessages and emits their encoded form. Generate builds each
 * message from its arguments and from values fixed by the callbacks, such as message type,
 * publisher id, writer group id, group version and content mask. It stamps the message with the
 * running sequence number, then formats and emits it while holding a lock. Emit pads any encoded
 * message shorter than the configured minimum size before passing it on.
 */
using JetBrains.Annotations;
using BriviNex.BaseLib;
using BriviNex.BaseLib.Annotations;
using BriviNex.BaseLib.Internal;
using BriviNex.BaseLib.OperationModel;

namespace BriviNex.EasyOpc.UA.Sdk.PubSub.Uadp;

#region Usage examples

/// <usage>
/// __UsageExample.UADP-DataSetMetaData-announcement</usage>

#endregion

/// <uacode>
/// How does it work: UADP-DataSetMetaData-announcement</uacode>

internal class UadpNetworkMessageGenerator : NetworkMessageGenerator
{
    #region Construction

    public UadpNetworkMessageGenerator([NotNull] INetworkMessageGeneratorCallbacks networkMessageGeneratorCallbacks, [NotNull] IUadpNetworkMessageGeneratorCallbacks uadpNetworkMessageGeneratorCallbacks, [NotNull] IUadpNetworkMessageFormatterCallbacks uadpNetworkMessageFormatterCallbacks)
        : base(BriviNex.BaseLib.Diagnostics.Check.PassThroughNonNull(networkMessageGeneratorCallbacks, "networkMessageGeneratorCallbacks"))
    {
        this.UadpNetworkMessageFormatterCallbacks = uadpNetworkMessageFormatterCallbacks;
        this.UadpNetworkMessageGeneratorCallbacks = uadpNetworkMessageGeneratorCallbacks;

        // The formatter comes from the virtual CreateUadpNetworkMessageFormatter, so a derived
        // class can supply its own.
        _initializeUadpNetworkMessageFormatter = new(CreateUadpNetworkMessageFormatter);
    }

    #endregion

    #region Private fields

    [NotNull]
    private readonly Initialize<UadpNetworkMessageFormatter> _initializeUadpNetworkMessageFormatter;
    [NotNull]
    private readonly object _serialize = new();
    /// <summary>
    /// Holds the sequence number for the next message. It is read and incremented only under
    /// _serialize.
    /// </summary>
    private ushort _sequenceNumber = 0;

    #endregion

    #region Overloaded method: Generate()

    public void Generate(long currentTick, System.DateTimeOffset currentDateTimeOffset, [NotNull] byte[] payload, bool isChunkMessage, System.Guid dataSetClassId, ushort networkMessageNumber, [CanBeNull] Opc.Ua.UInt16Collection? dataSetWriterIds, [CanBeNull, ElementsCanBeNull] Dictionary<ushort, object?>? promotedFields, [CanBeNull] IEnumerable<DataSetMessage>? dataSetMessages, bool retain, bool compressed)
    {
        var uadpNetworkMessageFormatter = _initializeUadpNetworkMessageFormatter.Value;
        UadpNetworkMessage uadpNetworkMessage;
        // The lock makes taking the sequence number, incrementing it, and formatting and emitting
        // one step. Concurrent callers therefore cannot share a number or emit out of number
        // order.
        lock (_serialize)
        {
            var now = System.DateTime.Now;

            uadpNetworkMessage = new(
                currentTick,
                currentDateTimeOffset,
                new(), // Origin
                isChunkMessage, // IsChunkMessage
                this.UadpNetworkMessageGeneratorCallbacks.NetworkMessageType,
                this.NetworkMessageGeneratorCallbacks.PublisherId,
                dataSetClassId,
                this.UadpNetworkMessageGeneratorCallbacks.WriterGroupId,
                this.UadpNetworkMessageGeneratorCallbacks.GroupVersion,
                networkMessageNumber,
                this._sequenceNumber,
                dataSetWriterIds,
                now,
                0,
                promotedFields,
                false,
                false,
                -1L,
                payload,
                retain,
                compressed);
            // In an unchecked context the counter wraps from 65535 back to 0.
            this._sequenceNumber++;

            FormatAndEmit(
                stream => uadpNetworkMessageFormatter.Format(currentTick, this.UadpNetworkMessageGeneratorCallbacks.NetworkMessageContentMask, uadpNetworkMessage, stream, this.UadpNetworkMessageFormatterCallbacks),
                uadpNetworkMessageFormatter,
                dataSetMessages
            );
        }
    }

    #endregion

    #region Overriden Emit

    protected override void Emit((byte[] MessageData, IEnumerable<DataSetMessage>? DataSetMessages) messageData)
    {
        // For example, with a minimum of 64 and a 40-byte message, Array.Resize appends 24 zero
        // bytes. A message already at or above the minimum is left unchanged.
        var actualSize = (ulong)messageData.MessageData.Length;
        if (actualSize < this.UadpNetworkMessageGeneratorCallbacks.MinNetworkMessageSize)
        {
            Array.Resize(ref messageData.MessageData, (int) this.UadpNetworkMessageGeneratorCallbacks.MinNetworkMessageSize);
        }

        base.Emit(messageData);
    }

    [NotNull]
    protected virtual UadpNetworkMessageFormatter CreateUadpNetworkMessageFormatter()
    {
        // Default factory used by the constructor; each call returns a new formatter.
        return new();
    }

    #endregion

    #region Properties

    [NotNull]
    public IUadpNetworkMessageFormatterCallbacks UadpNetworkMessageFormatterCallbacks { get; }
    [NotNull]
    public IUadpNetworkMessageGeneratorCallbacks UadpNetworkMessageGeneratorCallbacks { get; }

    #endregion
}
