using System.ComponentModel;
using System.Runtime.InteropServices;

namespace BriviNex.EasyOpc.DataAccess
{
    /// <summary>
    /// Which OPC-DA browse elements are returned.
    /// </summary>
    [ComVisible(true)]
    [Description("Which OPC-DA browse elements are returned.")]
    public enum DABrowseFilter
    {
        /// <summary>No elements (no browsing).</summary>
        None = 0,

        /// <summary>The same as <see cref="None"/>.</summary>
        NoBrowse = None,

        /// <summary>Branches only.</summary>
        Branches = 1,

        /// <summary>The same as <see cref="Branches"/>.</summary>
        BranchesOnly = Branches,

        /// <summary>Leaves only.</summary>
        Leaves = 2,

        /// <summary>The same as <see cref="Leaves"/>.</summary>
        LeavesOnly = Leaves,

        /// <summary>Branches and leaves.</summary>
        All = Branches | Leaves,

        /// <summary>All leaves of the flat address space.</summary>
        Flat = 4,
    }
}
