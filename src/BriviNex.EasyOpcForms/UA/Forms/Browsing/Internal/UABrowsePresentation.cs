/*
 * Supplies the texts, column settings and icons that a node-browsing form asks for, for an OPC UA
 * browse dialog whose title the caller provides. The form calls the IBrowsePresentation methods.
 * The title, the two label formats and the display-name column settings are answered here.
 * Exception texts, icons, icon layout and presentation options go to the shared
 * DefaultBrowsePresentation instance. Besides the title, the only state is a presentation scheme
 * that can be replaced.
 */
namespace BriviNex.EasyOpc.UA.Forms.Browsing.Internal
{
    using System;
    using System.Collections.Generic;
    using System.Drawing;
    using System.Windows.Forms;

    using JetBrains.Annotations;

    using BriviNex.BaseLib;
    using BriviNex.BaseLib.Annotations;
    using BriviNex.BaseLib.Diagnostics;
    using BriviNex.BaseLib.Forms.Browsing;
    using BriviNex.BaseLib.Forms.Browsing.Parts;
    using BriviNex.BaseLib.Forms.Common;
    using BriviNex.BaseLib.Testing;

    [GeneratedTestCategory("OpcUA")]
    internal class UABrowsePresentation : IBrowsePresentation
    {
        public UABrowsePresentation([LocalizationRequired][NotNull] string title)
        {
            Title = title;
            // The scheme starts as a fresh default, so the property is non-null from construction
            // on; the title is stored as given, with no check here.
            this._presentationScheme = new PresentationScheme();
        }


        #region Properties

        [InvalidValue(null, typeof(ArgumentNullException))]
        [NotNull]
        public PresentationScheme PresentationScheme
        {
            get { return _presentationScheme; }
            // Replacing the scheme goes through a non-null check, which matches the attribute
            // declaring that null is rejected with ArgumentNullException.
            set { _presentationScheme = Check.PassThroughNonNull(value, nameof(value)); }
        }

        [NotNull] private PresentationScheme _presentationScheme;

        [InvalidValue(null, typeof(ArgumentNullException))]
        [NotNull]
        public string Title { get; }

        #endregion


        #region IBrowsePresentation Members

        public IEnumerable<Guid> GetStaticColumns()
        {
            // The form gets no fixed extra columns from this presentation.
            return Array.Empty<Guid>();
        }

        public string GetText(BrowseNodesTextId id)
        {
            // Title and both label formats are answered here, and the label formats come back as
            // empty strings; every other id falls through to the default presentation.
            switch (id)
            {
                case BrowseNodesTextId.Title:
                    return Title;

                case BrowseNodesTextId.NodesTreeLabelFormat:
                    return "";

                case BrowseNodesTextId.NodesListViewLabelFormat:
                    return "";

                case BrowseNodesTextId.FormInformationText:
                {
                    // The using block disposes the builder after ToString, so the text returned is
                    // the rendering of a builder with nothing appended.
                    using (var richTextBuilder = new RichTextBuilder())
                    {
                        return richTextBuilder.ToString();
                    }
                }

                default:
                    return DefaultBrowsePresentation.Instance.GetText(id);
            }
        }


        public IEnumerable<ToolStripItem> GetToolMenuItems(IBrowsePresentationHost browsePresentationHost, BrowseNodesFormViews view)
        {
            return Array.Empty<ToolStripItem>();
        }

        public IEnumerable<Rectangle> GetIconLayout(BrowseNodesFormView view, BrowseImageSize imageSize)
        {
            return DefaultBrowsePresentation.Instance.GetIconLayout(view, imageSize);
        }

        public IEnumerable<BrowseStateIcon> GetDefaultIcons()
        {
            return DefaultBrowsePresentation.Instance.GetDefaultIcons();
        }

        public BrowseColumnParameters GetDisplayNameColumnParameters(BrowseNodesFormViews view)
        {
            // Widths depend on the view: List gets 360 and Selected gets 573 + 200 = 773, both
            // under the same resource caption; any other view value gets null.
            switch (view)
            {
                case BrowseNodesFormViews.List:
                    return new BrowseColumnParameters(Resource1.UABrowsePresentation_NameCaption, 360);

                case BrowseNodesFormViews.Selected:
                    return new BrowseColumnParameters(Resource1.UABrowsePresentation_NameCaption, 573+200);

                default:
                    return null;
            }
        }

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


        /// <summary>
        /// Records the object state invariant requirements.
        /// </summary>
        [UsedImplicitly]
        private void ObjectInvariant()
        {
            // Title is get-only, so it holds only what the constructor was given; the scheme is
            // guarded by its setter.
            Debug.Assert(PresentationScheme != null, nameof(PresentationScheme));
            Debug.Assert(Title != null, nameof(Title));
        }
    }
}
