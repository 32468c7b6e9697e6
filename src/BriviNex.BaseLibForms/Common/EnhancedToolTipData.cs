using System.Runtime.InteropServices;
using JetBrains.Annotations;


namespace BriviNex.BaseLib.Forms.Common
{
    /// <summary>
    /// Represents the data used in a tool tip.
    /// </summary>
    [ComVisible(false), PublicAPI]
    public class EnhancedToolTipData
    {
        /// <summary>
        /// Constructor.
        /// </summary>
        /// <param name="toolTipText"></param>
        /// <param name="nonBreakingLine"></param>
        public EnhancedToolTipData([CanBeNull] string toolTipText, bool nonBreakingLine)
        {
            // Null text is allowed and stored as is.
            ToolTipText = toolTipText;
            // Both values are fixed at construction; the class has no setters, so an instance
            // never changes after creation.
            NonBreakingLine = nonBreakingLine;
        }

        /// <summary>
        /// Gets the text.
        /// </summary>
        /// <value>The text.</value>
        [CanBeNull]
        public string ToolTipText { get; }

        /// <summary>
        /// Gets a value indicating whether the line is non-breaking.
        /// </summary>
        public bool NonBreakingLine { get; }
    }
}
