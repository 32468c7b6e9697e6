/*
 * Supplies the labels, icon, column setup and location text for the shared browse form when a user
 * lists OPC Alarms and Events event categories on one server, together with the event types it was
 * given. The constructor keeps a ServerDescriptor and an AEEventType, each taken through Clone,
 * plus a new default PresentationScheme. GetText joins the server's machine name and class with
 * the string form of the event types into the location block; the other members return fixed
 * values or defer to DefaultBrowsePresentation.Instance.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics.CodeAnalysis;
using System.Diagnostics.Contracts;
using System.Drawing;
using System.Linq;
using JetBrains.Annotations;
using BriviNex.BaseLib.Annotations;
using BriviNex.BaseLib.Diagnostics.Contracts;
using BriviNex.BaseLib.Forms.Browsing;
using BriviNex.BaseLib.Forms.Browsing.Parts;
using BriviNex.BaseLib.Forms.Common;
using BriviNex.BaseLib.Testing;
using BriviNex.EasyOpc.AlarmsAndEvents.Forms.Browsing.Internal;
using BriviNex.EasyOpc.Properties;

namespace BriviNex.EasyOpc.AlarmsAndEvents.Forms.Browsing.Internal
{
    //============================================================================================================
    // RESPONSIBILITIES:
    //
    // Presenting data under the OPC DA AE Event Category Browsing User Interface.
    //
    // ANALYSIS:
    // Not thread safe.
    //============================================================================================================
    // Contract verified 2011-05-31

    [GeneratedTestCategory("OpcAlarmsAndEvents")]
    [GeneratedTestCategory("OpcClassic")]
    [SuppressMessage("ReSharper", "AutoPropertyCanBeMadeGetOnly.Local")]
    internal class AECategoryBrowsePresentation : IBrowsePresentation
    {
        #region Construction

        // ----------------------------------------------------------------------
        [SuppressMessage("Microsoft.Usage", "CA2214:DoNotCallOverridableMethodsInConstructors")]
        public AECategoryBrowsePresentation([NotNull] ServerDescriptor serverDescriptor, [NotNull] AEEventType eventTypes)
        {
            // Check arguments
            ContractUtils.RequiresNotNull(serverDescriptor, nameof(serverDescriptor));
            // Both checks run before either Clone call, so Clone is never called on a null
            // argument.
            ContractUtils.RequiresNotNull(eventTypes, nameof(eventTypes));

            ServerDescriptor = (ServerDescriptor) serverDescriptor.Clone();
            // The event types are kept as the result of Clone cast back to AEEventType; a Clone
            // that returned another type would throw InvalidCastException.
            EventTypes = (AEEventType)eventTypes.Clone();
            // Supplies the LabelStyle and DataStyle for the location text; a caller may replace it
            // through the public setter, and the InvalidValue attribute marks null as meant to
            // raise ArgumentNullException.
            PresentationScheme = new PresentationScheme();
        }
        #endregion

        #region Public Properties

        // ----------------------------------------------------------------------
        [NotNull]
        public AEEventType EventTypes { get; private set; }

        // ----------------------------------------------------------------------
        [InvalidValue(null, typeof(ArgumentNullException))]
        [NotNull]
        public PresentationScheme PresentationScheme { get; set; }

        // ----------------------------------------------------------------------
        [NotNull]
        public ServerDescriptor ServerDescriptor { get; private set; }

        #endregion

        #region IBrowsePresentation Members

        // ----------------------------------------------------------------------
        public IEnumerable<Guid> GetStaticColumns()
        {
            // No columns are fixed; an empty sequence is returned rather than null.
            return Enumerable.Empty<Guid>();
        }

        // ----------------------------------------------------------------------
        public string GetText(BrowseNodesTextId id)
        {
            // The title, leaf list label and node information label come from the categories
            // dialog resources; the branch and filter labels are left to the default presentation.
            switch (id)
            {
                case BrowseNodesTextId.Title:
                    return Resource1.OpcAECategoriesDialog_Title;
                case BrowseNodesTextId.LeafListLabel:
                    return Resource1.OpcAECategoriesDialog_CategoryListLabel;
                case BrowseNodesTextId.NodeInformationLabel:
                    return Resource1.OpcAECategoriesDialog_NodeInformationLabel;
                case BrowseNodesTextId.LocationInformationLabel:
                    // Builds three label/value lines, for the location with the machine name, the
                    // server class and the event types. The last line ends with AppendText, so the
                    // result has no trailing line break.
                    using (RichTextBuilder richTextBuilder = new RichTextBuilder())
                    {
                        richTextBuilder.SetStyle(PresentationScheme.LabelStyle)
                            .AppendText(Resource1.OpcAECategoriesDialog_LocationLabel)
                            .SetStyle(PresentationScheme.DataStyle)
                            .AppendTextLine(ServerDescriptor.MachineName);
                        richTextBuilder.SetStyle(PresentationScheme.LabelStyle)
                            .AppendText(Resource1.OpcAECategoriesDialog_ServerClassLabel)
                            .SetStyle(PresentationScheme.DataStyle)
                            .AppendTextLine(ServerDescriptor.ServerClass);
                        // The event types appear as whatever AEEventType.ToString returns for the
                        // stored value, so that method's format decides this part of the label.
                        richTextBuilder.SetStyle(PresentationScheme.LabelStyle)
                            .AppendText(Resource1.OpcAECategoriesDialog_EventTypesLabel)
                            .SetStyle(PresentationScheme.DataStyle)
                            .AppendText(EventTypes.ToString());
                        // Taken inside the using block, before the builder is disposed.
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
                    // Only the default node icon differs, using the File_Types_Default_Document
                    // resource on a white background.
                    return new BrowseIcon(Resources.File_Types_Default_Document, Color.White);
                default:
                    return DefaultBrowsePresentation.Instance.GetIcon(iconId);
            }
        }

        // ----------------------------------------------------------------------
        public BrowseNodesPresentationOptions GetPresentationOptions()
        {
            // Presentation options come unchanged from the default presentation.
            return DefaultBrowsePresentation.Instance.GetPresentationOptions();
        }
        #endregion

        #region Object Invariant

        // ----------------------------------------------------------------------
        [ContractInvariantMethod]
        [UsedImplicitly]
        private void ObjectInvariant()
        {
            // Kept true by the argument check in the constructor and by the private setter of
            // EventTypes.
            Contract.Invariant(EventTypes != null);
            Contract.Invariant(ServerDescriptor != null);
            Contract.Invariant(PresentationScheme != null);
        }

        #endregion
    }
}
