/*
 * Supplies the labels, icon, column setup and location text for the shared browse form when a user
 * lists the event attributes of one OPC Alarms and Events category on a server. The constructor
 * keeps an IEasyAEClient, a ServerDescriptor and a category id; GetText uses all three, together
 * with the PresentationScheme styles, to build the location block, and asks the client for the
 * category while doing so. A failed lookup does not stop the text: the block then ends with an
 * error-styled message instead of the category description. Ids, icons and options not handled
 * here are answered by DefaultBrowsePresentation.Instance.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics.CodeAnalysis;
using System.Diagnostics.Contracts;
using System.Drawing;
using System.Globalization;
using System.Linq;
using JetBrains.Annotations;
using BriviNex.BaseLib.Annotations;
using BriviNex.BaseLib.Diagnostics.Contracts;
using BriviNex.BaseLib.Forms.Browsing;
using BriviNex.BaseLib.Forms.Browsing.Parts;
using BriviNex.BaseLib.Forms.Common;
using BriviNex.BaseLib.Testing;
using BriviNex.EasyOpc.AlarmsAndEvents.AddressSpace;
using BriviNex.EasyOpc.AlarmsAndEvents.Extensions;
using BriviNex.EasyOpc.AlarmsAndEvents.Forms.Browsing.Internal;
using BriviNex.EasyOpc.OperationModel;
using BriviNex.EasyOpc.Properties;

namespace BriviNex.EasyOpc.AlarmsAndEvents.Forms.Browsing.Internal
{
    //============================================================================================================
    // RESPONSIBILITIES:
    //
    // Presenting data under the OPC DA AE Attribute Browsing User Interface.
    //
    // ANALYSIS:
    // Not thread safe.
    //============================================================================================================
    // Contract verified 2011-05-31

    [GeneratedTestCategory("OpcAlarmsAndEvents")]
    [GeneratedTestCategory("OpcClassic")]
    [SuppressMessage("ReSharper", "AutoPropertyCanBeMadeGetOnly.Local")]
    internal class AEAttributeBrowsePresentation : IBrowsePresentation
    {
        #region Construction

        // ----------------------------------------------------------------------
        [SuppressMessage("Microsoft.Usage", "CA2214:DoNotCallOverridableMethodsInConstructors")]
        public AEAttributeBrowsePresentation([NotNull] IEasyAEClient client, [NotNull] ServerDescriptor serverDescriptor, long categoryId)
        {
            // Check arguments
            ContractUtils.RequiresNotNull(client, nameof(client));
            // The client is checked because GetText calls FindEventCategory on it and the
            // invariant requires it to be non-null.
            ContractUtils.RequiresNotNull(serverDescriptor, nameof(serverDescriptor));

            // The client reference itself is stored, whereas the descriptor below is stored as the
            // result of Clone cast back to ServerDescriptor.
            Client = client;
            ServerDescriptor = (ServerDescriptor)serverDescriptor.Clone();
            // The ValidValue and InvalidValue attributes on CategoryId list values from 0 up to
            // uint.MaxValue (4294967295) as valid, and negative values or uint.MaxValue + 1 and
            // above as values meant to raise ArgumentOutOfRangeException.
            CategoryId = categoryId;
        }
        #endregion

        #region Public Properties

        // ----------------------------------------------------------------------
        [NotNull]
        public IEasyAEClient Client { get; private set; }
        
        // ----------------------------------------------------------------------
        [InvalidValue(long.MinValue, typeof(ArgumentOutOfRangeException))]
        [InvalidValue(int.MinValue, typeof(ArgumentOutOfRangeException))]
        [InvalidValue(-2000, typeof(ArgumentOutOfRangeException))]
        [InvalidValue(-1, typeof(ArgumentOutOfRangeException))]
        [InvalidValue(uint.MaxValue + 1L, typeof (ArgumentOutOfRangeException))]
        [InvalidValue(long.MaxValue, typeof(ArgumentOutOfRangeException))]
        [ValidValue(0L)]
        [ValidValue(1L)]
        [ValidValue(1000L)]
        [ValidValue(99999999L)]
        [ValidValue(uint.MaxValue - 1L)]
        [ValidValue(uint.MaxValue)]
        public long CategoryId { get; private set; }

        // ----------------------------------------------------------------------
        [NotNull]
        public ServerDescriptor ServerDescriptor { get; private set; }

        // ----------------------------------------------------------------------
        [InvalidValue(null, typeof(ArgumentNullException))]
        [NotNull]
        public PresentationScheme PresentationScheme { get; set; }

        #endregion

        #region IBrowsePresentation Members

        // ----------------------------------------------------------------------
        public IEnumerable<Guid> GetStaticColumns()
        {
            // No columns are fixed for the attribute list; an empty sequence is returned rather
            // than null.
            return Enumerable.Empty<Guid>();
        }

        // ----------------------------------------------------------------------
        public string GetText(BrowseNodesTextId id)
        {
            // The branch list and filter label ids are not matched here, so the default
            // presentation answers them.
            switch (id)
            {
                case BrowseNodesTextId.Title:
                    return Resource1.OpcAEAttributesDialog_Title;
                case BrowseNodesTextId.LeafListLabel:
                    return Resource1.OpcAEAttributesDialog_AttributeListLabel;
                case BrowseNodesTextId.NodeInformationLabel:
                    return Resource1.OpcAEAttributesDialog_NodeInformationLabel;
                case BrowseNodesTextId.LocationInformationLabel:
                    // Builds three label/value lines, for the location with the machine name, the
                    // server class and the event category, and then appends either the category
                    // description or an error note on the same line as the category id.
                    using (RichTextBuilder richTextBuilder = new RichTextBuilder())
                    {
                        richTextBuilder.SetStyle(PresentationScheme.LabelStyle)
                            .AppendText(Resource1.OpcAEAttributesDialog_LocationLabel)
                            .SetStyle(PresentationScheme.DataStyle)
                            .AppendTextLine(ServerDescriptor.MachineName);
                        richTextBuilder.SetStyle(PresentationScheme.LabelStyle)
                            .AppendText(Resource1.OpcAEAttributesDialog_ServerClassLabel)
                            .SetStyle(PresentationScheme.DataStyle)
                            .AppendTextLine(ServerDescriptor.ServerClass);
                        // The category id is put into the resource format string with
                        // CurrentUICulture.
                        richTextBuilder.SetStyle(PresentationScheme.LabelStyle)
                            .AppendText(Resource1.OpcAEAttributesDialog_EventCategoryLabel)
                            .SetStyle(PresentationScheme.DataStyle)
                            .AppendText(string.Format(CultureInfo.CurrentUICulture, Resource1.AEAttributeBrowsePresentation_CategoryIdFormat, CategoryId));

                        // Starts as null, so a lookup that throws without setting it leads into
                        // the error branch.
                        AECategoryElement categoryElement = null;
                        try
                        {
                            // The lookup runs every time this label is requested; nothing is
                            // cached between calls.
                            Client.FindEventCategory(ServerDescriptor, CategoryId, out categoryElement);
                        }
                        catch (OpcException)
                        {
                        }
                        // Null here means no category was obtained: either the lookup threw an
                        // OpcException before setting it, or it returned without one. Exception
                        // types other than OpcException are not caught and leave GetText.
                        if (categoryElement == null)
                        {
                            richTextBuilder.SetStyle(PresentationScheme.ErrorStyle)
                                .AppendText(Resource1.CannotObtainEventCategoryDetails);
                        }
                        else
                        {
                            // The description follows the category id text directly, with no line
                            // break, in the data style.
                            richTextBuilder.SetStyle(PresentationScheme.DataStyle)
                                .AppendText(string.Format(CultureInfo.CurrentCulture, Resource1.AEAttributeBrowsePresentation_CategoryDescriptionFormat, categoryElement.Description));
                        }
                        
                        // Taken before the using block disposes the builder.
                        return richTextBuilder.ToString();
                    }
                default:
                    return DefaultBrowsePresentation.Instance.GetText(id);
            }
        }

        // ----------------------------------------------------------------------
        public IEnumerable<Rectangle> GetIconLayout(BrowseNodesFormViews view, BrowseImageSize imageSize)
        {
            // Icon layout comes unchanged from the default presentation.
            return DefaultBrowsePresentation.Instance.GetIconLayout(view, imageSize);
        }

        // ----------------------------------------------------------------------
        public IEnumerable<BrowseStateIcon> GetDefaultIcons()
        {
            return DefaultBrowsePresentation.Instance.GetDefaultIcons();
        }

        // ----------------------------------------------------------------------
        public BrowseColumnParameters GetDisplayNameColumnParameters(BrowseNodesFormViews view)
        {
            // Every view gets the same description-titled column of width 418; the view argument
            // is not read.
            return new BrowseColumnParameters(Resource1.DescriptionColumnTitle, 418);
        }

        // ----------------------------------------------------------------------
        public string GetExceptionText(Exception exception)
        {
            return DefaultBrowsePresentation.Instance.GetExceptionText(exception);
        }

        // ----------------------------------------------------------------------
        public BrowseIcon GetIcon(BrowseNodesFormIcon iconId)
        {
            switch (iconId)
            {
                case BrowseNodesFormIcon.DefaultIcon:
                    // Only the default node icon is replaced, by the attributes_display resource
                    // on a white background.
                    return new BrowseIcon(Resources.attributes_display, Color.White);
                default:
                    return DefaultBrowsePresentation.Instance.GetIcon(iconId);
            }
        }

        // ----------------------------------------------------------------------
        public BrowseNodesPresentationOptions GetPresentationOptions()
        {
            return DefaultBrowsePresentation.Instance.GetPresentationOptions();
        }
        #endregion

        #region Object Invariant

        // ----------------------------------------------------------------------
        [ContractInvariantMethod]
        [UsedImplicitly]
        private void ObjectInvariant()
        {
            // The client must stay non-null because the location text calls it.
            Contract.Invariant(Client != null);
            Contract.Invariant(ServerDescriptor != null);
            // For this to hold, PresentationScheme has to hold a scheme, and the location case of
            // GetText reads its LabelStyle, DataStyle and ErrorStyle.
            Contract.Invariant(PresentationScheme != null);
        }

        #endregion
    }
}
