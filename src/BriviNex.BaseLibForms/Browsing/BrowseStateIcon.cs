using System.Diagnostics;
using System.Drawing;
using System.Runtime.InteropServices;
using JetBrains.Annotations;
using BriviNex.BaseLib.Diagnostics;
using BriviNex.BaseLib.Testing;

namespace BriviNex.BaseLib.Forms.Browsing
{
    /// <summary>
    /// Represents an icon for a particular browse node, and for particular browse view name state as returned from a server.
    /// </summary>
    [Tester("BriviNex.UnitTestLib.Testers.DefaultCtorTester, BriviNex.UnitTestLib, Version=5.84.374.1, Culture=neutral, PublicKeyToken=c45dd07c296c13ff")]
    [ComVisible(false)]
    public class BrowseStateIcon : Parts.BrowseIcon
    {
        /// <summary>
        /// Constructors without a states argument leave this at the enum's default value.
        /// IsForState compares against it, so it decides which queries match an icon built that
        /// way.
        /// </summary>
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private BrowseIconStates _states;

        #region Constructors

        /// <summary>
        /// Default constructor.
        /// </summary>
        /// <remarks>
        /// Constructs an uninitialized icon.
        /// </remarks>
        public BrowseStateIcon()
        {
        }

        /// <summary>
        /// Constructor for the case of a single icon.
        /// </summary>
        /// <param name="icon">
        /// The icon to be used for small images, and then shrunk or expanded to be used for large images.
        /// </param>
        public BrowseStateIcon([NotNull] Icon icon)
            : base(icon.PassThroughNonNull(nameof(icon)))
        {
        }

        /// <summary>
        /// Constructor for the case of a single icon.
        /// </summary>
        /// <param name="icon">
        /// The icon to be used for small images, and then shrunk or expanded to be used for large images.
        /// </param>
        /// <param name="states">
        /// The view name states for which the icon applies.
        /// </param>
        public BrowseStateIcon([NotNull] Icon icon, BrowseIconStates states)
            : base(icon.PassThroughNonNull(nameof(icon)))
        {
            // Stored as given, with no check. Any combination of flags is accepted, and it is
            // compared later, flag by flag, in IsForState.
            _states = states;
        }

        /// <summary>
        /// Constructor for the case of a single icon, with a transparent color different from the default
        /// (which is magenta).
        /// </summary>
        /// <param name="icon">
        /// The icon to be used for small images, and then shrunk or expanded to be used for large images.
        /// </param>
        /// <param name="transparentColor">
        /// Color that will be made transparent when rendering the image.
        /// </param>
        public BrowseStateIcon([NotNull] Icon icon, Color transparentColor)
            : base(icon.PassThroughNonNull(nameof(icon)), transparentColor)
        {
        }

        /// <summary>
        /// Constructor for the case of a single icon, with a transparent color different from the default
        /// (which is magenta).
        /// </summary>
        /// <param name="icon">
        /// The icon to be used for small images, and then shrunk or expanded to be used for large images.
        /// </param>
        /// <param name="transparentColor">
        /// Color that will be made transparent when rendering the image.
        /// </param>
        /// <param name="states">
        /// The view name states for which the icon applies.
        /// </param>
        public BrowseStateIcon([NotNull] Icon icon, Color transparentColor, BrowseIconStates states)
            : base(icon.PassThroughNonNull(nameof(icon)), transparentColor)
        {
            // Same rule as the icon-only overload: the states are kept as given and only affect
            // IsForState, not how the image is built.
            _states = states;
        }

        /// <summary>
        /// Constructor for the case of a single image.
        /// </summary>
        /// <param name="image">
        /// The image to be used for small images, and then shrunk or expanded to be used for large images.
        /// </param>
        public BrowseStateIcon([NotNull] Bitmap image)
            : base(image.PassThroughNonNull(nameof(image)))
        {
        }

        /// <summary>
        /// Constructor for the case of a single image, with a transparent color different from the default
        /// (which is magenta).
        /// </summary>
        /// <param name="image">
        /// The image to be used for small images, and then shrunk or expanded to be used for large images.
        /// </param>
        /// <param name="transparentColor">
        /// Color that will be made transparent when rendering the image.
        /// </param>
        public BrowseStateIcon([NotNull] Bitmap image, Color transparentColor)
            : base(image.PassThroughNonNull(nameof(image)), transparentColor)
        {
        }

        /// <summary>
        /// Constructor for the case of a single image, with a transparent color different from the default
        /// (which is magenta).
        /// </summary>
        /// <param name="image">
        /// The image to be used for small images, and then shrunk or expanded to be used for large images.
        /// </param>
        /// <param name="transparentColor">
        /// Color that will be made transparent when rendering the image.
        /// </param>
        /// <param name="states">
        /// The view name states for which the icon applies.
        /// </param>
        public BrowseStateIcon([NotNull] Bitmap image, Color transparentColor, BrowseIconStates states)
            : base(image.PassThroughNonNull(nameof(image)), transparentColor)
        {
            // The states are stored after the base constructor has taken the image and transparent
            // color. The image overloads with and without states differ only in this field.
            _states = states;
        }

        /// <summary>
        /// Constructor for the case of a single image.
        /// </summary>
        /// <param name="image">
        /// The image to be used for small images, and then shrunk or expanded to be used for large images.
        /// </param>
        public BrowseStateIcon([NotNull] Image image)
            : base(image.PassThroughNonNull(nameof(image)))
        {
        }

        /// <summary>
        /// Constructor for the case of a single image, with a transparent color different from the default
        /// (which is magenta).
        /// </summary>
        /// <param name="image">
        /// The image to be used for small images, and then shrunk or expanded to be used for large images.
        /// </param>
        /// <param name="transparentColor">
        /// Color that will be made transparent when rendering the image.
        /// </param>
        public BrowseStateIcon([NotNull] Image image, Color transparentColor)
            : base(image.PassThroughNonNull(nameof(image)), transparentColor)
        {
        }

        /// <summary>
        /// Constructor for the case of a single image, with a transparent color different from the default
        /// (which is magenta).
        /// </summary>
        /// <param name="image">
        /// The image to be used for small images, and then shrunk or expanded to be used for large images.
        /// </param>
        /// <param name="transparentColor">
        /// Color that will be made transparent when rendering the image.
        /// </param>
        /// <param name="states">
        /// The view name states for which the icon applies.
        /// </param>
        public BrowseStateIcon([NotNull] Image image, Color transparentColor, BrowseIconStates states)
            : base(image.PassThroughNonNull(nameof(image)), transparentColor)
        {
            // An Image, not only a Bitmap, is accepted here. The states handling is the same as in
            // the other overloads.
            _states = states;
        }

        /// <summary>
        /// Constructor for the case of two images (small and large).
        /// </summary>
        /// <param name="smallImage">
        /// The image to be used for small images.
        /// </param>
        /// <param name="largeImage">
        /// The image to be used for large images.
        /// </param>
        /// <param name="transparentColor">
        /// Color that will be made transparent when rendering the image.
        /// </param>
        /// <remarks>
        /// It is assumed that the two images have the same color for the transparency.
        /// </remarks>
        public BrowseStateIcon([NotNull] Bitmap smallImage, [NotNull] Bitmap largeImage, Color transparentColor)
            : base(smallImage.PassThroughNonNull(nameof(smallImage)), largeImage.PassThroughNonNull(nameof(largeImage)),
            transparentColor)
        {
        }

        /// <summary>
        /// Constructor for the case of two images (small and large).
        /// </summary>
        /// <param name="smallImage">
        /// The image to be used for small images.
        /// </param>
        /// <param name="largeImage">
        /// The image to be used for large images.
        /// </param>
        /// <param name="transparentColor">
        /// Color that will be made transparent when rendering the image.
        /// </param>
        /// <param name="states">
        /// The view name states for which the icon applies.
        /// </param>
        /// <remarks>
        /// It is assumed that the two images have the same color for the transparency.
        /// </remarks>
        public BrowseStateIcon([NotNull] Bitmap smallImage, [NotNull] Bitmap largeImage, Color transparentColor,
            BrowseIconStates states)
            : base(smallImage.PassThroughNonNull(nameof(smallImage)), largeImage.PassThroughNonNull(nameof(largeImage)),
            transparentColor)
        {
            // Both images share one transparent color in this overload. The states apply to the
            // pair as a whole, not to each image.
            _states = states;
        }

        /// <summary>
        /// Constructor for the case of two images (small and large).
        /// </summary>
        /// <param name="smallImage">
        /// The image to be used for small images.
        /// </param>
        /// <param name="smallImageTransparentColor">
        /// Color that will be made transparent when rendering the small image.
        /// </param>
        /// <param name="largeImage">
        /// The image to be used for large images.
        /// </param>
        /// <param name="largeImageTransparentColor">
        /// Color that will be made transparent when rendering the large image.
        /// </param>
        public BrowseStateIcon(
            [NotNull]
            Bitmap smallImage, Color smallImageTransparentColor,
            [NotNull]
            Bitmap largeImage, Color largeImageTransparentColor)
            : base(
            smallImage.PassThroughNonNull(nameof(smallImage)), smallImageTransparentColor,
            largeImage.PassThroughNonNull(nameof(largeImage)), largeImageTransparentColor
            )
        {
        }

        /// <summary>
        /// Constructor for the case of two images (small and large).
        /// </summary>
        /// <param name="smallImage">
        /// The image to be used for small images.
        /// </param>
        /// <param name="smallImageTransparentColor">
        /// Color that will be made transparent when rendering the small image.
        /// </param>
        /// <param name="largeImage">
        /// The image to be used for large images.
        /// </param>
        /// <param name="largeImageTransparentColor">
        /// Color that will be made transparent when rendering the large image.
        /// </param>
        /// <param name="states">
        /// The view name states for which the icon applies.
        /// </param>
        public BrowseStateIcon(
            [NotNull]
            Bitmap smallImage, Color smallImageTransparentColor,
            [NotNull]
            Bitmap largeImage, Color largeImageTransparentColor, BrowseIconStates states)
            : base(
                smallImage.PassThroughNonNull(nameof(smallImage)), smallImageTransparentColor,
                largeImage.PassThroughNonNull(nameof(largeImage)), largeImageTransparentColor
            )
        {
            // The small and large images keep their own transparent colors here. The single states
            // value still covers both.
            _states = states;
        }

        #endregion

        #region Public Properties

        /// <summary>
        /// The view name states for which the icon applies.
        /// </summary>
        public BrowseIconStates States
        {
            // Reads the same field the constructors set. Nothing is cached, so IsForState always
            // sees the current value.
            get { return _states; }
            // Settable after construction. A change takes effect on the next IsForState call for
            // this instance.
            set { _states = value; }
        }
        #endregion

        /// <summary>
        /// Determines if the icon applies to the specified view name states.
        /// </summary>
        /// <param name="states">
        /// The view name states to compare with.
        /// </param>
        /// <returns>
        /// True if the effective states has specified states.
        /// </returns>
        /// <remarks>
        /// Using <see cref="BrowseIconStates.None"/> as the specified view name states means "any view name".
        /// </remarks>
        public bool IsForState(BrowseIconStates states)
        {
            // A None query is treated as "any view name" and matches only an icon whose own States
            // is None. Every other query needs all flags of States to be present in it, so States
            // = List | Tree matches List | Tree and List | Tree | Selected, but not List alone.
            if (states == BrowseIconStates.None)
            {
                // 'Any' - right now, the only possibility is 'None'
                return (States == BrowseIconStates.None);
            }
            // At least what is present in this object's view name status must be also present in the specified
            // view name status. (In practice, the other contexts can be *more* restrictive.)
            return ((States & states) == States);
        }

        #region Public Methods

        /// <summary>
        /// Converts an Icon object into a BrowseStateIcon object.
        /// </summary>
        /// <param name="icon">
        /// The Icon object to be converted. It is used as a common source for both small and large images.
        /// </param>
        /// <returns>
        /// The resulting BrowseStateIcon object.
        /// </returns>
        [NotNull]
        public static BrowseStateIcon FromIcon([NotNull] Icon icon)
        {
            // Checked here as well as in the constructor, so a null argument is reported against
            // the public entry point before any base-class work begins.
            icon.RequiresNotNull(nameof(icon));

            // Done
            return new BrowseStateIcon(icon);
        }
        #endregion

        #region Public Operators

        /// <summary>
        /// Converts an Icon object into a BrowseStateIcon object.
        /// </summary>
        /// <param name="icon">
        /// The Icon object to be converted. It is used as a common source for both small and large images.
        /// </param>
        /// <returns>
        /// The resulting BrowseStateIcon object.
        /// </returns>
        [NotNull]
        public static implicit operator BrowseStateIcon([NotNull] Icon icon)
        {
            // An implicit conversion can run where no call is visible in the source. The null
            // check here keeps a null Icon from reaching the constructor unnoticed. Both this
            // operator and FromIcon produce a single-icon BrowseStateIcon with default States.
            icon.RequiresNotNull(nameof(icon));

            // Done
            return FromIcon(icon);
        }

        /// <summary>
        /// Converts <see cref="BrowseNodesFormViews" /> to <see cref="BrowseIconStates" />.
        /// </summary>
        /// <param name="view">
        /// The value to convert.
        /// </param>
        /// <returns>
        /// The result of conversion; <see cref="BrowseNodesFormViews.None"/> is converted to <see cref="BrowseIconStates.None"/>.
        /// </returns>
        public static BrowseIconStates Convert(BrowseNodesFormViews view)
        {
            // Each view flag is tested on its own, so combined views carry over. For example, List
            // | Tree gives List | Tree. Bits other than List, Selected and Tree are dropped, and a
            // value with none of them gives None.
            var result = BrowseIconStates.None;
            // The test is "any overlap", not equality, so it stays correct when other flags are
            // set alongside List.
            if ((view & BrowseNodesFormViews.List) != 0)
                result |= BrowseIconStates.List;
            if ((view & BrowseNodesFormViews.Selected) != 0)
                result |= BrowseIconStates.Selected;
            if ((view & BrowseNodesFormViews.Tree) != 0)
                result |= BrowseIconStates.Tree;
            // With no matching flag the result is still the None that it started as, matching the
            // documented None-to-None case.
            return result;
        }

        /// <summary>
        /// Converts <see cref="BrowseNodesFormView" /> to <see cref="BrowseIconStates" />.
        /// </summary>
        /// <param name="view">
        /// The value to convert.
        /// </param>
        /// <returns>
        /// The result of conversion; <see cref="BrowseNodesFormView.None"/> is converted to <see cref="BrowseIconStates.None"/>.
        /// </returns>
        public static BrowseIconStates Convert(BrowseNodesFormView view)
        {
            // This overload takes a single view, not a combination, so the result holds at most
            // one flag. A value that matches no case falls through to None without an exception,
            // and so does a combined value cast to this type.
            var result = BrowseIconStates.None;
            switch (view)
            {
                case BrowseNodesFormView.List:
                    result |= BrowseIconStates.List;
                    break;
                case BrowseNodesFormView.Selected:
                    result |= BrowseIconStates.Selected;
                    break;
                case BrowseNodesFormView.Tree:
                    result |= BrowseIconStates.Tree;
                    break;
                // None is listed so that it is handled on purpose and leaves the result as None.
                case BrowseNodesFormView.None:
                    break;
            }

            // Returns None unless one of the three cases above added its flag.
            return result;
        }

        #endregion
    }
}
