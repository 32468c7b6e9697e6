/*
 * Size and limit checks for arrays and strings in OPC UA binary encoding and decoding. Dimension
 * lengths are checked against per-dimension maxima, and element counts and byte sizes are computed
 * with overflow checking. Every overflow or limit breach comes out as a ServiceResultException
 * tagged with an error id. ComputeTotalSizeOfArray builds on ComputeTotalNumberOfArrayElements,
 * adding header bytes to the element bytes.
 */
using System;
using System.Linq;
using System.Text;
using JetBrains.Annotations;
using Opc.Ua;
using BriviNex.BaseLib.Annotations;
using BriviNex.BaseLib.Diagnostics;
using BriviNex.BaseLib.Extensions.Internal;

namespace BriviNex.EasyOpc.UA.Sdk.Utilities
{
    internal static class BinaryDecoderEncoderUtilities
    {
        /// <summary>
        /// One shared encoder instance, used only to count UTF-8 bytes.
        /// </summary>
        [NotNull]
        private static readonly UTF8Encoding Utf8Encoding = new UTF8Encoding();

        [Throws(typeof(ServiceResultException))]
        public static void CheckArrayDimensions([CanBeNull] string fieldName, [NotNull] long[] dimensions,  [NotNull] UInt32Collection maxArrayDimensions)
        {
            // Every dimension must be non-negative before any limit is checked.
            Check.RequiresAll(dimensions, value => value >= 0, nameof(dimensions));
            for (var i = 0; i < dimensions.Length; i++)
            {
                var dimensionLength = dimensions[i];
                // maxArrayDimensions must hold an entry for every index of dimensions.
                long maxDimensionLength = maxArrayDimensions[i];
                // A maximum of 0 means no set limit, so the dimension is capped only at
                // UInt32.MaxValue. For example, with dimensions [10, 5] and maxima [0, 4],
                // dimension 0 passes and dimension 1 throws because 5 exceeds 4.
                if (maxDimensionLength == 0)
                    maxDimensionLength = UInt32.MaxValue;
                if (dimensionLength > maxDimensionLength)
                {
                    throw new ServiceResultException(
                        $"The length ({dimensionLength}) of dimension {i} exceeds the maximum ({maxArrayDimensions[i]}) for array field '{fieldName}' in OPC UA binary decoder/encoder."
                    ).SetErrorId("BriviNex.{C2FBA417}");
                }
            }
        }

        [MustUseReturnValue, Pure]
        [Throws(typeof(ServiceResultException))]
        public static long ComputeTotalNumberOfArrayElements([CanBeNull] string fieldName, int valueRank, [NotNull] UInt32Collection arrayDimensions)
        {
            try
            {
                // Multiplies the dimension lengths starting from 1, so [3, 4, 5] yields 60, an
                // empty collection yields 1 and any zero dimension yields 0; the checked multiply
                // turns overflow into an exception that is rewrapped below.
                return arrayDimensions.Aggregate(1L, (accumulator, value) => checked(accumulator * unchecked((long)value)));
            }
            catch (OverflowException exception)
            {
                throw new ServiceResultException($"An overflow occurred when computing total number of elements for {arrayDimensions.Count} dimensions of array field '{fieldName}' in OPC UA binary decoder/encoder.", exception)
                    .SetErrorId("BriviNex.{EDE1B92D}");
            }
        }
    
        [MustUseReturnValue, Pure]
        [Throws(typeof(ServiceResultException))]
        public static long ComputeTotalSizeOfArray([CanBeNull] string fieldName, int valueRank, [NotNull] UInt32Collection arrayDimensions, long elementSize)
        {
            // An overflow in the element count throws here, before the size computation starts.
            long numberOfElements = ComputeTotalNumberOfArrayElements(fieldName, valueRank, arrayDimensions);
    
            // This numbers includes byte sizes of the header fields as well.
            var totalSize = 0L;
            try
            {
                // First, there is a count of 4 bytes for the number of dimensions, which is always present.
                totalSize = checked(totalSize + 4);
    
                // If there is more than 1 dimension, there is a count of 4 for each dimension.
                if (valueRank > 1)
                {
                    totalSize = checked(totalSize + 4 * valueRank);
                }
    
                // Each element is counted with its size.
                var arrayElementsSize = checked(elementSize * numberOfElements);
                totalSize = checked(totalSize + arrayElementsSize);
            }
            catch (OverflowException exception)
            {
                throw new ServiceResultException($"An overflow occurred when computing total size for {arrayDimensions.Count} dimensions of array field '{fieldName}' in OPC UA binary decoder/encoder.", exception)
                    .SetErrorId("BriviNex.{0D46DF08}");
            }
    
            // For valueRank 2, dimensions [3, 4] and elementSize 8 the result is 4 + 2 * 4 + 8 *
            // 12 = 108 bytes; for valueRank 1, dimensions [10] and elementSize 4 it is 4 + 40 =
            // 44.
            return totalSize;
        }
    
        public static int GetStringSize([CanBeNull] string value)
        {
            var totalSize = 0;
            // First, there is a count of 4 bytes for the length of the string, which is always present.
            totalSize += 4;
            if (value != null)
            {
                // We are interested in the count of UTF8 bytes.
                totalSize += Utf8Encoding.GetByteCount(value);
            }
            // A null string gives 4, "ab" gives 6, and "é", which is two UTF-8 bytes, also gives
            // 6.
            return totalSize;
        }
    }
}
