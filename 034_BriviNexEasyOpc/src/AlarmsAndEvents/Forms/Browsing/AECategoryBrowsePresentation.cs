/*
 * Supplies the captions, icons and rich-text brief for a browse dialog scoped by a server and a
 * set of event types. The brief lists the server's machine name, the server class and the event
 * types' ToString text. Everything it shows comes from values held since construction, so no
 * server call is made. Ids and members it does not handle itself are passed to
 * DefaultBrowsePresentation.Instance.
 */
namespace BriviNex.EasyOpc.AlarmsAndEvents.Forms.Browsing
{
    #region Namespaces.

    using System;
    using System.Diagnostics.CodeAnalysis;
    using System.Diagnostics.Contracts;
    using System.Drawing;
    using System.Linq;

    using JetBrains.Annotations;

    using BriviNex.BaseLib;
    using BriviNex.BaseLib.Diagnostics.Contracts;
    using BriviNex.BaseLib.Forms;
    using BriviNex.BaseLib.Forms.Browsing;

    using Testing = BriviNex.BaseLib.Testing;

    #endregion


    /// <summary>
    /// Holds no client. Its brief is built purely from ServerDescriptor and EventTypes.
    /// </summary>
    [SuppressMessage("ReSharper", "AutoPropertyCanBeMadeGetOnly.Local")]
    internal class AECategoryBrowsePresentation : IBrowsePresentation
    {
        #region Construction.

        /// <summary>
        /// Both arguments are checked for null before they are stored. A default PresentationScheme
        /// is then created, so the brief can be built straight after construction.
        /// </summary>
        [SuppressMessage("Microsoft.Usage", "CA2214:DoNotCallOverridableMethodsInConstructors")]
        public AECategoryBrowsePresentation([NotNull] ServerDescriptor serverDescriptor, [NotNull] AEEventType eventTypes)
        {
            // Code contracts
            ContractUtils.RequiresNotNull(serverDescriptor, "serverDescriptor");
            ContractUtils.RequiresNotNull(eventTypes, "eventTypes");

            this.ServerDescriptor = serverDescriptor;
            this.EventTypes = eventTypes;
            this.PresentationScheme = new PresentationScheme();
        }

        #endregion


        #region Public Properties and Indexers.

        /// <summary>
        /// Its ToString output becomes the value of the last row in the brief.
        /// </summary>
        [NotNull]
        public AEEventType EventTypes
        {
            get; private set;
        }

        /// <summary>
        /// A default scheme after construction; its label and data styles are read when
        /// the brief is built.
        /// </summary>
        [Testing.InvalidValue(null, typeof(ArgumentNullException))]
        [NotNull]
        public PresentationScheme PresentationScheme
        {
            // Replacing it with a different scheme changes the styles used by later briefs only. A
            // brief already returned is a finished string.
            get; set;
        }

        /// <summary>
        /// Supplies the machine name and server class rows of the brief.
        /// </summary>
        [NotNull]
        public ServerDescriptor ServerDescriptor
        {
            get; private set;
        }

        #endregion

        #region IBrowsePresentation Members.

        public System.Collections.Generic.IEnumerable<Guid> GetStaticColumns()
        {
            // No columns beyond the display-name column.
            return Enumerable.Empty<Guid>();
        }

        public String GetText(BrowseNodesTextId id)
        {
            // Title and both labels come straight from resources. NodeInfoBriefHtml is rebuilt on
            // every call.
            switch (id)
            {
                case BrowseNodesTextId.Title:
                    return Forms.Resource1.OpcAECategoriesDialog_Title;
                case BrowseNodesTextId.ListLabel:
                    return Forms.Resource1.OpcAECategoriesDialog_CategoryListLabel;
                case BrowseNodesTextId.NodeInformationLabel:
                    return Forms.Resource1.OpcAECategoriesDialog_NodeInformationLabel;
                case BrowseNodesTextId.NodeInfoBriefHtml:
                    // The builder output is taken with ToString inside the using block, before
                    // disposal.
                    using (var builder = new RichTextBuilder())
                    {
                        // The location and server class rows each end with AppendTextLine, so each
                        // one gets its own line.
                        builder
                            .SetStyle(this.PresentationScheme.LabelStyle)
                                .AppendText(Forms.Resource1.OpcAECategoriesDialog_LocationLabel)
                                .SetStyle(this.PresentationScheme.DataStyle)
                                    .AppendTextLine(this.ServerDescriptor.MachineName)
                        ;
                        builder
                            .SetStyle(this.PresentationScheme.LabelStyle)
                                .AppendText(Forms.Resource1.OpcAECategoriesDialog_ServerClassLabel)
                                .SetStyle(this.PresentationScheme.DataStyle)
                                    .AppendTextLine(this.ServerDescriptor.ServerClass)
                        ;
                        // The event types row is the last one and has no closing line break.
                        builder
                            .SetStyle(this.PresentationScheme.LabelStyle)
                                .AppendText(Forms.Resource1.OpcAECategoriesDialog_EventTypesLabel)
                                .SetStyle(this.PresentationScheme.DataStyle)
                                    .AppendText(this.EventTypes.ToString())
                        ;
                        return builder.ToString();
                    }
                default:
                    // Every id not listed above is answered by the shared default presentation.
                    return DefaultBrowsePresentation.Instance.GetText(id);
            }
        }

        public System.Collections.Generic.IEnumerable<Rectangle> GetIconLayout(BrowseNodesFormViews view, BrowseImageSize imageSize)
        {
            return DefaultBrowsePresentation.Instance.GetIconLayout(view, imageSize);
        }

        public System.Collections.Generic.IEnumerable<BrowseStateIcon> GetDefaultIcons()
        {
            return DefaultBrowsePresentation.Instance.GetDefaultIcons();
        }

        public BrowseColumnParameters GetDisplayNameColumnParameters(BrowseNodesFormViews view)
        {
            // The view is ignored. The title and the value 418 are the same for all views.
            return new BrowseColumnParameters(Forms.Resource1.DescriptionColumnTitle, 418);
        }

        public String GetExceptionText(Exception exception)
        {
            return DefaultBrowsePresentation.Instance.GetExceptionText(exception);
        }

        public BrowseIcon GetIcon(BrowseNodesFormIcon iconId)
        {
            // Only the Text icon is replaced, with the File_Types_Default_Document image on white.
            // Other ids use the default icons.
            switch (iconId)
            {
                case BrowseNodesFormIcon.Text:
                    return new BrowseIcon(Properties.Resources.File_Types_Default_Document, Color.White);
            }
            return DefaultBrowsePresentation.Instance.GetIcon(iconId);
        }

        public BrowseNodesPresentationOptions GetPresentationOptions()
        {
            return DefaultBrowsePresentation.Instance.GetPresentationOptions();
        }

        #endregion


        #region Object Invariant

        /// <summary>
        /// Under Code Contracts runtime checking, the three properties must stay non-null after
        /// each public member.
        /// </summary>
        [ContractInvariantMethod, UsedImplicitly]
        private void ObjectInvariant()
        {
            // Code contracts inspector objectives
            Contract.Invariant(this.EventTypes != null);
            Contract.Invariant(this.ServerDescriptor != null);
            Contract.Invariant(this.PresentationScheme != null);
        }

        #endregion
    }
}
