namespace BriviNex.EasyOpc.Forms.Implementation
{
    using JetBrains.Annotations;

    using BriviNex.BaseLib.Licensing;

    /// <summary>
    /// Global licensing objects that are common to several dialogs.
    /// </summary>
    internal class Globals
    {
        /// <summary>
        /// The common licensing for common dialogs.
        /// </summary>
        [NotNull]
        internal static readonly CommonLicensing LicensingForBrowsingDialogs;

        /// <summary>
        /// Initializes the <see cref="Globals"/> class.
        /// </summary>
        static Globals()
        {
            // This runs once per application domain, before Globals is first used. If any step
            // throws, every later use of Globals fails with a TypeInitializationException.
            LicensingForBrowsingDialogs = (CommonLicensing)BriviNex.Easy.Internal.EasyOpc.Consumer.CommonLicensingProvider.GetCommonLicensing(
                BriviNex.Easy.Internal.EasyOpc.Consumer.ResolvedLicensingComponentName, new[] { "Multipurpose" }, "BrowsingDialogs",
                BriviNex.BaseLib.Internal.NullServiceProvider.Instance);
            // Licensing is started before the licenses are activated, and this order is kept here.
            LicensingForBrowsingDialogs.Start();
            LicensingForBrowsingDialogs.ActivateLicenses();
        }

        /// <summary>
        /// Class invariant method - contains contract expressions that describe the class invariant.
        /// </summary>
        [UsedImplicitly]
        private static void ClassInvariant()
        {
        }
    }
}
