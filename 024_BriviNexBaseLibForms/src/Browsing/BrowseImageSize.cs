using System;
using BriviNex.BaseLib.Annotations;

namespace BriviNex.BaseLib.Forms.Browsing
{
    /// <summary>
    /// Defines constants indicating the size of the icons displayed in the browse nodes control.
    /// </summary>
    [Designable]
    [System.Runtime.InteropServices.ComVisible(false)]
    [System.ComponentModel.Editor("BriviNex.BaseLib.Design.FlagsEnumEditor, BriviNex.BaseLibDesign, Version=5.35.1173.1, Culture=neutral, PublicKeyToken=6faddca41dacb409", typeof(System.Drawing.Design.UITypeEditor))]
    public enum BrowseImageSize
    {
        /// <summary>
        /// Displaying images is inhibited.
        /// </summary>
        None,

        /// <summary>
        /// Small images.
        /// </summary>
        Small,

        /// <summary>
        /// Large images.
        /// </summary>
        Large,
    }
}
