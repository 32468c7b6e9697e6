using System;
using System.ComponentModel;
using System.Runtime.InteropServices;
using BriviNex.BaseLib.Annotations;

namespace BriviNex.BaseLib.Forms.Browsing
{
    /// <summary>
    /// Kinds of browsing controls.
    /// </summary>
    [ComVisible(false)]
    [Flags]
    [Designable]
    public enum BrowseControlKinds
    {
        /// <summary>
        /// A tree control.
        /// </summary>
        Tree = 1,

        /// <summary>
        /// A list control.
        /// </summary>
        List = 2,

        /// <summary>
        /// Both Tree and List controls.
        /// </summary>
        TreeAndList = 3,

        /// <summary>
        /// Internal reserved for indexing purpose: Not to be used.
        /// </summary>
        [Browsable(false)]
        Controls = 4
    }
}
