using System;
using System.Diagnostics.CodeAnalysis;
using System.Runtime.InteropServices;

namespace BriviNex.BaseLib.Forms.Browsing
{
    /// <summary>
    /// Represents the control view to be updated by the specified function.
    /// </summary>
    [ComVisible(false)]
    [SuppressMessage("Microsoft.Usage", "CA2217:DoNotMarkEnumsWithFlags")]
    [Flags]
    public enum BrowseNodesFormViews
    {
        /// <summary>
        /// Represents empty value.
        /// </summary>
        None = 0,

        /// <summary>
        /// Represents the tree view parts of the control.
        /// </summary>
        Tree = 0x1,

        /// <summary>
        /// Represents the list view parts of the control.
        /// </summary>
        List = 0x2,

        /// <summary>
        /// Represents the selected view parts of the control.
        /// </summary>
        Selected = 0x4,

        /// <summary>
        /// Represents the information view parts of the control.
        /// </summary>
        Info = 0x8,

        /// <summary>
        /// Represents the context menu of a node.
        /// </summary>
        ContextMenu = 0x10,

        /// <summary>
        /// Represents the tools menu of the toolbar.
        /// </summary>
        ToolsMenu = 0x20,

        /// <summary>
        /// Represents the toolbar.
        /// </summary>
        ToolStrip = 0x40,

        /// <summary>
        /// Represents the status bar.
        /// </summary>
        StatusStrip = 0x80,

        /// <summary>
        /// Represents the actions pane.
        /// </summary>
        ActionsPane = 0x100,

        /// <summary>
        /// Represents the legend pane.
        /// </summary>
        LegendPane = 0x200,

        /// <summary>
        /// Represents commands of a node (in menus and panes).
        /// </summary>
        NodeCommand = 0x400,

        /// <summary>
        /// Represents commands that do not belong to a particular node.
        /// </summary>
        NodeGeneric = 0x800,

        /// <summary>
        /// Represents all views.
        /// </summary>
        AllViews = 0xfff
    }
}
