using System.ComponentModel;
using System.Drawing.Design;
using System.Runtime.InteropServices;
using BriviNex.BaseLib.Annotations;
using BriviNex.BaseLib.ComponentModel;

namespace BriviNex.BaseLib.Forms.Browsing.Parts
{
    /// <summary>
    /// Specifies the desired picture size.
    /// </summary>
    [ComVisible(false)]
    [Editor("BriviNex.BaseLib.Design.FlagsEnumEditor, " + AssemblyNames.BaseLibVSDesign, typeof(UITypeEditor))]
    [Designable]
    public enum BrowseImageSize
    {
        /// <summary>
        /// Do not use any image.
        /// </summary>
        None = 0x0,

        /// <summary>
        /// Use small images.
        /// </summary>
        Small = 0x1,

        /// <summary>
        /// Use large images.
        /// </summary>
        Large = 0x2
    }
}
