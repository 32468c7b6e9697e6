#region Using directives

using System;
using System.Diagnostics.CodeAnalysis;
using System.Diagnostics.Contracts;
using System.Runtime.InteropServices;

using JetBrains.Annotations;

using BriviNex.BaseLib.Collections.Generic.Extensions;
using BriviNex.BaseLib.Collections.Generic.Utilities;
using BriviNex.BaseLib.Diagnostics.Contracts;

#endregion

namespace BriviNex.BaseLib.Extensions
{
	/// <summary>
	/// Extension methods for the <see cref="Array"/> class (referenced indirectly).
	/// </summary>
	/// <remarks>
	/// Extension methods are statically linked with the source library and cannot be versioned independently.
	/// </remarks>
	[ComVisible(false)]
	public static class ArrayExtension
	{
		/// <summary>
		/// Converts each element in the array using provided conversion function, and returns the converted array.
		/// </summary>
		/// <remarks>
		/// <para>The element type of the result can be any type, not necessarily the same as the element type of the operand array.</para>
		/// <para>The result array has the same dimensions as the operand array.</para>
		/// </remarks>
		/// <exception cref="ArgumentNullException"><paramref name="source"/> is <b>null</b>.</exception>
		/// <exception cref="ArgumentNullException"><paramref name="projection"/> is <b>null</b>.</exception>
		[NotNull]
		[SuppressMessage("Microsoft.Design", "CA1062:ValidateArgumentsOfPublicMethods")]
		public static Array ConvertAll<TSource, TResult>([NotNull] this Array source, [NotNull] Converter<TSource, TResult> projection)
		{
			// Both source and projection must be non-null. TSource cannot be inferred from the
			// non-generic Array, only from projection.
			ContractUtils.RequiresNotNull(source, "source");
			ContractUtils.RequiresNotNull(projection, "projection");
			// Postcondition: the returned array is never null. It comes after the preconditions,
			// as Code Contracts requires.
			ContractUtils.EnsuresNotNullResult<Array>();
			return null; // dummy
		}

		/// <summary>
		/// Converts each element in the array using provided conversion function, and returns the converted array.
		/// </summary>
		/// <typeparam name="TInput">The element type of the source array.</typeparam>
		/// <typeparam name="TOutput">The element type of the result array.</typeparam>
		/// <param name="array">The array to convert.</param>
		/// <param name="converter">A conversion function.</param>
		/// <returns>A new array that contains the converted elements.</returns>
		/// <exception cref="ArgumentNullException"><paramref name="array"/> is <b>null</b>.</exception>
		/// <exception cref="ArgumentNullException"><paramref name="converter"/> is <b>null</b>.</exception>
		[NotNull]
		public static TOutput[] ConvertAllWithContract<TInput, TOutput>([NotNull] this TInput[] array, [NotNull] Converter<TInput, TOutput> converter)
		{
			// Same checks as ConvertAll, but for a typed one-dimensional array, where the element
			// types can be inferred from the arguments.
			ContractUtils.RequiresNotNull(array, "array");
			ContractUtils.RequiresNotNull(converter, "converter");
			ContractUtils.EnsuresNotNullResult<TOutput[]>();
			return null; // dummy
		}

		/// <summary>
		/// Iterates through all array elements, performing a specified action on each of them.
		/// </summary>
		/// <param name="array">The array to process.</param>
		/// <param name="action">The action to perform.</param>
		/// <exception cref="ArgumentNullException"><paramref name="array"/> is <b>null</b>.</exception>
		/// <exception cref="ArgumentNullException"><paramref name="action"/> is <b>null</b>.</exception>
		public static void DeepForAll([NotNull] this Array array, [NotNull] Action<object> action)
		{
			ContractUtils.RequiresNotNull(array, "array");
			ContractUtils.RequiresNotNull(action, "action");
			// Unlike the null checks above, this plain Requires names no exception type, so a
			// failure does not surface as an ArgumentException.
			Contract.Requires(array.Rank > 0);
		}

		/// <summary>
		/// Returns a string representation of the array dimensions.
		/// </summary>
		/// <param name="array">The array that this extension method applies to.</param>
		/// <param name="formatProvider">An <see cref="IFormatProvider"/> object that applies a culture,
		/// or <b>null</b> if the invariant culture should be used.</param>
		/// <returns>String representation of the element.</returns>
		/// <exception cref="ArgumentNullException"><paramref name="array"/> is <b>null</b>.</exception>
		[SuppressMessage("Microsoft.Design", "CA1062:Validate arguments of public methods", MessageId = "0")]
		[NotNull]
		public static string DimensionsToString([NotNull] this Array array, [CanBeNull] IFormatProvider formatProvider)
		{
			// Only array is checked; formatProvider may be null. The result is never null.
			ContractUtils.RequiresNotNull(array, "array");
			ContractUtils.EnsuresNotNullResult<string>();
			return null; // dummy
		}

		/// <summary>
		/// Returns string representation of the array.
		/// </summary>
		/// <param name="array">The array that this extension method applies to.</param>
		/// <param name="formatProvider">An <see cref="IFormatProvider"/> object that applies a culture,
		/// or <b>null</b> if the invariant culture should be used.</param>
		/// <param name="maximumTotalElements">The maximum total number of elements in the string representation.</param>
		/// <param name="maximumSegmentElements">The maximum number of elements in each segment (line).</param>
		/// <returns>String representation of the element.</returns>
		/// <exception cref="ArgumentNullException"><paramref name="array"/> is <b>null</b>.</exception>
		[NotNull]
		public static string ToString([NotNull] this Array array, [CanBeNull] IFormatProvider formatProvider, int maximumTotalElements, int maximumSegmentElements)
		{
			ContractUtils.RequiresNotNull(array, "array");
			// Both limits must be at least 1; zero or a negative value throws
			// ArgumentOutOfRangeException.
			Contract.Requires<ArgumentOutOfRangeException>(maximumTotalElements >= 1);
			Contract.Requires<ArgumentOutOfRangeException>(maximumSegmentElements >= 1);
			// The null alternative keeps this condition from reading Rank on a null reference. The
			// array must have at least one dimension.
			Contract.Requires(array == null || array.Rank > 0);
			// In Code Contracts, postconditions must follow all preconditions, so this stays last
			// among the contract calls.
			ContractUtils.EnsuresNotNullResult<string>();
			return null; // dummy
		}

		/// <summary>
		/// Returns string representation of the array with custom element formatter.
		/// </summary>
		/// <param name="array">The array that this extension method applies to.</param>
		/// <param name="formatProvider">An <see cref="IFormatProvider"/> object that applies a culture,
		/// or <b>null</b> if the invariant culture should be used.</param>
		/// <param name="elementFormatter">A function that converts and element value to a string. Can be null.
		/// If null, no action is taken even if other arguments suggest otherwise.</param>
		/// <param name="maximumTotalElements">The maximum total number of elements in the string representation.
		/// If 0, all elements are included.</param>
		/// <param name="maximumSegmentElements">The maximum number of elements in each segment (line).</param>
		/// <returns>String representation of the element.</returns>
		/// <exception cref="ArgumentNullException"><paramref name="array"/> is <b>null</b>.</exception>
		/// <exception cref="ArgumentNullException"><paramref name="elementFormatter"/> is <b>null</b>.</exception>
		/// <exception cref="ArgumentOutOfRangeException">
		/// <para><paramref name="maximumTotalElements"/> is negative.</para>
		/// <para>-or- <paramref name="maximumSegmentElements"/> is negative.</para>
		/// </exception>
		[NotNull]
		public static string ToString([NotNull] this Array array, [CanBeNull] IFormatProvider formatProvider,
			[NotNull] Func<object, IFormatProvider, string> elementFormatter,
			int maximumTotalElements, int maximumSegmentElements)
		{
			ContractUtils.RequiresNotNull(array, "array");
			// elementFormatter must be non-null here; a null formatter throws
			// ArgumentNullException.
			ContractUtils.RequiresNotNull(elementFormatter, "elementFormatter");
			// Zero is rejected as well: each limit must be at least 1.
			Contract.Requires<ArgumentOutOfRangeException>(maximumTotalElements >= 1);
			Contract.Requires<ArgumentOutOfRangeException>(maximumSegmentElements >= 1);
			// As in the overload above, the array needs a rank of at least 1.
			Contract.Requires(array == null || array.Rank > 0);
			ContractUtils.EnsuresNotNullResult<string>();
			return null; // dummy
		}

		/// <summary>
		/// Returns string representation of the array with custom element formatter with custom separator.
		/// </summary>
		/// <param name="array">The array that this extension method applies to.</param>
		/// <param name="formatProvider">An <see cref="IFormatProvider"/> object that applies a culture,
		/// or <b>null</b> if the invariant culture should be used.</param>
		/// <param name="elementFormatter">A function that converts and element value to a string. Can be null.
		/// If null, no action is taken even if other arguments suggest otherwise.</param>
		/// <param name="separator">The separator to use, or an empty string if none.</param>
		/// <param name="maximumTotalElements">The maximum total number of elements in the string representation.
		/// If 0, all elements are included.</param>
		/// <param name="maximumSegmentElements">The maximum number of elements in each segment (line).</param>
		/// <returns>String representation of the element.</returns>
		/// <exception cref="ArgumentNullException"><paramref name="array"/> is <b>null</b>.</exception>
		/// <exception cref="ArgumentNullException"><paramref name="elementFormatter"/> is <b>null</b>.</exception>
		/// <exception cref="ArgumentNullException"><paramref name="separator"/> is <b>null</b>.</exception>
		/// <exception cref="ArgumentOutOfRangeException">
		/// <para><paramref name="maximumTotalElements"/> is negative.</para>
		/// <para>-or- <paramref name="maximumSegmentElements"/> is negative.</para>
		/// </exception>
		[NotNull]
		public static string ToString([NotNull] this Array array, [CanBeNull] IFormatProvider formatProvider,
			[NotNull] Func<object, IFormatProvider, string> elementFormatter,
			[NotNull] string separator, int maximumTotalElements, int maximumSegmentElements)
		{
			ContractUtils.RequiresNotNull(array, "array");
			ContractUtils.RequiresNotNull(elementFormatter, "elementFormatter");
			// separator must be non-null but may be empty.
			ContractUtils.RequiresNotNull(separator, "separator");
			Contract.Requires<ArgumentOutOfRangeException>(maximumTotalElements >= 1);
			Contract.Requires<ArgumentOutOfRangeException>(maximumSegmentElements >= 1);
			// As in the overloads above, the array needs a rank of at least 1.
			Contract.Requires(array == null || array.Rank > 0);
			ContractUtils.EnsuresNotNullResult<string>();
			return null; // dummy
		}

		/// <summary>
		/// Returns string representation of the array with control of separators, ellipsis, and dimensions.
		/// </summary>
		/// <param name="array">The array that this extension method applies to.</param>
		/// <param name="formatProvider">An <see cref="IFormatProvider"/> object that applies a culture,
		/// or <b>null</b> if the invariant culture should be used.</param>
		/// <param name="elementFormatter">A function that converts and element value to a string. Can be null.
		/// If null, no action is taken even if other arguments suggest otherwise.</param>
		/// <param name="separator">The separator to use, or an empty string if none.</param>
		/// <param name="maximumTotalElements">The maximum total number of elements in the string representation.
		/// If 0, all elements are included.</param>
		/// <param name="maximumSegmentElements">The maximum number of elements in each segment (line).</param>
		/// <param name="ellipsis">String used for representing skipped elements, if skipping is active.
		/// Empty strings make skipping invisible.</param>
		/// <param name="maximumDimensions">The number of dimensions to use. Has to be a non-negative number.</param>
		/// <param name="dimensionPrefix">The prefix printed before a new set of dimensions. Use null for
		/// no prefix.</param>
		/// <param name="dimensionPostfix">The postfix printed after a new set of dimensions. Use null for
		/// no postfix.</param>
		/// <returns>String representation of the element.</returns>
		/// <exception cref="ArgumentNullException"><paramref name="array"/> is <b>null</b>.</exception>
		/// <exception cref="ArgumentNullException"><paramref name="elementFormatter"/> is <b>null</b>.</exception>
		/// <exception cref="ArgumentNullException"><paramref name="separator"/> is <b>null</b>.</exception>
		/// <exception cref="ArgumentNullException"><paramref name="ellipsis"/> is <b>null</b>.</exception>
		/// <exception cref="ArgumentNullException"><paramref name="dimensionPrefix"/> is <b>null</b>.</exception>
		/// <exception cref="ArgumentNullException"><paramref name="dimensionPostfix"/> is <b>null</b>.</exception>
		/// <exception cref="ArgumentOutOfRangeException">
		/// <para><paramref name="maximumTotalElements"/> is negative.</para>
		/// <para>-or- <paramref name="maximumSegmentElements"/> is negative.</para>
		/// <para>-or- <paramref name="maximumDimensions"/> is negative.</para>
		/// </exception>
		[NotNull]
		public static string ToString([NotNull] this Array array, [CanBeNull] IFormatProvider formatProvider,
			[NotNull] Func<object, IFormatProvider, string> elementFormatter, [NotNull] string separator,
			int maximumTotalElements, int maximumSegmentElements, [NotNull] string ellipsis, int maximumDimensions,
			[NotNull] string dimensionPrefix, [NotNull] string dimensionPostfix)
		{
			ContractUtils.RequiresNotNull(array, "array");
			ContractUtils.RequiresNotNull(elementFormatter, "elementFormatter");
			ContractUtils.RequiresNotNull(separator, "separator");
			// Checks follow the parameter order, so when several arguments are invalid, the one
			// earliest in the signature is reported.
			Contract.Requires<ArgumentOutOfRangeException>(maximumTotalElements >= 1);
			Contract.Requires<ArgumentOutOfRangeException>(maximumSegmentElements >= 1);
			// ellipsis may be empty but not null.
			ContractUtils.RequiresNotNull(ellipsis, "ellipsis");
			// Unlike the element limits, zero dimensions is allowed here; only negative values
			// throw.
			Contract.Requires<ArgumentOutOfRangeException>(maximumDimensions >= 0);
			// Prefix and postfix must be non-null; pass an empty string for none.
			ContractUtils.RequiresNotNull(dimensionPrefix, "dimensionPrefix");
			ContractUtils.RequiresNotNull(dimensionPostfix, "dimensionPostfix");
			ContractUtils.EnsuresNotNullResult<string>();
			return null; // dummy
		}

		/// <summary>
		/// Returns string representation of the array, including dimensions.
		/// </summary>
		/// <param name="array">The array that this extension method applies to.</param>
		/// <param name="formatProvider">An <see cref="IFormatProvider"/> object that applies a culture,
		/// or <b>null</b> if the invariant culture should be used.</param>
		/// <param name="maximumTotalElements">The maximum total number of elements in the string representation.
		/// If 0, all elements are included.</param>
		/// <param name="maximumSegmentElements">The maximum number of elements in each segment (line).</param>
		/// <returns>String representation of the element.</returns>
		/// <exception cref="ArgumentNullException"><paramref name="array"/> is <b>null</b>.</exception>
		/// <exception cref="ArgumentOutOfRangeException">
		/// <para><paramref name="maximumTotalElements"/> is negative.</para>
		/// <para>-or- <paramref name="maximumSegmentElements"/> is negative.</para>
		/// </exception>
		[NotNull]
		public static string ToStringWithDimensions([NotNull] this Array array, [CanBeNull] IFormatProvider formatProvider, int maximumTotalElements, int maximumSegmentElements)
		{
			// This overload places no rank requirement on the array.
			ContractUtils.RequiresNotNull(array, "array");
			// Same element limits as ToString: each must be at least 1, and zero throws.
			Contract.Requires<ArgumentOutOfRangeException>(maximumTotalElements >= 1);
			Contract.Requires<ArgumentOutOfRangeException>(maximumSegmentElements >= 1);
			ContractUtils.EnsuresNotNullResult<string>();
			return null; // dummy
		}

		/// <summary>
		/// Returns string representation of the array with custom element formatter, including dimensions.
		/// </summary>
		/// <param name="array">The array that this extension method applies to.</param>
		/// <param name="formatProvider">An <see cref="IFormatProvider"/> object that applies a culture,
		/// or <b>null</b> if the invariant culture should be used.</param>
		/// <param name="elementFormatter">A function that converts and element value to a string. Can be null.
		/// If null, no action is taken even if other arguments suggest otherwise.</param>
		/// <param name="maximumTotalElements">The maximum total number of elements in the string representation.
		/// If 0, all elements are included.</param>
		/// <param name="maximumSegmentElements">The maximum number of elements in each segment (line).</param>
		/// <returns>String representation of the element.</returns>
		/// <exception cref="ArgumentNullException"><paramref name="array"/> is <b>null</b>.</exception>
		/// <exception cref="ArgumentNullException"><paramref name="elementFormatter"/> is <b>null</b>.</exception>
		/// <exception cref="ArgumentOutOfRangeException">
		/// <para><paramref name="maximumTotalElements"/> is negative.</para>
		/// <para>-or- <paramref name="maximumSegmentElements"/> is negative.</para>
		/// </exception>
		[NotNull]
		public static string ToStringWithDimensions([NotNull] this Array array, [CanBeNull] IFormatProvider formatProvider, [NotNull] Func<object, IFormatProvider, string> elementFormatter,
			int maximumTotalElements, int maximumSegmentElements)
		{
			ContractUtils.RequiresNotNull(array, "array");
			// elementFormatter must be non-null; a null formatter throws ArgumentNullException.
			ContractUtils.RequiresNotNull(elementFormatter, "elementFormatter");
			Contract.Requires<ArgumentOutOfRangeException>(maximumTotalElements >= 1);
			Contract.Requires<ArgumentOutOfRangeException>(maximumSegmentElements >= 1);
			ContractUtils.EnsuresNotNullResult<string>();
			return null; // dummy
		}

		#region Privates

		/// <summary>
		/// Iterates through all array indices, performing a specified action on each of them.
		/// </summary>
		/// <param name="array">The array to process.</param>
		/// <param name="action">The action to perform.</param>
		/// <exception cref="ArgumentNullException"><paramref name="action"/> is <b>null</b>.</exception>
		public static void VisitAll([NotNull] this Array array, [NotNull] Action<int[]> action)
		{
			ContractUtils.RequiresNotNull(array, "array");
			// Both array and action must be non-null.
			ContractUtils.RequiresNotNull(action, "action");
			// The array needs a rank of at least 1.
			Contract.Requires(array == null || array.Rank > 0);
		}

		/// <summary>
		/// Iterates through all array indices, performing a specified action on each of them.
		/// </summary>
		/// <param name="array">The array to process.</param>
		/// <param name="indices">Indices.</param>
		/// <param name="action">The action to perform.</param>
		/// <exception cref="ArgumentNullException"><paramref name="array"/> is <b>null</b>.</exception>
		/// <exception cref="ArgumentNullException"><paramref name="indices"/> is <b>null</b>.</exception>
		/// <exception cref="ArgumentNullException"><paramref name="action"/> is <b>null</b>.</exception>
		private static void VisitAll([NotNull] this Array array, [NotNull] int[] indices, [NotNull] Action<int[]> action)
		{
			ContractUtils.RequiresNotNull(array, "array");
			ContractUtils.RequiresNotNull(indices, "indices");
			ContractUtils.RequiresNotNull(action, "action");
			// indices must be shorter than the rank. For a rank-3 array, lengths 0 to 2 pass and
			// length 3 throws ArgumentException.
			Contract.Requires<ArgumentException>(indices.Length < array.Rank);
			Contract.Requires(array.Rank > 0);
		}
		#endregion
	}
}
