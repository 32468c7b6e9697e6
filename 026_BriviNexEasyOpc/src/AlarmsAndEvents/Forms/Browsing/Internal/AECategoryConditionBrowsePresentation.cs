namespace BriviNex.EasyOpc.AlarmsAndEvents.Forms.Browsing.Internal
{
    /// <summary>
    /// The presentation of the event category condition nodes and attributes.
    /// </summary>
    [BriviNex.BaseLib.Annotations.GeneratedTestCategory("OpcAlarmsAndEvents")]
    [BriviNex.BaseLib.Annotations.GeneratedTestCategory("OpcClassic")]
    [System.Diagnostics.CodeAnalysis.SuppressMessage("ReSharper", "AutoPropertyCanBeMadeGetOnly.Local")]
    internal class AECategoryConditionBrowsePresentation : BriviNex.BaseLib.Forms.Browsing.IBrowsePresentation
    {
        /// <summary>
        /// Standard constructor.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.SuppressMessage("Microsoft.Usage", "CA2214:DoNotCallOverridableMethodsInConstructors")]
        public AECategoryConditionBrowsePresentation([JetBrains.Annotations.NotNullAttribute] IEasyAEClient client,
            [JetBrains.Annotations.NotNullAttribute] BriviNex.EasyOpc.ServerDescriptor serverDescriptor, long categoryId)
        {
            // Both references are required. GetText dereferences them without further checks, and
            // the invariant below demands that they stay non-null.
            BriviNex.BaseLib.Diagnostics.Contracts.ContractUtils.RequiresNotNull(client, "client");
            BriviNex.BaseLib.Diagnostics.Contracts.ContractUtils.RequiresNotNull(serverDescriptor, "serverDescriptor");
            Client = client;
            ServerDescriptor = serverDescriptor;
            CategoryId = categoryId;
            // Each instance gets its own scheme. GetText reads the styles from it at call time, so
            // assigning another scheme later changes the texts produced after that.
            PresentationScheme = new BriviNex.BaseLib.Forms.Common.PresentationScheme();
        }

        /// <summary>
        /// Access to the client object, passed in the constructor.
        /// </summary>
        [JetBrains.Annotations.NotNullAttribute]
        public IEasyAEClient Client { get; private set; }

        /// <summary>
        /// ID of the event category represented by this presentation, passed in the constructor.
        /// </summary>
        [BriviNex.BaseLib.Testing.InvalidValue(-2000, typeof(System.ArgumentOutOfRangeException))]
        [BriviNex.BaseLib.Testing.InvalidValue(-2147483648, typeof(System.ArgumentOutOfRangeException))]
        [BriviNex.BaseLib.Testing.InvalidValue(-9223372036854775808L, typeof(System.ArgumentOutOfRangeException))]
        [BriviNex.BaseLib.Testing.InvalidValue(-1, typeof(System.ArgumentOutOfRangeException))]
        [BriviNex.BaseLib.Testing.InvalidValue(0x100000000, typeof(System.ArgumentOutOfRangeException))]
        [BriviNex.BaseLib.Testing.InvalidValue(9223372036854775807, typeof(System.ArgumentOutOfRangeException))]
        [BriviNex.BaseLib.Testing.ValidValue(0L)]
        [BriviNex.BaseLib.Testing.ValidValue(1L)]
        [BriviNex.BaseLib.Testing.ValidValue(1000L)]
        [BriviNex.BaseLib.Testing.ValidValue(99999999L)]
        [BriviNex.BaseLib.Testing.ValidValue(4294967294L)]
        [BriviNex.BaseLib.Testing.ValidValue(4294967295L)]
        public long CategoryId { get; private set; }

        /// <summary>
        /// Access to the server descriptor, passed in the constructor.
        /// </summary>
        [JetBrains.Annotations.NotNullAttribute]
        public BriviNex.EasyOpc.ServerDescriptor ServerDescriptor { get; private set; }

        /// <summary>
        /// The presentation scheme.
        /// </summary>
        [BriviNex.BaseLib.Testing.InvalidValue(null, typeof(System.ArgumentNullException))]
        [JetBrains.Annotations.NotNullAttribute]
        public BriviNex.BaseLib.Forms.Common.PresentationScheme PresentationScheme { get; set; }

        /// <summary>
        /// Returns identifiers of the display columns that are provided by this presentation to all nodes,
        /// and that are present in all views.
        /// </summary>
        /// <remarks>An example of such a column provided by one of the predefined presentations
        /// is the standard display name column.</remarks>
        public System.Collections.Generic.IEnumerable<System.Guid> GetStaticColumns()
        {
            // No column is provided to all nodes and views by this presentation.
            return System.Linq.Enumerable.Empty<System.Guid>();
        }

        /// <summary>
        /// Gets a generic text.
        /// </summary>
        public string GetText(BriviNex.BaseLib.Forms.Browsing.Parts.BrowseNodesTextId id)
        {
            // Only the four IDs below get texts of their own. Every other ID falls through to the
            // default presentation after the switch.
            switch (id)
            {
                case BriviNex.BaseLib.Forms.Browsing.Parts.BrowseNodesTextId.WindowTitle:
                    return Resource1.OpcAECategoryConditionDialog_Title;
                case BriviNex.BaseLib.Forms.Browsing.Parts.BrowseNodesTextId.ListCaption:
                    return Resource1.OpcAECategoryConditionDialog_ConditionListLabel;
                case BriviNex.BaseLib.Forms.Browsing.Parts.BrowseNodesTextId.I_Information:
                    return Resource1.OpcAECategoryConditionDialog_NodeInformationLabel;
                case BriviNex.BaseLib.Forms.Browsing.Parts.BrowseNodesTextId.I_Text:
                    // The builder is disposed when this block exits, but the return statement
                    // calls ToString first, so the text is read from a live builder. Building the
                    // string after the block would read a disposed builder.
                    using (var richTextBuilder = new BriviNex.BaseLib.Forms.Common.RichTextBuilder())
                    {
                        richTextBuilder
                            .SetStyle(PresentationScheme.LabelStyle)
                            .AppendText(Resource1.OpcAECategoryConditionDialog_LocationLabel)
                            .SetStyle(PresentationScheme.DataStyle)
                            .AppendTextLine(ServerDescriptor.MachineName);
                        richTextBuilder
                            .SetStyle(PresentationScheme.LabelStyle)
                            .AppendText(Resource1.OpcAECategoryConditionDialog_ServerClassLabel)
                            .SetStyle(PresentationScheme.DataStyle)
                            .AppendTextLine(ServerDescriptor.ServerClass);
                        // The category line ends with AppendText, not AppendTextLine, so the
                        // description or error text that follows stays on the same line as the
                        // category ID.
                        richTextBuilder
                            .SetStyle(PresentationScheme.LabelStyle)
                            .AppendText(Resource1.OpcAECategoryConditionDialog_EventCategoryLabel)
                            .SetStyle(PresentationScheme.DataStyle)
                            .AppendText(string.Format(System.Globalization.CultureInfo.CurrentUICulture,
                                Resource1.AECategoryConditionBrowsePresentation_CategoryIdFormat,
                                CategoryId));
                        // Starts as null so that a lookup that throws before assigning it takes
                        // the error branch.
                        BriviNex.EasyOpc.AlarmsAndEvents.AddressSpace.AECategoryElement aeCategoryElement = null;
                        try
                        {
                            // An OpcException from the lookup is swallowed, and a lookup that
                            // leaves the element null is treated the same way. Both end in the
                            // error-styled line below, so the rest of the info text is not lost.
                            // Exceptions of any other type still propagate to the caller.
                            BriviNex.EasyOpc.AlarmsAndEvents.Extensions.IEasyAEClientExtension2.FindEventCategory(
                                Client, ServerDescriptor, CategoryId, out aeCategoryElement);
                        }
                        catch (BriviNex.EasyOpc.OperationModel.OpcException)
                        {
                        }
                        // Only this part depends on the server. The location, server class and
                        // category ID above come from local data and are always written.
                        if (aeCategoryElement == null)
                        {
                            richTextBuilder
                                .SetStyle(PresentationScheme.ErrorStyle)
                                .AppendText(Resource1.CannotObtainEventCategoryDetails);
                        }
                        else
                        {
                            // A null description is formatted by string.Format as an empty string,
                            // so the line is still written.
                            richTextBuilder
                                .SetStyle(PresentationScheme.DataStyle)
                                .AppendText(string.Format(System.Globalization.CultureInfo.CurrentCulture,
                                    Resource1.AECategoryConditionBrowsePresentation_CategoryDescriptionFormat,
                                    aeCategoryElement.Description));
                        }
                        return richTextBuilder.ToString();
                    }
            }
            return BriviNex.BaseLib.Forms.Browsing.Parts.DefaultBrowsePresentation.Instance.GetText(id);
        }

        /// <summary>
        /// Obtains a collection of rectangles that define the icon layout for different views and size settings.
        /// </summary>
        /// <returns>
        /// An enumeration of rectangle definitions. The order of rectangles is important: icons get overlayed in the order they are defined, with
        /// the exception of state icons, which always end up on top.</returns>
        public System.Collections.Generic.IEnumerable<System.Drawing.Rectangle> GetIconLayout(
            BriviNex.BaseLib.Forms.Browsing.BrowseNodesFormViews view,
            BriviNex.BaseLib.Forms.Browsing.Parts.BrowseImageSize imageSize)
        {
            return BriviNex.BaseLib.Forms.Browsing.Parts.DefaultBrowsePresentation.Instance.GetIconLayout(view, imageSize);
        }

        /// <summary>
        /// Returns the default set of state icons (the set of icons that applies to nodes that don't have to express their individual state icons,
        /// and thus can just share one single collection of icons).
        /// </summary>
        public System.Collections.Generic.IEnumerable<BriviNex.BaseLib.Forms.Browsing.BrowseStateIcon> GetDefaultIcons()
        {
            return BriviNex.BaseLib.Forms.Browsing.Parts.DefaultBrowsePresentation.Instance.GetDefaultIcons();
        }

        /// <summary>
        /// Returns the preferred parameters (such as title and width) of a column for the display name.
        /// In case the column does not exist, null reference must be returned.
        /// </summary>
        public BriviNex.BaseLib.Forms.Browsing.BrowseColumnParameters GetDisplayNameColumnParameters(BriviNex.BaseLib.Forms.Browsing.BrowseNodesFormViews view)
        {
            // Width 420 is used for every view, and a non-null result is always returned, so the
            // display name column always exists.
            return new BriviNex.BaseLib.Forms.Browsing.BrowseColumnParameters(Resource1.ConditionNameColumnTitle, 420);
        }

        /// <summary>
        /// Gets an exception text of an exception thrown when a node was loading its children.
        /// </summary>
        public string GetExceptionText(System.Exception exception)
        {
            return BriviNex.BaseLib.Forms.Browsing.Parts.DefaultBrowsePresentation.Instance.GetExceptionText(exception);
        }

        /// <summary>
        /// Returns an image-like object for the given icon identifier. This is an alternative to either setting the image lists
        /// or handling their providing events, which typically must take extra steps to determine which image list or which image
        /// was meant, and then retrieve it. Also, sometimes image acquisition can be costly, which can be avoided by
        /// immediately returning an image-like object using this method.
        /// </summary>
        public BriviNex.BaseLib.Forms.Browsing.Parts.BrowseIcon GetIcon(BriviNex.BaseLib.Forms.Browsing.Parts.BrowseNodesFormIcon iconId)
        {
            // Only the icon for importing condition nodes is replaced. Every other icon ID is
            // served by the default presentation.
            if (iconId == BriviNex.BaseLib.Forms.Browsing.Parts.BrowseNodesFormIcon.MenuOnImportConditionNodes)
            {
                return new BriviNex.BaseLib.Forms.Browsing.Parts.BrowseIcon(BriviNex.EasyOpc.Properties.Resources.flag_orange, System.Drawing.Color.White);
            }
            return BriviNex.BaseLib.Forms.Browsing.Parts.DefaultBrowsePresentation.Instance.GetIcon(iconId);
        }

        /// <summary>
        /// Provides presentation options.
        /// </summary>
        public BriviNex.BaseLib.Forms.Browsing.Parts.BrowseNodesPresentationOptions GetPresentationOptions()
        {
            return BriviNex.BaseLib.Forms.Browsing.Parts.DefaultBrowsePresentation.Instance.GetPresentationOptions();
        }

        /// <summary>
        /// Code Contracts checks these after construction and after each public member when runtime
        /// checking is enabled. The PresentationScheme setter must therefore never be given null.
        /// </summary>
        [System.Diagnostics.Contracts.ContractInvariantMethod]
        [JetBrains.Annotations.UsedImplicitly]
        private void ObjectInvariant()
        {
            System.Diagnostics.Contracts.Contract.Invariant(Client != null);
            System.Diagnostics.Contracts.Contract.Invariant(ServerDescriptor != null);
            System.Diagnostics.Contracts.Contract.Invariant(PresentationScheme != null);
        }
    }
}
