using System;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;

using JetBrains.Annotations;

using BriviNex.BaseLib.Diagnostics;
using BriviNex.BaseLib.Forms.Browsing;
using BriviNex.BaseLib.Forms.Browsing.Parts;
using BriviNex.BaseLib.Forms.Common;
using BriviNex.BaseLib.Testing;

using ResourceText = BriviNex.EasyOpc.AlarmsAndEvents.Resource1;
using ResourceIcon = BriviNex.EasyOpc.Properties.Resources;
// ReSharper disable StringLiteralTypo

namespace BriviNex.EasyOpc.AlarmsAndEvents.Forms.Browsing.Implementation
{
    /// <summary>
    /// An object implementing <see cref="AECategoryBrowsePresentation"/> (abstraction of flavor that allows use of unified browser for A&amp;E categories).
    /// </summary>
    [BriviNex.BaseLib.Annotations.GeneratedTestCategory("OpcAlarmsAndEvents")]
    [BriviNex.BaseLib.Annotations.GeneratedTestCategory("OpcClassic")]
    internal class AECategoryBrowsePresentation : IBrowsePresentation
    {
        /// <summary>
        /// Never null: the constructor assigns a fresh scheme and the setter rejects null, so
        /// GetText can read the styles without checks.
        /// </summary>
        [NotNull]
        private PresentationScheme _presentationScheme;

        /// <summary>
        /// Constructor.
        /// </summary>
        public AECategoryBrowsePresentation([NotNull] ServerDescriptor serverDescriptor,
            [NotNull] AEEventType eventTypes)
        {
            // A default scheme is created here so the summary can be built before any caller
            // assigns PresentationScheme.
            _presentationScheme = new PresentationScheme();
            ServerDescriptor = serverDescriptor;
            // Stored as given. GetText renders it with ToString, so the summary shows whatever
            // text that produces.
            EventTypes = eventTypes;
        }

        /// <summary>
        /// Event types.
        /// </summary>
        [NotNull]
        public AEEventType EventTypes { get; }

        /// <summary>
        /// Presentation scheme (font dimensions, colors and similar) for rich text output in the browser.
        /// </summary>
        [InvalidValue((string)null, typeof(ArgumentNullException))]
        [NotNull]
        public PresentationScheme PresentationScheme
        {
            get => _presentationScheme;
            // Throws on null instead of storing it, which keeps the field's non-null rule.
            set => _presentationScheme = Check.PassThroughNonNull(value, nameof(value));
        }

        /// <summary>
        /// Server descriptor identifying the server where the browsing takes place (name, program identifier).
        /// </summary>
        [NotNull]
        public ServerDescriptor ServerDescriptor { get; }

        /// <summary>
        /// Provides list of GUIDs of columns that will be statically placed in the tree control of the browser.
        /// </summary>
        /// <returns>Enumerator that yields column GUIDs. </returns>
        public IEnumerable<Guid> GetStaticColumns()
        {
            // No static columns, so the tree shows only the display-name column.
            return Array.Empty<Guid>();
        }

        /// <summary>
        /// Provides texts at various places on the browsing form.
        /// </summary>
        /// <param name="id">ID of text to provide. </param>
        /// <returns>Requested text. </returns>
        public string GetText(BrowseNodesTextId id)
        {
            // Only these four text ids are specific to categories. Every other id falls through to
            // DefaultBrowsePresentation.
            switch (id)
            {
                case BrowseNodesTextId.Title:
                    return ResourceText.OpcAECategoriesDialog_Title;
                case BrowseNodesTextId.NodesListViewLabelFormat:
                    return ResourceText.OpcAECategoriesDialog_CategoryListLabel;
                case BrowseNodesTextId.CurrentNodeInformationLabelFormat:
                    return ResourceText.OpcAECategoriesDialog_NodeInformationLabel;
                case BrowseNodesTextId.FormInformationText:
                {
                    // ToString is taken inside the using block, before the builder is disposed.
                    using (var richTextBuilder = new RichTextBuilder())
                    {
                        // The tab separates the label from its value. The hanging indent set below
                        // lines the values up at that tab.
                        var serverProgramLabel = "Server program:\t";
                        // The indent is measured from all three labels in the label font. Any
                        // label appended below must be in this list, or its value would not line
                        // up.
                        richTextBuilder.SetHangingIndentBy(
                            PresentationScheme.LabelStyle.Font,
                            ResourceText.OpcAECategoriesDialog_LocationLabel, serverProgramLabel,
                            ResourceText.OpcAECategoriesDialog_EventTypesLabel);
                        richTextBuilder
                            .SetStyle(PresentationScheme.LabelStyle).AppendText(
                                ResourceText.OpcAECategoriesDialog_LocationLabel)
                            .SetStyle(PresentationScheme.DataStyle).AppendTextLine(ServerDescriptor.MachineName);
                        richTextBuilder
                            .SetStyle(PresentationScheme.LabelStyle).AppendText(serverProgramLabel)
                            .SetStyle(PresentationScheme.DataStyle).AppendTextLine(ServerDescriptor.ServerProgram);
                        // The last row uses AppendText rather than AppendTextLine, so the summary
                        // ends without a trailing line break. This summary makes no server call,
                        // unlike the attribute and condition variants.
                        richTextBuilder
                            .SetStyle(PresentationScheme.LabelStyle).AppendText(
                                ResourceText.OpcAECategoriesDialog_EventTypesLabel)
                            .SetStyle(PresentationScheme.DataStyle).AppendText(EventTypes.ToString());
                        return richTextBuilder.ToString();
                    }
                }
                default:
                    // Ids without a case above get the shared default text.
                    return DefaultBrowsePresentation.Instance.GetText(id);
            }
        }

        /// <summary>
        /// Provides menu items for browse toolbar.
        /// </summary>
        /// <param name="browsePresentationHost">browse presentation host object.</param>
        /// <param name="view">view for which menu should be provided. </param>
        /// <returns>Enumeration of tool items. </returns>
        public IEnumerable<ToolStripItem> GetToolMenuItems(IBrowsePresentationHost browsePresentationHost,
            BrowseNodesFormViews view)
        {
            // No toolbar items for this dialog.
            return Array.Empty<ToolStripItem>();
        }

        /// <summary>
        /// Provides icon layout based on &lt;i&gt;imageSize&lt;/i&gt; parameter.
        /// Index is position w.r.t.<see cref="DefaultBrowsePresentation.Icons"/>.
        /// </summary>
        /// <param name="view">The view.</param>
        /// <param name="imageSize">Size of the image.</param>
        /// <returns>Sequence of rectangles. </returns>
        public IEnumerable<Rectangle> GetIconLayout(BrowseNodesFormView view, BrowseImageSize imageSize)
        {
            return DefaultBrowsePresentation.Instance.GetIconLayout(view, imageSize);
        }

        /// <summary>
        /// Provides default browse state icons for browser or different control to display. This should be used
        /// if the session does not provide values for <see cref="IBrowseSession{TBrowseNode}.BrowseStateIcons"/>. 
        /// </summary>
        /// <returns>Enumerator over state icon descriptors. </returns>
        public IEnumerable<BrowseStateIcon> GetDefaultIcons()
        {
            return DefaultBrowsePresentation.Instance.GetDefaultIcons();
        }

        /// <summary>
        /// Provides column parameters for the "display name" (name + description) column of browse node control.
        /// </summary>
        /// <param name="view">view for which the parameters should be provided.</param>
        /// <returns>Enumeration of column parameters. </returns>
        public BrowseColumnParameters GetDisplayNameColumnParameters(BrowseNodesFormViews view)
        {
            // Same title and 418 as the attribute presentation.
            return new BrowseColumnParameters(ResourceText.DescriptionColumnTitle, 418);
        }

        /// <summary>
        /// Provides browse-specific error text that maps from caught exceptions.
        /// </summary>
        public string GetExceptionText(Exception exception)
        {
            return DefaultBrowsePresentation.Instance.GetExceptionText(exception);
        }

        /// <summary>
        /// Provides browse-related icon by icon ID.
        /// </summary>
        /// <param name="iconId">ID of icon. </param>
        /// <returns>Browse tem icon. </returns>
        public BrowseIcon GetIcon(BrowseNodesFormIcon iconId)
        {
            switch (iconId)
            {
                case BrowseNodesFormIcon.FormIcon:
                    // Only the Category icon differs from the default set. All other icon ids use
                    // the shared icons.
                    return new BrowseIcon(ResourceIcon.File_Types_Default_Document, Color.White);
                default:
                    return DefaultBrowsePresentation.Instance.GetIcon(iconId);
            }
        }

        /// <summary>
        /// Provides presentation options.
        /// </summary>
        /// <returns></returns>
        public BrowseNodesPresentationOptions GetPresentationOptions()
        {
            return DefaultBrowsePresentation.Instance.GetPresentationOptions();
        }

        /// <summary>
        /// UsedImplicitly tells the analyzer the method is reached without a direct call, so it is
        /// not reported as unused.
        /// </summary>
        [UsedImplicitly]
        private void ObjectInvariant()
        {
        }
    }
}
