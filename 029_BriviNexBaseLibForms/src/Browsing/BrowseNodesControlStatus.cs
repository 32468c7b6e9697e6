using System;
using System.ComponentModel;
using System.Runtime.InteropServices;
using BriviNex.BaseLib.Annotations;

namespace BriviNex.BaseLib.Forms.Browsing;

/// <summary>
/// Status of <see cref="BrowseNodesControl"/>.
/// </summary>
/// <seealso cref="BrowseNodesControl" />
[Flags]
[ComVisible(false)]
[Designable]
[Editor("BriviNex.BaseLib.Design.FlagsEnumEditor, BriviNex.BaseLibDesign, Version=5.40.251.1, " +
        "Culture=neutral, PublicKeyToken=6faddca41dacb409", typeof(System.Drawing.Design.UITypeEditor))]
public enum BrowseNodesControlStatus
{
    /// <summary>The control is free.</summary>
    None = 0,

    /// <summary>The control is caching by-hand-adding nodes.</summary>
    AddingManuallyAdded = 1,

    /// <summary>The control is browsing the subtree.</summary>
    AddingSubtree = 1 << 1,

    /// <summary>The control is setting current path.</summary>
    SettingCurrentPath = 1 << 2,

    /// <summary>The control is adding selected nodes.</summary>
    AddingSelectedNodes = 1 << 3,

    /// <summary>The control is adding filter nodes.</summary>
    AddingFilters = 1 << 4,
}
