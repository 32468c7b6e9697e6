#if CONTRACTS_FULL // Contract Class
namespace BriviNex.BaseLib.Forms.Connectivity.Browsing
{
    using System;
    using System.Collections.Generic;
    using System.Diagnostics.CodeAnalysis;
    using System.Diagnostics.Contracts;
    using System.Drawing;
    using System.Linq;

    using JetBrains.Annotations;
    using BriviNex.BaseLib.Diagnostics.Contracts;
    using BriviNex.BaseLib.Forms.Browsing;
    using BriviNex.BaseLib.Forms.Browsing.Generalized;
    using BriviNex.BaseLib.Forms.Browsing.Parts;
    using BriviNex.BaseLib.Forms.Common;

    internal class PointBrowsePresentation : IBrowsePresentation
    {
        /// <summary>
        /// Creates an instance.
        /// </summary>
        [SuppressMessage("Microsoft.Usage", "CA2214:DoNotCallOverridableMethodsInConstructors")]
        public PointBrowsePresentation([NotNull] BrowseMode browseMode)
        {
            ContractUtils.RequiresNotNull(browseMode, "browseMode");
        }

        #region Public Methods

        /// <summary>
        /// Returns a sequence of static columns to be added.
        /// </summary>
        /// <returns>
        /// A sequence of GUIDs of the columns to be added if not already present.
        /// </returns>
        public IEnumerable<Guid> GetStaticColumns()
        {
            return Enumerable.Empty<Guid>();
        }

        /// <summary>
        /// Returns the text for a specified non-column-specific text ID.
        /// </summary>
        public string GetText(BrowseNodesTextId id)
        {
            switch (id)
            {
                case BrowseNodesTextId.Title:
                    return this.Title;
                case BrowseNodesTextId.NodesTreeLabelFormat:
                    return "";
                case BrowseNodesTextId.NodesListViewLabelFormat:
                    return "";
                case BrowseNodesTextId.FormInformationText:
                    using (var richTextBuilder = new RichTextBuilder())
                    {
                        return richTextBuilder.ToString();
                    }
                default:
                    return DefaultBrowsePresentation.Instance.GetText(id);
            }
        }

        /// <summary>
        /// Gets icon image layout sequence.
        /// </summary>
        public IEnumerable<Rectangle> GetIconLayout(BrowseNodesFormViews view,
            BrowseImageSize imageSize)
        {
            return DefaultBrowsePresentation.Instance.GetIconLayout(view, imageSize);
        }

        /// <summary>
        /// Gets the default state icons.
        /// </summary>
        public IEnumerable<BrowseStateIcon> GetDefaultIcons()
        {
            return DefaultBrowsePresentation.Instance.GetDefaultIcons();
        }

        /// <summary>
        /// Gets column parameters.
        /// </summary>
        public BrowseColumnParameters GetDisplayNameColumnParameters(BrowseNodesFormViews view)
        {
            switch (view)
            {
                case BrowseNodesFormViews.List:
                    return new BrowseColumnParameters(Resource1.PointBrowsePresentation_GetDisplayNameColumnParameters_Name, 170);
                case BrowseNodesFormViews.Selected:
                    return new BrowseColumnParameters(Resource1.PointBrowsePresentation_GetDisplayNameColumnParameters_Name, 773);
                default:
                    return null;
            }
        }

        /// <summary>
        /// Returns error text for a given <see cref="Exception"/>.
        /// </summary>
        /// <param name="exception">Exception to return the text for.</param>
        /// <returns>Error text displayed on form.</returns>
        public string GetExceptionText(Exception exception)
        {
            return DefaultBrowsePresentation.Instance.GetExceptionText(exception);
        }

        public BrowseIcon GetIcon(BrowseNodesFormIcon iconId)
        {
            return DefaultBrowsePresentation.Instance.GetIcon(iconId);
        }

        public BrowseNodesPresentationOptions GetPresentationOptions()
        {
            return DefaultBrowsePresentation.Instance.GetPresentationOptions();
        }

        #endregion

        #region Public Properties

        /// <summary>
        /// Gets or sets the <see cref="BriviNex.BaseLib.Forms.Common.PresentationScheme"/> that governs the
        /// visual appearance of the form (and of its controls).
        /// </summary>
        [NotNull, SuppressMessage("Microsoft.Performance", "CA1811:AvoidUncalledPrivateCode"), Testing.InvalidValue(null, typeof(ArgumentNullException))]
        public PresentationScheme PresentationScheme { get; set; }

        /// <summary>
        /// Gets or sets the title of the dialog.
        /// </summary>
        [NotNull, LocalizationRequired, Testing.InvalidValue(null, typeof(ArgumentNullException))]
        public string Title { get; set; }

        #endregion

        #region ObjectInvariant

        /// <summary>
        /// Invariants the object.
        /// </summary>
        [ContractInvariantMethod, UsedImplicitly]
        private void ObjectInvariant()
        {
            Contract.Invariant(this.PresentationScheme != null);
            Contract.Invariant(this.Title != null);
        }

        #endregion

    } // class PointBrowsePresentation
}
#endif
