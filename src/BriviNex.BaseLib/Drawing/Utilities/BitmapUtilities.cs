using System.Drawing;
using System.Runtime.InteropServices;

using JetBrains.Annotations;

namespace BriviNex.BaseLib.Drawing.Utilities
{
    /// <summary>Bitmap utility functions.</summary>
    [ComVisible(false)]
    public static class BitmapUtilities
    {
        /// <summary>
        /// Converts an icon to a bitmap.
        /// </summary>
        /// <param name="icon">The icon to convert.</param>
        /// <returns>Returns the bitmap resulting from the conversion.</returns>
        [CanBeNull]
        public static Bitmap FromIcon([CanBeNull] Icon icon)
        {
            // A null icon yields null rather than throwing, so callers must handle a null bitmap.
            return icon?.ToBitmap();
        }
    }
}
