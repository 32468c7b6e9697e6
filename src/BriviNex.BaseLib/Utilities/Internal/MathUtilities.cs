using System;
using System.Runtime.InteropServices;
using JetBrains.Annotations;
using BriviNex.BaseLib.Diagnostics;

namespace BriviNex.BaseLib.Utilities.Internal
{
    /// <summary>
    /// Provides utility methods associated with the <see cref="Math" /> class.
    /// </summary>
    [ComVisible(false)]
    public static class MathUtilities
    {
        /// <summary>
        /// Calculates the value of 10 raised to the specified power.
        /// </summary>
        /// <param name="d">Power to raise 10 to.</param>
        public static double Exp10(double d)
        {
            // Computed as e^(d·ln 10), so whole powers can carry small rounding errors; Exp10(2)
            // may not be exactly 100.
            return Math.Exp(d * Math.Log(10));
        }
        
        /// <summary>
        /// Returns a value that is limited by two bounds.
        /// </summary>
        /// <param name="value">Value to limit.</param>
        /// <param name="minimum">Lower limit.</param>
        /// <param name="maximum">Upper limit.</param>
        public static double Limit(double value, double minimum, double maximum)
        {
            // Max is applied before Min, so if minimum > maximum the result is always maximum.
            // Math.Max and Math.Min return NaN when given a NaN.
            return Math.Min(Math.Max(value, minimum), maximum);
        }

        /// <summary>
        /// Returns a value that is limited by two bounds.
        /// </summary>
        /// <param name="value">Value to limit.</param>
        /// <param name="minimum">Lower limit.</param>
        /// <param name="maximum">Upper limit.</param>
        public static float Limit(float value, float minimum, float maximum)
        {
            return Math.Min(Math.Max(value, minimum), maximum);
        }

        /// <summary>
        /// Returns a value that is limited by two bounds.
        /// </summary>
        /// <param name="value">Value to limit.</param>
        /// <param name="minimum">Lower limit.</param>
        /// <param name="maximum">Upper limit.</param>
        public static int Limit(int value, int minimum, int maximum)
        {
            // Example: Limit(15, 0, 10) gives 10, and Limit(-3, 0, 10) gives 0.
            return Math.Min(Math.Max(value, minimum), maximum);
        }

        /// <summary>
        /// Returns the natural logarithm (base e) of a specified number
        /// </summary>
        /// <param name="f">The number whose logarithm is to be found.</param>
        /// <returns>
        /// One of the values in the following table.
        /// <para>
        /// f parameter     Return value
        /// </para>
        /// <para>
        /// Positive number	The natural logarithm of f
        /// </para>
        /// <para>
        /// Zero	NegativeInfinity
        /// </para>
        /// <para>
        /// Negative number	NaN. A negative number does not have a real logarithm.
        /// </para>
        /// <para>
        /// <see cref="Single.NaN"/>.	NaN
        /// </para>
        /// <para>
        /// <see cref="Single.PositiveInfinity"/>	PositiveInfinity
        /// </para>
        /// </returns>
        public static float Log(float f)
        {
            // Computed in double and narrowed to float.
            return (float)Math.Log(f);
        }

        /// <summary>
        /// Returns the logarithm of a specified number in a specified base.
        /// </summary>
        /// <param name="f">The number whose logarithm is to be found.</param>
        /// <param name="newBase">The base of the logarithm.</param>
        /// <returns>
        /// One of the values in the following table.
        /// <para>
        /// f parameter	newBase parameter     Return value
        /// </para>
        /// <para>
        /// Positive number	One (1)	                NaN. One raised to any power is 1.
        /// </para>
        /// <para>
        /// Positive number	Zero (0)	            Zero
        /// </para>
        /// <para>
        /// Positive number	Positive number, but not 1	The logarithm of f in base newBase
        /// </para>
        /// <para>
        /// Zero	Positive number	            NegativeInfinity
        /// </para>
        /// <para>
        /// Negative number	Positive number	            NaN
        /// </para>
        /// <para>
        /// <see cref="Single.NaN"/>	Any NaN	                NaN
        /// </para>
        /// <para>
        /// Any real number if the real number and                  
        /// base are equal	                                        NaN
        /// </para>
        /// </returns>
        public static float Log(float f, float newBase)
        {
            return (float)Math.Log(f, newBase);
        }

        /// <summary>
        /// Returns the lesser of two specified nullable <see cref="System.Int32" /> values. A <c>null</c> value is ignored.
        /// </summary>
        /// <param name="val1">The first of two nullable integers to compare.</param>
        /// <param name="val2">The second of two nullable integers to compare.</param>
        public static int? Min(int? val1, int? val2)
        {
            // ReSharper disable ConvertIfStatementToReturnStatement
            if (!val1.HasValue)
                return val2;
            if (!val2.HasValue)
                return val1;
            // A null value counts as "no value", not as a minimum; Min(null, 5) gives 5, and two
            // nulls give null.
            return Math.Min(val1.Value, val2.Value);
            // ReSharper restore ConvertIfStatementToReturnStatement
        }

        /// <summary>
        /// Returns the lesser of two specified nullable <see cref="System.Int64" /> values. A <c>null</c> value is ignored.
        /// </summary>
        /// <param name="val1">The first of two nullable integers to compare.</param>
        /// <param name="val2">The second of two nullable integers to compare.</param>
        public static long? Min(long? val1, long? val2)
        {
            if (!val1.HasValue)
                return val2;
            if (!val2.HasValue)
                return val1;
            return Math.Min(val1.Value, val2.Value);
        }

        /// <summary>
        /// Returns the lesser of two or more specified nullable <see cref="System.Int64" /> values. <c>null</c> values are ignored.
        /// </summary>
        /// <param name="valueArray">Array of two or more nullable integers to compare.</param>
        public static long? Min([NotNull] params long?[] valueArray)
        {
            Always.RequiresNotNull(valueArray, nameof(valueArray));
            // Starts from null so that an empty array, or one holding only nulls, returns null.
            long? result = null;
            for (int i = 0; i < valueArray.Length; i++)
            {
                result = Min(valueArray[i], result);
            }
            return result;
        }

        /// <summary>
        /// Returns 1 for positive value, 0 for zero value, and -1 for negative value.
        /// </summary>
        /// <remarks>
        /// <para>
        /// The return values are compatible e.g. with multipliers.
        /// </para>
        /// </remarks>
        /// <param name="value">Value to determine the sign of.</param>
        public static int Sign(nint value)
        {
            // The widening to long keeps the sign on both 32- and 64-bit platforms.
            return Math.Sign((long)value);
        }

        /// <summary>
        /// Returns 1 for positive value, 0 for zero value, and -1 for negative value.
        /// </summary>
        /// <remarks>
        /// <para>
        /// The return values are compatible e.g. with multipliers.
        /// </para>
        /// </remarks>
        /// <param name="value">Value to determine the sign of.</param>
        public static int Sign(ulong value)
        {
            // An unsigned value cannot be negative, so -1 is never returned.
            return (value != 0) ? 1 : 0;
        }

        /// <summary>
        /// Returns 1 for positive value, 0 for zero value, and -1 for negative value.
        /// </summary>
        /// <remarks>
        /// <para>
        /// The return values are compatible e.g. with multipliers.
        /// </para>
        /// </remarks>
        /// <param name="value">Value to determine the sign of.</param>
        public static int Sign(nuint value)
        {
            return Sign((ulong)value);
        }

        /// <summary>
        /// Calculates the square of an integer.
        /// </summary>
        /// <param name="i">Value.</param>
        /// <returns>The square of the value.</returns>
        public static long Sqr(int i)
        {
            // The cast binds to the first operand, so the multiply is done in long; int.MinValue
            // squared fits without overflow.
            return (long) i*i;
        }
    }
}
