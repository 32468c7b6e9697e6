using BriviNex.BaseLib.Licensing;
using BriviNex.BaseLib.Widgets.Licensing;

namespace BriviNex.EasyOpc
{
    /// <summary>
    /// Requests licensing for the "Multipurpose" and "ExcelOption" names together, through a
    /// delegate handed to the base class.
    /// </summary>
    internal sealed class EasyOpcLicenseProviderWithExcelOption : LicensingLicenseProvider
    {
        /// <summary>
        /// Creates a new instance of the class.
        /// </summary>
        public EasyOpcLicenseProviderWithExcelOption()
            : base(() => { return Easy.GetLicensing(new string[] { "Multipurpose", "ExcelOption" }); })
        {
        }
    }
}
