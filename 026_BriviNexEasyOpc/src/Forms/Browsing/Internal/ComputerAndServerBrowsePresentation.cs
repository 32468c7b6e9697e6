#region Using directives

using System;
using System.Collections.Generic;
using System.Diagnostics.Contracts;
using System.Drawing;
using JetBrains.Annotations;
using BriviNex.BaseLib.Forms.Browsing;
using BriviNex.BaseLib.Forms.Browsing.Parts;
using BriviNex.BaseLib.Forms.Common;
using System.Diagnostics.CodeAnalysis;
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
    [SuppressMessage("ReSharper", "AutoPropertyCanBeMadeGetOnly.Local")]
    internal class ComputerAndServerBrowsePresentation : IBrowsePresentation
    {
        /// <summary>
        /// Suppressed because the constructor assigns virtual-capable properties; the assignments
        /// below go through the property setters rather than backing fields.
        /// </summary>
        [SuppressMessage("Microsoft.Usage", "CA2214:DoNotCallOverridableMethodsInConstructors")]
        public ComputerAndServerBrowsePresentation(ServerFamilies serverFamilies)
        {
            // The server families are fixed at construction; the setter is private, so the text
            // shown in the additional information never changes afterwards.
            this.ServerFamilies = serverFamilies;
            // A fresh scheme is created here so the invariant that PresentationScheme is never
            // null holds from the first call on.
            PresentationScheme = new PresentationScheme();
        }

        #region Public Properties

        /// <summary>
        /// Font and color scheme used by this presentation.
        /// </summary>
        [InvalidValue(null, typeof(ArgumentNullException))]
        [NotNull]
        public PresentationScheme PresentationScheme { get; set; }

        public ServerFamilies ServerFamilies { get; private set; }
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
            // Only the title, the node information label, the server list label and the additional
            // information are specific to this dialog; every other text id falls through to the
            // default presentation.
            switch (id)
            {
                case BrowseNodesTextId.BrowseTitle:
                    return Resource1.OpcComputerAndServerDialog_Title;

                case BrowseNodesTextId.NodeInformationLabel:
                    return Resource1.OpcComputerAndServerDialog_NodeInformationLabel;

                case BrowseNodesTextId.ServerListLabel:
                    return Resource1.OpcComputerAndServerDialog_ServerListLabel;

                case BrowseNodesTextId.AdditionalBrowseInformation:
                    // The builder is disposed on leaving the using block, so its text must be
                    // taken with ToString before the block ends, as the return inside does.
                    using (var richTextBuilder = new RichTextBuilder())
                    {
                        // The label and the value are appended in two styles so the info pane
                        // shows the caption in the label style and the families value in the data
                        // style, with no line break between them.
                        richTextBuilder
                            .SetStyle(PresentationScheme.LabelStyle).AppendText(Resource1.OpcComputerAndServerDialog_ServerFamiliesLabel)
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
            // The same caption and width of 418 are returned for every view; the view argument is
            // not consulted.
            return new BrowseColumnParameters(Resource1.DescriptionColumnTitle, 418);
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
            // Only the tab page icon is replaced, by the wheel image on a white background; all
            // other icons come from the default presentation.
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
        /// Checked by Code Contracts after every public member, so any setter call that leaves
        /// PresentationScheme null violates this invariant.
        /// </summary>
        [ContractInvariantMethod]
        [UsedImplicitly]
        void ObjectInvariant()
        {
            System.Diagnostics.Contracts.Contract.Invariant(PresentationScheme != null);
        }
    }
}
