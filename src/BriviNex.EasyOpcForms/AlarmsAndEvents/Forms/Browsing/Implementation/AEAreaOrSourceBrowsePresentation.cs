/*
 * Supplies the texts, icons and column settings for a browse form that shows the area tree and the
 * areas and sources of an OPC AE server. Requests from the form arrive through the
 * IBrowsePresentation members. This class answers the title, tree and list labels, the branch and
 * leaf filter labels, and a two-line information text built from ServerDescriptor. Everything else
 * is passed to DefaultBrowsePresentation.Instance. No server call is made here. The display name
 * column is defined only for the List and Selected views.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel.Design;
using System.Drawing;
using System.Diagnostics.CodeAnalysis;
using System.Diagnostics.Contracts;
using System.Linq;
using System.Windows.Forms;

using JetBrains.Annotations;

using BriviNex.BaseLib.Annotations;
using BriviNex.BaseLib.Forms.Browsing;
using BriviNex.BaseLib.Forms.Browsing.Parts;
using BriviNex.BaseLib.Forms.Common;
using BriviNex.BaseLib.Testing;
using BriviNex.EasyOpc.AlarmsAndEvents.AddressSpace;
using BriviNex.EasyOpc.Properties;

namespace BriviNex.EasyOpc.AlarmsAndEvents.Forms.Browsing.Implementation
{
    /// <summary>
    /// Value presentation for browsing AE Areas and Sources.
    /// </summary>
    [GeneratedTestCategory("OpcClassic")]
    [GeneratedTestCategory("OpcAlarmsAndEvents")]
    internal class AEAreaOrSourceBrowsePresentation : IBrowsePresentation
    {
        #region Construction

        /// <summary>
        /// Uses the default browse presentation scheme.
        /// </summary>
        public AEAreaOrSourceBrowsePresentation([NotNull]
        ServerDescriptor serverDescriptor)
        {
            // A default scheme is created for each instance so that the label and data styles used
            // in GetText exist before any caller assigns a scheme.
            PresentationScheme = new PresentationScheme();
            this.ServerDescriptor = serverDescriptor;
        }

        #endregion

        #region IBrowsePresentation Members

        /// <summary>
        /// Provides the machine name and server class shown in the form information text.
        /// </summary>
        [NotNull]
        public ServerDescriptor ServerDescriptor { get; private set; }

        /// <summary>
        /// Styles for the information text. The attributes mark null as invalid for generated
        /// tests, and the invariant requires a non-null value.
        /// </summary>
        [InvalidValue(null, typeof(ArgumentNullException))]
        [NotNull]
        public PresentationScheme PresentationScheme { get; set; }

        public IEnumerable<Guid> GetStaticColumns()
        {
            return Enumerable.Empty<Guid>();
        }

        /// <summary>
        /// Handles six text ids for the areas and sources form, including the tree, list and filter
        /// labels and the information text; any other id falls to the default presentation.
        /// </summary>
        [SuppressMessage("ReSharper", "UnusedParameter.Local")]
        public string GetText(BrowseNodesTextId id)
        {
            switch (id)
            {
                case BrowseNodesTextId.Title:
                    return Resource1.OpcAEAreasAndSourcesDialog_Title;

                case BrowseNodesTextId.NodesTreeLabelFormat:
                    return Resource1.OpcAEAreasAndSourcesDialog_AreaTreeLabel;

                case BrowseNodesTextId.NodesListViewLabelFormat:
                    return Resource1.OpcAEAreasAndSourcesDialog_NodeListLabel;

                case BrowseNodesTextId.BranchFilterLabelFormat:
                    return Resource1.AEAreaOrSourceBrowsePresentation_BranchFilterLabel;

                case BrowseNodesTextId.LeafFilterLabelFormat:
                    return Resource1.AEAreaOrSourceBrowsePresentation_LeafFilterLabel;

                case BrowseNodesTextId.FormInformationText:
                {
                    // The returned text is read by ToString before the using block disposes the
                    // builder.
                    using (var builder = new RichTextBuilder())
                    {
                        // The location line ends with a line break, and the server class line does
                        // not, so the text ends right after the server class.
                        builder
                            .SetStyle(PresentationScheme.LabelStyle).AppendText(Resource1.OpcAEAreasAndSourcesDialog_LocationLabel)
                            .SetStyle(PresentationScheme.DataStyle).AppendTextLine(ServerDescriptor.MachineName);
                        builder
                            .SetStyle(PresentationScheme.LabelStyle).AppendText(Resource1.OpcAEAreasAndSourcesDialog_ServerClassLabel)
                            .SetStyle(PresentationScheme.DataStyle).AppendText(ServerDescriptor.ServerClass);

                        return builder.ToString();
                    }
                }

                // Text ids not listed above get the default presentation's wording.
                default:
                    return DefaultBrowsePresentation.Instance.GetText(id);
            }
        }

        /// <summary>
        /// No extra tool menu items are offered for area and source browsing.
        /// </summary>
        [SuppressMessage("ReSharper", "UnusedParameter.Local")]
        public IEnumerable<ToolStripItem> GetToolMenuItems(IBrowsePresentationHost browsePresentationHost,
            BrowseNodesFormViews view)
        {
            return Enumerable.Empty<ToolStripItem>();
        }

        /// <summary>
        /// The icon layout for each view and image size is taken from the default presentation.
        /// </summary>
        public IEnumerable<Rectangle> GetIconLayout(BrowseNodesFormView view, BrowseImageSize imageSize)
        {
            return DefaultBrowsePresentation.Instance.GetIconLayout(view, imageSize);
        }

        public IEnumerable<BrowseStateIcon> GetDefaultIcons()
        {
            return DefaultBrowsePresentation.Instance.GetDefaultIcons();
        }

        /// <summary>
        /// The List view and the Selected view both use the name title but with different widths,
        /// 170 and 688. Any other view returns null, so callers must cope with having no display
        /// name column parameters for it.
        /// </summary>
        [SuppressMessage("ReSharper", "UnusedParameter.Local")]
        public BrowseColumnParameters GetDisplayNameColumnParameters(BrowseNodesFormViews view)
        {
            switch (view)
            {
                case BrowseNodesFormViews.List:
                    return new BrowseColumnParameters(Resource1.NameColumnTitle, 170);

                case BrowseNodesFormViews.Selected:
                    return new BrowseColumnParameters(Resource1.NameColumnTitle, 688);

                default:
                    return null;
            }
        }

        [SuppressMessage("ReSharper", "UnusedParameter.Local")]
        public string GetExceptionText(Exception exception)
        {
            return DefaultBrowsePresentation.Instance.GetExceptionText(exception);
        }

        /// <summary>
        /// Only the form icon is replaced, with the orange chat image paired with Color.White; node
        /// and other icons come from the default presentation.
        /// </summary>
        [SuppressMessage("ReSharper", "UnusedParameter.Local")]
        public BrowseIcon GetIcon(BrowseNodesFormIcon iconId)
        {
            switch (iconId)
            {
                case BrowseNodesFormIcon.FormIcon:
                    return new BrowseIcon(BriviNex.EasyOpc.Properties.Resources.Chat_orange, Color.White);

                default:
                    return DefaultBrowsePresentation.Instance.GetIcon(iconId);
            }
        }

        public BrowseNodesPresentationOptions GetPresentationOptions()
        {
            return DefaultBrowsePresentation.Instance.GetPresentationOptions();
        }

        #endregion

        #region Private Methods

        /// <summary>
        /// Code Contracts evaluates these conditions as the object invariant, and UsedImplicitly
        /// keeps JetBrains analysis from flagging a method that no code calls directly.
        /// </summary>
        [UsedImplicitly]
        [ContractInvariantMethod]
        private void ObjectInvariant()
        {
            Contract.Invariant(ServerDescriptor != null);
            Contract.Invariant(PresentationScheme != null);
        }

        #endregion // Private Methods
    }
}
