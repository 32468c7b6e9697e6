using System;
using System.Drawing;
using System.Runtime.InteropServices;

using BriviNex.BaseLib.Diagnostics;
using BriviNex.BaseLib.Runtime.InteropServices.Utilities;
using JetBrains.Annotations;

namespace BriviNex.BaseLib.Drawing.Extensions
{
    /// <summary>Extensions for <see cref="Bitmap"/>.</summary>
    [ComVisible(false)]
    public static class BitmapExtension
    {
        /// <summary>
        /// Returns a copy of the bitmap with a bottom-left pixel transparent color.
        /// </summary>
        /// <param name="bitmap">The bitmap.</param>
        [NotNull]
        public static Bitmap AsTransparent([NotNull] this Bitmap bitmap)
        {
            Always.RequiresNotNull(bitmap, nameof(bitmap));

            // MakeTransparent changes the bitmap in place, so working on a copy leaves the
            // caller's bitmap unchanged.
            var result = new Bitmap(bitmap);
            result.MakeTransparent();
            return result;
        }

        /// <summary>
        /// Returns the color of the bottom left pixel of the bitmap.
        /// </summary>
        /// <param name="bitmap">The bitmap.</param>
        public static Color GetTransparentColor([NotNull] this Bitmap bitmap)
        {
            Always.RequiresNotNull(bitmap, nameof(bitmap));
            // A bitmap needs at least one row, otherwise GetPixel would receive y = -1.
            Always.Requires<ArgumentException>(bitmap == null || bitmap.Height >= 1);

            // Pixel coordinates start at the top, so (0, Height - 1) is the bottom-left pixel.
            return bitmap.GetPixel(0, bitmap.Height - 1);
        }

        /// <summary>
        /// Returns a resized copy of the bitmap.
        /// </summary>
        /// <param name="bitmap">The bitmap.</param>
        /// <param name="newWidth">Width of the new bitmap.</param>
        /// <param name="newHeight">Height of the new bitmap.</param>
        [NotNull]
        public static Bitmap ScaleTo([NotNull] this Bitmap bitmap, int newWidth, int newHeight)
        {
            Always.RequiresNotNull(bitmap, nameof(bitmap));
            // Both dimensions must be positive before the Bitmap is constructed.
            Always.Requires<ArgumentOutOfRangeException>((newWidth >= 1), nameof(newWidth));
            Always.Requires<ArgumentOutOfRangeException>((newHeight >= 1), nameof(newHeight));

            return new Bitmap(bitmap, newWidth, newHeight);
        }

        /// <summary>
        /// Returns a proportionally scaled copy of the bitmap (the width is scaled in the same ratio as the height).
        /// </summary>
        /// <param name="bitmap">The bitmap.</param>
        /// <param name="newHeight">Height of the new bitmap.</param>
        [NotNull]
        public static Bitmap ScaleToHeight([NotNull] this Bitmap bitmap, int newHeight)
        {
            Always.RequiresNotNull(bitmap, nameof(bitmap));
            Always.Requires<ArgumentOutOfRangeException>((newHeight >= 1), nameof(newHeight));

            return ScaleToHeight(bitmap, newHeight, true);
        }

        /// <summary>
        /// Returns a scaled copy of the bitmap.
        /// </summary>
        /// <param name="bitmap">The bitmap.</param>
        /// <param name="newHeight">Height of the new bitmap.</param>
        /// <param name="proportional">If true, the width is scaled in the same ratio as the height.</param>
        [NotNull]
        public static Bitmap ScaleToHeight([NotNull] this Bitmap bitmap, int newHeight, bool proportional)
        {
            Always.RequiresNotNull(bitmap, nameof(bitmap));
            Always.Requires<ArgumentOutOfRangeException>((newHeight >= 1), nameof(newHeight));

            // The width is scaled by the same ratio as the height and rounded. For example, 100x50
            // scaled to height 25 gives a width of round(100 * 0.5) = 50. A very small result can
            // round to 0, and ScaleTo then rejects it.
            return ScaleTo(bitmap,
                (proportional) ? (int) Math.Round(bitmap.Width * (newHeight * 1.0 / bitmap.Height)) : bitmap.Width,
                newHeight);
        }

        /// <summary>
        /// Converts the bitmap to an icon.
        /// </summary>
        /// <param name="bitmap">The bitmap to convert.</param>
        /// <returns>Returns the icon resulting from the conversion.</returns>
        [NotNull]
        public static Icon ToIcon([NotNull] this Bitmap bitmap)
        {
            Always.RequiresNotNull(bitmap, nameof(bitmap));

            // GetHicon creates an unmanaged icon handle; Icon.FromHandle does not take ownership
            // of it, so an owning clone is returned and the original handle is destroyed here.
            IntPtr hIcon = bitmap.GetHicon();
            try
            {
                using (var icon = Icon.FromHandle(hIcon))
                    return (Icon) icon.Clone();
            }
            finally
            {
                // Elsewhere than on Windows, user32 has no DestroyIcon.
                if (RuntimeInformationUtilities.OSPlatformIsWindows)
                    DestroyIcon(hIcon);
            }
        }

        [DllImport("user32.dll", SetLastError = true)]
        [return: MarshalAs(UnmanagedType.Bool)]
        private static extern bool DestroyIcon(IntPtr hIcon);

        /// <summary>
        /// Converts the bitmap to an icon, turning transparent anything that is the same color as the bottom left
        /// pixel of the bitmap.
        /// </summary>
        /// <param name="bitmap">The bitmap to convert.</param>
        /// <returns>Returns the icon resulting from the conversion.</returns>
        [NotNull]
        public static Icon ToTransparentIcon([NotNull] this Bitmap bitmap)
        {
            Always.RequiresNotNull(bitmap, nameof(bitmap));

            // With no rows there is no bottom-left pixel, so conversion proceeds without
            // transparency.
            if (bitmap.Height < 1)
                return ToIcon(bitmap);

            // When the corner is already fully transparent, the original is used and no copy is
            // made; otherwise a copy is made with the corner colour turned transparent, so the
            // caller's bitmap is never modified.
            if (bitmap.GetTransparentColor() != Color.Transparent)
                bitmap = bitmap.AsTransparent();

            return bitmap.ToIcon();
        }

        /// <summary>
        /// Creates a copy of the bitmap that looks disabled (dimmed and without color).
        /// </summary>
        /// <param name="bitmap">The bitmap.</param>
        /// <returns>The new bitmap, of the same size.</returns>
        [NotNull]
        public static Bitmap MakeDisabled([NotNull] this Bitmap bitmap)
        {
            Always.RequiresNotNull(bitmap, nameof(bitmap));

            var result = new Bitmap(bitmap.Width, bitmap.Height);
            using (Graphics graphics = Graphics.FromImage(result))
                System.Windows.Forms.ControlPaint.DrawImageDisabled(graphics, bitmap, 0, 0, Color.Transparent);
            return result;
        }
    }
}
