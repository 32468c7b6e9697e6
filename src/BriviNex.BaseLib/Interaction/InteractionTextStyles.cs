using System;
using System.Runtime.InteropServices;
using JetBrains.Annotations;

namespace BriviNex.BaseLib.Interaction
{
    /// <summary>
    ///  Styles of text parts in interaction messages.
    /// </summary>
    [CLSCompliant(true)]
    [ComVisible(false)]
    [Flags]
    public enum InteractionTextStyles
    {
        /// <summary>
        /// No style.
        /// </summary>
        None = 0x00,

        /// <summary>
        /// An alternate style.
        /// </summary>
        Alternate = 0x01,

        /// <summary>
        /// A highlighted style.
        /// </summary>
        Highlight = 0x02,

        /// <summary>
        /// The default style of the platform (no special style).
        /// </summary>
        PlatformDefault = None,

        /// <summary>
        /// The style of instructional text (presented in the alternate style).
        /// </summary>
        Instructional = Alternate
    }
}
