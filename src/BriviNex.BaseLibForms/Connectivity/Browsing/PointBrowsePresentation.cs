using System;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;
using JetBrains.Annotations;
using BriviNex.BaseLib.Diagnostics;
using BriviNex.BaseLib.Forms.Browsing;
using BriviNex.BaseLib.Forms.Browsing.Generalized;
using BriviNex.BaseLib.Forms.Browsing.Parts;
using BriviNex.BaseLib.Forms.Common;
using BriviNex.BaseLib.Testing;

namespace BriviNex.BaseLib.Forms.Connectivity.Browsing
{
    /// <summary>
    /// Presentation for a point chooser.
    /// </summary>
    internal class PointBrowsePresentation : IBrowsePresentation
    {
        #region Constructor

        /// <summary>
        /// Creates a new instance of the object.
        /// </summary>
        /// <param name="browseMode">The Browse mode.</param>
        public PointBrowsePresentation([NotNull] BrowseMode browseMode)
        {
            // The title is chosen once, when the object is built. Changing MultiSelect later does
            // not update it; only the Title setter can replace it.
            this._title = browseMode.MultiSelect ? Resource1.PointBrowsePresentation_Title_MultiSelect
                : Resource1.PointBrowsePresentation_Title;
            // This starts with a fresh scheme, so PresentationScheme is never null, even before
            // anything sets it.
            this._presentationScheme = new PresentationScheme();
        }
        #endregion

        #region Public Properties

        /// <summary>
        /// PresentationScheme.
        /// </summary>
        [NotNull]
        [InvalidValue(null, typeof(ArgumentNullException))]
        public PresentationScheme PresentationScheme
        {
            get { return this._presentationScheme; }
            // Null is rejected with ArgumentNullException, which keeps the [NotNull] contract on
            // the field.
            set { this._presentationScheme = Check.PassThroughNonNull(value, nameof(value)); }
        }

        /// <summary>
        /// Title.
        /// </summary>
        [NotNull]
        [LocalizationRequired]
        [InvalidValue(null, typeof(ArgumentNullException))]
        public string Title
        {
            get { return this._title; }
            // Null is rejected here too, so GetText(Title) never returns null.
            set { this._title = Check.PassThroughNonNull(value, nameof(value)); }
        }
        #endregion

        #region Public Methods

        /// <summary>
        /// Returns IDs of static columns.
        /// </summary>
        /// <returns>Collection of GUIDs.</returns>
        public IEnumerable<Guid> GetStaticColumns()
        {
            // There are no static columns, so this returns an empty sequence rather than null.
            return Array.Empty<Guid>();
        }

        /// <summary>
        /// Returns a text to display.
        /// </summary>
        /// <param name="id">Identifier of the text to display; one of the <see cref="BrowseNodesTextId"/>
        /// constants.</param>
        /// <returns>
        /// Text to display.
        /// </returns>
        public string GetText(BrowseNodesTextId id)
        {
            switch (id)
            {
                case BrowseNodesTextId.Title:
                    return this.Title;

                // Both label formats return an empty string, so the tree and list labels get no
                // format text from this presentation. These ids never reach the default
                // presentation.
                case BrowseNodesTextId.NodesTreeLabelFormat:
                    return "";

                case BrowseNodesTextId.NodesListViewLabelFormat:
                    return "";

                case BrowseNodesTextId.FormInformationText:
                    // The builder is disposed as soon as its text is taken. Because nothing is
                    // appended, the information text is whatever an empty builder renders.
                    using (var richTextBuilder = new Common.RichTextBuilder())
                    {
                        return richTextBuilder.ToString();
                    }

                // Any text id not handled above is answered by the shared default presentation.
                default:
                    return DefaultBrowsePresentation.Instance.GetText(id);
            }
        }

        /// <summary>
        /// Returns tool menu items to be added to the default items.
        /// </summary>
        /// <param name="browsePresentationHost">Browse Presentation Host for which the item is to be created.</param>
        /// <param name="view">View for which the item is to be created.</param>
        /// <returns>Collection of tool menu items.</returns>
        public IEnumerable<ToolStripItem> GetToolMenuItems(IBrowsePresentationHost browsePresentationHost,
            BrowseNodesFormViews view)
        {
            // No tool menu items are added for any host or view, so only the default items appear.
            return Array.Empty<ToolStripItem>();
        }

        /// <summary>
        /// Returns layout of icons for the specified view and image size.
        /// </summary>
        /// <param name="view">The view.</param>
        /// <param name="imageSize">Size of the image.</param>
        /// <returns>
        /// Icon layout.
        /// </returns>
        public IEnumerable<Rectangle> GetIconLayout(BrowseNodesFormView view, BrowseImageSize imageSize)
        {
            // Only Small and Large get a layout of their own; any other size falls back to the
            // shared default layout. Each layout lists the whole icon area first, then the
            // state-image rectangle, then the overlay rectangle, and callers read them in that
            // order.
            switch (imageSize)
            {
                case BrowseImageSize.Small:
                    // The state image fills the top-left quarter (0,0) and the overlay fills the
                    // bottom-left quarter (0,8) of the 16x16 area. The right half is left to the
                    // main icon.
                    return new ReadOnlyArray<Rectangle>(
                        // 1. The whole Area
                        new Rectangle(0, 0, 16, 16),
                        // 2. State Images
                        new Rectangle(0, 0, 8, 8),
                        // 3. Overlay Images
                        new Rectangle(0, 8, 8, 8)
                        );

                case BrowseImageSize.Large:
                    // The Large layout is the Small one scaled by two: a 32x32 area with 16x16
                    // state and overlay slots, so the overlay starts at y = 16 instead of y = 8.
                    return new ReadOnlyArray<Rectangle>(
                        // 1. The whole Area
                        new Rectangle(0, 0, 32, 32),
                        // 2. State Images
                        new Rectangle(0, 0, 16, 16),
                        // 3. Overlay Images
                        new Rectangle(0, 16, 16, 16)
                        );

                default:
                    return DefaultBrowsePresentation.Instance.GetIconLayout(view, imageSize);
            }
        }

        /// <summary>
        /// Returns collection of default state icons.
        /// </summary>
        /// <returns>
        /// Collection of icons.
        /// </returns>
        public IEnumerable<BrowseStateIcon> GetDefaultIcons()
        {
            // This presentation defines no state icons of its own, so the defaults come from the
            // shared presentation.
            return DefaultBrowsePresentation.Instance.GetDefaultIcons();
        }

        /// <summary>
        /// Returns column parameters for the Display Name column.
        /// </summary>
        /// <param name="view">The view.</param>
        /// <returns>An instance of the object, or null if not available.</returns>
        public BrowseColumnParameters GetDisplayNameColumnParameters(BrowseNodesFormViews view)
        {
            // Only the List and Selected views get a Name column here. Every other view gets null,
            // meaning no parameters are available, and there is no fallback to the default
            // presentation.
            switch (view)
            {
                case BrowseNodesFormViews.List:
                    return new BrowseColumnParameters(Resource1.PointBrowsePresentation_GetDisplayNameColumnParameters_Name, 170);

                // The Selected view uses a much wider Name column than List (773 against 170).
                case BrowseNodesFormViews.Selected:
                    return new BrowseColumnParameters(Resource1.PointBrowsePresentation_GetDisplayNameColumnParameters_Name,
                        773);

                default:
                    return null;
            }
        }

        /// <summary>
        /// Returns a text derived from the exception.
        /// </summary>
        /// <param name="exception">The exception.</param>
        /// <returns>
        /// Text to display.
        /// </returns>
        public string GetExceptionText(Exception exception)
        {
            return DefaultBrowsePresentation.Instance.GetExceptionText(exception);
        }

        /// <summary>
        /// Returns an icon.
        /// </summary>
        /// <param name="iconId">Identifier of the icon.</param>
        /// <returns>Icon.</returns>
        public BrowseIcon GetIcon(BrowseNodesFormIcon iconId)
        {
            return DefaultBrowsePresentation.Instance.GetIcon(iconId);
        }

        /// <summary>
        /// Returns presentation options.
        /// </summary>
        /// <returns>
        /// Presentation options.
        /// </returns>
        public BrowseNodesPresentationOptions GetPresentationOptions()
        {
            return DefaultBrowsePresentation.Instance.GetPresentationOptions();
        }
        #endregion

        #region Private Fields

        /// <summary>
        /// PresentationScheme.
        /// </summary>
        [NotNull]
        private PresentationScheme _presentationScheme;

        /// <summary>
        /// Title.
        /// </summary>
        [NotNull]
        private string _title;
        #endregion

        #region ObjectInvariant

        /// <summary>
        /// Defines object invariants to be used.
        /// </summary>
        [UsedImplicitly]
        private void ObjectInvariant()
        {
        }
        #endregion
    }
}
