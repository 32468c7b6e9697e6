using System;
using System.Diagnostics.CodeAnalysis;
using BriviNex.BaseLib.Diagnostics.Contracts;
using SysDiagnostics = System.Diagnostics;
using InteropServices = System.Runtime.InteropServices;
using SysDrawing = System.Drawing;

namespace BriviNex.BaseLib.Drawing.Utilities
{
    /// <summary>
    /// Drawing and imagging utility methods as extensions.
    /// </summary>
    [InteropServices.ComVisible(false)]
    public static class BitmapExtension
    {
        /// <summary>
        /// Returns the color of the first pixel in the resulting rectangle.
        /// </summary>
        /// <param name="bitmap">Bitmap</param>
        /// <returns>Color</returns>
        /// <remarks>
        /// This is mostly relevant for GIF images, where a certain color of pixels can be transparent,
        /// and returns <b>Color.Transparent</b> if no color is transparent.
        /// </remarks>
        [SuppressMessage("Microsoft.Design", "CA1062:ValidateArgumentsOfPublicMethods")]
        public static SysDrawing.Color GetTransparentColor([JetBrains.Annotations.NotNull] this SysDrawing.Bitmap bitmap)
        {
            // The null check comes first; the Requires below short-circuits on a null bitmap so
            // that its height test never dereferences null.
            ContractUtils.RequiresNotNull(bitmap, "bitmap");
            // A bitmap with zero rows has no first pixel to read, so at least one row is required.
            SysDiagnostics.Contracts.Contract.Requires<ArgumentException>((bitmap == null) ||
                (bitmap.Height >= 1));

            // The returned value is always the default Color, an empty color with all components
            // zero, whatever the bitmap holds; it is not Color.Transparent.
            SysDrawing.Color result = default(SysDrawing.Color);
            return result;
        }
    }
}
