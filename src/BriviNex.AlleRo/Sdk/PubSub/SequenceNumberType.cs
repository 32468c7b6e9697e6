using System.Diagnostics;
using System.Runtime.InteropServices;
using JetBrains.Annotations;
using BriviNex.BaseLib.Diagnostics;

namespace BriviNex.EasyOpc.UA.Sdk.PubSub
{
    /// <summary>
    /// Sequence number type.
    /// </summary>
    [ComVisible(false)]
    // ReSharper disable once UnusedType.Global
    public class SequenceNumberType
    {
        /// <summary>
        /// Minimum value that the sequence number can take.
        /// </summary>
        public const long MinimumValue = 0L;

        /// <summary>
        /// Creates and initializes the instance.
        /// </summary>
        /// <param name="sizeInBits">Size, in bits.</param>
        public SequenceNumberType(int sizeInBits)
        {
            // Bits 3 to 63 keep the bounds sensible and the modulus within a long. Below 3, the
            // lower bound would come out at zero or one bit, and at 64 the shift would overflow.
            Always.Requires(sizeInBits >= 3 && sizeInBits <= 63, nameof(sizeInBits));
            this.SizeInBits = sizeInBits;
            this.Modulus = 1L << sizeInBits;
            this.MaximumValue = this.Modulus - 1L;
            // ReSharper disable once PossibleLossOfFraction
            this.LowerBound = 1L << sizeInBits - 2;
            // For 16 bits the modulus is 65536 and the lower bound is 1 << 14 = 16384, which makes
            // the upper bound 65536 - 16384 = 49152. The middle half of the ring is therefore
            // treated as too far apart to order.
            this.UpperBound = (1L << sizeInBits) - this.LowerBound;
        }

        /// <summary>
        /// Gets the maximum value that the sequence number can take.
        /// </summary>
        public long MaximumValue { get; }

        /// <summary>
        /// 16-bit (<see cref="UInt16"/>-based) sequence number type.
        /// </summary>
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        [NotNull]
        public static readonly SequenceNumberType UInt16 = new SequenceNumberType(16);

        /// <summary>
        /// 32-bit (<see cref="UInt32"/>-based) sequence number type.
        /// </summary>
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        [NotNull]
        public static readonly SequenceNumberType UInt32 = new SequenceNumberType(32);

        /// <summary>
        /// Gets the size, in bits.
        /// </summary>
        public int SizeInBits { get; }

        /// <summary>
        /// Checks the result of a calculation.
        /// </summary>
        /// <param name="formulaResult">The formula result to check.</param>
        /// <returns>An ordering result. -1 means "less", 0 means "equal", and +1 means "greater".</returns>
        /// <remarks>
        /// The formula result must be in the range [0, <see cref="MaximumValue" />].
        /// </remarks>
        [Pure]
        [MustUseReturnValue]
        public int CheckFormulaResult(long formulaResult)
        {
            // The input must be a result of Formula, so it lies in [0, Modulus).
            Always.Requires(0 <= formulaResult && formulaResult < this.Modulus, nameof(formulaResult));
            // A small forward distance means new is ahead of last, even after a wrap. For 16 bits,
            // new = 2 and last = 65535 give (65536 + 2 - 1 - 65535) % 65536 = 2, which is below
            // 16384, so the result is +1.
            if (formulaResult < this.LowerBound)
            {
                return +1;
            }

            // A distance near the modulus means new is just behind last. With new = 5 and last =
            // 10, the result is 65530, which is above 49152, so the result is -1.
            if (formulaResult > this.UpperBound)
            {
                return -1;
            }

            // Zero means the distance falls in the ambiguous middle band, not that the two numbers
            // are equal. Equal inputs give Modulus - 1, which reads as "less".
            return 0;
        }

        /// <summary>
        /// Correlates two sequence numbers.
        /// </summary>
        /// <param name="new">"New" sequence number.</param>
        /// <param name="last">"Last" sequence number.</param>
        /// <returns>An ordering result. -1 means "less", 0 means "equal", and +1 means "greater".</returns>
        /// <remarks>
        /// The <paramref name="new" /> and <paramref name="last" /> arguments must correspond to sequence numbers
        /// within the range corresponding to the sequence number type.
        /// </remarks>
        [Pure]
        [MustUseReturnValue]
        public int Correlate(long @new, long last)
        {
            Always.Requires(this.IsValid(@new), nameof(@new));
            Always.Requires(this.IsValid(last), nameof(last));
            var formulaResult = this.Formula(@new, last);
            return this.CheckFormulaResult(formulaResult);
        }

        /// <summary>
        /// Calculated the 2-second-wraparound formula.
        /// </summary>
        /// <param name="new">"New" sequence number.</param>
        /// <param name="last">"Last" sequence number.</param>
        /// <returns>A non-negative value not greater than <see cref="MaximumValue" />.</returns>
        [Pure]
        [MustUseReturnValue]
        public long Formula(long @new, long last)
        {
            Always.Requires(this.IsValid(@new), nameof(@new));
            Always.Requires(this.IsValid(last), nameof(last));
            // Adding the modulus first keeps the value non-negative before the %. The extra -1
            // shifts the result so that new == last + 1 maps to 0.
            return ((this.Modulus + @new - 1L) - last) % this.Modulus;
        }

        /// <summary>
        /// Determines whether a value is a valid sequence number for this type.
        /// </summary>
        /// <param name="value">The value.</param>
        /// <returns>A boolean value determining whether the value is valid sequence number for this type.</returns>
        [Pure]
        [MustUseReturnValue]
        public bool IsValid(long value)
        {
            return 0 <= value && value <= this.MaximumValue;
        }

        /// <summary>
        /// Gets the lower bound.
        /// </summary>
        protected long LowerBound { get; }

        /// <summary>
        /// Gets the modulus.
        /// </summary>
        protected long Modulus { get; }

        /// <summary>
        /// Gets the upper bound.
        /// </summary>
        protected long UpperBound { get; }
    }
}
