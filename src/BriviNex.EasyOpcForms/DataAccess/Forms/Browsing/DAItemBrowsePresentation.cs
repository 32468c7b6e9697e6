/*
 * Supplies the form-level look of the OPC DA item browse dialog: its title, tree and list labels,
 * identification label, form icon, name column and an information header naming the server. The
 * ServerDescriptor is fixed at construction. The PresentationScheme can be replaced, and its label
 * and data styles format that header. Text IDs and icons it does not handle, along with icon
 * layout, default icons, exception text and presentation options, are delegated to
 * DefaultBrowsePresentation.Instance.
 */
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
using BriviNex.BaseLib.Forms.Browsing.Parts;
using BriviNex.BaseLib.Forms.Common;

namespace BriviNex.EasyOpc.DataAccess.Forms.Browsing
{
    [SuppressMessage("ReSharper", "AutoPropertyCanBeMadeGetOnly.Local")]
    internal class DAItemBrowsePresentation : IBrowsePresentation
    {
        /// <summary>
        /// Rejects a null server descriptor and creates a default PresentationScheme, so both
        /// non-null invariants hold from construction on.
        /// </summary>
        [SuppressMessage("Microsoft.Usage", "CA2214:DoNotCallOverridableMethodsInConstructors")]
        public DAItemBrowsePresentation([NotNull] ServerDescriptor serverDescriptor)
        {
            ContractUtils.RequiresNotNull(serverDescriptor, "serverDescriptor");

            this.ServerDescriptor = serverDescriptor;
            this.PresentationScheme = new PresentationScheme();
        }

        /// <summary>
        /// Styles for the label and data runs of the FormInformationText. It is read on every
        /// GetText call, so replacing it changes headers built afterwards.
        /// </summary>
        [NotNull]
        [InvalidValue(null, typeof(ArgumentNullException))]
        public PresentationScheme PresentationScheme { get; set; }

        /// <summary>
        /// Server named in the information header through its ToString; it cannot be changed after
        /// construction.
        /// </summary>
        [NotNull]
        public ServerDescriptor ServerDescriptor { get; private set; }


        public IEnumerable<Guid> GetStaticColumns()
        {
            return Enumerable.Empty<Guid>();
        }

        /// <summary>
        /// Each handled text ID maps to a resource string. Any other ID falls through to the
        /// default presentation.
        /// </summary>
        public string GetText(BrowseNodesTextId id)
        {
            switch (id)
            {
                case BrowseNodesTextId.Title:
                    return Resource1.OpcDAItemDialog_Title;

                case BrowseNodesTextId.NodesTreeLabelFormat:
                    return Resource1.OpcDAItemDialog_BranchTreeLabel;

                case BrowseNodesTextId.NodesListViewLabelFormat:
                    return Resource1.OpcDAItemDialog_LeafListLabel;

                case BrowseNodesTextId.NodeIdentificationLabelFormat:
                    return Resource1.OpcDAItemDialog_ItemIDBoxLabel;

                case BrowseNodesTextId.FormInformationText:
                    // Builds one rich-text line: the server label in LabelStyle, then the server
                    // text in DataStyle. The string is produced before the using block disposes
                    // the builder.
                    using (var richTextBuilder = new RichTextBuilder())
                    {
                        richTextBuilder
                            .SetStyle(this.PresentationScheme.LabelStyle).AppendText(Resource1.DAItemBrowsePresentation_GetText_Server)
                            .SetStyle(this.PresentationScheme.DataStyle).AppendText(this.ServerDescriptor.ToString());

                        return richTextBuilder.ToString();
                    }

                default:
                    return DefaultBrowsePresentation.Instance.GetText(id);
            }
        }


        /// <summary>
        /// No tool menu items for this dialog.
        /// </summary>
        public IEnumerable<System.Windows.Forms.ToolStripItem> GetToolMenuItems(IBrowsePresentationHost browsePresentationHost, BrowseNodesFormViews view)
        {
            return Array.Empty<System.Windows.Forms.ToolStripItem>();
        }

        public IEnumerable<Rectangle> GetIconLayout(BrowseNodesFormView view, BrowseImageSize imageSize)
        {
            // Use the default.
            return DefaultBrowsePresentation.Instance.GetIconLayout(view, imageSize);
        }

        public IEnumerable<BrowseStateIcon> GetDefaultIcons()
        {
            // Use the default.
            return DefaultBrowsePresentation.Instance.GetDefaultIcons();
        }

        public BrowseColumnParameters GetDisplayNameColumnParameters(BrowseNodesFormViews view)
        {
            // The display-name column uses the Name title and width 265.
            return new BrowseColumnParameters(Resource1.NameColumnTitle, 265);
        }

        public string GetExceptionText(Exception exception)
        {
            // Use the default.
            return DefaultBrowsePresentation.Instance.GetExceptionText(exception);
        }

        public BrowseIcon GetIcon(BrowseNodesFormIcon iconId)
        {
            switch (iconId)
            {
                // Only the form icon is overridden, with the tag_green image and Color.White. All
                // other icon IDs go to the default presentation.
                case BrowseNodesFormIcon.FormIcon:
                    return new BrowseIcon(Properties.Resources.tag_green, Color.White);

                default:
                    return DefaultBrowsePresentation.Instance.GetIcon(iconId);
            }
        }

        public BrowseNodesPresentationOptions GetPresentationOptions()
        {
            // Use the default.
            return DefaultBrowsePresentation.Instance.GetPresentationOptions();
        }

        /// <summary>
        /// Code-contract invariants: the scheme and the server descriptor must never be null.
        /// </summary>
        [ContractInvariantMethod]
        [UsedImplicitly]
        private void ObjectInvariant()
        {
            Contract.Invariant(this.PresentationScheme != null);
            Contract.Invariant(this.ServerDescriptor != null);
        }
    }
}
