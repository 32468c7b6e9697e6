using JetBrains.Annotations;
using BriviNex.BaseLib.Diagnostics;
using BriviNex.BaseLib.Internal;
using BriviNex.BaseLib.Licensing;
using BriviNex.BaseLib.Widgets.Licensing;

namespace BriviNex.EasyOpc.Internal
{
    /// <summary>
    /// Implements the license provider for OPC classic client components.
    /// </summary>
    // Internal class.
    // Used for the class library internal implementation; not to be used by end-user code.
    internal sealed class EasyOpcLicenseProvider : LicensingLicenseProvider
    {
        #region Constructors

        /// <summary>
        /// Constructor.
        /// </summary>
        public EasyOpcLicenseProvider()
            : base(() => Easy.Consumer.CommonLicensingProvider.GetCommonLicensing(Easy.Consumer.LicensingComponentName,
                new[] { "Multipurpose" }, NullServiceProvider.Instance))
        {
        }

        #endregion
    }
}
