using System;
using System.ComponentModel;
using System.Runtime.InteropServices;
using BriviNex.BaseLib.Annotations;

namespace BriviNex.BaseLib.Forms.Browsing;

/// <summary>
/// Enumeration of kinds of a browse control.
/// </summary>
/// <seealso cref="BrowseNodesFormViews" />
[Designable]
[Flags]
[ComVisible(false)]
public enum BrowseControlKinds
{
    /// <summary>
    /// <see cref="TreeView" /> for branch nodes.
    /// </summary>
    Tree = 1,

    /// <summary>
    /// <see cref="ListView" /> for leaf nodes.
    /// </summary>
    List = 1 << 1,

    /// <summary>
    /// <see cref="TreeView" /> for branch nodes and <see cref="ListView" /> for leaf nodes.
    /// </summary>
    TreeAndList = Tree | List,

    /// <summary>
    /// User-customized controls.
    /// </summary>
    [Browsable(false)]
    Controls = 1 << 2
}
