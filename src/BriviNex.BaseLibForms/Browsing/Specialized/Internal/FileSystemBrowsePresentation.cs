using System;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;
using JetBrains.Annotations;
using BriviNex.BaseLib.Forms.Browsing.Parts;

namespace BriviNex.BaseLib.Forms.Browsing.Specialized.Internal
{
    /// <summary>
    ///  Browsing presentation class - specialized for file system browsing.
    /// </summary>
    internal class FileSystemBrowsePresentation : IBrowsePresentation
    {
        [NotNull, ItemNotNull]
        public IEnumerable<BrowseStateIcon> GetDefaultIcons()
        {
            // Uses the default icon set, so file system nodes look the same as other browse views.
            return DefaultBrowsePresentation.Instance.GetDefaultIcons();
        }

        /// <summary>
        ///  Returns the display name column parameters for the browse nodes control.
        /// </summary>
        public BrowseColumnParameters GetDisplayNameColumnParameters(BrowseNodesFormViews view)
        {
            // The display name column follows the standard layout for each view.
            return DefaultBrowsePresentation.Instance.GetDisplayNameColumnParameters(view);
        }

        /// <summary>
        /// Exceptions are shown in the same wording as in the default presentation.
        /// </summary>
        public string GetExceptionText([NotNull] Exception exception)
        {
            return DefaultBrowsePresentation.Instance.GetExceptionText(exception);
        }

        /// <summary>
        /// Presentation options are those of the default presentation.
        /// </summary>
        [NotNull]
        public BrowseNodesPresentationOptions GetPresentationOptions()
        {
            return DefaultBrowsePresentation.Instance.GetPresentationOptions();
        }

        /// <summary>
        ///  Returns the icon corresponding to the argument.
        /// </summary>
        /// <param name="iconId">
        ///  The icon identifier.
        /// </param>
        public BrowseIcon GetIcon(BrowseNodesFormIcon iconId)
        {
            // Any icon identifier is resolved by the default presentation.
            return DefaultBrowsePresentation.Instance.GetIcon(iconId);
        }

        /// <summary>
        ///  Returns list of "built-in" columns of the browse nodes control.
        /// </summary>
        /// <returns>
        ///  The list of builtin columns.
        /// </returns>
        public IEnumerable<Guid> GetStaticColumns()
        {
            // An empty array, not null, so callers can enumerate the result directly; this view
            // adds no built-in columns beyond the display name.
            return new Guid[] { };
        }

        /// <summary>
        ///  Returns the text corresponding to the argument.
        /// </summary>
        /// <param name="id">
        ///  The text identifier.
        /// </param>
        /// <returns>
        ///  The text to be displayed.
        /// </returns>
        [NotNull]
        public string GetText(BrowseNodesTextId id)
        {
            // Texts come from the default presentation and keep its localization.
            return DefaultBrowsePresentation.Instance.GetText(id);
        }

        /// <summary>
        ///  Returns the tool menu of the browse nodes control.
        /// </summary>
        /// <returns>
        ///  Enumeration of ToolStripItem objects to be contained in the tool menu.
        /// </returns>
        [NotNull, ItemNotNull]
        public IEnumerable<ToolStripItem> GetToolMenuItems([NotNull] IBrowsePresentationHost browsePresentationHost, BrowseNodesFormViews view)
        {
            // An empty array rather than null, matching the NotNull contract; file system browsing
            // adds no tool menu items.
            return new ToolStripItem[] { };
        }

        /// <summary>
        /// Icon placement follows the default layout for the given view and image size.
        /// </summary>
        [NotNull, ItemNotNull]
        public IEnumerable<Rectangle> GetIconLayout(BrowseNodesFormView view, BrowseImageSize imageSize)
        {
            return DefaultBrowsePresentation.Instance.GetIconLayout(view, imageSize);
        }
    }
}
