using System;
using System.ComponentModel;
using System.Drawing.Design;
using System.Runtime.InteropServices;
using BriviNex.BaseLib.Annotations;
using BriviNex.BaseLib.ComponentModel;

namespace BriviNex.BaseLib.Forms.Browsing.Parts
{
    /// <summary>
    /// Specifies the kind of the nodes.
    /// </summary>
    [ComVisible(false)]
    [Editor("BriviNex.BaseLib.Design.FlagsEnumEditor, " + AssemblyNames.BaseLibVSDesign, typeof(UITypeEditor))]
    [Designable]
    [Flags]
    public enum BrowseNodeKinds
    {
        /// <summary>
        /// No nodes.
        /// </summary>
        None = 0x0,

        /// <summary>
        /// Only Branches.
        /// </summary>
        Branch = 0x1,

        /// <summary>
        /// Only Leaves.
        /// </summary>
        Leaf = 0x2,

        /// <summary>
        /// All nodes.
        /// </summary>
        All = Branch | Leaf
    }
}
