using System;
using System.Collections.Generic;
using System.Diagnostics.CodeAnalysis;
using System.Drawing;
using System.Diagnostics.Contracts;
using System.Runtime.InteropServices;
using System.Windows.Forms;
using JetBrains.Annotations;
using BriviNex.BaseLib.Annotations;
using BriviNex.BaseLib.Forms.Browsing.Parts;

namespace BriviNex.BaseLib.Forms.Browsing
{
    /// <summary>
    /// Must be implemented by the class that controls the presentation style of the browse form.
    /// </summary>
    /// <remarks>
    /// Individual methods of this interface must be called on the thread that created the control.
    /// </remarks>
    [ComVisible(false)]
    public interface IBrowsePresentation
    {
        /// <summary>
        /// Gets the array of default icons that are part of working set of browse icons.
        /// </summary>
        [NotNull, SuppressMessage("Microsoft.Design", "CA1024:UsePropertiesWhereAppropriate")]
        IEnumerable<BrowseStateIcon> GetDefaultIcons();

        /// <summary>
        /// Gets the parameters of the primary column of the associated control.
        /// </summary>
        /// <param name="view">
        /// The value indicating the control view for which the parameters should be provided.
        /// </param>
        /// <returns>
        /// The column parameters.
        /// </returns>
        [CanBeNull]
        BrowseColumnParameters GetDisplayNameColumnParameters(BrowseNodesFormViews view);

        /// <summary>
        /// Converts the specified exception into a textual format.
        /// </summary>
        /// <param name="exception">
        /// The exception.
        /// </param>
        /// <returns>
        /// The textual representation of the exception.
        /// </returns>
        [NotNull, LocalizationRequired(true)]
        String GetExceptionText([NotNull] Exception exception);

        /// <summary>
        /// Gets the general presentation options.
        /// </summary>
        [NotNull, SuppressMessage("Microsoft.Design", "CA1024:UsePropertiesWhereAppropriate")]
        BrowseNodesPresentationOptions GetPresentationOptions();

        /// <summary>
        /// Gets the specified icon condition.
        /// </summary>
        /// <param name="iconId">
        /// The icon identifier.
        /// </param>
        /// <returns>
        /// The browse icon instance.
        /// </returns>
        [CanBeNull, SuppressMessage("Microsoft.Design", "CA1021:AvoidOutParameters", MessageId = "3#")]
        [SuppressMessage("Microsoft.Design", "CA1021:AvoidOutParameters", MessageId = "2#")]
        BrowseIcon GetIcon(BrowseNodesFormIcon iconId);

        /// <summary>
        /// Gets an enumerable, which iterates over guid parameters of static columns.
        /// </summary>
        /// <returns>
        /// An object that can iterate over available column guids.
        /// </returns>
        [NotNull, SuppressMessage("Microsoft.Design", "CA1024:UsePropertiesWhereAppropriate")]
        IEnumerable<Guid> GetStaticColumns();

        /// <summary>
        /// Gets the specified presentation text.
        /// </summary>
        /// <param name="id">
        /// Form text identifier.
        /// </param>
        /// <returns>
        /// The specified presentation text.
        /// </returns>
        [LocalizationRequired(true)]
        [CanBeNull]
        String GetText(BrowseNodesTextId id);

        /// <summary>
        /// Gets an enumerable of rectangles that define areas of icon representations in the available view
        /// representation.
        /// </summary>
        /// <param name="view">
        /// Represents the available view part of the control.
        /// </param>
        /// <param name="imageSize">
        /// Represents the need of the large or the small representation.
        /// </param>
        /// <returns>
        /// Object that can iterate over the available rectangles in the specified view and size representation.
        /// </returns>
        [NotNull]
        IEnumerable<Rectangle> GetIconLayout(BrowseNodesFormView view, BrowseImageSize imageSize);

        /// <summary>
        /// Gets the items the presentation adds to a tools menu of the browse control.
        /// </summary>
        /// <param name="browsePresentationHost">The host of the browsing session.</param>
        /// <param name="view">The view the menu belongs to.</param>
        /// <returns>The tool menu items; an empty sequence when there are none.</returns>
        [NotNull, ItemNotNull]
        IEnumerable<ToolStripItem> GetToolMenuItems([NotNull] IBrowsePresentationHost browsePresentationHost, BrowseNodesFormViews view);
    }
}
