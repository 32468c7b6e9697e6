/*
 * Supplies the captions, icons and rich-text brief for a browse dialog about one event category on
 * one server. The brief shows the server's machine name and server class, then the category id,
 * then the category's description, which it looks up through the client each time the brief is
 * requested. GetText and GetIcon handle a few ids of their own and pass every other id on to
 * DefaultBrowsePresentation.Instance, as do the remaining interface members. The client, server
 * descriptor and category id are fixed at construction. PresentationScheme is settable and is read
 * only while the brief is built.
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
    /// Apart from the brief, the status text and the Text icon, each result is a resource string,
    /// an empty sequence or whatever DefaultBrowsePresentation.Instance returns.
    /// </summary>
    [SuppressMessage("ReSharper", "AutoPropertyCanBeMadeGetOnly.Local")]
    internal class AEAttributeBrowsePresentation : IBrowsePresentation
    {
        #region Construction.

        /// <summary>
        /// Client and serverDescriptor are checked for null. categoryId is stored as given with no
        /// range check here. PresentationScheme is not assigned, so it stays null until a caller
        /// sets it.
        /// </summary>
        [SuppressMessage("Microsoft.Usage", "CA2214:DoNotCallOverridableMethodsInConstructors")]
        public AEAttributeBrowsePresentation([NotNull] IEasyAEClient client, [NotNull] ServerDescriptor serverDescriptor, long categoryId)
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
        /// Used only while the brief is built, to look up the category by CategoryId on
        /// ServerDescriptor.
        /// </summary>
        [NotNull]
        public IEasyAEClient Client
        {
            get; private set;
        }

        /// <summary>
        /// The test attributes mark 0 through UInt32.MaxValue as valid. Negative values and values
        /// above UInt32.MaxValue are listed as expected to raise ArgumentOutOfRangeException.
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
        /// Must be set before the NodeInfoBriefHtml text is requested, because the brief reads its
        /// label, data and error styles. The test attribute lists null as expected to raise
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
            // No extra columns are added beyond the display-name column.
            return Enumerable.Empty<Guid>();
        }

        public String GetText(BrowseNodesTextId id)
        {
            // Title and the two labels are plain resource strings. Only NodeInfoBriefHtml is built
            // per call, and every other id goes to the default presentation.
            switch (id)
            {
                case BrowseNodesTextId.Title:
                    return Forms.Resource1.OpcAEAttributesDialog_Title;
                case BrowseNodesTextId.ListLabel:
                    return Forms.Resource1.OpcAEAttributesDialog_AttributeListLabel;
                case BrowseNodesTextId.NodeInformationLabel:
                    return Forms.Resource1.OpcAEAttributesDialog_NodeInformationLabel;
                case BrowseNodesTextId.NodeInfoBriefHtml:
                    // The text is read with ToString before the using block disposes the builder.
                    using (var builder = new RichTextBuilder())
                    {
                        // Each row switches to the label style for the caption, then to the data
                        // style for the value. AppendTextLine ends the row.
                        builder
                            .SetStyle(this.PresentationScheme.LabelStyle)
                                .AppendText(Forms.Resource1.OpcAEAttributesDialog_LocationLabel)
                                .SetStyle(this.PresentationScheme.DataStyle)
                                    .AppendTextLine(this.ServerDescriptor.MachineName)
                        ;
                        builder
                            .SetStyle(this.PresentationScheme.LabelStyle)
                                .AppendText(Forms.Resource1.OpcAEAttributesDialog_ServerClassLabel)
                                .SetStyle(this.PresentationScheme.DataStyle)
                                    .AppendTextLine(this.ServerDescriptor.ServerClass)
                        ;
                        // This row uses AppendText, so the id and the outcome of the lookup below
                        // share one line.
                        builder
                            .SetStyle(this.PresentationScheme.LabelStyle)
                                .AppendText(Forms.Resource1.OpcAEAttributesDialog_EventCategoryLabel)
                                .SetStyle(this.PresentationScheme.DataStyle)
                                    .AppendText(String.Format(CultureInfo.CurrentUICulture, Forms.Resource1.AEAttributeBrowsePresentation_CategoryIdFormat , this.CategoryId))
                        ;
                        // Starts as null so that a failed lookup leaves it null, which the check
                        // below relies on.
                        AddressSpace.AECategoryElement category = null;
                        try
                        {
                            // Only OpcException is swallowed, and any other exception propagates
                            // out of GetText. The lookup runs on every request for the brief; the
                            // result is not cached.
                            this.Client.FindEventCategory(this.ServerDescriptor, CategoryId, out category);
                        }
                        catch (OpcException)
                        {
                            // ignore
                        }
                        // Null means either the lookup threw OpcException or it left the out value
                        // null. In both cases the fixed error text is shown in the error style.
                        if (category == null)
                        {
                            builder.SetStyle(this.PresentationScheme.ErrorStyle).AppendText(Forms.Resource1.CannotObtainEventCategoryDetails);
                        }
                        else
                        {
                            // The description is formatted with CurrentCulture, while the id above
                            // uses CurrentUICulture.
                            builder
                                .SetStyle(this.PresentationScheme.DataStyle)
                                    .AppendText(String.Format(CultureInfo.CurrentCulture, Forms.Resource1.AEAttributeBrowsePresentation_CategoryDescriptionFormat, category.Description));
                        }
                        return builder.ToString();
                    }
                default:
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
            // The view argument is ignored, so every view gets the same column title and the value
            // 418.
            return new BrowseColumnParameters(Forms.Resource1.DescriptionColumnTitle, 418);
        }

        public String GetExceptionText(Exception exception)
        {
            return DefaultBrowsePresentation.Instance.GetExceptionText(exception);
        }

        public BrowseIcon GetIcon(BrowseNodesFormIcon iconId)
        {
            // Only the Text icon is replaced, drawn with the attributes_display image on white.
            // Every other id falls through to the default.
            switch (iconId)
            {
                case BrowseNodesFormIcon.Text:
                    return new BrowseIcon(Properties.Resources.attributes_display, Color.White);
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
        /// Under Code Contracts runtime checking these conditions are asserted after public members
        /// run. That includes a non-null PresentationScheme, which this class's constructor does
        /// not assign.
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
