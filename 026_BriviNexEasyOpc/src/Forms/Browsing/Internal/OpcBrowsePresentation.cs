#region Using directives

using System;
using System.Collections.Generic;
using System.Diagnostics.CodeAnalysis;
using System.Diagnostics.Contracts;
using System.Drawing;
using JetBrains.Annotations;
using BriviNex.BaseLib.Forms.Browsing;
using BriviNex.BaseLib.Forms.Browsing.Parts;
using BriviNex.BaseLib.Forms.Common;
using BriviNex.BaseLib.Annotations;
using BriviNex.BaseLib.Testing;

#endregion

namespace BriviNex.EasyOpc.Forms.Browsing.Internal
{
    /// <summary>
    /// Presentation for IBrowseNode objects of all kinds.
    /// </summary>
    [GeneratedTestCategory(TestCategory.OpcClassic)]
    internal class OpcBrowsePresentation : IBrowsePresentation
    {
        /// <summary>
        /// Suppressed because the constructor sets properties through their setters.
        /// </summary>
        [SuppressMessage("Microsoft.Usage", "CA2214:DoNotCallOverridableMethodsInConstructors")]
        public OpcBrowsePresentation()
        {
            // Title starts as an empty string, not null, so that the invariant on Title holds
            // right after construction.
            Title = "";
            PresentationScheme = new PresentationScheme();
        }

        #region Public Properties

        /// <summary>
        /// Font and color scheme used by this presentation.
        /// </summary>
        [InvalidValue(null, typeof(ArgumentNullException))]
        [NotNull]
        [SuppressMessage("Microsoft.Performance", "CA1811:AvoidUncalledPrivateCode")]
        public PresentationScheme PresentationScheme { get; set; }

        /// <summary>
        /// Title is returned unchanged as the browse title; null is rejected, and the invariant
        /// below requires a non-null value.
        /// </summary>
        [InvalidValue(null, typeof(ArgumentNullException))]
        [NotNull]
        [LocalizationRequired]
        public string Title { get; set; }
        #endregion

        #region IBrowsePresentation Members

        /// <summary>
        /// Returns ids of static columns.
        /// </summary>
        public IEnumerable<System.Guid> GetStaticColumns()
        {
            return System.Linq.Enumerable.Empty<System.Guid>();
        }

        /// <summary>
        /// Returns the requested static text.
        /// </summary>
        /// <param name="id">
        /// Identifier of the text requested.
        /// </param>
        /// <returns>
        /// Returns the requested static text.
        /// </returns>
        public string GetText(BrowseNodesTextId id)
        {
            // The server tree label and server list label are deliberately empty strings here, not
            // the defaults, so those labels show no text.
            switch (id)
            {
                case BrowseNodesTextId.BrowseTitle:
                    return Title;

                case BrowseNodesTextId.ServerTreeLabel:
                    return "";

                case BrowseNodesTextId.ServerListLabel:
                    return "";

                case BrowseNodesTextId.AdditionalBrowseInformation:
                    // The builder is given no text, so the additional information is always the
                    // string produced by an empty builder.
                    using (var richTextBuilder = new RichTextBuilder())
                    {
                        return richTextBuilder.ToString();
                    }

                default:
                    return DefaultBrowsePresentation.Instance.GetText(id);
            }
        }

        /// <summary>
        /// Returns the layout of node icon image.
        /// </summary>
        /// <param name="view">Current tree view control view</param>
        /// <param name="imageSize">Image size</param>
        /// <returns> Rectangle that is to receive the node icon image or null if the icon should be hidden.</returns>
        public IEnumerable<System.Drawing.Rectangle> GetIconLayout(BrowseNodesFormViews view, BrowseImageSize imageSize)
        {
            return DefaultBrowsePresentation.Instance.GetIconLayout(view, imageSize);
        }

        /// <summary>
        /// Returns stock node icon images used by this presentation.
        /// </summary>
        /// <returns>Stock node icon images requested.</returns>
        public IEnumerable<BrowseStateIcon> GetDefaultIcons()
        {
            return DefaultBrowsePresentation.Instance.GetDefaultIcons();
        }

        /// <summary>
        /// Returns description of the column which shows node's displayed name.
        /// </summary>
        public BrowseColumnParameters GetDisplayNameColumnParameters(BrowseNodesFormViews view)
        {
            // Column width depends on the view: 170 in the tree list and 773 in the details view.
            switch (view)
            {
                case BrowseNodesFormViews.TreeList:
                    return new BrowseColumnParameters(Resource1.OpcBrowsePresentation_NameCaption, 170);

                case BrowseNodesFormViews.Details:
                    return new BrowseColumnParameters(Resource1.OpcBrowsePresentation_NameCaption, 773);

                default:
                    // Any other view gets null, so callers must handle a missing display name
                    // column.
                    return null;
            }
        }

        /// <summary>
        /// Returns an exception presentation text when an exception occurs inside the Browse form.
        /// </summary>
        /// <param name="exception">Exception object</param>
        /// <returns>A string representing the exception object.</returns>
        public string GetExceptionText(System.Exception exception)
        {
            return DefaultBrowsePresentation.Instance.GetExceptionText(exception);
        }
        #endregion

        #region IDataChoicePresentation Members

        /// <summary>
        /// Returns the specified presentation icon.
        /// </summary>
        /// <param name="iconId">Id of the icon requested</param>
        /// <returns>Icon.</returns>
        public BrowseIcon GetIcon(BrowseNodesFormIcon iconId)
        {
            return DefaultBrowsePresentation.Instance.GetIcon(iconId);
        }
        #endregion

        #region INodePresentationHost Members

        /// <summary>
        /// Returns the options describing the presentation. 
        /// </summary>
        /// <returns>Options that describe the presentation.</returns>
        public BrowseNodesPresentationOptions GetPresentationOptions()
        {
            return DefaultBrowsePresentation.Instance.GetPresentationOptions();
        }
        #endregion
        /// <summary>
        /// Code Contracts checks both properties after every public member; neither may be set to
        /// null.
        /// </summary>
        [ContractInvariantMethod]
        [UsedImplicitly]
        void ObjectInvariant()
        {
            System.Diagnostics.Contracts.Contract.Invariant(PresentationScheme != null);
            System.Diagnostics.Contracts.Contract.Invariant(Title != null);
        }
    }
}
