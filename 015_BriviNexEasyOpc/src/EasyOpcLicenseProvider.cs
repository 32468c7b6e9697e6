/*
 * Supplies licensing for the "Multipurpose" license ID, passed to the base class as a lambda
 * rather than evaluated here.
 */
using BriviNex.BaseLib.Licensing;
using BriviNex.BaseLib.Widgets.Licensing;

namespace BriviNex.EasyOpc
{
    internal sealed class EasyOpcLicenseProvider : LicensingLicenseProvider
    {
        public EasyOpcLicenseProvider()
            : base(() => Easy.GetLicensing(new[] { "Multipurpose" }))
        {
        }
    }
}
