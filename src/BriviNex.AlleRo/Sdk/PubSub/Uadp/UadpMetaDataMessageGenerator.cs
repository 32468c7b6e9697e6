/*
 * Turns DataSetMetaData updates into UADP discovery announcement NetworkMessages. Each metadata
 * item handed to ConsumeMetaData gets a sequence number from the supplied provider and is
 * formatted into a byte payload. The payload goes to the UadpNetworkMessageGenerator, whose output
 * this generator forwards to its own subscribers while it holds a subscription there. A formatting
 * failure is reported through the callbacks and produces no message.
 */
using JetBrains.Annotations;
using BriviNex.BaseLib.Internal;
using BriviNex.BaseLib.OperationModel;
using Opc.Ua;

namespace BriviNex.EasyOpc.UA.Sdk.PubSub.Uadp;

#region Usage examples

/// <usage>
/// __UsageExample.UADP-DataSetMetaData-announcement</usage>

#endregion

/// <uacode>
/// How does it work: UADP-DataSetMetaData-announcement</uacode>

internal class UadpMetaDataMessageGenerator : MetaDataMessageGenerator
{
    #region Auxiliary members

    /// <summary>
    /// Formats the DataSetMetaData announcement message and passes the result
    /// to the <see cref="UadpNetworkMessageGenerator"/> for generation of a network message.
    /// </summary>
    private void FormatAndEmit([NotNull] UadpDataSetMetaDataAnnouncementMessage uadpDataSetMetaDataAnnouncementMessage)
    {
        var uadpDiscoveryAnnouncementPayloadFormatter = _initializeUadpDiscoveryAnnouncementPayloadFormatter.Value;
        byte[] outputBuffer;
        using (var memoryStream = new System.IO.MemoryStream())
        {
            // Formatting goes into a fresh memory stream, and only a successful result is copied
            // out. On failure the partial stream content is discarded.
            OperationResult operationResult = uadpDiscoveryAnnouncementPayloadFormatter.Format(uadpDataSetMetaDataAnnouncementMessage, memoryStream);
            if (!operationResult.Succeeded)
            {
                this.MetaDataMessageGeneratorCallbacks.OnFormatFailure(uadpDiscoveryAnnouncementPayloadFormatter, operationResult);
                return;
            }

            outputBuffer = memoryStream.ToArray();
        }
        var currentTick = this.Timing.GetTickCount64();
        var currentDateTimeOffset = this.SystemClock.UtcNow;
        // The payload is sent as a single non-chunk message with an empty DataSetClassId, network
        // message number 0, no writer ids, no promoted fields and no DataSetMessages. The retain
        // flag is set and compression is off.
        this.UadpNetworkMessageGenerator.Generate(currentTick, currentDateTimeOffset, outputBuffer, false, System.Guid.Empty, 0, null, null, null, true, false);
    }

    #endregion

    #region MetaDataMessageGenerator overrides
    
    protected override void OnFirstSubscribe()
    {
        // Only the byte array of each network message is forwarded; the DataSetMessages part of
        // the tuple is dropped. The subscription is made before the base handling runs, so any
        // message generated during that handling already reaches subscribers.
        _networkMessageGeneratorSubscription = this.UadpNetworkMessageGenerator.Subscribe(tuple => Emit(tuple.Item1));
        base.OnFirstSubscribe();
    }

    protected override void OnLastUnsubscribe()
    {
        // Teardown runs in the reverse order of OnFirstSubscribe. Clearing the field lets a later
        // first subscription create a new one.
        base.OnLastUnsubscribe();
        _networkMessageGeneratorSubscription.Dispose();
        _networkMessageGeneratorSubscription = null;
    }

    protected override void ConsumeMetaData((StatusCode StatusCode, DataSetMetaDataType MetaData) metaData)
    {
        var (statusCode, dataSetMetaData) = metaData;
        // The provider is called once per announcement, so each metadata update consumes one
        // sequence number.
        var uadpDataSetMetaDataAnnouncementMessage = new UadpDataSetMetaDataAnnouncementMessage(this._sequenceNumberProvider(), this.MetaDataMessageGeneratorCallbacks.DataSetWriterId, dataSetMetaData, statusCode);
        this.FormatAndEmit(uadpDataSetMetaDataAnnouncementMessage);
    }

    #endregion

    #region Construction

    public UadpMetaDataMessageGenerator([NotNull] BriviNex.BaseLib.Timing.ITiming timing, [NotNull] BriviNex.BaseLib.Timing.ISystemClock systemClock, [NotNull] IMetaDataMessageGeneratorCallbacks metaDataMessageGeneratorCallbacks, [NotNull] UadpNetworkMessageGenerator uadpNetworkMessageGenerator, [NotNull] Func<ushort> sequenceNumberProvider)
        : base(BriviNex.BaseLib.Diagnostics.Check.PassThroughNonNull(timing, "timing"), BriviNex.BaseLib.Diagnostics.Check.PassThroughNonNull(systemClock, "systemClock"), BriviNex.BaseLib.Diagnostics.Check.PassThroughNonNull(metaDataMessageGeneratorCallbacks, "metaDataMessageGeneratorCallbacks"))
    {
        this.UadpNetworkMessageGenerator = uadpNetworkMessageGenerator;
        _sequenceNumberProvider = sequenceNumberProvider;
    }

    #endregion

    #region Private fields

    [CanBeNull, System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
    private IDisposable _networkMessageGeneratorSubscription;
    [NotNull, System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
    private readonly Func<ushort> _sequenceNumberProvider;
    [NotNull, System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
    private readonly Initialize<UadpDiscoveryAnnouncementPayloadFormatter> _initializeUadpDiscoveryAnnouncementPayloadFormatter = new(() => new());

    #endregion

    #region Properties

    [NotNull]
    protected UadpNetworkMessageGenerator UadpNetworkMessageGenerator { get; }

    #endregion
}
