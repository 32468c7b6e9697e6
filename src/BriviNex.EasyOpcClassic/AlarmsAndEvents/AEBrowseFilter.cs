using System.ComponentModel;
using System.Runtime.InteropServices;

namespace BriviNex.EasyOpc.AlarmsAndEvents
{
    /// <summary>
    /// Which OPC-A&amp;E browse elements (areas, sources) are returned.
    /// </summary>
    [ComVisible(true)]
    [Description("Which OPC-A&E browse elements are returned.")]
    public enum AEBrowseFilter
    {
        /// <summary>No elements.</summary>
        None = 0,

        /// <summary>Areas (the branches of the process area space).</summary>
        Areas = 1,

        /// <summary>The same as <see cref="Areas"/>.</summary>
        Branch = Areas,

        /// <summary>Sources (the leaves of the process area space).</summary>
        Sources = 2,

        /// <summary>The same as <see cref="Sources"/>.</summary>
        Leaf = Sources,

        /// <summary>Areas and sources.</summary>
        All = Areas | Sources,

        /// <summary>No filtering (the same as <see cref="All"/>).</summary>
        NoFilter = All,
    }
}
