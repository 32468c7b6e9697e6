using System.Drawing;
using System.Runtime.InteropServices;
using JetBrains.Annotations;
using BriviNex.BaseLib.Diagnostics.Contracts;

namespace BriviNex.BaseLib.Drawing.Utilities
{
    /// <summary>
    /// Provides utility methods for <see cref="Bitmap"/>.
    /// </summary>
    [ComVisible(false)]
    public static class BitmapUtilities
    {
        /// <summary>
        /// Returns a <see cref="Bitmap"/> representing an icon.
        /// </summary>
        [CanBeNull]
        public static Bitmap FromIcon([CanBeNull] Icon icon)
        {
            // A null icon yields null rather than throwing, which matches the CanBeNull result.
            return (icon == null) ? null : icon.ToBitmap();
        }
    }
}
