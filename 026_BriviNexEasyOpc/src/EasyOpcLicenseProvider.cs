using BriviNex.BaseLib.Licensing;
using BriviNex.BaseLib.Widgets.Licensing;

namespace BriviNex.EasyOpc
{
#region License provider implementation

/// <summary>
/// License provider for the products.
/// </summary>

#endregion
internal class EasyOpcLicenseProvider: LicensingLicenseProvider
{
    #region Construction

    /// <summary>
    /// Constructor.
    /// </summary>

    public EasyOpcLicenseProvider()
        : base(() => Easy.CreateLicensing(new[] { "Multipurpose" }))
    {
    }

    #endregion
}
}
