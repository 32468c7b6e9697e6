using System.Runtime.InteropServices;
using BriviNex.BaseLib.Annotations;

namespace BriviNex.BaseLib.Forms.Browsing;

/// <summary>
/// Mode of a dialog.
/// </summary>
/// <seealso cref="BrowseNodesForm.Mode" />
[ComVisible(false)]
[Designable]
public enum BrowseNodesFormMode
{
    /// <summary>
    /// No mode at all.
    /// </summary>
    None = 0,

    /// <summary>
    /// Selectable browser.
    /// </summary>
    Selectable = 1,

    /// <summary>
    /// Node identifying browser.
    /// </summary>
    NodeIdentification = 2,
}
