using System.ComponentModel;
using System.Runtime.InteropServices;
using BriviNex.BaseLib.Annotations;

namespace BriviNex.BaseLib.Forms.Browsing
{
    /// <summary>
    /// Enumeration of item image sizes represented as bit flags.
    /// </summary>
    [Designable]
    [ComVisible(false)]
    [Editor("BriviNex.BaseLib.Design.FlagsEnumEditor, BriviNex.BaseLibDesign, Version=5.40.251.1, " +
            "Culture=neutral, PublicKeyToken=6faddca41dacb409", typeof(System.Drawing.Design.UITypeEditor))]
    public enum BrowseImageSize
    {
        /// <summary>Images unknown.</summary>
        None = 0,

        /// <summary>Small size icon.</summary>
        Small = 1,

        /// <summary>Large size icon.</summary>
        Large = 1 << 1,
    }
}
