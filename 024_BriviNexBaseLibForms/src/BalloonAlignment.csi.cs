using System.Runtime.InteropServices;

namespace BriviNex.BaseLib.Forms
{
    /// <summary>
    /// Defines alignment of the balloon with regard to the anchor point.
    /// </summary>
    [ComVisible(false)]
    public enum BalloonAlignment
    {
        /// <summary>
        /// The top left point of the balloon is placed at the anchor point.
        /// </summary>
        TopLeft = 0,

        /// <summary>
        /// The top middle point of the balloon is placed at the anchor point.
        /// </summary>
        TopMiddle = 1,

        /// <summary>
        /// The top right point of the balloon is placed at the anchor point.
        /// </summary>
        TopRight = 2,

        /// <summary>
        /// The left middle point of the balloon is placed at the anchor point.
        /// </summary>
        LeftMiddle = 3,

        /// <summary>
        /// The right middle point of the balloon is placed at the anchor point.
        /// </summary>
        RightMiddle = 4,

        /// <summary>
        /// The bottom left point of the balloon is placed at the anchor point.
        /// </summary>
        BottomLeft = 5,

        /// <summary>
        /// The bottom middle point of the balloon is placed at the anchor point.
        /// </summary>
        BottomMiddle = 6,

        /// <summary>
        /// The bottom right point of the balloon is placed at the anchor point.
        /// </summary>
        BottomRight = 7
    }
}
