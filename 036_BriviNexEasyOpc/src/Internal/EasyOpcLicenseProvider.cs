using JetBrains.Annotations;
using BriviNex.BaseLib.Internal;
using BriviNex.BaseLib.Widgets.Licensing;

namespace BriviNex.EasyOpc.Internal
{
	/// <summary>
	/// Defines the BriviNex EasyOPC license provider.
	/// </summary>
	/// <exclude/>
	internal sealed class EasyOpcLicenseProvider : LicensingLicenseProvider
	{
		public EasyOpcLicenseProvider()
			: base(() => BriviNex.EasyOpc.Internal.Easy.GetLicensing(new[] { "Multipurpose" }, NullServiceProvider.Instance))
		{
		}
	}

	/// <summary>
	/// Defines the BriviNex EasyOPC license provider with <see cref="Easy.PRODUCT_OPTION_EXCEL"/>.
	/// </summary>
	/// <exclude/>
	internal sealed class EasyOpcLicenseProviderWithExcelOption : LicensingLicenseProvider
	{
		public EasyOpcLicenseProviderWithExcelOption()
			: base(() => BriviNex.EasyOpc.Internal.Easy.GetLicensing(new[] { "Multipurpose", Easy.PRODUCT_OPTION_EXCEL }, NullServiceProvider.Instance))
		{
		}
	}
}
