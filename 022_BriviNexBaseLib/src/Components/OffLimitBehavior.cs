using System.ComponentModel;
using System.Runtime.InteropServices;
using JetBrains.Annotations;
using BriviNex.BaseLib.Annotations;
using BriviNex.BaseLib.ComponentModel.Internal;

namespace BriviNex.BaseLib.Components
{
    /// <summary>
    /// Specifies behavior when a value is off-the-limit.
    /// </summary>
    [ComVisible(false)]
    [Designable]
    [DisplayName2("Off-Limit Behavior")]
    [Description("Specifies behavior when a value is off-the-limit.")]
    public enum OffLimitBehavior
    {
        /// <summary>
        /// Normal
        /// </summary>
        Normal = 0,

        /// <summary>
        /// Error
        /// </summary>
        Error = 1,

        /// <summary>
        /// Clamp
        /// </summary>
        Clamp = 2,
    }
}
