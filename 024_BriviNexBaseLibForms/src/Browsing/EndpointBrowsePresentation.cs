/*
 * Supplies the texts, icons and column settings used when browsing endpoints. The title, the
 * node-information label and the list label come from endpoint-specific resources, and the
 * node-information image is a fixed resource image paired with Color.White. Every other text,
 * icon, layout, option and exception message comes from DefaultBrowsePresentation.Instance. All
 * members are virtual, so a subclass can replace single pieces and keep the rest.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Diagnostics;
using System.Diagnostics.CodeAnalysis;
using System.Diagnostics.Contracts;
using System.Runtime.InteropServices;
using JetBrains.Annotations;
using BriviNex.BaseLib.Testing;

namespace BriviNex.BaseLib.Forms.Browsing
{
    /// <summary>
    /// Browse presentation used when browsing endpoints.
    /// </summary>
    [ComVisible(false)]
    [Tester("BriviNex.UnitTestLib.Testers.DefaultCtorTester, BriviNex.UnitTestLib, Version=5.35.1173.1, Culture=neutral, PublicKeyToken=6faddca41dacb409")]
    [Tester("BriviNex.UnitTestLib.Testers.InvalidDataMemberTester, BriviNex.UnitTestLib, Version=5.35.1173.1, Culture=neutral, PublicKeyToken=6faddca41dacb409")]
    public class EndpointBrowsePresentation : IBrowsePresentation
    {
        /// <summary>
        /// The field is never null after construction, because the constructor assigns it through
        /// the property and the setter rejects null.
        /// </summary>
        [NotNull, DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private PresentationScheme _presentationScheme;

        #region Construction and Destruction

        [SuppressMessage("Microsoft.Usage", "CA2214:DoNotCallOverridableMethodsInConstructors")]
        public EndpointBrowsePresentation()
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
                // Null is refused with ArgumentNullException, which keeps the field non-null for
                // every reader.
                Contract.Requires<ArgumentNullException>(value != null, "value");
                _presentationScheme = value;
            }
        }

        #region Implementation of IBrowsePresentation

        public virtual IEnumerable<System.Guid> GetStaticColumns()
        {
            // Returns an empty sequence rather than null, so callers can enumerate the result
            // without a check.
            return Enumerable.Empty<System.Guid>();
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
                default:
                    // Any text id not handled above falls back to the shared default presentation.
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
            // The view argument is ignored, so every view gets the same resource title and the
            // same fixed value, 593.
            return new BrowseColumnParameters(Resource1.DescriptionColumnTitle, 593);
        }

        public virtual string GetExceptionText(Exception exception)
        {
            // The exception is checked here because the default presentation receives it
            // unchanged.
            Contract.Requires<ArgumentNullException>(exception != null, "exception");

            var result = DefaultBrowsePresentation.Instance.GetExceptionText(exception);
            return result;
        }

        public virtual BrowseIcon GetIcon(BrowseNodesFormIcon iconId)
        {
            // Only the node-information image is replaced; every other icon id is delegated to the
            // default presentation.
            if (iconId == BrowseNodesFormIcon.CurrentNodeInformationImage)
                return new BrowseIcon(Resource1.Wheel_turquoise, System.Drawing.Color.White);
            else
                return DefaultBrowsePresentation.Instance.GetIcon(iconId);
        }

        public virtual BrowseNodesPresentationOptions GetPresentationOptions()
        {
            return DefaultBrowsePresentation.Instance.GetPresentationOptions();
        }

        #endregion
    }
}
