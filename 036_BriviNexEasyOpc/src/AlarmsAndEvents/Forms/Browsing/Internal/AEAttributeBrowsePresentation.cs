/*
 * Supplies the texts, icons and column settings for a browse dialog that lists the attributes of
 * one OPC AE event category. The host asks through the IBrowsePresentation members, and anything
 * not specific to attributes is passed on to DefaultBrowsePresentation.Instance. Only the node
 * information text does real work. It lays out the server location, server class and category id
 * in rich text, then asks Client to look up the category on the server named by ServerDescriptor.
 * It appends either the category description or an error-styled notice. PresentationScheme
 * supplies every style used there, so it must stay non-null while the dialog is shown.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel.Design;
using System.Diagnostics.CodeAnalysis;
using System.Diagnostics.Contracts;
using System.Drawing;
using System.Globalization;
using System.Linq;
using System.Windows.Forms;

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
    /// Value presentation for browsing OPC AE attributes.
    /// </summary>
    [GeneratedTestCategory("OpcClassic")]
    [GeneratedTestCategory("OpcAlarmsAndEvents")]
    internal class AEAttributeBrowsePresentation : IBrowsePresentation
    {
        #region Construction

        /// <summary>
        /// Constructor, using the default scheme.
        /// </summary>
        public AEAttributeBrowsePresentation([NotNull]IEasyAEClient client,
            [NotNull]ServerDescriptor serverDescriptor, long categoryId)
        {
            // A new default scheme is created for each instance so the styles read in GetText are
            // available from the start; callers can replace it afterwards through the public
            // setter.
            PresentationScheme = new PresentationScheme();
            Client = client;
            this.ServerDescriptor = serverDescriptor;
            CategoryId = categoryId;
        }

        #endregion

        #region IBrowsePresentation Members

        /// <summary>
        /// Used only while the node information text is built, to look up the event category on the
        /// server described by ServerDescriptor.
        /// </summary>
        [NotNull]
        public IEasyAEClient Client { get; private set; }

        /// <summary>
        /// These attributes mark sample values for generated tests: 0 through 4294967295 are valid,
        /// and negative values or 4294967296 and above are invalid, which is the range of an
        /// unsigned 32-bit number. The id is shown in the information text and passed to the
        /// category lookup.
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
        /// Holds the label, data and error styles used by GetText. The attributes mark null as
        /// invalid for generated tests, and the object invariant requires a non-null value.
        /// </summary>
        [InvalidValue(null, typeof(ArgumentNullException))]
        [NotNull]
        public PresentationScheme PresentationScheme { get; set; }

        /// <summary>
        /// No fixed extra columns are shown beside the display name column.
        /// </summary>
        public IEnumerable<Guid> GetStaticColumns()
        {
            return Enumerable.Empty<Guid>();
        }

        /// <summary>
        /// Answers the four text ids specific to the attributes dialog and sends every other id to
        /// the default presentation.
        /// </summary>
        public string GetText(BrowseNodesTextId id)
        {
            switch (id)
            {
                case BrowseNodesTextId.DialogTitle:
                    return Resource1.OpcAEAttributesDialog_Title;

                case BrowseNodesTextId.NodeListLabel:
                    return Resource1.OpcAEAttributesDialog_AttributeListLabel;

                case BrowseNodesTextId.ItemInformation:
                    return Resource1.OpcAEAttributesDialog_NodeInformationLabel;

                case BrowseNodesTextId.NodeInformation:
                {
                    // The return inside the using block reads builder.ToString() first, and only
                    // then is the builder disposed.
                    using (var builder = new RichTextBuilder())
                    {
                        // Each of the first two lines pairs a label-styled caption with a
                        // data-styled value and ends with a line break. The category line is left
                        // open so the description or the error notice follows on the same line.
                        builder
                            .SetStyle(PresentationScheme.LabelStyle).AppendText(Resource1.OpcAEAttributesDialog_LocationLabel)
                            .SetStyle(PresentationScheme.DataStyle).AppendTextLine(ServerDescriptor.MachineName);
                        builder
                            .SetStyle(PresentationScheme.LabelStyle).AppendText(Resource1.OpcAEAttributesDialog_ServerClassLabel)
                            .SetStyle(PresentationScheme.DataStyle).AppendTextLine(ServerDescriptor.ServerClass);

                        builder
                            .SetStyle(PresentationScheme.LabelStyle).AppendText(Resource1.OpcAEAttributesDialog_EventCategoryLabel)
                            .SetStyle(PresentationScheme.DataStyle).AppendText(String.Format(CultureInfo.CurrentCulture, Resource1.AEAttributeBrowsePresentation_CategoryIdFormat, CategoryId));
                        // Starts as null so that, when the lookup throws, the check below still
                        // sees that no category element was obtained.
                        AECategoryElement categoryElement = null;
                        // An OpcException from the lookup is swallowed so that building this text
                        // does not throw. The location, server class and category id are still
                        // shown.
                        try
                        {
                            Client.FindEventCategory(ServerDescriptor,
                                CategoryId, out categoryElement);
                        }
                        catch (OpcException)
                        {
                        }
                        // Null here means no category element was obtained, whether from a
                        // swallowed exception or from the lookup itself, and the error style marks
                        // the missing details.
                        if (categoryElement == null)
                        {
                            builder
                                .SetStyle(PresentationScheme.ErrorStyle).AppendText(Resource1.CannotObtainEventCategoryDetails);
                        }
                        else
                        {
                            // The description is inserted through a format resource using the
                            // current culture, so it stays on the same line as the category id.
                            builder
                                .SetStyle(PresentationScheme.DataStyle).AppendText(String.Format(CultureInfo.CurrentCulture, Resource1.AEAttributeBrowsePresentation_CategoryDescriptionFormat, categoryElement.Description));
                        }

                        return builder.ToString();
                    }
                }

                // Any id not handled above, for example exception or other generic texts, uses the
                // default presentation's wording.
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
        /// The display name column shows descriptions under the description title, with the same
        /// width for every view, because the view argument is not consulted.
        /// </summary>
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
        /// Only the node icon is replaced, with the attributes image paired with Color.White; all
        /// other icons come from the default presentation.
        /// </summary>
        [SuppressMessage("ReSharper", "UnusedParameter.Local")]
        public BrowseIcon GetIcon(BrowseNodesFormIcon iconId)
        {
            switch (iconId)
            {
                case BrowseNodesFormIcon.Node:
                    return new BrowseIcon(BriviNex.EasyOpc.Properties.Resources.attributes_display, Color.White);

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
        /// Code Contracts evaluates this method as the object invariant. The UsedImplicitly
        /// attribute keeps JetBrains analysis from reporting it as unused, since no code calls it
        /// directly.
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
