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
using BriviNex.EasyOpc.AlarmsAndEvents.Extensions;
using BriviNex.EasyOpc.AlarmsAndEvents.AddressSpace;
using BriviNex.EasyOpc.OperationModel;

using ResourceText = BriviNex.EasyOpc.AlarmsAndEvents.Resource1;
using ResourceIcon = BriviNex.EasyOpc.Properties.Resources;
// ReSharper disable StringLiteralTypo

namespace BriviNex.EasyOpc.AlarmsAndEvents.Forms.Browsing.Implementation
{
    /// <summary>
    /// An object implementing <see cref="AECategoryConditionBrowsePresentation"/> (abstraction of flavor that allows use of unified browser for A&amp;E conditions).
    /// </summary>
    [BriviNex.BaseLib.Annotations.GeneratedTestCategory("OpcAlarmsAndEvents")]
    [BriviNex.BaseLib.Annotations.GeneratedTestCategory("OpcClassic")]
    internal class AECategoryConditionBrowsePresentation : IBrowsePresentation
    {
        /// <summary>
        /// Never null: the constructor assigns a fresh scheme and the setter rejects null, so the
        /// rich-text code below can read its styles without checks.
        /// </summary>
        [NotNull]
        private PresentationScheme _presentationScheme;

        /// <summary>
        /// Constructor.
        /// </summary>
        public AECategoryConditionBrowsePresentation([NotNull] IEasyAEClient client,
            [NotNull] ServerDescriptor serverDescriptor, long categoryId)
        {
            // A default scheme is created here so GroupInformationText can be built before any
            // caller assigns PresentationScheme.
            _presentationScheme = new PresentationScheme();
            Client = client;
            ServerDescriptor = serverDescriptor;
            // Stored as given. The test attributes on the property mark 0 through 4294967295 as
            // valid and values outside that range as invalid.
            CategoryId = categoryId;
        }

        /// <summary>
        /// EasyAEClient instance used for determining information on the A&amp;E server.
        /// </summary>
        [NotNull]
        public IEasyAEClient Client { get; }

        /// <summary>
        /// Category ID.
        /// </summary>
        [InvalidValue(-9223372036854775808L, typeof(ArgumentOutOfRangeException))]
        [InvalidValue(-2147483648, typeof(ArgumentOutOfRangeException))]
        [InvalidValue(-2000, typeof(ArgumentOutOfRangeException))]
        [InvalidValue(-1, typeof(ArgumentOutOfRangeException))]
        [InvalidValue(4294967296L, typeof(ArgumentOutOfRangeException))]
        [InvalidValue(9223372036854775807L, typeof(ArgumentOutOfRangeException))]
        [ValidValue(0L)]
        [ValidValue(1L)]
        [ValidValue(1000L)]
        [ValidValue(99999999L)]
        [ValidValue(4294967294L)]
        [ValidValue(4294967295L)]
        public long CategoryId { get; private set; }

        /// <summary>
        /// Server descriptor identifying the server where the browsing takes place (name, program identifier).
        /// </summary>
        [NotNull]
        public ServerDescriptor ServerDescriptor { get; }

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
            // Only these four text ids are specific to conditions. Every other id falls through to
            // DefaultBrowsePresentation.
            switch (id)
            {
                case BrowseNodesTextId.Title:
                    return ResourceText.OpcAECategoryConditionDialog_Title;
                case BrowseNodesTextId.NodesListViewLabelFormat:
                    return ResourceText.OpcAECategoryConditionDialog_ConditionListLabel;
                case BrowseNodesTextId.CurrentNodeInformationLabelFormat:
                    return ResourceText.OpcAECategoryConditionDialog_NodeInformationLabel;
                case BrowseNodesTextId.FormInformationText:
                {
                    // ToString is taken inside the using block, before the builder is disposed.
                    using (var richTextBuilder = new RichTextBuilder())
                    {
                        // The tab separates the label from its value. The hanging indent set below
                        // lines the values up at that tab.
                        var serverProgramLabel = "Server program:\t";
                        // The indent is measured from all three labels in the label font. Any
                        // label appended below must be in this list, or a longer one would push
                        // its value past the common indent.
                        richTextBuilder.SetHangingIndentBy(PresentationScheme.LabelStyle.Font,
                            ResourceText.OpcAECategoryConditionDialog_LocationLabel, serverProgramLabel,
                            ResourceText.OpcAECategoryConditionDialog_EventCategoryLabel);
                        richTextBuilder
                            .SetStyle(PresentationScheme.LabelStyle).AppendText(
                                ResourceText.OpcAECategoryConditionDialog_LocationLabel)
                            .SetStyle(PresentationScheme.DataStyle).AppendTextLine(ServerDescriptor.MachineName);
                        richTextBuilder
                            .SetStyle(PresentationScheme.LabelStyle).AppendText(serverProgramLabel)
                            .SetStyle(PresentationScheme.DataStyle).AppendTextLine(ServerDescriptor.ServerProgram);
                        // This row uses AppendText, not AppendTextLine, so the description or
                        // error text below continues on the same line as the id.
                        richTextBuilder
                            .SetStyle(PresentationScheme.LabelStyle).AppendText(
                                ResourceText.OpcAECategoryConditionDialog_EventCategoryLabel)
                            .SetStyle(PresentationScheme.DataStyle).AppendText(
                                String.Format(
                                    System.Globalization.CultureInfo.CurrentCulture,
                                    ResourceText.AECategoryConditionBrowsePresentation_CategoryIdFormat,
                                    CategoryId));
                        // Initialized because after the catch path the compiler cannot treat the
                        // out argument as assigned. Null then selects the error text below.
                        AECategoryElement categoryElement = null;
                        try
                        {
                            // Only OpcException is swallowed, so the dialog still gets a summary
                            // when the server lookup fails. Any other exception propagates out of
                            // GetText.
                            Client.FindEventCategory(ServerDescriptor, CategoryId, out categoryElement);
                        }
                        catch (OpcException)
                        {
                            // Let's not cause any errors while obtaining this.
                        }

                        // Null covers both a lookup that threw and one that returned no element.
                        // In either case the error style and the fixed message are shown instead
                        // of a description.
                        if (categoryElement == null)
                            richTextBuilder.SetStyle(PresentationScheme.ErrorStyle).AppendText(
                                ResourceText.CannotObtainEventCategoryDetails);
                        else
                            richTextBuilder.SetStyle(PresentationScheme.DataStyle).AppendText(
                                String.Format(
                                    System.Globalization.CultureInfo.CurrentCulture,
                                    ResourceText.AECategoryConditionBrowsePresentation_CategoryDescriptionFormat,
                                    categoryElement.Description));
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
            // Unlike the attribute and category presentations, this column uses the condition-name
            // title and 420 instead of 418.
            return new BrowseColumnParameters(ResourceText.ConditionNameColumnTitle, 420);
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
                    return new BrowseIcon(ResourceIcon.flag_orange, Color.White);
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
