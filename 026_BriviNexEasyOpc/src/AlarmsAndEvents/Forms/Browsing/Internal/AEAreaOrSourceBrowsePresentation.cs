/*
 * Supplies the labels, icons, column setup and location text that the shared browse form shows
 * when a user picks OPC Alarms and Events areas or sources on one server. The constructor keeps a
 * ServerDescriptor and a new default PresentationScheme, and GetText combines both into the
 * location block: the scheme's styles around the descriptor's machine name and server class. Any
 * text, icon or option this class does not set itself is handed to
 * DefaultBrowsePresentation.Instance, so changes there show here for every id not matched below.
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
    // Presenting data under the OPC DA AE Area and Source Browsing User Interface.
    //
    // ANALYSIS:
    // Not thread safe.
    //============================================================================================================
    // Contract verified 2011-05-21

    [GeneratedTestCategory("OpcAlarmsAndEvents")]
    [GeneratedTestCategory("OpcClassic")]
    [SuppressMessage("ReSharper", "AutoPropertyCanBeMadeGetOnly.Local")]
    internal class AEAreaOrSourceBrowsePresentation : IBrowsePresentation
    {
        #region Construction

        // ----------------------------------------------------------------------
        [SuppressMessage("Microsoft.Usage", "CA2214:DoNotCallOverridableMethodsInConstructors")]
        public AEAreaOrSourceBrowsePresentation([NotNull] ServerDescriptor serverDescriptor)
        {
            // Check argument
            ContractUtils.RequiresNotNull(serverDescriptor, nameof(serverDescriptor));

            // The argument is taken through Clone and cast back to ServerDescriptor; a Clone that
            // returned another type would throw InvalidCastException here. The property setter is
            // private, so only this constructor assigns it.
            ServerDescriptor = (ServerDescriptor)serverDescriptor.Clone();
            // The public setter lets a caller replace these default styles later, and the
            // InvalidValue attribute marks null as a value meant to raise ArgumentNullException.
            PresentationScheme = new PresentationScheme();
        }
        #endregion

        #region Public Properties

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
            // No columns are fixed for this dialog; an empty sequence is returned rather than
            // null, so callers can enumerate it directly.
            return Enumerable.Empty<Guid>();
        }

        // ----------------------------------------------------------------------
        public string GetText(BrowseNodesTextId id)
        {
            switch (id)
            {
                case BrowseNodesTextId.Title:
                    return Resource1.OpcAEAreasAndSourcesDialog_Title;
                // The branch list and leaf list labels come from the areas-and-sources dialog
                // resources, while the two filter labels below use resources of this presentation
                // class.
                case BrowseNodesTextId.BranchListLabel:
                    return Resource1.OpcAEAreasAndSourcesDialog_AreaTreeLabel;
                case BrowseNodesTextId.LeafListLabel:
                    return Resource1.OpcAEAreasAndSourcesDialog_NodeListLabel;
                case BrowseNodesTextId.BranchFilterLabel:
                    return Resource1.AEAreaOrSourceBrowsePresentation_BranchFilterLabel;
                case BrowseNodesTextId.LeafFilterLabel:
                    return Resource1.AEAreaOrSourceBrowsePresentation_LeafFilterLabel;
                case BrowseNodesTextId.LocationInformationLabel:
                    // Builds two label/value lines: the location label with the machine name,
                    // then, after the break from AppendTextLine, the server class label with the
                    // class name.
                    using (RichTextBuilder richTextBuilder = new RichTextBuilder())
                    {
                        // PresentationScheme is assigned in the constructor and supplies the styles
                        // used here.
                        richTextBuilder.SetStyle(PresentationScheme.LabelStyle)
                            .AppendText(Resource1.OpcAEAreasAndSourcesDialog_LocationLabel)
                            .SetStyle(PresentationScheme.DataStyle)
                            .AppendTextLine(ServerDescriptor.MachineName);
                        // This pair ends with AppendText rather than AppendTextLine, so the
                        // returned text has no trailing line break after the server class.
                        richTextBuilder.SetStyle(PresentationScheme.LabelStyle)
                            .AppendText(Resource1.OpcAEAreasAndSourcesDialog_ServerClassLabel)
                            .SetStyle(PresentationScheme.DataStyle)
                            .AppendText(ServerDescriptor.ServerClass);
                        // The string is taken inside the using block, before the builder is
                        // disposed.
                        return richTextBuilder.ToString();
                    }
                default:
                    // Every other id, NodeInformationLabel for example, is answered by the default
                    // presentation.
                    return DefaultBrowsePresentation.Instance.GetText(id);
            }
        }

        // ----------------------------------------------------------------------
        public IEnumerable<Rectangle> GetIconLayout(BrowseNodesFormViews view, BrowseImageSize imageSize)
        {
            // Icon positions are not customised; each view and image size gets the layout of the
            // default presentation.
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
            // Only the two report views get a name column: the report view uses width 170 and the
            // full report view widens it to 688.
            switch(view)
            {
                case BrowseNodesFormViews.ReportView:
                    return new BrowseColumnParameters(Resource1.NameColumnTitle, 170);
                case BrowseNodesFormViews.FullReportView:
                    return new BrowseColumnParameters(Resource1.NameColumnTitle, 688);
                default:
                    // Null is the answer for every view without a name column, so callers of this
                    // method have to allow a null result.
                    return null;
            }
        }

        // ----------------------------------------------------------------------
        public string GetExceptionText(Exception exception)
        {
            // Exception messages are formatted exactly as in the default presentation.
            return DefaultBrowsePresentation.Instance.GetExceptionText(exception);
        }

        // ----------------------------------------------------------------------
        public BrowseIcon GetIcon(BrowseNodesFormIcon iconId)
        {
            switch (iconId)
            {
                case BrowseNodesFormIcon.DefaultIcon:
                    // Only the default node icon is replaced, by the Chat_orange resource on a
                    // white background; other icon ids fall back to the default presentation.
                    return new BrowseIcon(Resources.Chat_orange, Color.White);
                default:
                    return DefaultBrowsePresentation.Instance.GetIcon(iconId);
            }
        }

        // ----------------------------------------------------------------------
        public BrowseNodesPresentationOptions GetPresentationOptions()
        {
            // Presentation options are taken unchanged from the default presentation.
            return DefaultBrowsePresentation.Instance.GetPresentationOptions();
        }
        #endregion

        #region Object Invariant

        // ----------------------------------------------------------------------
        [ContractInvariantMethod]
        [UsedImplicitly]
        private void ObjectInvariant()
        {
            // PresentationScheme is covered by the invariant; the constructor assigns a default
            // scheme.
            Contract.Invariant(PresentationScheme != null);
            // Kept true by the argument check in the constructor and by the private setter of
            // ServerDescriptor.
            Contract.Invariant(ServerDescriptor != null);
        }

        #endregion
    }
}
