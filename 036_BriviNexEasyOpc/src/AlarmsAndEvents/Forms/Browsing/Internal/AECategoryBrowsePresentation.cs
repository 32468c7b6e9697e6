/*
 * Supplies the texts, icons and column settings for a browse dialog that lists the event
 * categories of an OPC AE server. The member set matches the other AE browse presentations. Only
 * the dialog texts, the node information text and the node icon are specific to categories;
 * everything else comes from DefaultBrowsePresentation.Instance. The node information text uses
 * only data held by the instance, ServerDescriptor and EventTypes, so unlike the attribute and
 * condition presentations it never calls the server.
 */
using System;
using System.Collections.Generic;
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
using BriviNex.EasyOpc.AlarmsAndEvents.Forms.Browsing.Parts;
using BriviNex.EasyOpc.Properties;

namespace BriviNex.EasyOpc.AlarmsAndEvents.Forms.Browsing.Internal
{
    /// <summary>
    /// Value presentation for browsing AE event categories.
    /// </summary>
    [GeneratedTestCategory("OpcClassic")]
    [GeneratedTestCategory("OpcAlarmsAndEvents")]
    internal class AECategoryBrowsePresentation : IBrowsePresentation
    {
        #region Construction

        /// <summary>
        /// Constructor, using the default scheme.
        /// </summary>
        public AECategoryBrowsePresentation([NotNull]
        ServerDescriptor serverDescriptor, [NotNull]AEEventType eventTypes)
        {
            // A default scheme is created for each instance so that GetText has label and data
            // styles before any caller assigns its own scheme.
            PresentationScheme = new PresentationScheme();
            this.ServerDescriptor = serverDescriptor;
            EventTypes = eventTypes;
        }

        #endregion

        #region IBrowsePresentation Members

        /// <summary>
        /// Used only in the node information text, where its ToString form is shown as the event
        /// types value.
        /// </summary>
        [NotNull]
        public AEEventType EventTypes { get; private set; }

        /// <summary>
        /// Source of the label and data styles for the rich information text. The attributes mark
        /// null as invalid for generated tests, and the invariant below requires it to be non-null.
        /// </summary>
        [InvalidValue(null, typeof(ArgumentNullException))]
        [NotNull]
        public PresentationScheme PresentationScheme { get; set; }

        [NotNull]
        public ServerDescriptor ServerDescriptor { get; private set; }

        public IEnumerable<Guid> GetStaticColumns()
        {
            return Enumerable.Empty<Guid>();
        }

        /// <summary>
        /// Answers the four category-dialog text ids and leaves every other id to the default
        /// presentation.
        /// </summary>
        public string GetText(BrowseNodesTextId id)
        {
            switch (id)
            {
                case BrowseNodesTextId.DialogTitle:
                    return Resource1.OpcAECategoriesDialog_Title;

                case BrowseNodesTextId.NodeListLabel:
                    return Resource1.OpcAECategoriesDialog_CategoryListLabel;

                case BrowseNodesTextId.ItemInformation:
                    return Resource1.OpcAECategoriesDialog_NodeInformationLabel;

                case BrowseNodesTextId.NodeInformation:
                {
                    // The builder is read by ToString before the using block disposes it, so the
                    // returned text is complete.
                    using (var builder = new RichTextBuilder())
                    {
                        builder
                            .SetStyle(PresentationScheme.LabelStyle).AppendText(Resource1.OpcAECategoriesDialog_LocationLabel)
                            .SetStyle(PresentationScheme.DataStyle).AppendTextLine(ServerDescriptor.MachineName);
                        builder
                            .SetStyle(PresentationScheme.LabelStyle).AppendText(Resource1.OpcAECategoriesDialog_ServerClassLabel)
                            .SetStyle(PresentationScheme.DataStyle).AppendTextLine(ServerDescriptor.ServerClass);
                        // The event types line has no trailing line break, so the text ends
                        // directly after the event types value.
                        builder
                            .SetStyle(PresentationScheme.LabelStyle).AppendText(Resource1.OpcAECategoriesDialog_EventTypesLabel)
                            .SetStyle(PresentationScheme.DataStyle).AppendText(EventTypes.ToString());

                        return builder.ToString();
                    }
                }

                // Any other text id gets the default presentation's wording.
                default:
                    return DefaultBrowsePresentation.Instance.GetText(id);
            }
        }

        /// <summary>
        /// No extra tool menu items are offered for category browsing.
        /// </summary>
        public IEnumerable<ToolStripItem> GetToolMenuItems(IBrowsePresentationHost browsePresentationHost,
            BrowseNodesFormViews view)
        {
            return Enumerable.Empty<ToolStripItem>();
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
        /// Every view uses the description title and the same width, so the view argument is
        /// ignored.
        /// </summary>
        [SuppressMessage("ReSharper", "UnusedParameter.Local")]
        public BrowseColumnParameters GetDisplayNameColumnParameters(BrowseNodesFormViews view)
        {
            return new BrowseColumnParameters(Resource1.DescriptionColumnTitle, 418);
        }

        [SuppressMessage("ReSharper", "UnusedParameter.Local")]
        public string GetExceptionText(Exception exception)
        {
            return DefaultBrowsePresentation.Instance.GetExceptionText(exception);
        }

        /// <summary>
        /// Only the node icon differs from the defaults: each category node shows the document
        /// image paired with Color.White.
        /// </summary>
        [SuppressMessage("ReSharper", "UnusedParameter.Local")]
        public BrowseIcon GetIcon(BrowseNodesFormIcon iconId)
        {
            switch (iconId)
            {
                case BrowseNodesFormIcon.Node:
                    return new BrowseIcon(BriviNex.EasyOpc.Properties.Resources.File_Types_Default_Document, Color.White);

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
        /// Code Contracts checks these conditions as the object invariant, and UsedImplicitly stops
        /// JetBrains analysis from flagging the method, which is never called directly.
        /// </summary>
        [UsedImplicitly]
        [ContractInvariantMethod]
        private void ObjectInvariant()
        {
            Contract.Invariant(ServerDescriptor != null);
            Contract.Invariant(PresentationScheme != null);
        }

        #endregion
    }
}
