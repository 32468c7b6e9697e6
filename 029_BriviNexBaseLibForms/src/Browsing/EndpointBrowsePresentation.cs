/*
 * Supplies the texts, icons and column settings for an endpoint-browsing dialog. It overrides a
 * few entries: the title, the node-information label, the list label, the wizard-side icon and the
 * display-name column. Every other request is passed to DefaultBrowsePresentation.Instance. All
 * members are virtual, so a subclass can change single entries while keeping this fallback chain.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Diagnostics.CodeAnalysis;
using System.Diagnostics.Contracts;
using System.Drawing;
using System.Linq;
using System.Runtime.InteropServices;
using JetBrains.Annotations;
using BriviNex.BaseLib.Diagnostics.Contracts;
using BriviNex.BaseLib.Testing;

namespace BriviNex.BaseLib.Forms.Browsing
{
    [ComVisible(false)]
    [Tester("BriviNex.UnitTestLib.Testers.DefaultCtorTester, BriviNex.UnitTestLib, Version=5.40.251.1, Culture=neutral, PublicKeyToken=6faddca41dacb409")]
    [Tester("BriviNex.UnitTestLib.Testers.InvalidDataMemberTester, BriviNex.UnitTestLib, Version=5.40.251.1, Culture=neutral, PublicKeyToken=6faddca41dacb409")]
    // No XML serialization. Here it would be possible, but would require registering custom presentations with the XML serializer.
    public class EndpointBrowsePresentation : IBrowsePresentation
    {
        [ContractInvariantMethod]
        [UsedImplicitly]
        private void ObjectInvariant()
        {
            Contract.Invariant(_presentationScheme != null);
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="EndpointBrowsePresentation"/> class.
        /// </summary>
        [SuppressMessage("Microsoft.Usage", "CA2214:DoNotCallOverridableMethodsInConstructors")]
        public EndpointBrowsePresentation()
        {
            // Assigning through the setter puts a non-null scheme in place from the start, so the
            // invariant on _presentationScheme holds for every instance.
            PresentationScheme = new PresentationScheme();
        }

        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        [NotNull]
        private PresentationScheme _presentationScheme;

        [InvalidValue(null, typeof(ArgumentNullException))]
        [NotNull]
        public PresentationScheme PresentationScheme
        {
            get
            {
                ContractUtils.EnsuresNotNullResult<PresentationScheme>();
                return _presentationScheme;
            }
            set
            {
                // Null is rejected here, which the InvalidValue attribute records as an
                // ArgumentNullException case.
                ContractUtils.RequiresNotNull(value, "value");
                _presentationScheme = value;
            }
        }

        #region Implementation of IBrowsePresentation

        public virtual IEnumerable<Guid> GetStaticColumns()
        {
            // No static columns are declared, so the dialog gets an empty sequence rather than
            // null.
            return Enumerable.Empty<Guid>();
        }

        public virtual string GetText(BrowseNodesTextId id)
        {
            switch (id)
            {
                case BrowseNodesTextId.Title:
                    return Resource1.EndpointDialog_Title;
                case BrowseNodesTextId.CurrentNodeInformationLabelFormat:
                    return Resource1.EndpointDialog_NodeInformationLabel;
                case BrowseNodesTextId.NodesListViewLabelFormat:
                    return Resource1.EndpointDialog_EndpointListLabel;
                // Any id not listed above, such as the list-view filter label, falls back to the
                // default presentation's text.
                default: // e.g. BrowseNodesControlTexts.ListViewFilterLabel
                    return DefaultBrowsePresentation.Instance.GetText(id);
            }
        }

        public virtual IEnumerable<Rectangle> GetIconLayout(BrowseNodesFormViews view, BrowseImageSize imageSize)
        {
            return DefaultBrowsePresentation.Instance.GetIconLayout(view, imageSize);
        }

        public virtual IEnumerable<BrowseStateIcon> GetDefaultIcons()
        {
            return DefaultBrowsePresentation.Instance.GetDefaultIcons();
        }

        public virtual BrowseColumnParameters GetDisplayNameColumnParameters(BrowseNodesFormViews view)
        {
            // Ignores the view and always returns the description column title with the fixed
            // value 593.
            return new BrowseColumnParameters(Resource1.DescriptionColumnTitle, 593);
        }

        public virtual string GetExceptionText(Exception exception)
        {
            return DefaultBrowsePresentation.Instance.GetExceptionText(exception);
        }

        public virtual BrowseIcon GetIcon(BrowseNodesFormIcon iconId)
        {
            switch (iconId)
            {
                // Only the wizard-side icon is replaced, drawn on a white background; every other
                // icon id comes from the default presentation.
                case BrowseNodesFormIcon.EndpointWizardSide:
                    return new BrowseIcon(Resource1.Wheel_turquoise, Color.White);
                default:
                    return DefaultBrowsePresentation.Instance.GetIcon(iconId);
            }
        }

        public virtual BrowseNodesPresentationOptions GetPresentationOptions()
        {
            return DefaultBrowsePresentation.Instance.GetPresentationOptions();
        }

        #endregion

    }
}
