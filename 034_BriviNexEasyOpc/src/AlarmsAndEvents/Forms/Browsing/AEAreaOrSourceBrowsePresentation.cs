/*
 * Supplies the text, icons and column settings that a generic browse dialog shows when the user
 * picks an Alarms & Events area or source. It answers the IBrowsePresentation queries itself only
 * where this dialog differs: titles and labels, the location status, the name column, the location
 * icon and the static columns. All other queries go to DefaultBrowsePresentation.Instance. The
 * server descriptor is fixed at construction. PresentationScheme must be set before the location
 * status text is requested, because that text is styled from it.
 */
#pragma warning disable 1591

namespace BriviNex.EasyOpc.AlarmsAndEvents.Forms.Browsing
{
    #region using directives

    using System;
    using System.Collections.Generic;
    using System.Diagnostics.CodeAnalysis;
    using System.Diagnostics.Contracts;
    using System.Drawing;
    using System.Linq;

    using JetBrains.Annotations;

    using BriviNex.BaseLib.Diagnostics.Contracts;
    using BriviNex.BaseLib.Forms;
    using BriviNex.BaseLib.Forms.Browsing;
    using BriviNex.BaseLib.Testing;
    using BriviNex.EasyOpc.AlarmsAndEvents.Browsing;
    using Properties;

    #endregion

    [SuppressMessage("ReSharper", "AutoPropertyCanBeMadeGetOnly.Local")]
    class AEAreaOrSourceBrowsePresentation : IBrowsePresentation
    {
        #region Public Methods

        [SuppressMessage("Microsoft.Usage", "CA2214:DoNotCallOverridableMethodsInConstructors")]
        public AEAreaOrSourceBrowsePresentation([NotNull] BriviNex.EasyOpc.ServerDescriptor serverDescriptor)
        {
            // A null descriptor is rejected here because the location status text reads
            // MachineName and ServerClass from it.
            ContractUtils.RequiresNotNull(serverDescriptor, "serverDescriptor");
            Contract.EndContractBlock();

            ServerDescriptor = serverDescriptor;
        }

        [NotNull]
        public BriviNex.EasyOpc.ServerDescriptor ServerDescriptor { get; private set; }

        /// <summary>
        /// Null is declared an invalid value that raises ArgumentNullException.
        /// </summary>
        [InvalidValue(null, typeof(ArgumentNullException)), NotNull]
        public PresentationScheme PresentationScheme { get; set; }

        #region IBrowsePresentation Members

        public IEnumerable<Guid> GetStaticColumns()
        {
            // No static columns are used, so an empty sequence is returned instead of the default
            // presentation's columns.
            return Enumerable.Empty<Guid>();
        }

        public string GetText(BrowseNodesTextId id)
        {
            switch (id)
            {
                case BrowseNodesTextId.Title:
                    return Resource1.OpcAEAreasAndSourcesDialog_Title;
                case BrowseNodesTextId.TreeViewLabel:
                    return Resource1.OpcAEAreasAndSourcesDialog_AreaTreeLabel;
                case BrowseNodesTextId.ListViewLabel:
                    return Resource1.OpcAEAreasAndSourcesDialog_NodeListLabel;
                case BrowseNodesTextId.BranchFilterLabel:
                    return Resource1.AEAreaOrSourceBrowsePresentation_BranchFilterLabel;
                case BrowseNodesTextId.LeafFilterLabel:
                    return Resource1.AEAreaOrSourceBrowsePresentation_LeafFilterLabel;
                // This produces two lines. The first is a label followed by the machine name, and
                // the second is a label followed by the server class. Labels use the scheme's
                // label style and values its data style, and only the machine name ends with a
                // line break.
                case BrowseNodesTextId.LocationStatus:
                {
                    // The string must be taken before the using block disposes the builder.
                    using (RichTextBuilder builder = new RichTextBuilder())
                    {
                        builder.SetStyle(PresentationScheme.LabelStyle).AppendText(Resource1.OpcAEAreasAndSourcesDialog_LocationLabel);
                        builder.SetStyle(PresentationScheme.DataStyle).AppendTextLine(ServerDescriptor.MachineName);
                        builder.SetStyle(PresentationScheme.LabelStyle).AppendText(Resource1.OpcAEAreasAndSourcesDialog_ServerClassLabel);
                        builder.SetStyle(PresentationScheme.DataStyle).AppendText(ServerDescriptor.ServerClass);
                        return builder.ToString();
                    }
                }
                default:
                    // Any text id not handled above falls back to the shared default wording.
                    return DefaultBrowsePresentation.Instance.GetText(id);
            }
        }

        public IEnumerable<Rectangle> GetIconLayout(BrowseNodesFormViews view, BrowseImageSize imageSize)
        {
            return DefaultBrowsePresentation.Instance.GetIconLayout(view, imageSize);
        }

        public IEnumerable<BrowseStateIcon> GetDefaultIcons()
        {
            return DefaultBrowsePresentation.Instance.GetDefaultIcons();
        }

        /// <summary>
        /// The Details view gets a name column of width 170, and the vertical icon-text view one of
        /// width 688. Every other view gets null.
        /// </summary>
        public BrowseColumnParameters GetDisplayNameColumnParameters(BrowseNodesFormViews view)
        {
            switch (view)
            {
                case BrowseNodesFormViews.Details:
                    return new BrowseColumnParameters(Resource1.NameColumnTitle, 170);
                case BrowseNodesFormViews.VerticalIconText:
                    return new BrowseColumnParameters(Resource1.NameColumnTitle, 688);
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
            // Only the location icon is replaced, pairing the image with white. All other icons
            // come from the default presentation.
            if (iconId == BrowseNodesFormIcon.Location)
                return new BrowseIcon(Resources.Chat_orange, Color.White);
            return DefaultBrowsePresentation.Instance.GetIcon(iconId);
        }

        public BrowseNodesPresentationOptions GetPresentationOptions()
        {
            return DefaultBrowsePresentation.Instance.GetPresentationOptions();
        }

        #endregion

        #endregion

        #region Semi-private Methods

        /// <summary>
        /// Both properties must be non-null whenever a public member returns.
        /// </summary>
        [ContractInvariantMethod, UsedImplicitly]
        private void ObjectInvariant()
        {
            Contract.Invariant(PresentationScheme != null);
            Contract.Invariant(ServerDescriptor != null);
        }

        #endregion
    }
}
