using System;
using System.CodeDom.Compiler;
using System.Diagnostics.CodeAnalysis;
using System.Diagnostics.Contracts;
using System.Runtime.InteropServices;
using BriviNex.BaseLib.Utilities;


namespace BriviNex.BaseLib.Extensions
{
    /// <summary>
    /// Extension methods to <see cref="Double"/>.
    /// </summary>
    [ComVisible(false)]
    public static class DoubleExtension
    {
        #region Extension Methods

        /// <summary>
        /// Returns <c>true</c> when the value fits to 32-bit floating point values.
        /// </summary>
        /// <param name="value">Value.</param>
        /// <returns><b>True</b> if the value fits to 32-bit floating point values, <b>false</b> otherwise.</returns>
        public static bool FitsToSingle(this double value)
        {
            // Zero, infinities and NaN have exact Single equivalents, so they count as fitting.
            if (value.Equals(0) || Double.IsInfinity(value) || ObjectUtilities.IsTrue(Double.IsNaN(value))
                || Double.IsNegativeInfinity(value) || Double.IsPositiveInfinity(value))
                return true;

            // Nonzero magnitudes below Single.Epsilon, such as 1e-50, fail because they would
            // become zero in Single. Values beyond Single.MaxValue, such as 1e39, fail as well.
            return (((value >= Single.MinValue) && (value <= -Single.Epsilon))
                || ((value >= Single.Epsilon) && (value <= Single.MaxValue)));
        }

        /// <summary>
        /// Determines whether the specified double value is exactly equal to another one, without any
        /// tolerance for precision errors (the same as the == operator).
        /// </summary>
        /// <param name="value">Value.</param>
        /// <param name="other">The value to compare with.</param>
        /// <returns><c>True</c> if the values are equal, <c>false</c> otherwise.</returns>
        [ContractVerification(false)]
        public static bool PreciseEquals(this double value, double other)
        {
            // Exact comparison; NaN never equals NaN here.
            return (other == value);
        }

        #endregion
    }
}
