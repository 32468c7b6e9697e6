using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Diagnostics.CodeAnalysis;
using System.Diagnostics.Contracts;
using System.Drawing;
using System.Drawing.Imaging;
using System.Linq;
using System.Runtime.InteropServices;
using System.Security;
using JetBrains.Annotations;
using BriviNex.BaseLib.Forms.Extensions;
using BriviNex.BaseLib.Testing;


// ReSharper disable once CheckNamespace
namespace BriviNex.BaseLib.Forms.Browsing
{
#region Public enums and classes

/// <summary>
/// An icon or image used for a node in a <see cref="BrowseNodesControl"/>.
/// </summary>
[ComVisible(false)]
[SuppressMessage("BriviNex.Design", "CX1006:SingleCtorCallingBase")]
[Tester("BriviNex.UnitTestLib.Testers.DefaultCtorTester, BriviNex.UnitTestLib, Version=5.35.1173.1, Culture=neutral, PublicKeyToken=6faddca41dacb409")]
public class BrowseIcon
{
    [CanBeNull]
    private readonly Icon _icon;

    [NotNull]
    private readonly Collection<BrowseImage> _images = new Collection<BrowseImage>();

    private readonly Color _iconTransparentColor = Color.Transparent;

    private class BrowseImage
    {
        [NotNull]
        public Bitmap Image { get; private set; }

        public Color TransparentColor = Color.Transparent;

        public BrowseImage([NotNull] Bitmap image)
        {
            Image = image;
        }
    }

#endregion

#region Construction

    /// <summary>
    /// Constructor.
    /// </summary>
    public BrowseIcon()
    {
    }

    /// <summary>
    /// Constructor.
    /// </summary>
    public BrowseIcon([NotNull] Icon icon)
    {
        Contract.Requires<ArgumentNullException>(icon != null);

        _icon = icon;
    }

    /// <summary>
    /// Constructor.
    /// </summary>
    public BrowseIcon([NotNull] Icon icon, Color transparentColor)
    {
        Contract.Requires<ArgumentNullException>(icon != null);

        _icon = icon;
        _iconTransparentColor = transparentColor;
    }

    /// <summary>
    /// Constructor.
    /// </summary>
    [SuppressMessage("Microsoft.Usage", "CA2214:DoNotCallOverridableMethodsInConstructors")]
    public BrowseIcon([NotNull] Bitmap image, Color transparentColor)
    {
        Contract.Requires<ArgumentNullException>(image != null);

        AddImage(image, transparentColor);
    }

    /// <summary>
    /// Constructor.
    /// </summary>
    [SuppressMessage("Microsoft.Usage", "CA2214:DoNotCallOverridableMethodsInConstructors")]
    public BrowseIcon([NotNull] Bitmap smallImage, [NotNull] Bitmap largeImage, Color transparentColor)
    {
        Contract.Requires<ArgumentNullException>(smallImage != null);
        Contract.Requires<ArgumentNullException>(largeImage != null);

        AddImage(smallImage, transparentColor);
        AddImage(largeImage, transparentColor);
    }

    /// <summary>
    /// Constructor.
    /// </summary>
    [SuppressMessage("Microsoft.Usage", "CA2214:DoNotCallOverridableMethodsInConstructors")]
    public BrowseIcon([NotNull] Bitmap smallImage, Color smallImageTransparentColor, [NotNull] Bitmap largeImage, Color largeImageTransparentColor)
    {
        Contract.Requires<ArgumentNullException>(smallImage != null);
        Contract.Requires<ArgumentNullException>(largeImage != null);

        AddImage(smallImage, smallImageTransparentColor);
        AddImage(largeImage, largeImageTransparentColor);
    }

    /// <summary>
    /// Adds the image with transparency.
    /// </summary>
    /// <param name="image">The image.</param>
    /// <param name="transparentColor">Color of the transparent.</param>
    public void AddImage([NotNull] Bitmap image, Color transparentColor)
    {
        Contract.Requires<ArgumentNullException>(image != null);

        _images.Add(new BrowseImage(image) { TransparentColor = transparentColor });
    }

    /// <summary>
    /// Converts byte array to bitmap image.
    /// </summary>
    /// <param name="image">The image.</param>
    /// <returns>Converted image.</returns>
    /// <exception cref="System.InvalidOperationException"><seealso cref="BrowseNodesTextId.ErrInvalidBrowseIconImageConversion"/></exception>
    [NotNull]
    [SuppressMessage("Microsoft.Reliability", "CA2000:Dispose objects before losing scope")]
    public static Bitmap ConvertByteToBitmap([NotNull] byte[] image)
    {
        Contract.Requires<ArgumentNullException>(image != null);

        TypeConverter tc = TypeDescriptor.GetConverter(typeof(Bitmap));
        Bitmap b = (Bitmap)tc.ConvertFrom(image);
        if (b == null)
        {
            throw new InvalidOperationException(BrowseNodesControl.GetMessage(null, BrowseNodesTextId.ErrInvalidBrowseIconImageConversion, null));
        }

        // The image is copied into a new Bitmap before returning; b itself is not disposed.
        Bitmap clone = new Bitmap(b);
        return clone;
    }


#endregion

#region Public methods

    /// <summary>
    /// Converts this instance to <see cref="Icon"/>.
    /// </summary>
    /// <returns><see cref="Icon"/> of first <see cref="Bitmap"/> if <see cref="_images"/> contains some element, else <see cref="_icon"/></returns>
    [CanBeNull]
    [SecurityCritical]
    [SuppressMessage("Microsoft.Security", "CA2122:DoNotIndirectlyExposeMethodsWithLinkDemands")]
    public Icon ToIcon()
    {
        foreach (BrowseImage image in _images)
        {
            if (image != null)
                return Icon.FromHandle((image.Image.GetHicon()));
        }
        return _icon;
    }

    /// <summary>
    /// Gets the image.
    /// </summary>
    /// <param name="transparentColor">Color of the transparent area.</param>
    /// <param name="size">The required image size.</param>
    /// <returns>An image.</returns>
    [NotNull]
    [SuppressMessage("Microsoft.Reliability", "CA2000:Dispose objects before losing scope")]
    public Bitmap GetImage(Color transparentColor, Size size)
    {
        // The chosen entry is kept in the list only when its size already matches; otherwise a
        // resized copy comes back, so the colour swap below changes stored pixels only in the
        // exact-size case.
        BrowseImage biBrowseImage = GetImage(size);
        if (transparentColor != biBrowseImage.TransparentColor)
        {
            ConvertColor(biBrowseImage.Image, biBrowseImage.TransparentColor, transparentColor);
            // Recording the new colour stops the next call from swapping again; skipping it would
            // repeat the pass and could overwrite real pixels that share the colour.
            biBrowseImage.TransparentColor = transparentColor;
        }

        // A copy is returned so the caller can dispose or edit it without touching the cached
        // image.
        return new Bitmap(biBrowseImage.Image);
    }

    /// <summary>
    /// Performs an implicit conversion from <see cref="System.Drawing.Icon" /> to <see cref="BrowseIcon"/>.
    /// </summary>
    /// <param name="icon">The icon.</param>
    /// <returns>The result of the conversion.</returns>
    [NotNull]
    public static implicit operator BrowseIcon([NotNull] Icon icon)
    {
        Contract.Requires<ArgumentNullException>(icon != null);

        return new BrowseIcon(icon);
    }

    /// <summary>
    /// Compare two passed colors in 24bpp RGB.
    /// </summary>
    /// <param name="color1">The color1.</param>
    /// <param name="color2">The color2.</param>
    /// <returns>Return values either true or false.</returns>
    public static bool CompareColor24(Color color1, Color color2)
    {
        if (color1.R != color2.R)
        {
            return false;
        }

        if (color1.G != color2.G)
        {
            return false;
        }

        if (color1.B != color2.B)
        {
            return false;
        }

        return true;
    }

    /// <summary>
    /// Converts the color.
    /// </summary>
    /// <param name="image">The image.</param>
    /// <param name="originalColor">Color of the original.</param>
    /// <param name="newColor">New color.</param>
    public static void ConvertColor([CanBeNull] Bitmap image, Color originalColor, Color newColor)
    {
        if (image == null)
        {
            return;
        }

        // Colours are compared in full here, alpha included, while the pixel test below checks
        // only RGB.
        if (originalColor == newColor)
        {
            return;
        }

        for (int y = 0; y < image.Height; y++)
        {
            for (int x = 0; x < image.Width; x++)
            {
                Color color = image.GetPixel(x, y);
                // Alpha is ignored here, so pixels with any alpha that share the RGB are replaced.
                if (CompareColor24(color, originalColor))
                {
                    image.SetPixel(x, y, newColor);
                }
            }
        }
    }

    /// <summary>
    /// Create image with only one color.
    /// </summary>
    /// <param name="size">Size of new image.</param>
    /// <param name="color">The color.</param>
    /// <returns>Created image.</returns>
    [NotNull]
    [SuppressMessage("Microsoft.Reliability", "CA2000:Dispose objects before losing scope")]
    public static Bitmap CreateImage(Size size, Color color)
    {

        Bitmap bitmap = new Bitmap(size.Width, size.Height, PixelFormat.Format24bppRgb);

        int y;
        int x;
        for (y = 0; y < bitmap.Height; y++)
        {
            for (x = 0; x < bitmap.Width; x++)
            {
                bitmap.SetPixel(x, y, color);
            }
        }

        // The copy is returned and the filled bitmap disposed, so the caller owns the only
        // remaining instance.
        Bitmap clone = new Bitmap(bitmap);
        bitmap.Dispose();

        return clone;
    }

    /// <summary>
    /// Merges the images.
    /// </summary>
    /// <param name="baseImage">The base image.</param>
    /// <param name="topIcons">Icons to be put on top of image.</param>
    /// <param name="transparentColor">Color of the transparent area.</param>
    /// <param name="iconLayout">Locations for the icons.</param>
    public static void MergeImages([NotNull] Bitmap baseImage, [NotNull] IEnumerable<BrowseIcon> topIcons, Color transparentColor, [NotNull] IEnumerable<Rectangle> iconLayout)
    {
        Contract.Requires<ArgumentNullException>(baseImage != null);
        Contract.Requires<ArgumentNullException>(topIcons != null);
        Contract.Requires<ArgumentNullException>(iconLayout != null);

        // Extra icons or extra rectangles are ignored; pairs are matched by position. Null icons
        // leave their slot unpainted.
        int max = Math.Min(topIcons.Count(), iconLayout.Count());

        for (int i = 0; i < max; i++)
        {
            BrowseIcon icon = topIcons.ElementAt(i);
            if (icon != null)
            {
                Rectangle rectIcon = iconLayout.ElementAt(i);

                // This bitmap is passed on to MergeImage, which copies it rather than taking it
                // over.
                Bitmap bitmap = icon.GetImage(transparentColor, rectIcon.Size);
                MergeImage(baseImage, bitmap, transparentColor, rectIcon);
            }
        }
    }

    /// <summary>
    /// Creates the merged image.
    /// </summary>
    /// <param name="baseImage">The base image.</param>
    /// <param name="topImage">The top image.</param>
    /// <param name="transparentColor">Color of the transparent.</param>
    /// <returns>The result of the merger.</returns>
    [CanBeNull]
    public static Image CreateMergedImage(
        [CanBeNull] Image baseImage,
        [CanBeNull] Image topImage,
        Color transparentColor)
    {
        // With no top image the area is empty, and the four-argument overload then just copies the
        // base image.
        return CreateMergedImage(baseImage, topImage, transparentColor, new Rectangle(0, 0, topImage == null ? 0 : topImage.Width, topImage == null ? 0 : topImage.Height));
    }

    /// <summary>
    /// Creates the merged image.
    /// </summary>
    /// <param name="baseImage">The base image.</param>
    /// <param name="topImage">The top image.</param>
    /// <param name="transparentColor">Color of the transparent.</param>
    /// <param name="topImageArea">The rectangle borders.</param>
    /// <returns>The result of the merger.</returns>
    [CanBeNull]
    public static Image CreateMergedImage(
        [CanBeNull] Image baseImage,
        [CanBeNull] Image topImage,
        Color transparentColor,
        Rectangle topImageArea)
    {
        if (baseImage == null)
        {
            if (topImage == null)
                return null;

            // A copy is returned even when only one image exists, so the caller always owns the
            // result.
            return new Bitmap(topImage);
        }

        if (topImage == null)
            return new Bitmap(baseImage);

        Bitmap newImage = null;
        try
        {
            newImage = new Bitmap(baseImage);

            MergeImage(newImage, topImage, transparentColor, topImageArea);
        }
        catch (Exception)
        {
            // On failure the partly built image is disposed before rethrowing; on success the
            // caller owns it.
            if (newImage != null)
                newImage.Dispose();

            throw;
        }

        return newImage;
    }

    /// <summary>
    /// Paints the top image on base image.
    /// </summary>
    /// <param name="baseImage">The base image.</param>
    /// <param name="topImage">The top image.</param>
    /// <param name="transparentColor">Color of the transparent.</param>
    /// <param name="topImageArea">The rectangle borders.</param>
    [SuppressMessage("Microsoft.Design", "CA1062:Validate arguments of public methods", MessageId = "1")]
    [SuppressMessage("Microsoft.Design", "CA1062:Validate arguments of public methods", MessageId = "0")]
    public static void MergeImage([NotNull] Bitmap baseImage, [NotNull] Image topImage, Color transparentColor, Rectangle topImageArea)
    {
        Contract.Requires<ArgumentNullException>(baseImage != null);
        Contract.Requires<ArgumentNullException>(topImage != null);

        Bitmap newTopImage = null;

        try
        {
            // Work on a copy scaled to the target area so the pixel offsets below match the area
            // size, and so the caller's image is never changed.
            newTopImage = topImage.Size == topImageArea.Size ? new Bitmap(topImage) : new Bitmap(topImage, topImageArea.Size);

            // The loop starts at zero when the area begins off the image and stops at whichever
            // ends first, the base image or the top image, so GetPixel and SetPixel stay in range.
            // Example: with Y = -3 the first row copied is top row 3.
            for (int y = Math.Max(topImageArea.Y, 0); y < baseImage.Height && y - topImageArea.Y < newTopImage.Height; y++)
            {
                for (int x = Math.Max(topImageArea.X, 0); x < baseImage.Width && x - topImageArea.X < newTopImage.Width; x++)
                {
                    Color color = newTopImage.GetPixel(x - topImageArea.X, y - topImageArea.Y);
                    // Only red, green and blue are compared, so a pixel that matches those
                    // channels is skipped whatever its alpha.
                    if (!CompareColor24(color, transparentColor))
                    {
                        baseImage.SetPixel(x, y, color);
                    }
                }
            }
        }
        finally
        {
            if (newTopImage != null)
                newTopImage.Dispose();
        }
    }

#endregion

#region Private methods


    /// <summary>
    /// Evaluates how much is the size suitable. Positive value means too small image, negative value means too big image.
    /// </summary>
    /// <param name="allowedSize">Allowed image.</param>
    /// <param name="size">Actual image.</param>
    /// <returns>Suitability of the size as a float.</returns>
    public static float GetSizeSuitability(Size allowedSize, Size size)
    {
        // Only the widths are compared, so heights never affect the choice. Example: wanting 16
        // wide, a 32-wide image scores -16 and a 24-wide image -8.
        return allowedSize.Width - size.Width;
    }

    /// <summary>
    /// Gets the suitable image size.
    /// </summary>
    /// <param name="size">The needed size.</param>
    /// <returns>The Image</returns>
    [NotNull]
    [SuppressMessage("Microsoft.Reliability", "CA2000:Dispose objects before losing scope")]
    private BrowseImage GetImage(Size size)
    {
        if (_images.Count > 0)
        {
            BrowseImage returnValue = null;
            float value = 0;

            foreach (BrowseImage bitmap in _images)
            {
                if (bitmap != null)
                {
                    // The absolute value ranks a larger and a smaller image equally by distance;
                    // on a tie the earlier entry wins because the test is strictly less-than.
                    float sizeSuitability = Math.Abs(GetSizeSuitability(size, bitmap.Image.Size));
                    if (returnValue == null || sizeSuitability < value)
                    {
                        returnValue = bitmap;
                        value = sizeSuitability;
                    }
                }
            }

            if (returnValue != null)
            {
                if (size == returnValue.Image.Size)
                    return returnValue;

                // The resized copy inherits the transparent colour, so the later swap in the
                // public overload still finds the right pixels.
                return new BrowseImage(new Bitmap(returnValue.Image, size))
                {
                    TransparentColor = returnValue.TransparentColor
                };
            }
        }

        if (_icon != null)
        {
            return
                new BrowseImage(GetImageFromIcon(_icon, size))
                {
                    TransparentColor = _iconTransparentColor
                };
        }

        // With no images and no icon an empty bitmap of the wanted size is returned, so callers
        // always receive an image.
        return new BrowseImage(new Bitmap(size.Width, size.Height));
    }

    /// <summary>
    /// Gets the image from icon.
    /// </summary>
    /// <param name="icon">The icon.</param>
    /// <param name="size">The required image size.</param>
    /// <returns>Converted image.</returns>
    [NotNull]
    private static Bitmap GetImageFromIcon([NotNull] Icon icon, Size size)
    {
        return IconExtension.ToBitmap(icon, size);
    }

    /// <summary>
    /// Selects the suitable image.
    /// </summary>
    /// <param name="images">The available images.</param>
    /// <param name="allowedSize">The allowed size of the image.</param>
    /// <returns>The suitable image.</returns>
    [CanBeNull]
    [SuppressMessage("Microsoft.Design", "CA1062:Validate arguments of public methods", MessageId = "0")]
    public static Image SelectSuitableImage([NotNull] IEnumerable<Image> images, Size allowedSize)
    {
        Contract.Requires<ArgumentNullException>(images != null);

        Image bestMatch = null;
        float bestMatchValue = 0;

        foreach (Image candidateImage in images)
        {
            if (candidateImage != null)
            {
                float candidateValue = Math.Abs(GetSizeSuitability(allowedSize, candidateImage.Size));
                // An image of zero width distance beats all others; with nothing but null
                // candidates the result is null.
                if (bestMatch == null || candidateValue < bestMatchValue)
                {
                    bestMatch = candidateImage;
                    bestMatchValue = candidateValue;
                }
            }
        }
        return bestMatch;
    }
#endregion
}
}
