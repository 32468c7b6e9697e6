using System.Diagnostics;
using JetBrains.Annotations;
using BriviNex.BaseLib.Licensing;

namespace BriviNex.Easy.Internal
{
    /// <summary>
    /// OPC client easy-design licensing support, under the name and in the namespace that the 5.84 sources use.
    /// </summary>
    /// <remarks>
    /// Shared source: each assembly that licenses through it (the OPC Classic client core, the OPC UA client core,
    /// the OPC UA server) compiles this file together with <c>src/Shared/BriviNex/EasyOpc/Internal</c>, whose
    /// <see cref="global::BriviNex.EasyOpc.Internal.Easy"/> holds the component names, the licensing classes and the
    /// trial license definition. This class only forwards to it.
    /// </remarks>
    // Internal class.
    // Used for the class library internal implementation; not to be used by end-user code.
    internal sealed class EasyOpc
    {
        /// <summary>
        /// Instance for the consuming scenario (clients).
        /// </summary>
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        [NotNull]
        public static readonly EasyOpc Consumer = new EasyOpc(global::BriviNex.EasyOpc.Internal.Easy.Consumer);

        /// <summary>
        /// Instance for the providing scenario (servers).
        /// </summary>
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        [NotNull]
        public static readonly EasyOpc Provider = new EasyOpc(global::BriviNex.EasyOpc.Internal.Easy.Provider);

        private EasyOpc([NotNull] global::BriviNex.EasyOpc.Internal.Easy easy)
        {
            _easy = easy;
        }

        /// <summary>
        /// The common licensing provider.
        /// </summary>
        [NotNull]
        public CommonLicensingProvider CommonLicensingProvider => _easy.CommonLicensingProvider;

        /// <summary>
        /// The licensing component name in effect: the one given for the scenario, or the QuickOPC name when none was.
        /// </summary>
        [NotNull]
        public string ResolvedLicensingComponentName => _easy.LicensingComponentName;

        [NotNull]
        private readonly global::BriviNex.EasyOpc.Internal.Easy _easy;
    }

    /// <summary>
    /// Capabilities of the OPC client components, under the name and in the namespace that the 5.84 sources use.
    /// </summary>
    // Internal class.
    // Used for the class library internal implementation; not to be used by end-user code.
    internal static class EasyOpcCapabilities
    {
        /// <summary>
        /// The shared capabilities object (<see cref="global::BriviNex.EasyOpc.Internal.EasyOpcCapabilities.Current"/>).
        /// </summary>
        [NotNull]
        public static global::BriviNex.EasyOpc.Internal.EasyOpcCapabilities Current =>
            global::BriviNex.EasyOpc.Internal.EasyOpcCapabilities.Current;
    }
}
