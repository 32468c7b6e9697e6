using System;
using System.ComponentModel;
using System.Drawing.Design;
using System.Runtime.InteropServices;
using BriviNex.BaseLib.Annotations;
using BriviNex.BaseLib.ComponentModel;

namespace BriviNex.BaseLib.Forms.Browsing.Generalized
{
    /// <summary>
    /// Specifies the kind of the browse control to create in the user interface.
    /// </summary>
    [ComVisible(false)]
    [Designable]
    [Flags]
    public enum BrowseControlKinds
    {
        /// <summary>
        /// Tree view only.
        /// </summary>
        Tree = 0x1,

        /// <summary>
        /// List view only.
        /// </summary>
        List = 0x2,

        /// <summary>
        /// Combined tree and list view.
        /// </summary>
        TreeAndList = Tree + List,

        /// <summary>
        /// Underlying controls (no user interface).
        /// </summary>
        [Browsable(false)]
        Controls = 0x4
    }
}
