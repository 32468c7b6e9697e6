/*
 * Supplies the texts, icons and column settings for a browse dialog that picks a computer and an
 * OPC server. Most requests go to DefaultBrowsePresentation.Instance, and only a few answers are
 * replaced. The ServerFamilies value given at construction and the styles in PresentationScheme
 * are read each time the instructions text is built. A scheme assigned after construction
 * therefore shows up in later GetText calls.
 */
namespace BriviNex.EasyOpc.Forms.Browsing
{
    #region Using Directives

    using System;
    using System.Collections.Generic;
    using System.Diagnostics.Contracts;
    using System.Drawing;
    using System.Diagnostics.CodeAnalysis;
    using System.Linq;
    using JetBrains.Annotations;
    using BriviNex.BaseLib;
    using BriviNex.BaseLib.Diagnostics.Contracts;
    using BriviNex.BaseLib.Forms;
    using BriviNex.BaseLib.Forms.Browsing;
    using BriviNex.BaseLib.Testing;
    using BriviNex.BaseLib.Threading;
    using BriviNex.EasyOpc.Forms.IDispatch.Browsing;
    using BriviNex.EasyOpc.Properties;

    #endregion

    [SuppressMessage("ReSharper", "AutoPropertyCanBeMadeGetOnly.Local")]
    internal class ComputerAndServerBrowsePresentation : IBrowsePresentation
    {
        #region Construction

        [SuppressMessage("Microsoft.Usage", "CA2214:DoNotCallOverridableMethodsInConstructors")]
        public ComputerAndServerBrowsePresentation(ServerFamilies serverFamilies)
        {
            ServerFamilies = serverFamilies;
            // A fresh scheme is created here so the non-null invariant holds from the start; the
            // public setter lets callers swap it later.
            PresentationScheme = new PresentationScheme();
        }

        #endregion

        #region Invariants

        [UsedImplicitly]
        [ContractInvariantMethod]
        private void ObjectInvariant()
        {
            // GetText dereferences PresentationScheme when it builds the instructions text, so a
            // null scheme would fail there.
            Contract.Invariant(PresentationScheme != null);
        }

        #endregion

        [InvalidValue(null, typeof(ArgumentNullException))]
        [NotNull]
        public PresentationScheme PresentationScheme { get; set; }

        public ServerFamilies ServerFamilies { get; private set; }

        public IEnumerable<Guid> GetStaticColumns()
        {
            // Returns an empty sequence, so this presentation declares no static column
            // identifiers.
            return Enumerable.Empty<Guid>();
        }

        public string GetText(BrowseNodesTextId id)
        {
            // Only four text ids are answered here; every other id falls out of the switch and is
            // passed to the default presentation.
            switch (id)
            {
                case BrowseNodesTextId.DialogTitle:
                    return Resource1.OpcComputerAndServerDialog_Title;

                case BrowseNodesTextId.NodeInformationLabel:
                    return Resource1.OpcComputerAndServerDialog_NodeInformationLabel;

                case BrowseNodesTextId.SelectionsCaption:
                    return Resource1.OpcComputerAndServerDialog_ServerListLabel;

                case BrowseNodesTextId.InstructionsText:
                    using (RichTextBuilder rtb = new RichTextBuilder())
                    {
                        // Builds two styled runs: the server-families label in LabelStyle, then
                        // the ServerFamilies enum text in DataStyle. The result is taken with
                        // ToString inside the using block, before the builder is disposed.
                        rtb
                            .SetStyle(PresentationScheme.LabelStyle)
                            .AppendText(Resource1.OpcComputerAndServerDialog_ServerFamiliesLabel)
                            .SetStyle(PresentationScheme.DataStyle)
                            .AppendText(ServerFamilies.ToString());
                        return rtb.ToString();
                    }
            }
            return DefaultBrowsePresentation.Instance.GetText(id);
        }

        public IEnumerable<Rectangle> GetIconLayout(BrowseNodesFormViews view, BrowseImageSize imageSize)
        {
            return DefaultBrowsePresentation.Instance.GetIconLayout(view, imageSize);
        }

        public IEnumerable<BrowseStateIcon> GetDefaultIcons()
        {
            return DefaultBrowsePresentation.Instance.GetDefaultIcons();
        }

        public BrowseColumnParameters GetDisplayNameColumnParameters(BrowseNodesFormViews view)
        {
            // Uses the description column title in place of a default display-name title. The same
            // parameters, with the fixed value 418, are returned for every view because the view
            // argument is ignored.
            return new BrowseColumnParameters(Resource1.DescriptionColumnTitle, 418);
        }

        public string GetExceptionText(Exception exception)
        {
            return DefaultBrowsePresentation.Instance.GetExceptionText(exception);
        }

        public BrowseIcon GetIcon(BrowseNodesFormIcon iconId)
        {
            // Only the exception tab gets its own icon, the wheel bitmap paired with Color.White;
            // all other ids use the default icons.
            if (iconId == BrowseNodesFormIcon.ExceptionTab)
                return new BrowseIcon(Resources.Wheel, Color.White);
            return DefaultBrowsePresentation.Instance.GetIcon(iconId);
        }

        public BrowseNodesPresentationOptions GetPresentationOptions()
        {
            return DefaultBrowsePresentation.Instance.GetPresentationOptions();
        }
    }
}
