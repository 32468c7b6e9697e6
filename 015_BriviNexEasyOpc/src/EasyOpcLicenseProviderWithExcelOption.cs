/*
 * Like EasyOpcLicenseProvider, except the lambda asks Easy.GetLicensing for both the
 * "Multipurpose" and "ExcelOption" license IDs.
 */
using BriviNex.BaseLib.Licensing;
using BriviNex.BaseLib.Widgets.Licensing;

namespace BriviNex.EasyOpc
{
    internal sealed class EasyOpcLicenseProviderWithExcelOption : LicensingLicenseProvider
    {
        public EasyOpcLicenseProviderWithExcelOption()
            : base(() => Easy.GetLicensing(new[] { "Multipurpose", "ExcelOption" }))
        {
        }
    }
}
