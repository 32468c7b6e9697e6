/*
 * Supplies the captions, icons and rich-text brief for a browse dialog that lists conditions of
 * one event category. Each time the brief is requested, it shows the server's machine name and
 * server class and the category id. It then asks the client for that category and appends either
 * its description or an error line. The other interface members, and the ids GetText and GetIcon
 * do not handle, come from DefaultBrowsePresentation.Instance. The display-name column uses the
 * condition-name title.
 */
namespace BriviNex.EasyOpc.AlarmsAndEvents.Forms.Browsing
{
    #region Namespaces.

    using System;
    using System.Diagnostics.CodeAnalysis;
    using System.Diagnostics.Contracts;
    using System.Drawing;
    using System.Globalization;
    using System.Linq;

    using JetBrains.Annotations;

    using BriviNex.BaseLib;
    using BriviNex.BaseLib.Diagnostics.Contracts;
    using BriviNex.BaseLib.Forms;
    using BriviNex.BaseLib.Forms.Browsing;
    using BriviNex.EasyOpc.AlarmsAndEvents.Extensions;
    using BriviNex.EasyOpc.OperationModel;

    using Testing = BriviNex.BaseLib.Testing;

    #endregion


    /// <summary>
    /// State is limited to the client, server descriptor, category id and a settable scheme. Only
    /// the brief reaches the client.
    /// </summary>
    [SuppressMessage("ReSharper", "AutoPropertyCanBeMadeGetOnly.Local")]
    internal class AECategoryConditionBrowsePresentation : IBrowsePresentation
    {
        #region Construction.

        /// <summary>
        /// Client and serverDescriptor are checked for null. categoryId is stored without a range
        /// check. PresentationScheme is left unassigned and must be set by the caller.
        /// </summary>
        [SuppressMessage("Microsoft.Usage", "CA2214:DoNotCallOverridableMethodsInConstructors")]
        public AECategoryConditionBrowsePresentation([NotNull] IEasyAEClient client, [NotNull] ServerDescriptor serverDescriptor, long categoryId)
        {
            // Code contracts
            ContractUtils.RequiresNotNull(client, "client");
            ContractUtils.RequiresNotNull(serverDescriptor, "serverDescriptor");

            this.Client = client;
            this.ServerDescriptor = serverDescriptor;
            this.CategoryId = categoryId;
        }

        #endregion


        #region Public Properties and Indexers.

        /// <summary>
        /// Read only by the brief, to fetch the category's details from the server.
        /// </summary>
        [NotNull]
        public IEasyAEClient Client
        {
            get; private set;
        }

        /// <summary>
        /// The test attributes mark 0 through UInt32.MaxValue as valid. Values below 0 or above
        /// UInt32.MaxValue are listed as expected to raise ArgumentOutOfRangeException.
        /// </summary>
        [Testing.ValidValue(0L)]
        [Testing.ValidValue(1L)]
        [Testing.ValidValue(1000L)]
        [Testing.ValidValue(99999999L)]
        [Testing.ValidValue((long)UInt32.MaxValue - 1)]
        [Testing.ValidValue((long)UInt32.MaxValue)]
        [Testing.InvalidValue(-1, typeof(ArgumentOutOfRangeException))]
        [Testing.InvalidValue(-2000, typeof(ArgumentOutOfRangeException))]
        [Testing.InvalidValue(-2147483648, typeof(ArgumentOutOfRangeException))]
        [Testing.InvalidValue((long)Int64.MinValue, typeof(ArgumentOutOfRangeException))]
        [Testing.InvalidValue((long)UInt32.MaxValue + 1, typeof(ArgumentOutOfRangeException))]
        [Testing.InvalidValue(Int64.MaxValue, typeof(ArgumentOutOfRangeException))]

        public long CategoryId
        {
            get; private set;
        }

        [NotNull]
        public ServerDescriptor ServerDescriptor
        {
            get; private set;
        }

        /// <summary>
        /// The brief reads its LabelStyle, DataStyle and ErrorStyle, so it must be non-null before
        /// NodeInfoBriefHtml is requested. The test attribute lists null as expected to raise
        /// ArgumentNullException.
        /// </summary>
        [Testing.InvalidValue(null, typeof(ArgumentNullException))]
        [NotNull]
        public PresentationScheme PresentationScheme
        {
            get; set;
        }

        #endregion

        #region IBrowsePresentation Members.

        public System.Collections.Generic.IEnumerable<Guid> GetStaticColumns()
        {
            // Adds no static columns.
            return Enumerable.Empty<Guid>();
        }

        public String GetText(BrowseNodesTextId id)
        {
            switch (id)
            {
                case BrowseNodesTextId.Title:
                    return Forms.Resource1.OpcAECategoryConditionDialog_Title;
                case BrowseNodesTextId.ListLabel:
                    return Forms.Resource1.OpcAECategoryConditionDialog_ConditionListLabel;
                case BrowseNodesTextId.NodeInformationLabel:
                    return Forms.Resource1.OpcAECategoryConditionDialog_NodeInformationLabel;
                case BrowseNodesTextId.NodeInfoBriefHtml:
                    // The using block disposes the builder only after ToString has produced the
                    // returned text.
                    using (var builder = new RichTextBuilder())
                    {
                        builder
                            .SetStyle(this.PresentationScheme.LabelStyle)
                                .AppendText(Forms.Resource1.OpcAECategoryConditionDialog_LocationLabel)
                                .SetStyle(this.PresentationScheme.DataStyle)
                                    .AppendTextLine(this.ServerDescriptor.MachineName)
                        ;
                        builder
                            .SetStyle(this.PresentationScheme.LabelStyle)
                                .AppendText(Forms.Resource1.OpcAECategoryConditionDialog_ServerClassLabel)
                                .SetStyle(this.PresentationScheme.DataStyle)
                                    .AppendTextLine(this.ServerDescriptor.ServerClass)
                        ;
                        // Formats the id with CurrentUICulture. AppendText leaves the line open
                        // for the description or error text that follows.
                        builder
                            .SetStyle(this.PresentationScheme.LabelStyle)
                                .AppendText(Forms.Resource1.OpcAECategoryConditionDialog_EventCategoryLabel)
                                .SetStyle(this.PresentationScheme.DataStyle)
                                    .AppendText(String.Format(CultureInfo.CurrentUICulture, Forms.Resource1.AECategoryConditionBrowsePresentation_CategoryIdFormat, this.CategoryId))
                        ;
                        // Starts as null so the check below can detect a lookup that failed or
                        // found nothing.
                        AddressSpace.AECategoryElement category = null;
                        try
                        {
                            // Only OpcException is caught and discarded. Any other exception
                            // escapes GetText. The lookup is repeated on every call.
                            this.Client.FindEventCategory(this.ServerDescriptor, CategoryId, out category);
                        }
                        catch (OpcException)
                        {
                            // ignore
                        }
                        // For example, if the server cannot return the category, the id row is
                        // followed by the error text in the error style instead of a description.
                        if (category == null)
                        {
                            builder.SetStyle(this.PresentationScheme.ErrorStyle).AppendText(Forms.Resource1.CannotObtainEventCategoryDetails);
                        }
                        else
                        {
                            // The description is formatted with CurrentCulture, not the UI culture
                            // used for the id.
                            builder
                                .SetStyle(this.PresentationScheme.DataStyle)
                                    .AppendText(String.Format(CultureInfo.CurrentCulture, Forms.Resource1.AECategoryConditionBrowsePresentation_CategoryDescriptionFormat, category.Description))
                            ;
                        }
                        // The returned string holds all three rows, with the category outcome on
                        // the last line.
                        return builder.ToString();
                    }
                default:
                    // Ids other than the four handled above use the default presentation's text.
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
            // The view argument is unused. Every view gets the condition-name title with the value
            // 420.
            return new BrowseColumnParameters(Forms.Resource1.ConditionNameColumnTitle, 420);
        }

        public String GetExceptionText(Exception exception)
        {
            return DefaultBrowsePresentation.Instance.GetExceptionText(exception);
        }

        public BrowseIcon GetIcon(BrowseNodesFormIcon iconId)
        {
            // The Text icon is the flag_orange image on white. All other icon ids come from the
            // default presentation.
            switch (iconId)
            {
                case BrowseNodesFormIcon.Text:
                    return new BrowseIcon(Properties.Resources.flag_orange, Color.White);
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
        /// Under Code Contracts runtime checking, Client, ServerDescriptor and PresentationScheme
        /// must be non-null after public members run.
        /// </summary>
        [ContractInvariantMethod, UsedImplicitly]
        private void ObjectInvariant()
        {
            // Code contracts inspector objectives
            Contract.Invariant(this.Client != null);
            Contract.Invariant(this.ServerDescriptor != null);
            Contract.Invariant(this.PresentationScheme != null);
        }

        #endregion
    }
}
