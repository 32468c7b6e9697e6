/*
 * Supplies the texts, icons and column settings used when browsing hosts together with their
 * endpoints. It behaves like EndpointBrowsePresentation except for its three resource texts
 * (title, node-information label and server list label) and the fixed value passed for the
 * display-name column. Everything it does not set itself comes from
 * DefaultBrowsePresentation.Instance, and every member is virtual, so a subclass can override
 * parts individually.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Diagnostics.CodeAnalysis;
using System.Diagnostics.Contracts;
using System.Linq;
using System.Runtime.InteropServices;
using JetBrains.Annotations;
using BriviNex.BaseLib.Testing;

namespace BriviNex.BaseLib.Forms.Browsing
{
    /// <summary>
    /// Browse presentation used when browsing hosts and endpoints.
    /// </summary>
    /// <seealso cref="EndpointBrowsePresentation"/>
    [ComVisible(false)]
    [Tester("BriviNex.UnitTestLib.Testers.DefaultCtorTester, BriviNex.UnitTestLib, Version=5.35.1173.1, Culture=neutral, PublicKeyToken=6faddca41dacb409")]
    [Tester("BriviNex.UnitTestLib.Testers.InvalidDataMemberTester, BriviNex.UnitTestLib, Version=5.35.1173.1, Culture=neutral, PublicKeyToken=6faddca41dacb409")]
    public class HostAndEndpointBrowsePresentation : IBrowsePresentation
    {
        /// <summary>
        /// The field stays non-null because it is written only through the PresentationScheme
        /// property, which refuses null, and the constructor assigns it a fresh instance.
        /// </summary>
        [NotNull, DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private PresentationScheme _presentationScheme;

        #region Construction and Destruction

        [SuppressMessage("Microsoft.Usage", "CA2214:DoNotCallOverridableMethodsInConstructors")]
        public HostAndEndpointBrowsePresentation()
        {
            PresentationScheme = new PresentationScheme();
        }

        #endregion

        /// <summary>
        /// Presentation scheme of this presentation.
        /// </summary>
        [NotNull]
        [InvalidValue(null, typeof(ArgumentNullException))]
        public PresentationScheme PresentationScheme
        {
            get { return _presentationScheme; }
            set
            {
                // Refusing null here with ArgumentNullException keeps the getter from ever
                // returning null.
                Contract.Requires<ArgumentNullException>(value != null, "value");
                _presentationScheme = value;
            }
        }

        #region Implementation of IBrowsePresentation

        public virtual IEnumerable<Guid> GetStaticColumns()
        {
            // Returns an empty sequence, never null, so callers can iterate it directly.
            return Enumerable.Empty<Guid>();
        }

        public virtual string GetText(BrowseNodesTextId id)
        {
            switch (id)
            {
                case BrowseNodesTextId.Title:
                    return Resource1.HostAndEndpointDialog_Title;
                case BrowseNodesTextId.CurrentNodeInformationLabelFormat:
                    return Resource1.HostAndEndpointDialog_NodeInformationLabel;
                case BrowseNodesTextId.NodesListViewLabelFormat:
                    return Resource1.HostAndEndpointDialog_ServerListLabel;
                default:
                    // Text ids other than the three host-and-endpoint ones are resolved by the
                    // shared default presentation.
                    return DefaultBrowsePresentation.Instance.GetText(id);
            }
        }

        public virtual IEnumerable<System.Drawing.Rectangle> GetIconLayout(BrowseNodesFormViews view, BrowseImageSize imageSize)
        {
            return DefaultBrowsePresentation.Instance.GetIconLayout(view, imageSize);
        }

        public virtual IEnumerable<BrowseStateIcon> GetDefaultIcons()
        {
            return DefaultBrowsePresentation.Instance.GetDefaultIcons();
        }

        public virtual BrowseColumnParameters GetDisplayNameColumnParameters(BrowseNodesFormViews view)
        {
            // The view argument plays no part here, so every view gets the resource column title
            // together with the fixed value 418.
            return new BrowseColumnParameters(Resource1.DescriptionColumnTitle, 418);
        }

        public virtual string GetExceptionText(Exception exception)
        {
            // The null check happens here because the exception is passed on unchanged to the
            // default presentation.
            Contract.Requires<ArgumentNullException>(exception != null, "exception");

            var result = DefaultBrowsePresentation.Instance.GetExceptionText(exception);
            return result;
        }

        public virtual BrowseIcon GetIcon(BrowseNodesFormIcon iconId)
        {
            // Only the current-node information image is replaced, using the same resource image
            // and color as the endpoint presentation; all other ids are delegated.
            if (iconId == BrowseNodesFormIcon.CurrentNodeInformationImage)
                return new BrowseIcon(Resource1.Wheel_turquoise, System.Drawing.Color.White);
            else
                return DefaultBrowsePresentation.Instance.GetIcon(iconId);
        }

        public virtual BrowseNodesPresentationOptions GetPresentationOptions()
        {
            // Presentation options are not adjusted here; the default ones are returned as they
            // are.
            return DefaultBrowsePresentation.Instance.GetPresentationOptions();
        }

        #endregion
    }
}
