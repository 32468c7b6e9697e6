using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Drawing;
using System.Runtime.InteropServices;
using System.Windows.Forms;
using JetBrains.Annotations;
using BriviNex.BaseLib.Diagnostics;
using BriviNex.BaseLib.Forms.Browsing.Parts;
using BriviNex.BaseLib.Forms.Common;
using BriviNex.BaseLib.Testing;

namespace BriviNex.BaseLib.Forms.Browsing.Specialized.Internal
{
    /// <summary>
    /// Helps providing presentation specific to endpoint browsing.
    /// </summary>
    [ComVisible(false)]
    [Tester("BriviNex.UnitTestLib.Testers.DefaultCtorTester, BriviNex.UnitTestLib, Version=5.84.374.1, Culture=neutral, PublicKeyToken=c45dd07c296c13ff")]
    [Tester("BriviNex.UnitTestLib.Testers.InvalidValueDataMemberTester, BriviNex.UnitTestLib, Version=5.84.374.1, Culture=neutral, PublicKeyToken=c45dd07c296c13ff")]
    public class EndpointBrowsePresentation : IBrowsePresentation
    {
        #region Properties

        /// <summary>
        /// Presentation scheme, providing for instance colors for header and date entries.
        /// </summary>
        [InvalidValue(null, typeof(ArgumentNullException))]
        [NotNull]
        public PresentationScheme PresentationScheme
        {
            get => _presentationScheme;
            set
            {
                // Null is rejected here, which keeps the invariant below true; the InvalidValue
                // attribute above declares the same ArgumentNullException for null.
                Always.RequiresNotNull(value, nameof(value));
                _presentationScheme = value;
            }
        }

        /// <summary>
        /// Hidden in the debugger so only the PresentationScheme property shows. It is never null
        /// once the constructor has run.
        /// </summary>
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        [NotNull]
        private PresentationScheme _presentationScheme;

        #endregion

        #region Construction

        /// <summary>
        /// Initializes a new instance of the <see cref="EndpointBrowsePresentation"/> class.
        /// </summary>
        public EndpointBrowsePresentation()
        {
            // Assigned through the property so that even the initial value passes the null check.
            // Each instance gets its own scheme object.
            PresentationScheme = new PresentationScheme();
        }

        #endregion

        #region IBrowsePresentation implementation

        /// <summary>
        /// For a given image size, gets a collection of rectangles to be used for positioning
        /// tree view icons within an icon bitmap.
        /// </summary>
        public virtual IEnumerable<Rectangle> GetIconLayout(BrowseNodesFormView view,
            BrowseImageSize imageSize)
        {
            // The first rectangle is the base icon and fills the whole bitmap. The next two are
            // half-size overlays stacked in the left column. Small gives a 16x16 base with 8x8
            // overlays at (0,0) and (0,8); Large doubles every figure.
            switch (imageSize)
            {
                case BrowseImageSize.Small:
                    return new[]
                    {
                        new Rectangle(0, 0, 16, 16),
                        new Rectangle(0, 0, 8, 8),
                        new Rectangle(0, 8, 8, 8),
                    };
                case BrowseImageSize.Large:
                    return new[]
                    {
                        new Rectangle(0, 0, 32, 32),
                        new Rectangle(0, 0, 16, 16),
                        new Rectangle(0, 16, 16, 16),
                    };
                // Any other size value uses the shared default layout.
                default:
                    return DefaultBrowsePresentation.Instance.GetIconLayout(view, imageSize);
            }
        }

        /// <summary>
        /// Gets a collection of static columns configured for permanent display.
        /// </summary>
        public virtual IEnumerable<Guid> GetStaticColumns()
        {
            // No columns are fixed on screen. An empty array is returned rather than null, so
            // callers can enumerate without a check.
            return Array.Empty<Guid>();
        }

        /// <summary>
        /// Gets a value that indicates a text for particular part of the browsing user interface.
        /// </summary>
        /// <param name="id">
        /// <see cref="BrowseNodesTextId"/> indicating what text to return.
        /// </param>
        public virtual string GetText(BrowseNodesTextId id)
        {
            // Only the title and the two label formats are specific to endpoints; every other text
            // comes from the shared default.
            switch (id)
            {
                case BrowseNodesTextId.Title:
                    return Resource1.EndpointDialog_Title;
                case BrowseNodesTextId.CurrentNodeInformationLabelFormat:
                    return Resource1.EndpointDialog_NodeInformationLabel;
                case BrowseNodesTextId.NodesListViewLabelFormat:
                    return Resource1.EndpointDialog_EndpointListLabel;
                default:
                    return DefaultBrowsePresentation.Instance.GetText(id);
            }
        }

        /// <summary>
        /// Gets a collection of drop-down menu items, displayed from the "Tools" button.
        /// </summary>
        public virtual IEnumerable<ToolStripItem> GetToolMenuItems(IBrowsePresentationHost browsePresentationHost,
            BrowseNodesFormViews view)
        {
            // The host is checked even though the result is always empty, so a null host is
            // rejected either way.
            Always.RequiresNotNull(browsePresentationHost, nameof(browsePresentationHost));
            return Array.Empty<ToolStripItem>();
        }

        /// <summary>
        /// Gets a collection of default icons.
        /// </summary>
        public virtual IEnumerable<BrowseStateIcon> GetDefaultIcons()
        {
            return DefaultBrowsePresentation.Instance.GetDefaultIcons();
        }

        /// <summary>
        /// Gets parameters for the display name column.
        /// </summary>
        public virtual BrowseColumnParameters GetDisplayNameColumnParameters(BrowseNodesFormViews view)
        {
            // Description column with the value 593 for this dialog, against 418 in the
            // host-and-endpoint presentation.
            return new BrowseColumnParameters(Resource1.DescriptionColumnTitle, 593);
        }

        /// <summary>
        /// Gets a text that can be shown as a tooltip for a value cell, in case when
        /// a browse exception has occurred.
        /// </summary>
        /// <param name="exception">Exception that has occurred.</param>
        public virtual string GetExceptionText(System.Exception exception)
        {
            // Checked here so that a null fails with this method's parameter name before the call
            // is delegated.
            Always.RequiresNotNull(exception, nameof(exception));
            return DefaultBrowsePresentation.Instance.GetExceptionText(exception);
        }

        /// <summary>
        /// Gets an icon to be used in the dialog form.
        /// </summary>
        /// <param name="iconId">What icon to return.</param>
        public virtual BrowseIcon GetIcon(BrowseNodesFormIcon iconId)
        {
            // Only the form icon is specific to this dialog; all other icons come from the shared
            // default.
            if (iconId == BrowseNodesFormIcon.FormIcon)
            {
                return new BrowseIcon(Resource1.Wheel_turquoise, Color.White);
            }

            return DefaultBrowsePresentation.Instance.GetIcon(iconId);
        }

        /// <summary>
        /// Gets the presentation options.
        /// </summary>
        public virtual BrowseNodesPresentationOptions GetPresentationOptions()
        {
            return DefaultBrowsePresentation.Instance.GetPresentationOptions();
        }

        #endregion

        #region Invariants

        /// <summary>
        /// Defines invariants that are preserved within this instance at all times, outside constructors and finalizers.
        /// </summary>
        [UsedImplicitly]
        private void ObjectInvariant()
        {
            // ReSharper disable NotResolvedInText
            Invariant.Require(_presentationScheme != null, $"{nameof(_presentationScheme)} != null");
            // ReSharper restore NotResolvedInText
        }

        #endregion
    }
}
