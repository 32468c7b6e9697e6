using System;
using BriviNex.BaseLib.Annotations;

namespace BriviNex.BaseLib.Forms.Browsing
{
    /// <summary>
    /// Defines constants that specify the kind of nodes.
    /// </summary>
    [System.ComponentModel.Editor("BriviNex.BaseLib.Design.FlagsEnumEditor, BriviNex.BaseLibDesign, Version=5.35.1173.1, Culture=neutral, PublicKeyToken=6faddca41dacb409", typeof(System.Drawing.Design.UITypeEditor))]
    [Designable]
    [System.Runtime.InteropServices.ComVisible(false)]
    [Flags]
    public enum BrowseNodeKinds
    {
        /// <summary>
        /// No node.
        /// </summary>
        None = 0,

        /// <summary>
        /// Branch node.
        /// </summary>
        Branch = 1,

        /// <summary>
        /// Leaf node.
        /// </summary>
        Leaf = 2,

        /// <summary>
        /// Branch and leaf nodes.
        /// </summary>
        All = Branch | Leaf,
    }
}
