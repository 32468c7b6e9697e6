using System;
using System.ComponentModel;
using System.Runtime.InteropServices;
using BriviNex.BaseLib.Annotations;

namespace BriviNex.BaseLib
{
    /// <summary>
    /// Sign - positive or negative.
    /// </summary>
    [Designable]
    [ComVisible(true)]
    [CLSCompliant(true)]
    [Description("None, positive, or negative sign.")]
    [Guid("354BD1A5-35C3-41B1-B1FB-DB3884686868")]
    public enum Sign
    {
        /// <summary>
        /// Negative sign.
        /// </summary>
        [Description("Negative sign.")]
        Negative = -1,

        /// <summary>
        /// No sign.
        /// </summary>
        [Description("No sign.")]
        None = 0,

        /// <summary>
        /// Positive sign.
        /// </summary>
        [Description("Positive sign.")]
        Positive = 1,

        /// <summary>
        /// Zero, i.e. no sign (the same as <see cref="None"/>).
        /// </summary>
        [Description("Zero, i.e. no sign.")]
        Zero = None,

        /// <summary>
        /// Some sign, not (yet) determined.
        /// </summary>
        [Description("Some sign, not (yet) determined.")]
        Some = 2,

        /// <summary>
        /// Positive sign (the same as <see cref="Positive"/>).
        /// </summary>
        [Description("Positive sign.")]
        Plus = Positive,

        /// <summary>
        /// Negative sign (the same as <see cref="Negative"/>).
        /// </summary>
        [Description("Negative sign.")]
        Minus = Negative,

        /// <summary>
        /// Sign not determined (the same as <see cref="Some"/>).
        /// </summary>
        [Description("Sign not determined.")]
        Indeterminate = Some,
    }
}
