/*
 * Supplies the texts, icons and column settings for a browse dialog that lists the conditions of
 * one OPC AE event category. Requests from the dialog host arrive through the IBrowsePresentation
 * members, and anything not specific to conditions is passed on to
 * DefaultBrowsePresentation.Instance. The node information text is built from ServerDescriptor and
 * CategoryId. It then asks Client to look up that category so the description can be shown. A
 * failed lookup is reduced to an error-styled notice, and the rest of the text is still produced.
 * PresentationScheme must stay non-null because every style in that text comes from it.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel.Design;
using System.Diagnostics.CodeAnalysis;
using System.Linq;
using System.Windows.Forms;
using System.Drawing;
using System.Diagnostics.Contracts;
using System.Globalization;
using JetBrains.Annotations;
using BriviNex.BaseLib.Annotations;
using BriviNex.BaseLib.Forms.Browsing;
using BriviNex.BaseLib.Forms.Browsing.Parts;
using BriviNex.BaseLib.Forms.Common;
using BriviNex.BaseLib.Testing;
using BriviNex.EasyOpc.AlarmsAndEvents.AddressSpace;
using BriviNex.EasyOpc.AlarmsAndEvents.Extensions;
using BriviNex.EasyOpc.AlarmsAndEvents.Forms.Browsing.Parts;
using BriviNex.EasyOpc.OperationModel;
using BriviNex.EasyOpc.Properties;

namespace BriviNex.EasyOpc.AlarmsAndEvents.Forms.Browsing.Internal
{
    /// <summary>
    /// Value presentation for browsing OPC AE conditions in an event category.
    /// </summary>
    [GeneratedTestCategory("OpcClassic")]
    [GeneratedTestCategory("OpcAlarmsAndEvents")]
    internal class AECategoryConditionBrowsePresentation : IBrowsePresentation
    {
        #region Construction

        /// <summary>
        /// Constructor, using the default scheme.
        /// </summary>
        public AECategoryConditionBrowsePresentation([NotNull]IEasyAEClient client,
            [NotNull]ServerDescriptor serverDescriptor, long categoryId)
        {
            // Each instance starts with its own default scheme so the styles used in GetText are
            // present before a caller replaces it.
            PresentationScheme = new PresentationScheme();
            Client = client;
            this.ServerDescriptor = serverDescriptor;
            CategoryId = categoryId;
        }

        #endregion

        #region IBrowsePresentation Members

        /// <summary>
        /// Consulted only when the node information text is built, to look up the category on the
        /// server that ServerDescriptor describes.
        /// </summary>
        [NotNull]
        public IEasyAEClient Client { get; private set; }

        /// <summary>
        /// Sample values for generated tests: 0 through 4294967295 are marked valid, and negatives
        /// or 4294967296 and above invalid, the range of an unsigned 32-bit number. The id is
        /// displayed and passed to the category lookup.
        /// </summary>
        [InvalidValue(long.MinValue, typeof(ArgumentOutOfRangeException))]
        [InvalidValue(int.MinValue, typeof(ArgumentOutOfRangeException))]
        [InvalidValue(-2000, typeof(ArgumentOutOfRangeException))]
        [InvalidValue(-1, typeof(ArgumentOutOfRangeException))]
        [InvalidValue(4294967296L, typeof(ArgumentOutOfRangeException))]
        [InvalidValue(long.MaxValue, typeof(ArgumentOutOfRangeException))]
        [ValidValue(0L)]
        [ValidValue(1L)]
        [ValidValue(1000L)]
        [ValidValue(99999999L)]
        [ValidValue(4294967294L)]
        [ValidValue(4294967295L)]
        public long CategoryId { get; private set; }

        [NotNull]
        public ServerDescriptor ServerDescriptor { get; private set; }

        /// <summary>
        /// Supplies the label, data and error styles for GetText. The attributes mark null as
        /// invalid for generated tests, and the invariant requires a non-null value.
        /// </summary>
        [InvalidValue(null, typeof(ArgumentNullException))]
        [NotNull]
        public PresentationScheme PresentationScheme { get; set; }

        /// <summary>
        /// No fixed extra columns appear next to the condition name column.
        /// </summary>
        public IEnumerable<Guid> GetStaticColumns()
        {
            return Enumerable.Empty<Guid>();
        }

        /// <summary>
        /// Answers the four condition-dialog text ids and delegates every other id to the default
        /// presentation.
        /// </summary>
        public string GetText(BrowseNodesTextId id)
        {
            switch (id)
            {
                case BrowseNodesTextId.DialogTitle:
                    return Resource1.OpcAECategoryConditionDialog_Title;

                case BrowseNodesTextId.NodeListLabel:
                    return Resource1.OpcAECategoryConditionDialog_ConditionListLabel;

                case BrowseNodesTextId.ItemInformation:
                    return Resource1.OpcAECategoryConditionDialog_NodeInformationLabel;

                case BrowseNodesTextId.NodeInformation:
                {
                    // The returned string is read before the using block disposes the builder.
                    using (var builder = new RichTextBuilder())
                    {
                        // The location and server class lines each end with a line break. The
                        // category line does not, so the description or error notice lands on the
                        // same line as the id.
                        builder
                            .SetStyle(PresentationScheme.LabelStyle).AppendText(Resource1.OpcAECategoryConditionDialog_LocationLabel)
                            .SetStyle(PresentationScheme.DataStyle).AppendTextLine(ServerDescriptor.MachineName);
                        builder
                            .SetStyle(PresentationScheme.LabelStyle).AppendText(Resource1.OpcAECategoryConditionDialog_ServerClassLabel)
                            .SetStyle(PresentationScheme.DataStyle).AppendTextLine(ServerDescriptor.ServerClass);

                        builder
                            .SetStyle(PresentationScheme.LabelStyle).AppendText(Resource1.OpcAECategoryConditionDialog_EventCategoryLabel)
                            .SetStyle(PresentationScheme.DataStyle).AppendText(String.Format(CultureInfo.CurrentCulture, Resource1.AECategoryConditionBrowsePresentation_CategoryIdFormat, CategoryId));
                        // Null until the lookup succeeds, so a thrown exception leaves the error
                        // branch below to run.
                        AECategoryElement categoryElement = null;
                        // An OpcException from the category lookup is swallowed so that the
                        // information text is still returned, with the location, server class and
                        // category id already written.
                        try
                        {
                            Client.FindEventCategory(ServerDescriptor,
                                CategoryId, out categoryElement);
                        }
                        catch (OpcException)
                        {
                        }
                        // A null element means no category details were obtained, either because
                        // of a swallowed exception or because of what the lookup returned, and the
                        // error style marks this.
                        if (categoryElement == null)
                        {
                            builder
                                .SetStyle(PresentationScheme.ErrorStyle).AppendText(Resource1.CannotObtainEventCategoryDetails);
                        }
                        else
                        {
                            // The description goes through a format resource in the current
                            // culture and follows the category id on the same line.
                            builder
                                .SetStyle(PresentationScheme.DataStyle).AppendText(String.Format(CultureInfo.CurrentCulture, Resource1.AECategoryConditionBrowsePresentation_CategoryDescriptionFormat, categoryElement.Description));
                        }

                        return builder.ToString();
                    }
                }

                // Text ids not specific to conditions use the default presentation's wording.
                default:
                    return DefaultBrowsePresentation.Instance.GetText(id);
            }
        }

        /// <summary>
        /// No extra tool menu items are offered, whatever the host or view.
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
        /// The display name column is titled for condition names and has the same width in every
        /// view, because the view argument is not used.
        /// </summary>
        public BrowseColumnParameters GetDisplayNameColumnParameters(BrowseNodesFormViews view)
        {
            return new BrowseColumnParameters(Resource1.ConditionNameColumnTitle, 420);
        }

        [SuppressMessage("ReSharper", "UnusedParameter.Local")]
        public string GetExceptionText(Exception exception)
        {
            return DefaultBrowsePresentation.Instance.GetExceptionText(exception);
        }

        /// <summary>
        /// Only the node icon is specific here, the orange flag image paired with Color.White;
        /// other icons come from the default presentation.
        /// </summary>
        [SuppressMessage("ReSharper", "UnusedParameter.Local")]
        public BrowseIcon GetIcon(BrowseNodesFormIcon iconId)
        {
            switch (iconId)
            {
                case BrowseNodesFormIcon.Node:
                    return new BrowseIcon(BriviNex.EasyOpc.Properties.Resources.flag_orange, Color.White);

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
        /// stops JetBrains analysis from reporting the method as unused.
        /// </summary>
        [UsedImplicitly]
        [ContractInvariantMethod]
        private void ObjectInvariant()
        {
            Contract.Invariant(Client != null);
            Contract.Invariant(ServerDescriptor != null);
            Contract.Invariant(PresentationScheme != null);
        }

        #endregion
    }
}
