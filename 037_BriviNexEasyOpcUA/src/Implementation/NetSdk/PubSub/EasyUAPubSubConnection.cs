using System.Linq;
using JetBrains.Annotations;
using BriviNex.BaseLib.Diagnostics;
using BriviNex.BaseLib.Timing;
using BriviNex.EasyOpc.UA.Toolkit.PubSub;


namespace BriviNex.EasyOpc.UA.Implementation.NetSdk.PubSub
{
    /// <summary>
    /// Represents an extended low-level PubSub connection.
    /// </summary>
    /// <remarks>
    /// This type intentionally does not derive from <see cref="EasyUAPubSubSmartConnection"/>
    /// base type (which is a high-level re-defining wrapper) but directly from <see cref="UAPubSubSmartConnection"/> base type
    /// (which is the low-level toolkit object).
    /// </remarks>
    [System.Runtime.InteropServices.ComVisible(false)]
    [System.CLSCompliant(false)]
    public sealed class EasyUAPubSubConnection : UAPubSubSmartConnection
    {
        // --- Construction -------------------------------------------------

        public EasyUAPubSubConnection(
            [NotNull] ITiming timing,
            [NotNull] ISystemClock systemClock,
            [NotNull] UAPubSubSmartConnectionKey smartConnectionKey
        )
            : base(Always.PassThroughNonNull(smartConnectionKey, nameof(smartConnectionKey)))
        {
            // The timing and clock are not used by the connection itself; they are passed on to
            // every reader group it creates.
            Always.RequiresNotNull(timing, nameof(timing));
            Always.RequiresNotNull(systemClock, nameof(systemClock));
            this.SystemClock = systemClock;
            this.Timing = timing;
        }

        [System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
        [NotNull]
        private ISystemClock SystemClock { get; }

        [System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
        [NotNull]
        private ITiming Timing { get; }

        /// <summary>
        /// The cast assumes that every smart reader group was created by the override below; a
        /// group of another type would make enumeration throw.
        /// </summary>
        [NotNull]
        public System.Collections.Generic.IEnumerable<EasyUAPubSubReaderGroup> EasyReaderGroups
            => SmartReaderGroups.Cast<EasyUAPubSubReaderGroup>();

        protected override UAPubSubSmartReaderGroup NewSmartReaderGroup(UAPubSubSmartReaderGroupKey smartReaderGroupKey)
        {
            // Each new reader group gets the same timing and clock as this connection.
            return new EasyUAPubSubReaderGroup(this.Timing, this.SystemClock, Check.PassThroughNonNull(smartReaderGroupKey, nameof(smartReaderGroupKey)));
        }
    }

}
