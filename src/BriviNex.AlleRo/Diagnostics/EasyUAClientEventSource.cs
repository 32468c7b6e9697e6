using System.Diagnostics;
using JetBrains.Annotations;
using BriviNex.BaseLib.Instrumentation;
using BriviNex.BaseLib.Testing;

namespace BriviNex.EasyOpc.UA.Diagnostics
{
    /// <summary>
    ///     An event source for debugging and troubleshooting this product.
    /// </summary>
    /// <threadsafety type="blocking" overall="true"/>
    [Tester("BriviNex.UnitTestLib.Testers.DefaultCtorTester, BriviNex.UnitTestLib, Version=5.84.374.1, Culture=neutral, PublicKeyToken=c45dd07c296c13ff")]
    sealed partial class EasyUAClientEventSource : NotifyingEventSource
    {
        /// <summary>
        ///     The event source name.
        /// </summary>
        public const string Name = "BriviNex-EasyUAClient";

        /// <summary>
        /// The public constructor registers under Name; Log exposes the single shared instance, so
        /// further instances register a second source with the same name.
        /// </summary>
        public EasyUAClientEventSource() : base(Name)
        {
        }

        /// <summary>
        ///     Gets the singleton instance of this class.
        /// </summary>
        [NotNull]
        public static EasyUAClientEventSource Log => ALog;

        /// <summary>
        /// Empty because this type holds no instance state to check.
        /// </summary>
        [UsedImplicitly]
        private static void ClassInvariant()
        {
        }

        /// <summary>
        /// Created during static initialization, so Log is never null when first read.
        /// </summary>
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        [NotNull]
        private static readonly EasyUAClientEventSource ALog = new EasyUAClientEventSource();
    }
}
