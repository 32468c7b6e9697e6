using System.Runtime.InteropServices;
using BriviNex.BaseLib.Annotations;

namespace BriviNex.BaseLib.Forms.Browsing;

/// <summary>
/// Design style of <see cref="BrowseNodesControl"/>.
/// </summary>
/// <seealso cref="BrowseNodesPanel" />
[ComVisible(false)]
[Designable]
public enum BrowseNodesControlDesignStyle
{
    /// <summary>
    /// <see cref="BrowseNodesControl"/> is hidden when the division branch is not requiring
    /// division with this.
    /// </summary>
    None = 0,

    /// <summary>
    /// The only one <see cref="BrowseNodesControl"/> in <see cref="BrowseNodesForm"/>.
    /// </summary>
    OnlyOne = 1,

    /// <summary>
    /// One and only one <see cref="BrowseNodesControl"/> in <see cref="BrowseNodesForm"/>.
    /// </summary>
    Single = 2,

    /// <summary>
    /// Master <see cref="BrowseNodesControl"/>.
    /// </summary>
    Master = 3,

    /// <summary>
    /// Slave <see cref="BrowseNodesControl"/>.
    /// </summary>
    Slave = 4,

    /// <summary>
    /// All settings are made by hand.
    /// </summary>
    Customized = 0xff,
}
