using System.Diagnostics.CodeAnalysis;
using System.ComponentModel;

namespace BriviNex.BaseLib.ComponentModel.Utilities
{
    /// <summary>
    /// Utility methods for working with <see cref="System.ComponentModel.LicenseManager"/>.
    /// </summary>
    [System.Runtime.InteropServices.ComVisible(false)]
    public static class LicenseManagerUtilities
    {
        /// <summary>
        /// Whether code is running in a designer.
        /// </summary>
        [SuppressMessage("Microsoft.Naming", "CA1702:CompoundWordsShouldBeCasedCorrectly", MessageId="Designtime")]
        public static bool IsDesigntimeMode()
        {
            // The usage mode is read at each call and never cached, so the answer follows the
            // current license context.
            return LicenseManager.UsageMode == LicenseUsageMode.Designtime;
        }

        /// <summary>
        /// Whether code is running at runtime, as opposed to a designer.
        /// </summary>
        public static bool IsRuntimeMode()
        {
            // This is tested on its own instead of as the negation of the designtime check, so
            // both calls are bound to the same usage-mode value.
            return LicenseManager.UsageMode == LicenseUsageMode.Runtime;
        }
    }
}
