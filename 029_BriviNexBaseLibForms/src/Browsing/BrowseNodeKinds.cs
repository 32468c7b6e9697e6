using System;
using System.ComponentModel;
using System.Runtime.InteropServices;
using BriviNex.BaseLib.Annotations;

namespace BriviNex.BaseLib.Forms.Browsing;

/// <summary>
/// Enumeration of kinds of a browse node.
/// </summary>
/// <seealso cref="BrowseNodesFormViews"/>
[Flags]
[Designable]
[ComVisible(false)]
[Editor("BriviNex.BaseLib.Design.FlagsEnumEditor, BriviNex.BaseLibDesign, Version=5.40.251.1, " +
        "Culture=neutral, PublicKeyToken=6faddca41dacb409", typeof(System.Drawing.Design.UITypeEditor))]
public enum BrowseNodeKinds
{
    /// <summary>
    /// Unknown node.
    /// </summary>
    None = 0,

    /// <summary>
    /// Branch node.
    /// </summary>
    Branch = 1,

    /// <summary>
    /// Leaf node.
    /// </summary>
    Leaf = 1 << 1,

    /// <summary>
    /// Any node.
    /// </summary>
    All = Branch | Leaf,
}
