using System.Drawing;

namespace BriviNex.BaseLib.Forms.Browsing.Parts
{
    /// <summary>
    /// Styling of the path.
    /// </summary>
    internal class BrowseNodesToolTipStyle
    {
        #region Construction

        /// <summary>
        /// Constructor.
        /// </summary>
        public BrowseNodesToolTipStyle()
        {
            // The parameterless constructor gives black error text, at most two error entries, and
            // plain text output.
            ErrorColor = Color.Black;
            MaxErrorMessageCount = 2;
            UseRtf = false;
        }

        /// <summary>
        /// Constructor.
        /// </summary>
        public BrowseNodesToolTipStyle(Color errorColor, int maxErrorMessageCount, bool useRtf)
        {
            // No range check is made here, so a zero or negative maximum count is stored
            // unchanged. The properties are get-only, so a changed style needs a new instance.
            ErrorColor = errorColor;
            MaxErrorMessageCount = maxErrorMessageCount;
            UseRtf = useRtf;
        }

        #endregion

        #region Public properties

        /// <summary>
        /// The color of the error.
        /// </summary>
        public Color ErrorColor { get; }

        /// <summary>
        /// Maximum number of error entries to be displayed.
        /// </summary>
        public int MaxErrorMessageCount { get; }

        /// <summary>
        /// Whether the output to clipboard or a tool tip should use a rich text format.
        /// </summary>
        public bool UseRtf { get; }

        #endregion
    }
}
