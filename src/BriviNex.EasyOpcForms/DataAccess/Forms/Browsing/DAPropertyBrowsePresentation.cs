/*
 * Supplies the form-level look of the property browse dialog for one DA node: its title, property
 * list label, form icon, description column and an information header listing server, node path
 * and item ID. The server and node descriptors are fixed at construction. The PresentationScheme
 * can be replaced and styles that header. Contract invariants require all three to be non-null.
 * Anything not overridden is delegated to DefaultBrowsePresentation.Instance.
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
    internal class DAPropertyBrowsePresentation : IBrowsePresentation
    {
        /// <summary>
        /// Rejects null descriptors and creates a default scheme, so all three invariants hold from
        /// construction on.
        /// </summary>
        [SuppressMessage("Microsoft.Usage", "CA2214:DoNotCallOverridableMethodsInConstructors")]
        public DAPropertyBrowsePresentation([NotNull] ServerDescriptor serverDescriptor, [NotNull] DANodeDescriptor nodeDescriptor)
        {
            ContractUtils.RequiresNotNull(serverDescriptor, "serverDescriptor");
            ContractUtils.RequiresNotNull(nodeDescriptor, "nodeDescriptor");

            this.ServerDescriptor = serverDescriptor;
            this.NodeDescriptor = nodeDescriptor;
            this.PresentationScheme = new PresentationScheme();
        }

        /// <summary>
        /// Node whose NodePath and ItemId appear in the information header.
        /// </summary>
        [NotNull]
        public DANodeDescriptor NodeDescriptor { get; private set; }

        /// <summary>
        /// Label and data styles for the header; it is read on each GetText call.
        /// </summary>
        [NotNull]
        [InvalidValue(null, typeof (ArgumentNullException))]
        public PresentationScheme PresentationScheme { get; set; }

        [NotNull]
        public ServerDescriptor ServerDescriptor { get; private set; }

        public IEnumerable<Guid> GetStaticColumns()
        {
            return Enumerable.Empty<Guid>();
        }

        /// <summary>
        /// Only the title, list label and information text are overridden. The tree label,
        /// identification label and all other IDs come from the default presentation.
        /// </summary>
        public string GetText(BrowseNodesTextId id)
        {
            switch (id)
            {
                case BrowseNodesTextId.Title:
                    return Resource1.OpcDAPropertyDialog_Title;

                case BrowseNodesTextId.NodesListViewLabelFormat:
                    return Resource1.OpcDAPropertyDialog_PropertyListLabel;

                case BrowseNodesTextId.FormInformationText:
                    // Writes three label/data pairs: server, node path and item ID. The first two
                    // data values use AppendTextLine and the last uses AppendText. The string is
                    // produced before the using block disposes the builder.
                    using (var richTextBuilder = new RichTextBuilder())
                    {
                        richTextBuilder
                            .SetStyle(this.PresentationScheme.LabelStyle).AppendText(Resource1.DAPropertyBrowsePresentation_GetText_Server)
                            .SetStyle(this.PresentationScheme.DataStyle).AppendTextLine(this.ServerDescriptor.ToString());

                        richTextBuilder
                            .SetStyle(this.PresentationScheme.LabelStyle).AppendText(Resource1.DAPropertyBrowsePresentation_GetText_NodePathLabel)
                            .SetStyle(this.PresentationScheme.DataStyle).AppendTextLine(this.NodeDescriptor.NodePath);

                        richTextBuilder
                            .SetStyle(this.PresentationScheme.LabelStyle).AppendText(Resource1.OpcDAPropertyDialog_ItemIDLabel)
                            .SetStyle(this.PresentationScheme.DataStyle).AppendText(this.NodeDescriptor.ItemId);
                        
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
            // The display-name column is titled Description and is 208 wide.
            return new BrowseColumnParameters(Resource1.DescriptionColumnTitle, 208);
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
                // Only the form icon is overridden, with the Properties image and Color.White.
                case BrowseNodesFormIcon.FormIcon:
                    return new BrowseIcon(Properties.Resources.Properties, Color.White);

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
        /// Code-contract invariants: the node descriptor, scheme and server descriptor must never
        /// be null.
        /// </summary>
        [ContractInvariantMethod]
        [UsedImplicitly]
        private void ObjectInvariant()
        {
            Contract.Invariant(this.NodeDescriptor != null);
            Contract.Invariant(this.PresentationScheme != null);
            Contract.Invariant(this.ServerDescriptor != null);
        }
    }
}
