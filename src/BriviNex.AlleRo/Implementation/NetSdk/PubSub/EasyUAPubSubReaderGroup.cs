using System;
using System.Collections.Generic;
using System.Linq;
using System.Runtime.InteropServices;
using JetBrains.Annotations;
using BriviNex.BaseLib.Diagnostics;
using BriviNex.BaseLib.Timing;
using BriviNex.EasyOpc.UA.Toolkit.PubSub;
using UASubscriberReaderGroup = BriviNex.EasyOpc.UA.Toolkit.PubSub.UAPubSubSmartReaderGroup;

namespace BriviNex.EasyOpc.UA.Implementation.NetSdk.PubSub;

/// <summary>
/// Represents a OPC UA PubSub reader group.
/// </summary>
[CLSCompliant(false)]
[ComVisible(false)]
public sealed class EasyUAPubSubReaderGroup : UASubscriberReaderGroup
{
    #region Public members

    #region Properties

    /// <summary>
    /// Gets the collection of currently known <see cref="EasyUAPubSubDataSetReader"/> objects.
    /// </summary>
    [NotNull]
    public IEnumerable<EasyUAPubSubDataSetReader> EasyDataSetReaders => SmartDataSetReaders.Cast<EasyUAPubSubDataSetReader>();
    #endregion

    #region Construction

    /// <summary>
    /// Initializes a new instance of the <see cref="EasyUAPubSubReaderGroup"/> class.
    /// </summary>
    public EasyUAPubSubReaderGroup([NotNull] ITiming timing, [NotNull] ISystemClock systemClock,
        [NotNull] UAPubSubSmartReaderGroupKey smartReaderGroupKey)
        : base(Always.PassThroughNonNull(smartReaderGroupKey, nameof(smartReaderGroupKey)))
    {
        Always.RequiresNotNull(timing, nameof(timing));
        Always.RequiresNotNull(systemClock, nameof(systemClock));

        // These are stored only to be passed on to each data set reader this group creates.
        SystemClock = systemClock;
        Timing = timing;
    }
    #endregion
    #endregion

    #region Private members

    #region Properties

    [NotNull]
    private ISystemClock SystemClock { get; }

    [NotNull]
    private ITiming Timing { get; }
    #endregion

    #region methods

    /// <summary>
    /// Creates a new instance of the <see cref="EasyUAPubSubDataSetReader"/> class.
    /// </summary>
    protected override UAPubSubSmartDataSetReader NewSmartDataSetReader(UAPubSubSmartDataSetReaderKey smartDataSetReaderKey)
    {
        // Every reader this group creates shares the group's timing and clock, so the cast in
        // EasyDataSetReaders holds for readers created through this override.
        return new EasyUAPubSubDataSetReader(this.Timing, this.SystemClock, Check.PassThroughNonNull(smartDataSetReaderKey, nameof(smartDataSetReaderKey)));
    }
    #endregion
    #endregion
}
