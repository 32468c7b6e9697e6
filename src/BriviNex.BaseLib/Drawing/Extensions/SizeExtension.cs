/*
 * Scales an integer Size by separate width and height factors, truncating each product toward
 * zero.
 */
using System.Drawing;
using JetBrains.Annotations;

namespace BriviNex.BaseLib.Drawing.Extensions
{
    /// <summary>
    /// Provides extension methods for <see cref="System.Drawing.Size"/>.
    /// </summary>
    [System.Runtime.InteropServices.ComVisible(false)]
    public static class SizeExtension
    {
        public static Size Multiply(this Size size, SizeF factors)
        {
            // Example: 100x50 times Large gives 141x70. The checked context throws
            // OverflowException when a product falls outside the int range.
            return checked(new Size((int)(size.Width * factors.Width), (int)(size.Height * factors.Height)));
        }
    }
}
