/*
 * Holds either a system icon or a list of bitmaps, each paired with a colour to treat as
 * transparent, and produces bitmaps of a requested size for drawing browse nodes. The public
 * GetImage takes the border off the requested size and asks GetImageInternal for a source. That
 * source is stretched when Scalable, and otherwise centred without stretching; it is then padded
 * with the border colour and its transparent colour is remapped. The icon is used only when no
 * bitmaps were added, both here and in ToIcon. Static helpers compare, fill, centre and overlay
 * bitmaps pixel by pixel.
 */
using System;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Drawing;
using System.Runtime.InteropServices;
using JetBrains.Annotations;
using BriviNex.BaseLib.Diagnostics;
using BriviNex.BaseLib.Drawing.Extensions;
using BriviNex.BaseLib.Extensions.Internal;
using BriviNex.BaseLib.Forms.Extensions;
using BriviNex.BaseLib.Testing;
using System.Linq;
using System.Collections.Generic;

namespace BriviNex.BaseLib.Forms.Browsing.Parts
{
    /// <summary>
    /// Represents an icon (system icon or image) for browsing.
    /// </summary>
    [Tester("BriviNex.UnitTestLib.Testers.DefaultCtorTester, BriviNex.UnitTestLib, Version=5.84.374.1, Culture=neutral, PublicKeyToken=c45dd07c296c13ff")]
    [ComVisible(false)]
    public class BrowseIcon
    {
        /// <summary>
        /// Null when the instance was built from bitmaps or with the default constructor; in that
        /// case only _images can supply a picture.
        /// </summary>
        [CanBeNull]
        private readonly Icon _icon;

        /// <summary>
        /// An icon border color.
        /// </summary>
        public Color BorderColor { get; set; } = Color.Transparent;

        /// <summary>
        /// When true the icon can be adapt to sizes.
        /// </summary>
        public bool Scalable { get; set; } = true;

        /// <summary>
        /// An icon surrounded color.
        /// </summary>
        public Color SurroundedColor { get; set; } = Color.Transparent;

        /// <summary>
        /// Pairs a bitmap with the colour that marks its see-through pixels; the bitmap is held by
        /// reference, not copied.
        /// </summary>
        private class BrowseImage
        {
            public BrowseImage(
                [NotNull] Bitmap image)
            {
                Image = image;
            }

            [NotNull]
            public Bitmap Image { get; }

            /// <summary>
            /// Public mutable field, filled by object initializers right after construction; stays
            /// Color.Transparent when none is given.
            /// </summary>
            public Color TransparentColor = Color.Transparent;

            [UsedImplicitly]
            private void ObjectInvariant()
            {
            }
        }

        /// <summary>
        /// Kept in insertion order, and the order matters: every selection loop replaces its best
        /// candidate only on a strictly smaller score, so on a tie the earlier image wins, and
        /// ToIcon uses the first one.
        /// </summary>
        [NotNull]
        [ItemNotNull]
        private readonly Collection<BrowseImage> _images = new Collection<BrowseImage>();

        /// <summary>
        /// Set only by the icon-plus-colour constructor; every BrowseImage rendered from _icon
        /// carries this colour.
        /// </summary>
        private readonly Color _iconTransparentColor = Color.Transparent;

        /// <summary>
        /// Initializes a new instance of the <see cref="BrowseIcon"/> class.
        /// </summary>
        public BrowseIcon()
        {
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="BrowseIcon"/> class with the specified icon.
        /// </summary>
        /// <param name="icon">The specified icon.</param>
        public BrowseIcon(
            [NotNull] Icon icon)
        {
            Always.RequiresNotNull(icon, nameof(icon));

            _icon = icon;
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="BrowseIcon"/> class with the specified icon and transparent color.
        /// </summary>
        /// <param name="icon">The specified icon.</param>
        /// <param name="transparentColor">The color to treat as transparent when drawing.</param>
        public BrowseIcon(
            [NotNull] Icon icon,
            Color transparentColor)
        {
            Always.RequiresNotNull(icon, nameof(icon));

            _icon = icon;
            _iconTransparentColor = transparentColor;
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="BrowseIcon"/> class with the specified image.
        /// </summary>
        /// <param name="image">The specified image.</param>
        public BrowseIcon(
            [NotNull] Bitmap image)
        {
            Always.RequiresNotNull(image, nameof(image));

            // The transparent colour comes from the GetTransparentColor extension when the bitmap
            // has at least one row; a zero-height bitmap falls back to white.
            var transparentColor = (image.Height >= 1) ? image.GetTransparentColor() : Color.White;
            // The caller's bitmap is stored as given, unlike the Image overloads below, which
            // store a copy; later changes to it show through here.
            AddImage(image, transparentColor);
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="BrowseIcon"/> class with the specified image and transparent color.
        /// </summary>
        /// <param name="image">The specified image.</param>
        /// <param name="transparentColor">The color to treat as transparent when drawing.</param>
        public BrowseIcon(
            [NotNull] Bitmap image,
            Color transparentColor)
        {
            Always.RequiresNotNull(image, nameof(image));

            AddImage(image, transparentColor);
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="BrowseIcon"/> class with the specified image.
        /// </summary>
        /// <param name="image">The specified image.</param>
        public BrowseIcon(
            [NotNull] Image image)
        {
            Always.RequiresNotNull(image, nameof(image));

            // Declared outside the try so the catch can dispose the copy if reading its
            // transparent colour or adding it throws; on success this instance keeps the copy.
            Bitmap clonedBitmap = null;
            try
            {
                // Copying into a Bitmap lets any Image type be used with the pixel-level code, and
                // keeps the caller's image out of _images.
                clonedBitmap = new Bitmap(image);

                var transparentColor = (clonedBitmap.Height >= 1) ? clonedBitmap.GetTransparentColor() : Color.White;
                AddImage(clonedBitmap, transparentColor);
            }
            catch (Exception)
            {
                clonedBitmap?.Dispose();
                throw;
            }
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="BrowseIcon"/> class with the specified image and transparent color.
        /// </summary>
        /// <param name="image">The specified image.</param>
        /// <param name="transparentColor">The color to treat as transparent when drawing.</param>
        public BrowseIcon(
            [NotNull] Image image,
            Color transparentColor)
        {
            Always.RequiresNotNull(image, nameof(image));

            Bitmap clonedBitmap = null;
            try
            {
                clonedBitmap = new Bitmap(image);
                AddImage(clonedBitmap, transparentColor);
            }
            catch (Exception)
            {
                clonedBitmap?.Dispose();
                throw;
            }
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="BrowseIcon"/> class with the specified images and transparent color.
        /// </summary>
        /// <param name="smallImage">The specified small image.</param>
        /// <param name="largeImage">The specified large image.</param>
        /// <param name="transparentColor">The color for both images to treat as transparent when drawing.</param>
        public BrowseIcon(
            [NotNull] Bitmap smallImage,
            [NotNull] Bitmap largeImage,
            Color transparentColor)
        {
            Always.RequiresNotNull(smallImage, nameof(smallImage));
            Always.RequiresNotNull(largeImage, nameof(largeImage));

            // The small image is added first, so it wins whenever both images score the same.
            AddImage(smallImage, transparentColor);
            AddImage(largeImage, transparentColor);
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="BrowseIcon"/> class with the specified images and transparent color.
        /// </summary>
        /// <param name="smallImage">The specified small image.</param>
        /// <param name="smallImageTransparentColor">The color for the small image to treat as transparent when drawing.</param>
        /// <param name="largeImage">The specified large image.</param>
        /// <param name="largeImageTransparentColor">The color for the large image to treat as transparent when drawing.</param>
        public BrowseIcon(
            [NotNull] Bitmap smallImage,
            Color smallImageTransparentColor,
            [NotNull] Bitmap largeImage,
            Color largeImageTransparentColor)
        {
            Always.RequiresNotNull(smallImage, nameof(smallImage));
            Always.RequiresNotNull(largeImage, nameof(largeImage));

            AddImage(smallImage, smallImageTransparentColor);
            AddImage(largeImage, largeImageTransparentColor);
        }

        /// <summary>
        /// Gets or sets the border thickness.
        /// </summary>
        /// <value> The border thickness.</value>
        public int BorderThickness { get; set; }

        /// <summary>
        /// Appends without checking for duplicates; a duplicate only adds an equally scored
        /// candidate, and the earlier copy keeps winning ties.
        /// </summary>
        public void AddImage(
            [NotNull] Bitmap image, Color transparentColor)
        {
            Always.RequiresNotNull(image, nameof(image));
            _images.Add(new BrowseImage(image) { TransparentColor = transparentColor });
        }

        [NotNull]
        public static Bitmap ConvertByteToBitmap(
            [NotNull] byte[] image)
        {
            Always.RequiresNotNull(image, nameof(image));
            
            // The Bitmap type converter decodes the encoded bytes into an image; a null result is
            // turned into an InvalidOperationException with an error id.
            var bitmap = (Bitmap)TypeDescriptor.GetConverter(typeof(Bitmap)).ConvertFrom(image);
            if (bitmap == null)
            {
                throw new InvalidOperationException(BrowseNodesControl.GetMessage(null, BrowseNodesTextId.ErrInvalidBrowseIconImageConversion))
                    .SetErrorId("BriviNex.{5BEDD5B9}");
            }

            // The caller receives a fresh Bitmap copied from the decoded one.
            return new Bitmap(bitmap);
        }

        /// <summary>
        /// Converts <see cref="BrowseIcon"/> to <see cref="Icon"/>.
        /// </summary>
        [CanBeNull]
        public Icon ToIcon()
        {
            // The loop returns on its first pass, so only the first added image is converted by
            // the ToIcon extension; the stored icon is returned only when there are no images, and
            // null when there is neither.
            foreach (var bitmap in _images)
            {
                return bitmap.Image.ToIcon();
            }

            return _icon;
        }

        /// <summary>
        /// Returns a new bitmap the caller owns. Pixels matching the source's transparent colour
        /// are repainted: for a source whose transparent colour is magenta and a request for white,
        /// every magenta pixel becomes white.
        /// </summary>
        [NotNull]
        public Bitmap GetImage(
            Color transparentColor, 
            Size size)
        {
            var image = GetImage(size);
            // The copy is needed because GetImageInternal can return the stored BrowseImage itself
            // on an exact size match, and ConvertColor must not alter a stored bitmap.
            var result = new Bitmap(image.Image);

            if (transparentColor != image.TransparentColor)
            {
                ConvertColor(result, image.TransparentColor, transparentColor);
            }

            return result;
        }

        [NotNull]
        private BrowseImage GetImage(
            Size size)
        {
            // With no border, or a negative thickness, the whole requested size goes to the source
            // lookup.
            if (BorderThickness <= 0)
            {
                return GetImageInternal(size);
            }

            // The border is taken from both sides: a 20x16 request with thickness 2 leaves 16x12,
            // clamped to 0 when the border is wider than half the size. GetCenterImage then places
            // the 16x12 image at (2,2) on a 20x16 canvas filled with BorderColor.
            var width = size.Width - BorderThickness - BorderThickness;
            if (width < 0) { width = 0; }

            var height = size.Height - BorderThickness - BorderThickness;
            if (height < 0) { height = 0; }

            var sizeWithoutBorder = new Size(width, height);
            return GetCenterImage(GetImageInternal(sizeWithoutBorder), size, BorderColor);
        }

        [NotNull]
        private BrowseImage GetImageInternal(
            Size sizeWithoutBorder)
        {
            // Scalable: picks the image whose width is nearest the target in either direction,
            // then stretches it to both target dimensions with no regard for aspect ratio. For a
            // target width of 24 and images 16 and 32 wide, both score 8, so the first added wins.
            if (Scalable)
            {
                if (_images.Count > 0)
                {
                    // A starting score of 0 is harmless because the null check always takes the
                    // first image.
                    BrowseImage bestBrowseImage = null;
                    var bestSuitability = 0.0f;

                    foreach (var browseImage in _images)
                    {
                        var imageSize = browseImage.Image.Size;
                        var rawSuitability = GetSizeSuitability(sizeWithoutBorder, imageSize);
                        var suitability = Math.Abs(rawSuitability);

                        if ((bestBrowseImage == null) || (suitability < bestSuitability))
                        {
                            bestBrowseImage = browseImage;
                            bestSuitability = suitability;
                        }
                    }

                    if (bestBrowseImage != null)
                    {
                        // An exact size match returns the stored BrowseImage itself, not a copy; a
                        // width match alone still gets resized when the height differs.
                        if (sizeWithoutBorder == bestBrowseImage.Image.Size)
                        {
                            return bestBrowseImage;
                        }

                        return new BrowseImage(new Bitmap(bestBrowseImage.Image, sizeWithoutBorder))
                            { TransparentColor = bestBrowseImage.TransparentColor };
                    }
                }

                // Reached only when _images is empty, since with any image the loop above has
                // already returned.
                if (_icon != null)
                {
                    return new BrowseImage(GetImageFromIcon(_icon, sizeWithoutBorder)) 
                        { TransparentColor = _iconTransparentColor };
                }
            }
            else
            {
                // Non-scalable: images are never stretched. The first pass looks only at images no
                // wider than the target (score at least 0) and picks the widest. A target of 20
                // with images 16, 24 and 32 wide picks 16 (score 4), centred at x offset 2 on a
                // canvas filled with SurroundedColor.
                if (_images.Count > 0)
                {
                    BrowseImage bestBrowseImage = null;
                    var bestSuitability = 0.0f;

                    foreach (var browseImage in _images)
                    {
                        var imageSize = browseImage.Image.Size;
                        var suitability = GetSizeSuitability(sizeWithoutBorder, imageSize);

                        if (suitability >= 0.0)
                        {
                            if ((bestBrowseImage == null) || (suitability < bestSuitability))
                            {
                                bestBrowseImage = browseImage;
                                bestSuitability = suitability;
                            }
                        }
                    }

                    if (bestBrowseImage != null)
                    {
                        if (sizeWithoutBorder == bestBrowseImage.Image.Size)
                        {
                            return bestBrowseImage;
                        }

                        return GetCenterImage(bestBrowseImage, sizeWithoutBorder, SurroundedColor);
                    }

                    // Reached only when every image is wider than the target. Negating the score
                    // picks the narrowest: for a target of 16 with images 24 and 32 wide, 24 wins
                    // (score 8). GetCenterImage clamps its offset to 0 and MergeImage clips the
                    // right 8 columns.
                    bestSuitability = 0.0f;

                    foreach (var browseImage in _images)
                    {
                        var imageSize = browseImage.Image.Size;
                        var suitability = -GetSizeSuitability(sizeWithoutBorder, imageSize);

                        if (suitability > 0.0)
                        {
                            if ((bestBrowseImage == null) || (suitability < bestSuitability))
                            {
                                bestBrowseImage = browseImage;
                                bestSuitability = suitability;
                            }
                        }
                    }

                    if (bestBrowseImage != null)
                    {
                        if (sizeWithoutBorder == bestBrowseImage.Image.Size)
                        {
                            return bestBrowseImage;
                        }

                        return GetCenterImage(bestBrowseImage, sizeWithoutBorder, SurroundedColor);
                    }
                }


                // Runs only when there are no images. The icon's reported sizes are ranked by the
                // same two passes. The bitmap itself is always rendered at sizeWithoutBorder; the
                // chosen size only decides whether the result is passed through GetCenterImage.
                if (_icon != null)
                {
                    var sizes = _icon.GetSizes();
                    var suitableSize = Size.Empty;
                    var suitability = 0.0f;

                    foreach (var size in sizes)
                    {
                        var iconSuitability = GetSizeSuitability(sizeWithoutBorder, size);

                        if (iconSuitability >= 0.0)
                        {
                            if (suitableSize.IsEmpty || (iconSuitability < suitability))
                            {
                                suitableSize = size;
                                suitability = iconSuitability;
                            }
                        }
                    }

                    if (!suitableSize.IsEmpty)
                    {
                        var suitableImage = new BrowseImage(GetImageFromIcon(_icon, sizeWithoutBorder)) { TransparentColor = _iconTransparentColor };

                        if (sizeWithoutBorder == suitableSize)
                        {
                            return suitableImage;
                        }

                        return GetCenterImage(suitableImage, sizeWithoutBorder, SurroundedColor);
                    }

                    suitability = 0.0f;
                    // suitableSize is still empty here, because the first pass found no size no
                    // wider than the target.
                    foreach (var size in sizes)
                    {
                        var iconSuitability = -GetSizeSuitability(sizeWithoutBorder, size);

                        if (iconSuitability > 0.0)
                        {
                            if (suitableSize.IsEmpty || (iconSuitability < suitability))
                            {
                                suitableSize = size;
                                suitability = iconSuitability;
                            }
                        }
                    }

                    if (!suitableSize.IsEmpty)
                    {
                        return GetCenterImage(new BrowseImage(GetImageFromIcon(_icon, sizeWithoutBorder))
                            { TransparentColor = _iconTransparentColor }, sizeWithoutBorder, SurroundedColor);
                    }

                    // Reached when no size was chosen, for example when GetSizes reports none.
                    return new BrowseImage(GetImageFromIcon(_icon, sizeWithoutBorder))
                        { TransparentColor = _iconTransparentColor };
                }
            }

            // Used when there are neither images nor an icon: a blank bitmap of the target size,
            // whose new pixels are fully transparent black, with the default transparent colour.
            return new BrowseImage(new Bitmap(sizeWithoutBorder.Width, sizeWithoutBorder.Height));
        }

        /// <summary>
        /// Replaces matching pixels in place using GetPixel and SetPixel, so the cost grows with
        /// the pixel count. A null image, or identical old and new colours, leaves everything
        /// unchanged.
        /// </summary>
        public static void ConvertColor(
            [CanBeNull] Bitmap image,
            Color originalColor,
            Color newColor)
        {
            if (image == null) { return; }
            if (originalColor == newColor) { return; }

            for (int y = 0; y < image.Height; y++)
            {
                for (int x = 0; x < image.Width; x++)
                {
                    var pixelColor = image.GetPixel(x, y);

                    if (CompareColor24(pixelColor, originalColor))
                    {
                        image.SetPixel(x, y, newColor);
                    }
                }
            }
        }

        /// <summary>
        /// Compares all four channels by value, so a named colour equals a FromArgb colour with the
        /// same ARGB; Color's own equality also compares name and known-colour state.
        /// </summary>
        public static bool CompareColor24(Color color1, Color color2)
        {
            if (color1.A != color2.A) { return false; }
            if (color1.R != color2.R) { return false; }
            if (color1.G != color2.G) { return false; }
            if (color1.B != color2.B) { return false; }
            return true;
        }

        /// <summary>
        /// Builds a 32-bit ARGB bitmap and sets every pixel one by one, so alpha in the fill colour
        /// is kept.
        /// </summary>
        [NotNull]
        public static Bitmap CreateImage(Size size, Color color)
        {
            var result = new Bitmap(size.Width, size.Height, System.Drawing.Imaging.PixelFormat.Format32bppArgb);

            for (int y = 0; y < result.Height; y++)
            {
                for (int x = 0; x < result.Width; x++)
                {
                    result.SetPixel(x, y, color);
                }
            }

            return result;
        }

        /// <summary>
        /// Pairs icons and rectangles by index up to the shorter sequence: with 3 icons and 2
        /// rectangles, only the first two icons are drawn. Null icons leave their area untouched.
        /// Each ElementAt walks the sequence again, so a lazy sequence is re-run for each index.
        /// </summary>
        public static void MergeImages(
            [NotNull] Bitmap baseImage,
            [NotNull] IEnumerable<BrowseIcon> topIcons,
            Color transparentColor,
            [NotNull] IEnumerable<Rectangle> iconLayout)
        {
            Always.RequiresNotNull(baseImage, nameof(baseImage));
            Always.RequiresNotNull(topIcons, nameof(topIcons));
            Always.RequiresNotNull(iconLayout, nameof(iconLayout));

            var count = Math.Min(topIcons.Count(), iconLayout.Count());
            for (int i = 0; i < count; i++)
            {
                var topIcon = topIcons.ElementAt(i);
                if (topIcon != null)
                {
                    var imageArea = iconLayout.ElementAt(i);
                    // Each icon is rendered at its rectangle's size, with its transparent pixels
                    // recoloured to transparentColor, so MergeImage then skips exactly those
                    // pixels.
                    var image = topIcon.GetImage(transparentColor, imageArea.Size);

                    MergeImage(baseImage, image, transparentColor, imageArea);
                }
            }
        }

        [CanBeNull]
        public static Image CreateMergedImage(
            [CanBeNull] Image baseImage,
            [CanBeNull] Image topImage,
            Color transparentColor)
        {
            // By default the top image is drawn at the origin at its own size; a null top image
            // gives a 0x0 area, which the overload never uses because it returns a copy of the
            // base.
            return CreateMergedImage(baseImage, topImage, transparentColor, new Rectangle(0, 0, topImage?.Width ?? 0, topImage?.Height ?? 0));
        }

        [CanBeNull]
        public static Image CreateMergedImage(
            [CanBeNull] Image baseImage,
            [CanBeNull] Image topImage,
            Color transparentColor,
            Rectangle topImageArea)
        {
            // With both images null the result is null; with one null it is a copy of the other,
            // so any non-null result is a new bitmap owned by the caller.
            if (baseImage == null)
            {
                if (topImage == null)
                {
                    return null;
                }

                return new Bitmap(topImage);
            }
            if (topImage == null)
            {
                return new Bitmap(baseImage);
            }

            Bitmap resultImage = null;
            try
            {
                // The merge runs on a copy, so baseImage is never changed; if the merge throws,
                // the copy is disposed and the exception rethrown.
                resultImage = new Bitmap(baseImage);

                MergeImage(resultImage, topImage, transparentColor, topImageArea);
            }
            catch (Exception)
            {
                resultImage?.Dispose();
                throw;
            }

            return resultImage;
        }

        /// <summary>
        /// Draws topImage into baseImage in place, scaling it to the area's size when the sizes
        /// differ. Pixels equal to transparentColor or to all-zero ARGB are skipped; all others
        /// overwrite the base with no alpha blending. Drawing is clipped to the base: an area of
        /// (-3,2,10,10) on an 8x8 base writes columns 0-6 and rows 2-7, reading top pixels at x+3,
        /// y-2.
        /// </summary>
        public static void MergeImage(
            [NotNull] Bitmap baseImage,
            [NotNull] Image topImage,
            Color transparentColor,
            Rectangle topImageArea)
        {
            Always.RequiresNotNull(baseImage, nameof(baseImage));
            Always.RequiresNotNull(topImage, nameof(topImage));

            Bitmap drawedTopImage = null;
            // Only the exact 0,0,0,0 value counts as empty; other pixels with zero alpha are still
            // copied.
            var emptyColor = Color.FromArgb(0, 0, 0, 0);

            try
            {
                var imageSizeToDraw = topImageArea.Size;
                // A copy is made even when the sizes match, so the finally block only ever
                // disposes this method's own bitmap.
                drawedTopImage = topImage.Size == imageSizeToDraw ? new Bitmap(topImage) : new Bitmap(topImage, imageSizeToDraw);

                var topX = Math.Max(topImageArea.Y, 0);
                // topX and bottomX bound rows: from the area's top, or 0, up to the base height or
                // the area's bottom, whichever is lower.
                var bottomX = Math.Min(baseImage.Height, topImageArea.Y + imageSizeToDraw.Height);
                for (int y = topX; y < bottomX; y++)
                {
                    var leftX = Math.Max(topImageArea.X, 0);
                    var rightX = Math.Min(baseImage.Width, topImageArea.X + imageSizeToDraw.Width);

                    for (int x = leftX; x < rightX; x++)
                    {
                        var topPixel = drawedTopImage.GetPixel(x - topImageArea.X, y - topImageArea.Y);

                        if (!CompareColor24(topPixel, transparentColor) && !CompareColor24(topPixel, emptyColor))
                        {
                            baseImage.SetPixel(x, y, topPixel);
                        }
                    }
                }
            }
            finally
            {
                drawedTopImage?.Dispose();
            }
        }

        /// <summary>
        /// Only the width counts; height is ignored. Positive when the image is narrower, zero at
        /// equal width, negative when wider: an allowed width of 32 gives 8 for a 24-wide image and
        /// -16 for a 48-wide one. Callers treat a smaller absolute or sign-filtered score as
        /// better.
        /// </summary>
        public static float GetSizeSuitability(Size allowedSize, Size size)
        {
            return allowedSize.Width - size.Width;
        }

        [NotNull]
        private static Bitmap GetImageFromIcon([NotNull] Icon icon, Size size)
        {
            // Rendering at the requested size is left to the ToBitmap(Size) extension on Icon.
            return icon.ToBitmap(size);
        }

        /// <summary>
        /// Uses the same nearest-width rule as the scalable path over any images, skipping nulls
        /// and returning null when none remain. For an allowed width of 20 with images 16 and 24
        /// wide, both score 4 and the earlier one is returned.
        /// </summary>
        [CanBeNull]
        public static Image SelectSuitableImage(
            [NotNull] IEnumerable<Image> images,
            Size allowedSize)
        {
            Always.RequiresNotNull(images, nameof(images));

            Image bestImage = null;
            var bestSuitability = 0.0f;

            foreach (var image in images)
            {
                if (image != null)
                {
                    var imageSize = image.Size;
                    var rawSuitability = GetSizeSuitability(allowedSize, imageSize);
                    var suitability = Math.Abs(rawSuitability);

                    if ((bestImage == null) || (suitability < bestSuitability))
                    {
                        bestImage = image;
                        bestSuitability = suitability;
                    }
                }
            }

            return bestImage;
        }

        /// <summary>
        /// Creates a canvas of the target size and places the image in its centre with integer
        /// division: an 11x11 image on 16x16 sits at (2,2), leaving 3 pixels right and below. The
        /// offset is clamped at 0, so an oversized image is clipped at the right and bottom. The
        /// result keeps the source's transparent colour.
        /// </summary>
        [NotNull]
        private static BrowseImage GetCenterImage(
            [NotNull] BrowseImage browseImage, 
            Size size,
            Color surroundedColor)
        {
            var transparentColor = surroundedColor;
            // This uses Color equality, so only Color.Transparent itself falls back to the image's
            // transparent colour; a zero-alpha colour made by FromArgb is used as the fill as
            // given.
            if (transparentColor == Color.Transparent)
            {
                transparentColor = browseImage.TransparentColor;
            }

            var resultImage = CreateImage(size, transparentColor);
            var point = new Rectangle(Math.Max(0, (size.Width - browseImage.Image.Size.Width) / 2),
                                      Math.Max(0, (size.Height - browseImage.Image.Size.Height) / 2),
                                      browseImage.Image.Width, browseImage.Image.Height);

            // Pixels matching the image's transparent colour are skipped and keep the canvas fill;
            // when that fill is the same colour, they stay transparent for later recolouring.
            MergeImage(resultImage, browseImage.Image, browseImage.TransparentColor, point);
            return new BrowseImage(resultImage) { TransparentColor = browseImage.TransparentColor };
        }

        /// <summary>
        /// Converts the specified <see cref="Icon"/> to <see cref="BrowseIcon"/>.
        /// </summary>
        /// <param name="icon">The specified icon.</param>
        /// <returns>Converted <see cref="BrowseIcon"/>.</returns>
        [NotNull]
        public static implicit operator BrowseIcon([NotNull] Icon icon)
        {
            // Lets an Icon be passed wherever a BrowseIcon is expected; a null icon is rejected
            // here, not turned into an empty BrowseIcon.
            Always.RequiresNotNull(icon, nameof(icon));

            return new BrowseIcon(icon);
        }

        [UsedImplicitly]
        private void ObjectInvariant()
        {
        }
    }
}
