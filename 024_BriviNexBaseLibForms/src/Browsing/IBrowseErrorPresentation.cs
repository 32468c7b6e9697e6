using System.Drawing;
using JetBrains.Annotations;

namespace BriviNex.BaseLib.Forms.Browsing
{
    /// <summary>
    ///   Interface used method <c>GetBrowseErrorBackColor</c> for convert style information from interface to browse component.
    /// </summary>
    internal interface IBrowseErrorPresentation
        {
        /// <summary>
        ///   Returns Back color for error message label and error property label.
        /// </summary>
        /// <param name="level"> Error level to evaluate color for </param>
        Color GetBrowseErrorBackColor(BrowseErrorLevel level);
    }
}
