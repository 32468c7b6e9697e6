using System;
using System.CodeDom.Compiler;
using System.Diagnostics.CodeAnalysis;
using System.Diagnostics.Contracts;
using System.Runtime.InteropServices;
using JetBrains.Annotations;
using BriviNex.BaseLib.Diagnostics.Contracts;


namespace BriviNex.BaseLib.Extensions
{
    /// <summary>
    /// Extension methods to <see cref="Int64"/>.
    /// </summary>
    [ComVisible(false)]
    public static class Int64Extension
    {
        #region Extension Methods

        /// <summary>
        /// Returns a string representation of the number relative to the specified numeral system.
        /// </summary>
        /// <param name="decimalNumber">Integer value to represent.</param>
        /// <param name="radix">The radix for the new integer represented as a string.</param>
        /// <returns>The string representation of the number.</returns>
        [NotNull]
        public static string ToStringRadix(this Int64 decimalNumber, int radix)
        {
            // 36 is the ten decimal digits plus the 26 letters.
            Contract.Requires<ArgumentOutOfRangeException>(radix >= 2, "The radix must be greater than or equal to 2.");
            Contract.Requires<ArgumentOutOfRangeException>(radix <= 36, "The radix must be less than or equal to 36.");
            
            ContractUtils.EnsuresNotNullResult<string>();

            return null;
        }

        /// <summary>
        /// Returns a string representation of the number relative to the specified numeral system.
        /// </summary>
        /// <param name="decimalNumber">Integer value to represent.</param>
        /// <param name="digits">A string of valid digits.</param>
        /// <param name="radix">The radix for the new integer represented as a string.</param>
        /// <returns>The string representation of the number.</returns>
        [NotNull]
        [SuppressMessage("Microsoft.Design", "CA1062:Validate arguments of public methods", MessageId = "1")]
        public static string ToStringRadix(this Int64 decimalNumber, [NotNull] string digits, int radix)
        {
            // The upper bound depends on the digits string, so only the lower bound is checked
            // here.
            ContractUtils.RequiresNotNull(digits, "digits");
            Contract.Requires<ArgumentOutOfRangeException>(radix >= 2, "The radix must be greater than or equal to 2.");

            ContractUtils.EnsuresNotNullResult<string>();

            return null;
        }
        #endregion
    }
}
