using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Diagnostics.CodeAnalysis;
using System.Drawing;
using System.Linq;
using System.Runtime.InteropServices;
using JetBrains.Annotations;
using BriviNex.BaseLib.Collections.Generic;
using BriviNex.BaseLib.Diagnostics.Contracts;
using BriviNex.BaseLib.Forms.Browsing.Parts;
using BriviNex.BaseLib.Testing;

namespace BriviNex.BaseLib.Forms.Browsing
{
    /// <summary>
    /// A <see cref="BrowseIcon">browse icon</see> that supports states.
    /// </summary>
    [SuppressMessage("BriviNex.Design", "CX1006:SingleCtorCallingBase")]
    [ComVisible(false)]
    [Tester("BriviNex.UnitTestLib.Testers.DefaultCtorTester, BriviNex.UnitTestLib, Version=5.50.405.1, Culture=neutral, PublicKeyToken=6faddca41dacb409")]
    public class BrowseStateIcon : BrowseIcon
    {
        /// <summary>
        /// Holds the view-state flags this icon is meant for; a default-constructed icon keeps None
        /// until States is assigned.
        /// </summary>
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private BrowseIconStates _states;

        #region Construction

        /// <summary>
        /// Constructor.
        /// </summary>
        public BrowseStateIcon()
        {
        }

        #region Construction - creates icon from various image objects

        /// <summary>
        /// Constructor.
        /// </summary>
        /// <param name="icon">Icon to be used for all up to four images - small and large, transparent and not.</param>
        public BrowseStateIcon([NotNull] Icon icon) : base(icon)
        {
            // Runs after the base constructor has already received the icon, so it documents the
            // contract rather than guarding the base call.
            ContractUtils.RequiresNotNull(icon, "icon");
        }

        /// <summary>
        /// Constructor.
        /// </summary>
        /// <param name="icon">Icon to be used for all up to four images - small and large, transparent and not.</param>
        /// <param name="states">States.</param>
        public BrowseStateIcon([NotNull] Icon icon, BrowseIconStates states) : base(icon)
        {
            ContractUtils.RequiresNotNull(icon, "icon");
            // Assigned through the property so any later logic in the setter also covers
            // construction.
            States = states;
        }

        /// <summary>
        /// Constructor.
        /// </summary>
        /// <param name="icon">Icon to be used for all up to four images - small and large, transparent and not.</param>
        /// <param name="transparentColor">Transparent color for all images.</param>
        public BrowseStateIcon([NotNull] Icon icon, Color transparentColor) : base(icon, transparentColor)
        {
            ContractUtils.RequiresNotNull(icon, "icon");
        }

        /// <summary>
        /// Constructor.
        /// </summary>
        /// <param name="icon">Icon to be used for all up to four images - small and large, transparent and not.</param>
        /// <param name="transparentColor">Transparent color for all images.</param>
        /// <param name="states">States.</param>
        public BrowseStateIcon([NotNull] Icon icon, Color transparentColor, BrowseIconStates states) :
            base(icon, transparentColor)
        {
            ContractUtils.RequiresNotNull(icon, "icon");
            States = states;
        }

        /// <summary>
        /// Constructor.
        /// </summary>
        /// <param name="image">Image to be used for all up to four images - small and large, transparent and not.</param>
        public BrowseStateIcon([NotNull] Bitmap image) : base(image)
        {
            // Runs after the base constructor has already received the image, so it documents the
            // contract rather than guarding the base call.
            ContractUtils.RequiresNotNull(image, "image");
        }

        /// <summary>
        /// Constructor.
        /// </summary>
        /// <param name="image">Image to be used for all up to four images - small and large, transparent and not.</param>
        /// <param name="transparentColor">Transparent color for all images.</param>
        public BrowseStateIcon([NotNull] Bitmap image, Color transparentColor) : base(image, transparentColor)
        {
            ContractUtils.RequiresNotNull(image, "image");
        }

        /// <summary>
        /// Constructor.
        /// </summary>
        /// <param name="image">Image to be used for all up to four images - small and large, transparent and not.</param>
        /// <param name="transparentColor">Transparent color for all images.</param>
        /// <param name="states">States.</param>
        public BrowseStateIcon([NotNull] Bitmap image, Color transparentColor, BrowseIconStates states) :
            base(image, transparentColor)
        {
            ContractUtils.RequiresNotNull(image, "image");
            States = states;
        }

        /// <summary>
        /// Constructor.
        /// </summary>
        /// <param name="smallImage">Small image for both transparent and non-transparent states.</param>
        /// <param name="largeImage">Large image for both transparent and non-transparent states.</param>
        /// <param name="transparentColor">Transparent color for both small and large images.</param>
        public BrowseStateIcon([NotNull] Bitmap smallImage, [NotNull] Bitmap largeImage, Color transparentColor) :
            base(smallImage, largeImage, transparentColor)
        {
            // Both images are required; the base constructor receives them before these checks
            // run.
            ContractUtils.RequiresNotNull(smallImage, "smallImage");
            ContractUtils.RequiresNotNull(largeImage, "largeImage");
        }

        /// <summary>
        /// Constructor.
        /// </summary>
        /// <param name="smallImage">Small image for both transparent and non-transparent states.</param>
        /// <param name="largeImage">Large image for both transparent and non-transparent states.</param>
        /// <param name="transparentColor">Transparent color for both small and large images.</param>
        /// <param name="states">States.</param>
        public BrowseStateIcon([NotNull] Bitmap smallImage, [NotNull] Bitmap largeImage, Color transparentColor,
                               BrowseIconStates states) : base(smallImage, largeImage, transparentColor)
        {
            ContractUtils.RequiresNotNull(smallImage, "smallImage");
            ContractUtils.RequiresNotNull(largeImage, "largeImage");
            States = states;
        }

        /// <summary>
        /// Constructor.
        /// </summary>
        /// <param name="smallImage">Small image for both transparent and non-transparent states.</param>
        /// <param name="smallImageTransparentColor">Transparent color for small image.</param>
        /// <param name="largeImage">Large image for both transparent and non-transparent states.</param>
        /// <param name="largeImageTransparentColor">Transparent color for large image.</param>
        public BrowseStateIcon([NotNull] Bitmap smallImage, Color smallImageTransparentColor,
                               [NotNull] Bitmap largeImage, Color largeImageTransparentColor) :
            base(smallImage, smallImageTransparentColor, largeImage, largeImageTransparentColor)
        {
            ContractUtils.RequiresNotNull(smallImage, "smallImage");
            ContractUtils.RequiresNotNull(largeImage, "largeImage");
        }

        /// <summary>
        /// Constructor.
        /// </summary>
        /// <param name="smallImage">Small image for both transparent and non-transparent states.</param>
        /// <param name="smallImageTransparentColor">Transparent color for small image.</param>
        /// <param name="largeImage">Large image for both transparent and non-transparent states.</param>
        /// <param name="largeImageTransparentColor">Transparent color for large image.</param>
        /// <param name="states">States.</param>
        public BrowseStateIcon([NotNull] Bitmap smallImage, Color smallImageTransparentColor,
                               [NotNull] Bitmap largeImage, Color largeImageTransparentColor, BrowseIconStates states) :
            base(smallImage, smallImageTransparentColor, largeImage, largeImageTransparentColor)
        {
            ContractUtils.RequiresNotNull(smallImage, "smallImage");
            ContractUtils.RequiresNotNull(largeImage, "largeImage");
            States = states;
        }

        #endregion

        #endregion

        /// <summary>
        /// States in which this image is to be used.
        /// </summary>
        public BrowseIconStates States
        {
            get { return _states; }
            set { _states = value;}
        }

        /// <summary>
        /// Returns true if the image is to be used in the specified states.
        /// </summary>
        /// <param name="states">The states to test.</param>
        /// <returns>Whether the receiver applies for the provided states.</returns>
        public bool IsForState(BrowseIconStates states)
        {
            // None is all-zero, and any flags ANDed with zero equal zero, so a subset test would
            // match every icon; None only matches an icon whose States is exactly None.
            if (states == BrowseIconStates.None)
                return States == states;
            else
                return (States & states) == states;
        }

        #region Static methods

        /// <summary>
        /// Creates a new <see cref="BrowseStateIcon" /> instance with all its images set to the provided <see cref="Icon"/>.
        /// </summary>
        /// <param name="icon">Icon to be used for all images contained in the resulting object.</param>
        /// <returns>New object.</returns>
        [NotNull]
        public static BrowseStateIcon FromIcon([NotNull] Icon icon)
        {
            ContractUtils.RequiresNotNull(icon, "icon");
            // Declares to the contract checker that the factory never returns null, matching the
            // NotNull attribute.
            ContractUtils.EnsuresNotNullResult<BrowseStateIcon>();

            return new BrowseStateIcon(icon);
        }

        #endregion

        #region Implicit conversion operators

        /// <summary>
        /// Implicit conversion operator that converts <see cref="Icon"/> object to <see cref="BrowseStateIcon"/>.
        /// </summary>
        /// <param name="icon">Icon to be converted.</param>
        /// <returns>Resulting object.</returns>
        [NotNull]
        public static implicit operator BrowseStateIcon([NotNull] Icon icon)
        {
            // The conversion lets an Icon be passed wherever a BrowseStateIcon is expected; a null
            // Icon fails here instead of giving a null result.
            ContractUtils.RequiresNotNull(icon, "icon");
            ContractUtils.EnsuresNotNullResult<BrowseStateIcon>();

            return new BrowseStateIcon(icon);
        }

        /// <summary>
        /// Converts <see cref="BrowseNodesFormViews"/> view flags to icon states.
        /// </summary>
        /// <param name="view">
        /// View to be converted.</param>
        public static BrowseIconStates Convert(BrowseNodesFormViews view)
        {
            // Maps each view flag on its own, so combined views give combined states, e.g.
            // List|Tree gives List|Tree, and no view flags gives None.
            var states = BrowseIconStates.None;
            if ((view & BrowseNodesFormViews.List) != 0)
                states |= BrowseIconStates.List;
            if ((view & BrowseNodesFormViews.Selected) != 0)
                states |= BrowseIconStates.Selected;
            if ((view & BrowseNodesFormViews.Tree) != 0)
                states |= BrowseIconStates.Tree;
            return states;
        }
        #endregion
    }
}
