#region Using directives

using JetBrains.Annotations;
using BriviNex.BaseLib.Diagnostics.Contracts;
using BriviNex.BaseLib.Forms.Browsing;
using BriviNex.BaseLib.Forms.Browsing.Parts;
using BriviNex.BaseLib.Forms.Common;
using BriviNex.EasyOpc.DataAccess;
using System;
using System.Collections.Generic;
using System.Diagnostics.CodeAnalysis;
using System.Diagnostics.Contracts;
using System.Drawing;
using System.Linq;
using BriviNex.BaseLib.Annotations;
using BriviNex.BaseLib.Testing;
using BriviNex.EasyOpc.Properties;

#endregion

namespace BriviNex.EasyOpc.Forms.Browsing.Internal
{
    /// <summary>
    /// Presentation for IBrowseNode objects of all kinds.
    /// </summary>
    [GeneratedTestCategory(TestCategory.OpcClassic)]
    internal class ServerBrowsePresentation : IBrowsePresentation
    {
        /// <summary>
        /// Suppressed because the constructor sets properties through their setters.
        /// </summary>
        [SuppressMessage("Microsoft.Usage", "CA2214:DoNotCallOverridableMethodsInConstructors")]
        public ServerBrowsePresentation([NotNull] string location, ServerFamilies serverFamilies)
        {
            // Null location is rejected before any state is set, so a failed construction leaves
            // no partly built object in use.
            ContractUtils.RequiresNotNull(location, "location");
            Location = location;
            ServerFamilies = serverFamilies;
            PresentationScheme = new PresentationScheme();
        }

        #region Public Properties

        /// <summary>
        /// The location is shown as the first line of the additional information text; null is
        /// rejected by the contract.
        /// </summary>
        [InvalidValue(null, typeof(ArgumentNullException))]
        [NotNull]
        public string Location { get; set; }

        /// <summary>
        /// Font and color scheme used by this presentation.
        /// </summary>
        [InvalidValue(null, typeof(ArgumentNullException))]
        [NotNull]
        public PresentationScheme PresentationScheme { get; set; }

        /// <summary>
        /// Unlike the computer and server presentation, the families here can be changed after
        /// construction.
        /// </summary>
        public ServerFamilies ServerFamilies { get; set; }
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
            switch (id)
            {
                case BrowseNodesTextId.BrowseTitle:
                    return Resource1.OpcServerDialog_Title;

                case BrowseNodesTextId.NodeInformationLabel:
                    return Resource1.OpcServerDialog_NodeInformationLabel;

                case BrowseNodesTextId.ServerListLabel:
                    return Resource1.OpcServerDialog_ServerListLabel;

                case BrowseNodesTextId.AdditionalBrowseInformation:
                    using (var richTextBuilder = new RichTextBuilder())
                    {
                        // The location is ended with a line break, so the families label starts on
                        // a new line; for example, the location followed by a line break, then the
                        // families label and value.
                        richTextBuilder
                            .SetStyle(PresentationScheme.LabelStyle).AppendText(Resource1.OpcServerDialog_LocationLabel)
                            .SetStyle(PresentationScheme.DataStyle).AppendTextLine(Location)
                            .SetStyle(PresentationScheme.LabelStyle).AppendText(Resource1.OpcServerDialog_ServerFamiliesLabel)
                            .SetStyle(PresentationScheme.DataStyle).AppendText(ServerFamilies.ToString());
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
            // The same caption and a width of 498 are returned for every view.
            return new BrowseColumnParameters(Resource1.DescriptionColumnTitle, 498);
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
            // Only the tab page icon is overridden, with the wheel image on white.
            if (iconId == BrowseNodesFormIcon.TabPageIcon)
            {
                return new BrowseIcon(Properties.Resources.Wheel, Color.White);
            }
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
        /// Both Location and PresentationScheme must stay non-null after every public member.
        /// </summary>
        [ContractInvariantMethod]
        [UsedImplicitly]
        void ObjectInvariant()
        {
            System.Diagnostics.Contracts.Contract.Invariant(Location != null);
            System.Diagnostics.Contracts.Contract.Invariant(PresentationScheme != null);
        }
    }
}
