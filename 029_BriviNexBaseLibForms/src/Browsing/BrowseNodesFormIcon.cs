using System.Runtime.InteropServices;

namespace BriviNex.BaseLib.Forms.Browsing;

/// <summary>
/// Roles application to icons.
/// </summary>
/// <seealso cref="BrowseNodesForm.GetFormIcon" />
[ComVisible(false)]
public enum BrowseNodesFormIcon
{
    /// <summary>
    /// Represents an application icon.
    /// </summary>
    Title = 0,

    /// <summary>
    /// Represents an icon for a none image.
    /// </summary>
    NoneImage,

    /// <summary>
    /// Represents an icon for an error node.
    /// </summary>
    ErrorNode,

    /// <summary>
    /// Represents an icon for an added node.
    /// </summary>
    AddedNode,

    /// <summary>
    /// Represents an icon for a browsed node.
    /// </summary>
    BrowsedNode,

    /// <summary>
    /// Represents an icon for a selectable node.
    /// </summary>
    SelectableNode,

    /// <summary>
    /// Represents an icon for no selectable node.
    /// </summary>
    NoSelectableNode,
}
