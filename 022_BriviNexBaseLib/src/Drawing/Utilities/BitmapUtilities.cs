namespace BriviNex.BaseLib.Drawing.Utilities;

using JetBrains.Annotations;

using System.Drawing;
using System.Runtime.InteropServices;

/// <summary>
/// Bitmap-related utility functions.
/// </summary>
[ComVisible(false)]
public static class BitmapUtilities
{
    #region Public methods

    /// <summary>
    /// Creates a new Bitmap from a Icon object.
    /// </summary>
    /// <param name="icon">
    /// A Icon object.
    /// </param>
    [CanBeNull]
    public static Bitmap FromIcon([CanBeNull] Icon icon)
    {
        // A null icon yields null instead of throwing. Otherwise the caller owns the new Bitmap
        // and must dispose it.
        return icon?.ToBitmap();
    }

    #endregion
}
