using System.Diagnostics;
using JetBrains.Annotations;
using BriviNex.BaseLib.Licensing;

namespace BriviNex.Easy.Internal
{
    /// <summary>
    /// Sparkplug easy-design licensing support: the licensing of the Sparkplug consumers (host applications) and of
    /// the Sparkplug providers (edge nodes).
    /// </summary>
    /// <remarks>
    /// This assembly compiles <c>src/Shared/BriviNex/EasyOpc/Internal</c> as shared source; its
    /// <see cref="global::BriviNex.EasyOpc.Internal.Easy"/> holds the component names, the licensing classes and the
    /// trial license definition. This class only forwards to it, as EasyOpc does for the OPC components.
    /// </remarks>
    // Internal class.
    // Used for the class library internal implementation; not to be used by end-user code.
    internal sealed class EasySparkplug
    {
        /// <summary>
        /// Instance for the consuming scenario (host applications).
        /// </summary>
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        [NotNull]
        public static readonly EasySparkplug Consumer = new EasySparkplug(global::BriviNex.EasyOpc.Internal.Easy.Consumer);

        /// <summary>
        /// Instance for the providing scenario (edge nodes).
        /// </summary>
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        [NotNull]
        public static readonly EasySparkplug Provider = new EasySparkplug(global::BriviNex.EasyOpc.Internal.Easy.Provider);

        private EasySparkplug([NotNull] global::BriviNex.EasyOpc.Internal.Easy easy)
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
}
