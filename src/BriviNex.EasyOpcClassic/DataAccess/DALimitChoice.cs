using System.ComponentModel;
using System.Runtime.InteropServices;

namespace BriviNex.EasyOpc.DataAccess
{
    /// <summary>
    /// The limit bit field of an OPC-DA quality (its two lowest bits).
    /// </summary>
    [ComVisible(true)]
    [Description("The limit bit field of an OPC-DA quality.")]
    public enum DALimitChoice
    {
        /// <summary>The value is free to move up or down.</summary>
        LimitOk = 0,

        /// <summary>The value has pegged at some lower limit.</summary>
        LimitLow = 1,

        /// <summary>The value has pegged at some high limit.</summary>
        LimitHigh = 2,

        /// <summary>The value is a constant and cannot move.</summary>
        LimitConst = 3,
    }
}
