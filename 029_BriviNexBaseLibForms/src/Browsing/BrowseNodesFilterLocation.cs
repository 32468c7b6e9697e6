using System.Runtime.InteropServices;

namespace BriviNex.BaseLib.Forms.Browsing;

/// <summary>
/// Enumeration of locations of the filters in master of a form with divisions.
/// </summary>
/// <seealso cref="BrowseNodesDivisionStyleOptions.BranchFilterLocation"/>
/// <seealso cref="BrowseNodesDivisionStyleOptions.LeafFilterLocation"/>
[ComVisible(false)]
public enum BrowseNodesFilterLocation
{
    /// <summary>
    /// Put the filter at the bottom of the division (if any).
    /// </summary>
    Bottom,

    /// <summary>
    /// Put the filter at the top of the division (if any).
    /// </summary>
    Top,
}
