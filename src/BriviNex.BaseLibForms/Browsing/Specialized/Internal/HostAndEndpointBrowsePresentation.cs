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
    /// Helps providing presentation specific to host and endpoint browsing.
    /// </summary>
    [ComVisible(false)]
    [Tester("BriviNex.UnitTestLib.Testers.DefaultCtorTester, BriviNex.UnitTestLib, Version=5.84.374.1, Culture=neutral, PublicKeyToken=c45dd07c296c13ff")]
    [Tester("BriviNex.UnitTestLib.Testers.InvalidValueDataMemberTester, BriviNex.UnitTestLib, Version=5.84.374.1, Culture=neutral, PublicKeyToken=c45dd07c296c13ff")]
    public class HostAndEndpointBrowsePresentation : IBrowsePresentation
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
                // Null is rejected, which keeps the presentation scheme invariant true; the
                // InvalidValue attribute declares the same ArgumentNullException.
                Always.RequiresNotNull(value, nameof(value));
                _presentationScheme = value;
            }
        }

        /// <summary>
        /// Gets or sets the title.
        /// </summary>
        /// <value>
        /// The title.
        /// </value>
        [InvalidValue(null, typeof(ArgumentNullException))]
        [NotNull]
        public string Title
        {
            get => _title;
            // Null throws, but an empty string is accepted and means that GetText falls back to
            // FallbackTitle.
            set => _title = Always.PassThroughNonNull(value, nameof(value));
        }

        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        [NotNull]
        private PresentationScheme _presentationScheme;

        /// <summary>
        /// Starts empty, so the dialog shows FallbackTitle until a non-empty Title is set.
        /// </summary>
        [NotNull]
        private string _title = "";

        #endregion

        #region Construction

        /// <summary>
        /// Initializes a new instance of the <see cref="HostAndEndpointBrowsePresentation"/> class.
        /// </summary>
        public HostAndEndpointBrowsePresentation()
        {
            // Assigned through the property so the initial value also passes the null check. Each
            // instance owns its own scheme object.
            PresentationScheme = new PresentationScheme();
        }

        #endregion

        #region IBrowsePresentation Members

        /// <summary>
        /// For a given image size, gets a collection of rectangles to be used for positioning
        /// tree view icons within an icon bitmap.
        /// </summary>
        public virtual IEnumerable<Rectangle> GetIconLayout(BrowseNodesFormView view,
            BrowseImageSize imageSize)
        {
            // Same layout as the endpoint presentation: a full-size base icon, then two half-size
            // overlays in the left column. Small gives 16x16 with 8x8 overlays at (0,0) and (0,8);
            // Large gives 32x32 with 16x16 overlays at (0,0) and (0,16).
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
                default:
                    // Any other size value uses the shared default layout.
                    return DefaultBrowsePresentation.Instance.GetIconLayout(view, imageSize);
            }
        }

        /// <summary>
        /// Gets a collection of static columns configured for permanent display.
        /// </summary>
        public virtual IEnumerable<Guid> GetStaticColumns()
        {
            // Empty array rather than null, so callers can enumerate without a check.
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
            switch (id)
            {
                // An empty Title counts as unset. A derived class can change the default by
                // overriding FallbackTitle, without setting Title.
                case BrowseNodesTextId.Title:
                    if (!string.IsNullOrEmpty(Title))
                        return Title;
                    return FallbackTitle;
                case BrowseNodesTextId.CurrentNodeInformationLabelFormat:
                    return Resource1.HostAndEndpointDialog_NodeInformationLabel;
                case BrowseNodesTextId.NodesListViewLabelFormat:
                    return Resource1.HostAndEndpointDialog_ServerListLabel;
                default:
                    // Every text not listed above comes from the shared default.
                    return DefaultBrowsePresentation.Instance.GetText(id);
            }
        }

        /// <summary>
        /// Gets a collection of drop-down menu items, displayed from the "Tools" button.
        /// </summary>
        public IEnumerable<ToolStripItem> GetToolMenuItems(IBrowsePresentationHost browsePresentationHost,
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
            // Description column with the value 418 for this dialog, against 593 in the
            // endpoint-only presentation.
            return new BrowseColumnParameters(Resource1.DescriptionColumnTitle, 418);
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
            // Holds because the field starts as an empty string and the setter stores only
            // non-null values.
            Invariant.Require(_title != null, $"{nameof(_title)} != null");
            // ReSharper restore NotResolvedInText
        }

        #endregion

        #region Details

        /// <summary>
        /// Gets the fallback title.
        /// </summary>
        /// <value>
        /// The fallback title.
        /// </value>
        [NotNull]
        protected virtual string FallbackTitle =>
            Resource1.HostAndEndpointDialog_Title;

        #endregion
    }
}
