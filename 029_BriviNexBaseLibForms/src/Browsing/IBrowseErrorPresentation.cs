using System.Drawing;

namespace BriviNex.BaseLib.Forms.Browsing
{
    /// <summary>
    /// Provides the presentation of browse errors.
    /// </summary>
    internal interface IBrowseErrorPresentation
    {
        /// <summary>
        /// Gets the background color used for a browse error of the given level.
        /// </summary>
        /// <param name="level">
        /// The level of the browse error.
        /// </param>
        /// <returns>
        /// The background color.
        /// </returns>
        Color GetBrowseErrorBackColor(BrowseErrorLevel level);
    }
}
