/*
 * Holds one shared static licensing object for browsing dialogs; a contract invariant requires it
 * to be non-null.
 */
namespace BriviNex.EasyOpc.Forms.Internal
{
    using System.Diagnostics.Contracts;

    using JetBrains.Annotations;

    using BriviNex.BaseLib.Licensing;

    internal class Globals
    {
        [NotNull]
        internal static readonly CommonLicensing LicensingForBrowsingDialogs;

        [ContractInvariantMethod, UsedImplicitly]
        private static void ClassInvariant()
        {
            // Checked by Code Contracts whenever it verifies class invariants.
            Contract.Invariant(LicensingForBrowsingDialogs != null);
        }
    }
}
