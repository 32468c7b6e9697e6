// EasyDAServer is the OPC-DA server component (a provider), licensed as the other provider, EasyUAServer, is - by the
// OPC Wizard licensing (EasyOpc.Provider, whose licensing component is "OPCWizard"). Going online is refused without a
// valid licence.
using System;
using BriviNex.BaseLib.Internal;
using BriviNex.BaseLib.Licensing;

namespace BriviNex.EasyOpc.DataAccess
{
    public partial class EasyDAServer
    {
        [NotNull]
        private static readonly Lazy<ICommonLicensing> ProviderLicensing = new Lazy<ICommonLicensing>(() =>
        {
            ICommonLicensing licensing = global::BriviNex.Easy.Internal.EasyOpc.Provider.CommonLicensingProvider.GetCommonLicensing(
                global::BriviNex.Easy.Internal.EasyOpc.Provider.ResolvedLicensingComponentName, new[] { "Multipurpose" }, "EasyDAServer",
                NullServiceProvider.Instance);
            licensing.Start();
            licensing.ActivateLicenses();
            return licensing;
        });

        /// <exception cref="LicensingException">No valid licence.</exception>
        private void CheckLicense()
        {
            LicensingException exception = ProviderLicensing.Value.TryCheckLicenseValidity(this, LicensingContext.Empty);
            if (exception != null)
                throw exception;
        }
    }
}
