/*
 * Supplies the texts, column settings and icons for an OPC UA data-browsing form that starts at a
 * given node and may be tied to a fixed endpoint. The constructor captures the endpoint
 * descriptor, the start node and whether the user picks the endpoint. GetText later reads these to
 * build the form's information text, writing the endpoint line only when the user does not pick
 * the endpoint. Title, label texts and the column header come from resources, and the form icon is
 * a green tag image. The remaining queries are forwarded to the shared DefaultBrowsePresentation
 * instance.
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
    using BriviNex.EasyOpc.Properties;
    using BriviNex.EasyOpc.UA.Browsing;

    [GeneratedTestCategory("OpcUA")]
    internal class UADataBrowsePresentation : IBrowsePresentation
    {
        public UADataBrowsePresentation([CanBeNull] UAEndpointDescriptor endpointDescriptor, [NotNull] UANodeDescriptor nodeDescriptor, bool userPickEndpoint)
        {
            // The scheme is defaulted so it is non-null from construction on; the node descriptor
            // is stored as given, with no check here.
            this._presentationScheme = new PresentationScheme();
            EndpointDescriptor = endpointDescriptor;
            this.NodeDescriptor = nodeDescriptor;
            UserPickEndpoint = userPickEndpoint;
        }


        #region Properties

        [CanBeNull]
        public UAEndpointDescriptor EndpointDescriptor
        {
            [Pure]
            get { return _endpointDescriptor; }

            // The setter is private, so the endpoint shown in the information text is always the
            // one passed to the constructor.
            private set { _endpointDescriptor = value; }
        }

        [CanBeNull] private UAEndpointDescriptor _endpointDescriptor;

        [InvalidValue(null, typeof(ArgumentNullException))]
        [NotNull]
        public UANodeDescriptor NodeDescriptor { [Pure] get; }

        [InvalidValue(null, typeof(ArgumentNullException))]
        [NotNull]
        public PresentationScheme PresentationScheme
        {
            [Pure]
            get { return _presentationScheme; }
            // Replacing the scheme goes through a non-null check, as the attribute declares.
            set { _presentationScheme = Check.PassThroughNonNull(value, nameof(value)); }
        }

        [NotNull] private PresentationScheme _presentationScheme;


        public bool UserPickEndpoint
        {
            [Pure]
            get { return _userPickEndpoint; }
            // The setter is private, so whether the endpoint line appears is fixed at
            // construction.
            private set { _userPickEndpoint = value; }
        }

        private bool _userPickEndpoint;

        #endregion


        #region IBrowsePresentation Members

        public IEnumerable<Guid> GetStaticColumns()
        {
            // The form gets no fixed extra columns from this presentation.
            return Array.Empty<Guid>();
        }

        public string GetText(BrowseNodesTextId id)
        {
            switch (id)
            {
                case BrowseNodesTextId.Title:
                    return Resource1.UADataBrowsePresentation_GetText_Title;

                case BrowseNodesTextId.NodesTreeLabelFormat:
                    return Resource1.UADataBrowsePresentation_GetText_NodesTreeLabel;

                case BrowseNodesTextId.NodesListViewLabelFormat:
                    return Resource1.UADataBrowsePresentation_GetText_ListViewLabel;

                case BrowseNodesTextId.FormInformationText:
                {
                    using (var richTextBuilder = new RichTextBuilder())
                    {
                        // The endpoint label is passed only when the endpoint line is written
                        // below, so the labels given for the indent match the labels actually
                        // appended.
                        richTextBuilder.SetHangingIndentBy(
                            PresentationScheme.LabelStyle.Font,
                            !UserPickEndpoint ? Resource1.UADataBrowsePresentation_EndpointUriLabel : null,
                            Resource1.UADataBrowsePresentation_StartNodeId);


                        // The endpoint line ends with a line break, so the start-node line that
                        // follows begins on its own line.
                        if (!UserPickEndpoint)
                            richTextBuilder
                                .SetStyle(PresentationScheme.LabelStyle).AppendText(Resource1.UADataBrowsePresentation_EndpointUriLabel)
                                .SetStyle(PresentationScheme.DataStyle).AppendTextLine(EndpointDescriptor.ToString());

                        // The start-node line is always written, last, in code style and without a
                        // trailing line break.
                        richTextBuilder
                            .SetStyle(PresentationScheme.LabelStyle).AppendText(Resource1.UADataBrowsePresentation_StartNodeId)
                            .SetStyle(PresentationScheme.CodeStyle).AppendText(NodeDescriptor.ToString());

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
            // Every view gets the same header and width 265; UABrowsePresentation, by contrast,
            // varies the width by view and returns null for other views.
            return new BrowseColumnParameters(Resource1.UADataBrowsePresentation_DisplayNameColumnHeader, 265);
        }


        public string GetExceptionText(Exception exception)
        {
            return DefaultBrowsePresentation.Instance.GetExceptionText(exception);
        }

        public BrowseIcon GetIcon(BrowseNodesFormIcon iconId)
        {
            // Only the form icon is replaced, with the green tag image paired with Color.White;
            // every other icon id comes from the default presentation.
            if (iconId == BrowseNodesFormIcon.FormIcon)
                return new BrowseIcon(Resources.tag_green, Color.White);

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
            Debug.Assert(EndpointDescriptor == null ^ UserPickEndpoint);
            // The node descriptor and the scheme must be non-null; the constructor stores the node
            // descriptor without checking it.
            Debug.Assert(NodeDescriptor != null, nameof(NodeDescriptor));
            Debug.Assert(PresentationScheme != null, nameof(PresentationScheme));
        }
    }
}
