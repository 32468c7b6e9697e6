using System.Drawing;
using JetBrains.Annotations;
using BriviNex.BaseLib.Utilities.Internal;

namespace BriviNex.BaseLib.Drawing.Utilities
{
    /// <summary>
    /// Provides utility methods for <see cref="System.Drawing.Size"/>.
    /// </summary>
    ///
    [System.Runtime.InteropServices.ComVisible(false)]
    public static class SizeUtilities
    {
        /// <summary>
        /// Adds the two specified <see cref="System.Drawing.Size"/> structures so that the resulting values don't roll over, using clamping.
        /// </summary>
        public static Size ClampedAdd(Size first, Size second)
        {
            // Summing as long lets the true total exceed int.MaxValue without wrapping; the result
            // is then capped, so 2147483000 plus 1000 gives int.MaxValue. Negative totals are not
            // clamped from below.
            return new Size((int)MathUtilities.Min((long)first.Width + second.Width, int.MaxValue)!.Value,
                (int)MathUtilities.Min((long)first.Height + second.Height, int.MaxValue)!.Value);
        }
    }
}
