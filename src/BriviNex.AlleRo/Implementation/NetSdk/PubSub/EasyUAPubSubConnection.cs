/*
 * A smart connection whose reader groups are created as EasyUAPubSubReaderGroup instances. The
 * timing and system clock received at construction are handed on to each group it creates. The
 * NewSmartReaderGroup override is where those groups are built. EasyReaderGroups presents the base
 * collection under that type.
 */
using System.Runtime.InteropServices;
using JetBrains.Annotations;
using BriviNex.BaseLib.Diagnostics;
using BriviNex.BaseLib.Timing;
using BriviNex.EasyOpc.UA.Toolkit.PubSub;
using System.Diagnostics;


namespace BriviNex.EasyOpc.UA.Implementation.NetSdk.PubSub
{

[CLSCompliant(false)]
[ComVisible(false)]
public sealed class EasyUAPubSubConnection : UAPubSubSmartConnection
{
    /// <summary>
    /// The key is null-checked while it is passed to the base constructor, so the check runs before
    /// timing and clock are validated.
    /// </summary>
    public EasyUAPubSubConnection([NotNull] ITiming timing, [NotNull] ISystemClock systemClock,
        [NotNull] UAPubSubSmartConnectionKey smartConnectionKey)
        : base(Always.PassThroughNonNull(smartConnectionKey, nameof(smartConnectionKey)))
    {
        Always.RequiresNotNull(timing, nameof(timing));
        Always.RequiresNotNull(systemClock, nameof(systemClock));

        this.SystemClock = systemClock;
        this.Timing = timing;
    }

    [NotNull]
    public IEnumerable<EasyUAPubSubReaderGroup> EasyReaderGroups => base.SmartReaderGroups.Cast<EasyUAPubSubReaderGroup>();

    /// <summary>
    /// Hidden from the debugger's variable views.
    /// </summary>
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    [NotNull]
    private ISystemClock SystemClock { get; }

    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    [NotNull]
    private ITiming Timing { get; }

    protected override UAPubSubSmartReaderGroup NewSmartReaderGroup(
        UAPubSubSmartReaderGroupKey smartReaderGroupKey)
    {
        // Every group built here shares this connection's timing and clock instances.
        return new EasyUAPubSubReaderGroup(this.Timing, this.SystemClock, Check.PassThroughNonNull(smartReaderGroupKey, nameof(smartReaderGroupKey)));
    }
}
}
