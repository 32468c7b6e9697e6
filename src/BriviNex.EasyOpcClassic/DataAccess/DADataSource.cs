using System.ComponentModel;
using System.Runtime.InteropServices;

namespace BriviNex.EasyOpc.DataAccess
{
    /// <summary>
    /// Where an OPC-DA read takes the value from.
    /// </summary>
    [ComVisible(true)]
    [Description("Where an OPC-DA read takes the value from.")]
    public enum DADataSource
    {
        /// <summary>From the cache if the cached value is not older than the value age, otherwise from the device.</summary>
        ByValueAge = 0,

        /// <summary>The same as <see cref="ByValueAge"/>.</summary>
        Default = ByValueAge,

        /// <summary>Any source that satisfies the value age (the same as <see cref="ByValueAge"/>).</summary>
        Any = ByValueAge,

        /// <summary>From the server cache.</summary>
        Cache = 1,

        /// <summary>From the device.</summary>
        Device = 2,
    }
}
