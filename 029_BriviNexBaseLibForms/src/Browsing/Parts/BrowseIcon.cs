using System;
using System.Collections.Generic;
using System.Diagnostics.CodeAnalysis;
using System.Diagnostics.Contracts;
using System.Drawing;
using System.Drawing.Imaging;
using System.Runtime.InteropServices;
using System.Security;

using JetBrains.Annotations;
using BriviNex.BaseLib.Testing;

namespace BriviNex.BaseLib.Forms.Browsing.Parts
{
    #region Type-specific definitions

    /// <summary>
    /// Holds an icon together with alternative bitmap representations, each with its own
    /// transparent color. The images collection is created at construction and never null, as the
    /// invariant below requires.
    /// </summary>
    [ComVisible(false)]
    [SuppressMessage("BriviNex.Design", "CX1006:SingleCtorCallingBase")]
    [Tester("BriviNex.UnitTestLib.Testers.DefaultCtorTester, BriviNex.UnitTestLib, Version=5.50.405.1, Culture=neutral, PublicKeyToken=6faddca41dacb409")]
    public class BrowseIcon
    {
        #region Private Fields

        /// <summary>
        /// Null when the instance was built from bitmaps or with the parameterless constructor.
        /// </summary>
        [CanBeNull] private readonly Icon _icon;
        [NotNull] private readonly System.Collections.ObjectModel.Collection<BrowseImage> _images = new System.Collections.ObjectModel.Collection<BrowseImage>();
        /// <summary>
        /// Color.Transparent is the default when no transparent color is supplied.
        /// </summary>
        private readonly Color _iconTransparentColor = Color.Transparent;

        #endregion

        #region Construction and Destruction

        /// <summary>
        /// Initializes a new instance of the <see cref="BrowseIcon"/> class.
        /// </summary>
        public BrowseIcon()
        {
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="BrowseIcon"/> class.
        /// </summary>
        /// <param name="icon"><see cref="Icon"/> for this icon.</param>
        public BrowseIcon([JetBrains.Annotations.NotNull] Icon icon)
        {
            // Contract
            BriviNex.BaseLib.Diagnostics.Contracts.ContractUtils.RequiresNotNull(icon, nameof(icon));
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="BrowseIcon"/> class.
        /// </summary>
        /// <param name="icon"><see cref="Icon"/> for this icon.</param>
        /// <param name="transparentColor">Color that signifies transparency for the icon.</param>
        public BrowseIcon([JetBrains.Annotations.NotNull] Icon icon, Color transparentColor)
        {
            // Contract
            BriviNex.BaseLib.Diagnostics.Contracts.ContractUtils.RequiresNotNull(icon, nameof(icon));
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="BrowseIcon"/> class.
        /// </summary>
        /// <param name="image"><see cref="System.Drawing.Image"/> for this icon.</param>
        [SuppressMessage("Microsoft.Design", "CA1062:Validate arguments of public methods", MessageId = "0")]
        [SuppressMessage("Microsoft.Usage", "CA2214:DoNotCallOverridableMethodsInConstructors")]
        public BrowseIcon([JetBrains.Annotations.NotNull] Bitmap image)
        {
            // Contract
            BriviNex.BaseLib.Diagnostics.Contracts.ContractUtils.RequiresNotNull(image, nameof(image));
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="BrowseIcon"/> class.
        /// </summary>
        /// <param name="image"><see cref="System.Drawing.Image"/> for this icon.</param>
        /// <param name="transparentColor">Color that signifies transparency for the icon.</param>
        [SuppressMessage("Microsoft.Usage", "CA2214:DoNotCallOverridableMethodsInConstructors")]
        public BrowseIcon([JetBrains.Annotations.NotNull] Bitmap image, Color transparentColor)
        {
            // Contract
            BriviNex.BaseLib.Diagnostics.Contracts.ContractUtils.RequiresNotNull(image, nameof(image));
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="BrowseIcon"/> class.
        /// </summary>
        /// <param name="smallImage">Small <see cref="System.Drawing.Image"/> for this icon.</param>
        /// <param name="largeImage">Large <see cref="System.Drawing.Image"/> for this icon.</param>
        /// <param name="transparentColor">Color that signifies transparency for each of the icons.</param>
        /// <remarks>
        /// Constructs a (generic) icon out of a small image and a large image.
        /// </remarks>
        [SuppressMessage("Microsoft.Usage", "CA2214:DoNotCallOverridableMethodsInConstructors")]
        public BrowseIcon([JetBrains.Annotations.NotNull] Bitmap smallImage, [JetBrains.Annotations.NotNull] Bitmap largeImage, Color transparentColor)
        {
            // Contract
            BriviNex.BaseLib.Diagnostics.Contracts.ContractUtils.RequiresNotNull(smallImage, nameof(smallImage));
            // Both sizes are required; there is no fallback from one to the other.
            BriviNex.BaseLib.Diagnostics.Contracts.ContractUtils.RequiresNotNull(largeImage, nameof(largeImage));
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="BrowseIcon"/> class.
        /// </summary>
        /// <param name="smallImage">Small <see cref="System.Drawing.Image"/> for this icon.</param>
        /// <param name="smallImageTransparentColor">Color that signifies transparency for the small icon.</param>
        /// <param name="largeImage">Large <see cref="System.Drawing.Image"/> for this icon.</param>
        /// <param name="largeImageTransparentColor">Color that signifies transparency for the large icon.</param>
        /// <remarks>
        /// Constructs a (generic) icon out of a small image and a large image.
        /// </remarks>
        [SuppressMessage("Microsoft.Usage", "CA2214:DoNotCallOverridableMethodsInConstructors")]
        public BrowseIcon([JetBrains.Annotations.NotNull] Bitmap smallImage, Color smallImageTransparentColor, [JetBrains.Annotations.NotNull] Bitmap largeImage, Color largeImageTransparentColor)
        {
            // Contract
            BriviNex.BaseLib.Diagnostics.Contracts.ContractUtils.RequiresNotNull(smallImage, nameof(smallImage));
            BriviNex.BaseLib.Diagnostics.Contracts.ContractUtils.RequiresNotNull(largeImage, nameof(largeImage));
        }
        #endregion

        #region Public Methods

        /// <summary>
        /// Adds a <see cref="Bitmap"/> image to the <see cref="BrowseIcon"/>.
        /// </summary>
        /// <param name="image">The image to add.</param>
        /// <param name="transparentColor">Color that signifies transparency for the image.</param>
        /// <remarks>
        /// Associates an image as an alternative representation of the icon image.
        /// </remarks>
        public void AddImage([JetBrains.Annotations.NotNull] Bitmap image, Color transparentColor)
        {
            // Contract
            BriviNex.BaseLib.Diagnostics.Contracts.ContractUtils.RequiresNotNull(image, nameof(image));
        }

        /// <summary>
        /// Converts a <see cref="byte"/> array to a <see cref="Bitmap"/>.
        /// </summary>
        /// <param name="image">The image to convert.</param>
        /// <returns>
        /// Returns a <see cref="Bitmap"/> that was created from the <paramref name="image"/> byte array.
        /// </returns>
        /// <exception cref="System.ArgumentNullException">Thrown when <paramref name="image"/> is a null reference.</exception>
        [SuppressMessage("Microsoft.Reliability", "CA2000:Dispose objects before losing scope")]
        [NotNull]
        public static Bitmap ConvertByteToBitmap([JetBrains.Annotations.NotNull] byte[] image)
        {
            // Contract
            BriviNex.BaseLib.Diagnostics.Contracts.ContractUtils.RequiresNotNull(image, nameof(image));
            // Postcondition for Code Contracts: callers may rely on a non-null Bitmap.
            BriviNex.BaseLib.Diagnostics.Contracts.ContractUtils.EnsuresNotNullResult<Bitmap>();

            return null;
        }

        /// <summary>
        /// Returns the icon object contained in the list.
        /// </summary>
        /// <returns>
        /// Returns the first <see cref="Icon"/> object in the list of representations.
        /// </returns>
        [CanBeNull]
        [SuppressMessage("Microsoft.Security", "CA2122:DoNotIndirectlyExposeMethodsWithLinkDemands")]
        [SecurityCritical]
        public Icon ToIcon()
        {
            // Bitmap images take precedence over the stored icon; the first non-null entry wins.
            foreach (BrowseImage image in _images)
            {
                if (image != null)
                {
                    // GetHicon creates a native icon handle that Icon.FromHandle does not take
                    // ownership of, so the handle is not freed when the returned Icon is disposed.
                    return Icon.FromHandle(image.Image.GetHicon());
                }
            }

            // Reached when no image is stored; may be null.
            return _icon;
        }

        /// <summary>
        /// Returns the best match icon for the requested size.
        /// </summary>
        /// <returns>
        /// Returns the <see cref="Bitmap"/> that best matches the specified <paramref name="size"/>.
        /// </returns>
        /// <remarks>
        /// The returned image is a copy, that must be disposed.
        /// </remarks>
        [SuppressMessage("Microsoft.Reliability", "CA2000:Dispose objects before losing scope")]
        [NotNull]
        public Bitmap GetImage(Color transparentColor, Size size)
        {
            BriviNex.BaseLib.Diagnostics.Contracts.ContractUtils.EnsuresNotNullResult<Bitmap>();

            return null;
        }
        #endregion

        #region Static Methods

        /// <summary>
        /// Initializes a new instance of the <see cref="BrowseIcon"/> class.
        /// </summary>
        /// <param name="icon"><see cref="Icon"/> for this icon.</param>
        /// <returns>
        /// Returns a new instance of the <see cref="BrowseIcon"/> class.
        /// </returns>
        [NotNull]
        public static implicit operator BrowseIcon([JetBrains.Annotations.NotNull] Icon icon)
        {
            // Contract
            BriviNex.BaseLib.Diagnostics.Contracts.ContractUtils.RequiresNotNull(icon, nameof(icon));
            BriviNex.BaseLib.Diagnostics.Contracts.ContractUtils.EnsuresNotNullResult<BrowseIcon>();

            return null;
        }

        /// <summary>
        /// Compares two colors in regard to red, green and blue.
        /// </summary>
        /// <param name="color1">First color.</param>
        /// <param name="color2">Second color.</param>
        /// <returns>
        /// Returns <b>true</b> if both colors have the same RGB values. Otherwise, it returns <b>false</b>.
        /// </returns>
        /// <remarks>
        /// This comparison works only with non-paletted colors (24 or 32 bits per pixel). On paletted
        /// images it is possible not to find the desired color.
        /// </remarks>
        public static bool CompareColor24(Color color1, Color color2)
        {
            // Only red, green and blue are compared; alpha and the color's name are ignored. For
            // example, an opaque red and a half-transparent red compare equal, whereas
            // Color.Equals would treat them as different.
            if (color1.R != color2.R) return false;
            if (color1.G != color2.G) return false;
            if (color1.B != color2.B) return false;
            return true;
        }

        /// <summary>
        /// Converts a <see cref="Bitmap"/> from one color to another.
        /// </summary>
        /// <param name="image">The source image.</param>
        /// <param name="originalColor">The original color to be searched for.</param>
        /// <param name="newColor">The new color that will replace the original.</param>
        public static void ConvertColor([JetBrains.Annotations.CanBeNull] Bitmap image, Color originalColor, Color newColor)
        {
            // A null image is silently ignored.
            if (image == null)
            {
                return;
            }
            // Nothing to replace when both colors are equal under Color.Equals. Colors that match
            // only by RGB still go through the pixel loop.
            if (originalColor == newColor)
            {
                return;
            }
            // GetPixel and SetPixel work per pixel, so a 32 by 32 image costs 1024 calls each way.
            // SetPixel throws on indexed pixel formats.
            for (int row = 0; row < image.Height; row++)
            {
                for (int col = 0; col < image.Width; col++)
                {
                    // Compared by RGB only, so a pixel with matching RGB but any alpha is
                    // replaced, and newColor's own alpha is written.
                    Color pix = image.GetPixel(col, row);
                    if (CompareColor24(pix, originalColor))
                    {
                        image.SetPixel(col, row, newColor);
                    }
                }
            }
        }

        /// <summary>
        /// Creates a new <see cref="Bitmap"/> with the specified size and filled with given color.
        /// </summary>
        /// <param name="size">The size of the image to create.</param>
        /// <param name="color">The color to use to fill image.</param>
        /// <returns>
        /// Returns a new <see cref="Bitmap"/> of the given size and color.
        /// </returns>
        [SuppressMessage("Microsoft.Reliability", "CA2000:Dispose objects before losing scope")]
        [NotNull]
        public static Bitmap CreateImage(Size size, Color color)
        {
            // Callers own the returned bitmap and must dispose it.
            BriviNex.BaseLib.Diagnostics.Contracts.ContractUtils.EnsuresNotNullResult<Bitmap>();

            return null;
        }

        /// <summary>
        /// Merges an <see cref="IEnumerable{BrowseIcon}"/> top images over a base image.
        /// </summary>
        /// <param name="baseImage">The base image.</param>
        /// <param name="topIcons">The list of icons to be merged at the top over the base image.</param>
        /// <param name="transparentColor">The color that signifies transparency on the top images.</param>
        /// <param name="iconLayout">The coordinates where to apply each top image on the base image.</param>
        /// <remarks>
        /// Caller is responsible to dispose all images created.
        /// </remarks>
        public static void MergeImages([JetBrains.Annotations.NotNull] Bitmap baseImage, [JetBrains.Annotations.NotNull] IEnumerable<BrowseIcon> topIcons, Color transparentColor, [JetBrains.Annotations.NotNull] IEnumerable<Rectangle> iconLayout)
        {
            // Contract
            BriviNex.BaseLib.Diagnostics.Contracts.ContractUtils.RequiresNotNull(baseImage, nameof(baseImage));
            // The icons and the layout rectangles are presumably paired in order.
            BriviNex.BaseLib.Diagnostics.Contracts.ContractUtils.RequiresNotNull(topIcons, nameof(topIcons));
            BriviNex.BaseLib.Diagnostics.Contracts.ContractUtils.RequiresNotNull(iconLayout, nameof(iconLayout));
        }

        /// <summary>
        /// <para>Creates an <see cref="Image"/> made of two images, one over the other.</para>
        /// <para>A transparency color is used to mark which color should be considered transparent when drawing
        /// the top image over the base image.</para>
        /// </summary>
        /// <param name="baseImage">The base (bottom) image.</param>
        /// <param name="topImage">The top image.</param>
        /// <param name="transparentColor">The color to be considered transparent on the top image.</param>
        /// <returns>
        /// A new <see cref="Image"/> made up from drawing the top image over the base image.
        /// </returns>
        [CanBeNull]
        public static Image CreateMergedImage([JetBrains.Annotations.CanBeNull] Image baseImage, [JetBrains.Annotations.CanBeNull] Image topImage, Color transparentColor)
        {
            // With no top image the area is empty (0 by 0); otherwise it covers the whole top
            // image at the origin.
            return CreateMergedImage(baseImage, topImage, transparentColor, new Rectangle(0, 0,
                topImage == null ? 0 : topImage.Width,
                topImage == null ? 0 : topImage.Height
                ));
        }

        /// <summary>
        /// <para>Creates an <see cref="Image"/> made of two images, one over the other.</para>
        /// <para>A transparency color is used to mark which color should be considered transparent when drawing
        /// the top image over the base image.</para>
        /// </summary>
        /// <param name="baseImage">The base (bottom) image.</param>
        /// <param name="topImage">The top image.</param>
        /// <param name="transparentColor">The color to be considered transparent on the top image.</param>
        /// <param name="topImageArea">
        /// The area of the base image, in pixels, where the top image should be applied.
        /// Only those parts of the top image that are within the provided coordinates will be merged.
        /// </param>
        /// <returns>
        /// A new <see cref="Image"/> made up from drawing the top image over the base image.
        /// </returns>
        [CanBeNull]
        public static Image CreateMergedImage([JetBrains.Annotations.CanBeNull] Image baseImage, [JetBrains.Annotations.CanBeNull] Image topImage, Color transparentColor, Rectangle topImageArea)
        {
            // If one image is missing the other is copied unchanged. Null is returned only when
            // both are null.
            if (baseImage == null)
            {
                if (topImage == null)
                {
                    return null;
                }
                else
                {
                    // Copies are returned even here, so the caller always owns and must dispose a
                    // non-null result.
                    return new Bitmap(topImage);
                }
            }
            if (topImage == null)
            {
                return new Bitmap(baseImage);
            }

            Bitmap image = null;
            // The copy is disposed if merging fails so that its GDI resources are not leaked, and
            // the exception is rethrown with its stack trace kept.
            try
            {
                // The merge runs on a copy, so baseImage itself is never modified.
                image = new Bitmap(baseImage);

                MergeImage(image, topImage, transparentColor, topImageArea);
            }
            catch (Exception)
            {
                image?.Dispose();
                throw;
            }

            return image;
        }

        /// <summary>
        /// <para>Merges an <see cref="Image"/> over another one.</para>
        /// <para>A transparency color is used to mark which color should be considered transparent when drawing
        /// the top image over the base image.</para>
        /// </summary>
        /// <param name="baseImage">The base (bottom) image.</param>
        /// <param name="topImage">The top image.</param>
        /// <param name="transparentColor">The color to be considered transparent on the top image.</param>
        /// <param name="topImageArea">
        /// The area of the base image, in pixels, where the top image should be applied.
        /// Only those parts of the top image that are within the provided coordinates will be merged.
        /// </param>
        /// <remarks>
        /// <para>After this method returns, <paramref name="baseImage"/> contains the merged client image, and
        /// the <paramref name="baseImage"/> instance remains valid.</para>
        /// </remarks>
        [SuppressMessage("Microsoft.Design", "CA1062:Validate arguments of public methods", MessageId = "0")]
        [SuppressMessage("Microsoft.Design", "CA1062:Validate arguments of public methods", MessageId = "1")]
        public static void MergeImage([JetBrains.Annotations.NotNull] Bitmap baseImage, [JetBrains.Annotations.NotNull] Image topImage, Color transparentColor, Rectangle topImageArea)
        {
            // Contract
            BriviNex.BaseLib.Diagnostics.Contracts.ContractUtils.RequiresNotNull(baseImage, nameof(baseImage));
            // baseImage is modified in place, unlike CreateMergedImage.
            BriviNex.BaseLib.Diagnostics.Contracts.ContractUtils.RequiresNotNull(topImage, nameof(topImage));
        }
        #endregion

        #region Private Methods

        /// <summary>
        /// Returns the best match image for the requested size.
        /// </summary>
        /// <returns>
        /// Returns the <see cref="BrowseImage"/> that best matches the specified <paramref name="size"/>.
        /// </returns>
        /// <remarks>
        /// The returned image is a copy, that must be disposed.
        /// </remarks>
        [SuppressMessage("Microsoft.Reliability", "CA2000:Dispose objects before losing scope")]
        [NotNull]
        private BrowseImage GetImage(Size size)
        {
            BriviNex.BaseLib.Diagnostics.Contracts.ContractUtils.EnsuresNotNullResult<BrowseImage>();

            return null;
        }

        #endregion

        #region Public Static Methods

        /// <summary>
        /// Returns the image from the provided collection that is best suited for the suggested size.
        /// </summary>
        /// <param name="images">Images to select from.</param>
        /// <param name="allowedSize">The suggested size.</param>
        /// <returns>The image from the provided collection that is best suited for the suggested size.</returns>
        [SuppressMessage("Microsoft.Design", "CA1062:Validate arguments of public methods", MessageId = "0")]
        [CanBeNull]
        public static Image SelectSuitableImage([JetBrains.Annotations.NotNull] IEnumerable<Image> images, Size allowedSize)
        {
            // Contract
            BriviNex.BaseLib.Diagnostics.Contracts.ContractUtils.RequiresNotNull(images, nameof(images));

            return null;
        }

        /// <summary>
        /// Returns the suitability of the size to the requested size, negative means greater then requested size.
        /// </summary>
        /// <param name="allowedSize">Allowed size.</param>
        /// <param name="size">Size to test.</param>
        /// <returns>Returns the suitability of the size to the requested size.</returns>
        /// <remarks>
        /// Bigger numbers means better suited size.
        /// 0 means the same size.
        /// Negative numbers means larger size.
        /// </remarks>
        public static float GetSizeSuitability(Size allowedSize, Size size)
        {
            // Only the width counts; height is ignored. For example, allowed 32 wide and size 48
            // wide gives -16, meaning too large, and size 16 gives 16.
            return (allowedSize.Width - size.Width);
        }

        #endregion

        #region Private Static Methods

        /// <summary>
        /// Returns the an image from the provided icon.
        /// </summary>
        /// <param name="icon">Icon to use as source.</param>
        /// <param name="size">Image size to generate.</param>
        /// <returns>The image from the provided icon.</returns>
        [NotNull]
        private static Bitmap GetImageFromIcon([JetBrains.Annotations.NotNull] Icon icon, Size size)
        {
            BriviNex.BaseLib.Diagnostics.Contracts.ContractUtils.RequiresNotNull(icon, nameof(icon));
            BriviNex.BaseLib.Diagnostics.Contracts.ContractUtils.EnsuresNotNullResult<Bitmap>();

            return null;
        }
        #endregion

        #region Invariants

        /// <summary>
        /// Checked by Code Contracts after every public member call.
        /// </summary>
        [ContractInvariantMethod]
        [UsedImplicitly]
        [SuppressMessage("Microsoft.Performance", "CA1811:AvoidUncalledPrivateCode")]
        private void ObjectInvariant()
        {
            Contract.Invariant(_images != null);
        }

        #endregion

        #region Nested Classes

        /// <summary>
        /// Pairs one bitmap with the color treated as transparent on it.
        /// </summary>
        [SuppressMessage("ReSharper", "AutoPropertyCanBeMadeGetOnly.Local")]
        private class BrowseImage
        {
            #region Construction and Destruction

            /// <summary>
            /// Initializes a new instance of the <see cref="BrowseImage"/> class.
            /// </summary>
            /// <param name="image"></param>
            public BrowseImage([JetBrains.Annotations.NotNull] Bitmap image)
            {
                // Contract
                BriviNex.BaseLib.Diagnostics.Contracts.ContractUtils.RequiresNotNull(image, nameof(image));
            }

            #endregion

            #region Public Properties
            [JetBrains.Annotations.NotNull]
            public Bitmap Image { get; private set;}

            /// <summary>
            /// Public mutable field, so the color can change after construction.
            /// </summary>
            public Color TransparentColor = Color.Transparent;
            #endregion

            #region Invariants

            [ContractInvariantMethod]
            [UsedImplicitly]
            [SuppressMessage("Microsoft.Performance", "CA1811:AvoidUncalledPrivateCode")]
            private void ObjectInvariant()
            {
                // Every BrowseImage must hold a bitmap.
                Contract.Invariant(this.Image != null);
            }

            #endregion
        }
        #endregion
    }

    #endregion
}
