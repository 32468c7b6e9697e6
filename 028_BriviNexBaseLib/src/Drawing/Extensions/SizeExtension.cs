using System.Drawing;
using System.Runtime.InteropServices;

namespace BriviNex.BaseLib.Drawing.Extensions
{
    /// <summary>
    /// Provides extension methods for <see cref="Size"/> and <see cref="SizeF"/>.
    /// </summary>
    [ComVisible(false)]
    public static class SizeExtension
    {
        /// <summary>
        /// Multiplies a size by a size (component-wise multiply).
        /// </summary>
        public static Size Multiply(this Size size, SizeF factors)
        {
            // Fractions are truncated toward zero, so 10 by 0.707 gives 7. Inside checked, a
            // product beyond the int range throws OverflowException.
            return checked(new Size((int)(size.Width * factors.Width), (int)(size.Height * factors.Height)));
        }
    }
}
