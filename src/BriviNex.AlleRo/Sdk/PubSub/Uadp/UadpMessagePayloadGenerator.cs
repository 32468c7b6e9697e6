using JetBrains.Annotations;


namespace BriviNex.EasyOpc.UA.Sdk.PubSub.Uadp;

#region Usage examples

/// <usage>
/// __UsageExample.UADP-DataSetMetaData-announcement</usage>

#endregion

/// <uacode>
/// How does it work: UADP-DataSetMetaData-announcement</uacode>

internal abstract class UadpMessagePayloadGenerator : MessageGenerator
{
    #region Methods

    /// <summary>
    /// Generates the values that should be payload in UADP NetworkMessages
    /// of this generator at the specified time.
    /// </summary>
    /// <param name="currentTick">The current tick count,
    /// at the time network message contents are generated.
    /// It should be a value returned by <see cref="P:BriviNex.EasyOpc.UA.Sdk.PubSub.Uadp.UadpMessagePayloadGenerator.Timing" />.<see cref="P:BriviNex.BaseLib.Timing.ITiming.GetTickCount64" />().
    /// </param>
    /// <param name="currentDateTimeOffset">The current union of UTC time and timezone offset.
    /// It should be a value returned by <see cref="P:BriviNex.EasyOpc.UA.Sdk.PubSub.Uadp.UadpMessagePayloadGenerator.SystemClock" />.<see cref="P:BriviNex.BaseLib.Timing.ISystemClock.UtcNow" />.
    /// </param>
    /// <param name="uadpNetworkMessageGenerator">The <see cref="T:BriviNex.EasyOpc.UA.Sdk.PubSub.Uadp.UadpNetworkMessageGenerator" />
    /// that can be used for generation of the values.
    /// </param>
    public abstract void Generate(long currentTick, System.DateTimeOffset currentDateTimeOffset, [NotNull] UadpNetworkMessageGenerator uadpNetworkMessageGenerator);

    #endregion
}
