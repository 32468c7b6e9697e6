/*
 * Two license providers give the LicensingLicenseProvider base a delegate that calls
 * Easy.CreateLicensing, one with the Multipurpose license ID alone and one also passing
 * "ExcelOption", the value of Easy.PRODUCT_OPTION_EXCEL.
 */
using System.CodeDom.Compiler;
using JetBrains.Annotations;
using BriviNex.BaseLib.Widgets.Licensing;

namespace BriviNex.EasyOpc
{
    internal class EasyOpcLicenseProvider : LicensingLicenseProvider
    {
        public EasyOpcLicenseProvider()
            : base(() => Easy.CreateLicensing(new[] {"Multipurpose"}))
        {
        }
    }

    internal class EasyOpcLicenseProviderWithExcelOption : LicensingLicenseProvider
    {
        public EasyOpcLicenseProviderWithExcelOption()
            : base(() => Easy.CreateLicensing(new[] {"Multipurpose", "ExcelOption"}))
        {
        }
    }
}
