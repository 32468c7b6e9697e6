using System.Linq;
using BriviNex.BaseLib.Collections.Generic.Extensions;
using ExceptionExtension = BriviNex.BaseLib.Extensions.Internal.ExceptionExtension;
using EnumerableUtilities = BriviNex.BaseLib.Collections.Generic.Utilities.EnumerableUtilities;

namespace BriviNex.BaseLib.Utilities
{
/// <summary>
/// Various array utility methods.
/// </summary>
[System.Runtime.InteropServices.ComVisible(false)]
public static class ArrayUtilities
{
	/// <summary>
	/// Adds one element at the end of existing array.
	/// </summary>
	/// <param name="array">Array to be appended.</param>
	/// <param name="item">A new item to be appended.</param>
	/// <typeparam name="T">Type of an array element.</typeparam>
	/// <exception cref="ArgumentException">Array exists but it is not single-dimensional.</exception>
	public static void Add<T>([BriviNex.BaseLib.Annotations.ElementsCanBeNull] [JetBrains.Annotations.NotNull] ref T[] array, [JetBrains.Annotations.CanBeNull] T item)
	{
		// The array is passed by ref because Array.Resize puts a new instance in place of the
		// caller's reference.
		array.RequiresNotNull(nameof(array));
		// Reasonably surprisingly, Array.Resize() works only with SZ arrays - whether intended or not ...
		(array.Rank == 1).Requires<System.ArgumentException>("Attempt to add to an array that is not single-dimensional.");

		// Appending to an empty array gives a one-element array.
		int oldLength = array.Length;  // Can be zero, length actually
		System.Array.Resize(ref array, oldLength + 1);  // Preserves existing elements at lower indices
		// GetUpperBound(0) is the old length here, so the item lands in the new last slot.
		array[array.GetUpperBound(0)] = item;  // Correct even if oldLength == 0, in such case it sets index 0
	}

	/// <summary>
	/// Adds a specified items at the end of existing array.
	/// Ignored if specified items is an empty list.
	/// </summary>
	/// <param name="array">Array to that the items are to be appended.</param>
	/// <param name="listToAdd">Items to append, len(0).</param>
	/// <typeparam name="T">Type of an array element.</typeparam>
	/// <exception cref="ArgumentException">Array exists but it is not single-dimensional.</exception>
	public static void AddRange<T>([BriviNex.BaseLib.Annotations.ElementsCanBeNull] [JetBrains.Annotations.NotNull] ref T[] array, [BriviNex.BaseLib.Annotations.ElementsCanBeNull] [JetBrains.Annotations.NotNull] System.Collections.Generic.IReadOnlyList<T> listToAdd)
	{
		// The array is passed by ref because resizing replaces the caller's array with a new one.
		array.RequiresNotNull(nameof(array));
		// Reasonably surprisingly, Array.Resize() works only with SZ arrays - whether intended or not ...
		(array.Rank == 1).Requires<System.ArgumentException>("Attempt to add range to an array that is not single-dimensional.");
		listToAdd.RequiresNotNull(nameof(listToAdd));

		// An empty list still resizes, to the same length, so the caller's reference may change.
		int oldLength = array.Length;  // Can be zero, length actually
		System.Array.Resize(ref array, oldLength + listToAdd.Count);  // Preserves existing elements at lower indices
		// For single-dimensional T[] arrays the lower bound is always 0.
		int lowestIndex = array.GetLowerBound(0);  // Correct even when the original length is zero
		for (int loopIndex = 0; loopIndex < listToAdd.Count; loopIndex++)
		{
			// Items are copied one by one, because an IReadOnlyList cannot be block-copied.
			array[lowestIndex + oldLength + loopIndex] = listToAdd[loopIndex];
		}
	}

	/// <summary>
	/// Adds the elements of the specified array to the end of existing array.
	/// Ignored if specified items is an empty array.
	/// </summary>
	/// <param name="array">Array to adding items to.</param>
	/// <param name="arrayToAdd">Items to append, len(0).</param>
	/// <typeparam name="T">Type of an array element.</typeparam>
	/// <exception cref="ArgumentException">Array exists but it is not single-dimensional.</exception>
	public static void AddRange<T>([BriviNex.BaseLib.Annotations.ElementsCanBeNull] [JetBrains.Annotations.NotNull] ref T[] array, [BriviNex.BaseLib.Annotations.ElementsCanBeNull] [JetBrains.Annotations.NotNull] T[] arrayToAdd)
	{
		// The array is passed by ref because resizing replaces the caller's array with a new one.
		array.RequiresNotNull(nameof(array));
		// Reasonably surprisingly, Array.Resize() works only with SZ arrays - whether intended or not ...
		(array.Rank == 1).Requires<System.ArgumentException>("Attempt to add range to an array that is not single-dimensional.");
		arrayToAdd.RequiresNotNull(nameof(arrayToAdd));

		int oldLength = array.Length;  // Can be zero, length actually
		// The new length is the sum of both lengths; int overflow is not checked.
		System.Array.Resize(ref array, oldLength + arrayToAdd.Length);  // Preserves existing elements at lower indices
		int lowestIndex = array.GetLowerBound(0);  // Correct even when the original length is zero
		// A zero-length copy is allowed, and array covariance can make this copy throw for
		// reference types.
		System.Array.Copy(arrayToAdd, 0, array, lowestIndex + oldLength, arrayToAdd.Length);  // Correct even when the arrayToAdd is empty
	}

	/// <summary>
	/// Converts an array of one type to an array of another type.
	/// </summary>
	/// <param name="array">The one-dimensional, zero-based <see cref="System.Array"/> to convert to a target type.</param>
	/// <param name="converter">A <see cref="System.Converter{TInput,TOutput}"/> that converts each element from one type to another type.</param>
	[BriviNex.BaseLib.Annotations.ElementsCanBeNull]
	[JetBrains.Annotations.NotNull]
	public static TOutput[] ConvertAll<TInput, TOutput>([BriviNex.BaseLib.Annotations.ElementsCanBeNull] [JetBrains.Annotations.NotNull] TInput[] array, [JetBrains.Annotations.NotNull] System.Converter<TInput, TOutput> converter)
	{
		// Both arguments are checked before any output is allocated.
		array.RequiresNotNull(nameof(array));
		converter.RequiresNotNull(nameof(converter));

		TOutput[] result = new TOutput[array.Length];
		// A long index works here because C# accepts long array indices.
		for (long loopIndex = 0; loopIndex < array.Length; loopIndex++)
		{
			result[loopIndex] = converter(array[loopIndex]);
		}
		return result;
	}

	/// <summary>
	/// Copies the specified number of elements in a two-dimensional <see cref="System.Array" /> starting at the beginning
	/// of both arrays to another two-dimensional <see cref="System.Array" />  starting at the beginning of both arrays.
	/// </summary>
	/// <param name="sourceArray">
	/// The <see cref="System.Array">Array</see> that contains the data to copy.</param>
	/// <param name="destinationArray">
	/// The <see cref="System.Array">Array</see> that receives the data.</param>
	/// <param name="length0">The number of elements to copy in the first dimension.</param>
	/// <param name="length1">The number of elements to copy in the second dimension.</param>
	/// <typeparam name="T">Type of the array elements.</typeparam>
	public static void Copy<T>([BriviNex.BaseLib.Annotations.ElementsCanBeNull] [JetBrains.Annotations.NotNull] T[,] sourceArray, [BriviNex.BaseLib.Annotations.ElementsCanBeNull] [JetBrains.Annotations.NotNull] T[,] destinationArray, long length0, long length1)
	{
		sourceArray.RequiresNotNull(nameof(sourceArray));
		destinationArray.RequiresNotNull(nameof(destinationArray));
		(length0 >= 0).Requires<System.ArgumentException>(nameof(length0));
		(length1 >= 0).Requires<System.ArgumentException>(nameof(length1));

		// Both lengths must fit inside both arrays; the index access throws when they do not,
		// after some elements have already been copied.
		for (long index0 = 0; index0 < length0; index0++)
		{
			for (long index1 = 0; index1 < length1; index1++)
			{
				// Each index starts at 0, so arrays with non-zero lower bounds cannot be copied
				// with this method.
				destinationArray[index0, index1] = sourceArray[index0, index1];
			}
		}
	}

	/// <summary>
	/// Stores a same value in a range of elements in the <see cref="System.Array"/>.
	/// </summary>
	/// <param name="array">The <see cref="System.Array"/> the range of elements of which is to be filled with a value.</param>
	/// <param name="startIndex">The starting index of the range of elements of array to fill with a value.</param>
	/// <param name="value">The value to fill in the array.</param>
	/// <param name="length">The number of elements to fill.</param>
	/// <exception cref="System.ArgumentNullException">
	/// array is null.
	/// </exception>
	/// <exception cref="System.RankException">
	/// array is multidimensional.
	/// </exception>
	/// <exception cref="System.ArgumentOutOfRangeException">
	/// startIndex and length denote a range, in which indexes are outside the bounds.
	/// </exception>
	/// <exception cref="System.InvalidCastException">
	/// value cannot be cast to the element type of array.
	/// </exception>
	[BriviNex.BaseLib.Annotations.Throws(typeof(System.ArgumentNullException))]
	[BriviNex.BaseLib.Annotations.Throws(typeof(System.ArgumentOutOfRangeException))]
	[BriviNex.BaseLib.Annotations.Throws(typeof(System.InvalidCastException))]
	[BriviNex.BaseLib.Annotations.Throws(typeof(System.RankException))]
	public static void Fill([BriviNex.BaseLib.Annotations.ElementsCanBeNull] [JetBrains.Annotations.NotNull] System.Array array, int startIndex, [JetBrains.Annotations.CanBeNull] object? value, int length)
	{
		// Accepts any single-dimensional Array, including ones with non-zero lower bounds, through
		// SetValue.
		array.RequiresNotNull(nameof(array));
		// Multidimensional arrays get RankException, as the documentation states.
		if (array.Rank != 1)
			throw ExceptionExtension.SetErrorId(new System.RankException(), "BriviNex.{34BD21F8}");
		(startIndex >= array.GetLowerBound(0)).Requires<System.ArgumentOutOfRangeException>(nameof(startIndex));
		(startIndex + length <= array.GetUpperBound(0) + 1).Requires<System.ArgumentOutOfRangeException>(nameof(startIndex) + " + " + nameof(length));
		// A negative length gives zero iterations; the bound checks above keep every index in
		// range.
		for (int loopIndex = startIndex; loopIndex < startIndex + length; loopIndex++)
		{
			// SetValue does the element-type conversion and throws InvalidCastException when the
			// value does not fit.
			array.SetValue(value, loopIndex);
		}
	}

	/// <summary>
	/// Gets the number of elements in the array.
	/// </summary>
	public static long GetLongLength<T>([BriviNex.BaseLib.Annotations.ElementsCanBeNull] [JetBrains.Annotations.NotNull] T[] array)
	{
		// The length is widened from Array.Length and not read from LongLength.
		array.RequiresNotNull(nameof(array));
		return (long)array.Length;
	}

	/// <summary>
	/// Creates a one-dimensional, zero-based <see cref="System.Array"/> with the specific number of elements, all set to the specific element value.
	/// </summary>
	/// <param name="element">Element of the array.</param>
	/// <param name="count">Number of elements in the created array.</param>
	[BriviNex.BaseLib.Annotations.ElementsCanBeNull]
	[JetBrains.Annotations.NotNull]
	public static T[] Repeat<T>([JetBrains.Annotations.CanBeNull] T element, long count)
	{
		(count >= 0).Requires<System.ArgumentOutOfRangeException>(nameof(count));
		// A count above the array size limit throws when the array is allocated, not at the check
		// above.
		T[] result = new T[count];
		// For reference types every slot gets the same reference, not a copy.
		for (long loopIndex = 0; loopIndex < count; loopIndex++)
		{
			result[loopIndex] = element;
		}
		return result;
	}

	/// <summary>
	/// Creates an enumerable for elements of a multidimensional array.
	/// Each iteration gives an element that acts as an index into the array, in which each number in the array is the index in the respective dimension.
	/// </summary>
	/// <param name="lengths">Dimensions and their sizes for which the enumerable is created.</param>
	/// <exception cref="System.ArgumentOutOfRangeException">
	/// The value of lengths contain an item which is negative.
	/// </exception>
	[JetBrains.Annotations.NotNull]
	public static System.Collections.Generic.IEnumerable<long[]> LongSequenceOfIndices([JetBrains.Annotations.NotNull] long[] lengths)
	{
		// A zero length gives an empty range, and so an empty sequence; an empty lengths array
		// also gives an empty sequence.
		lengths.RequiresNotNull(nameof(lengths));  // Throws an exception here, but just to stabilize the exception type.
		// Each length becomes the inclusive bounds 0..length-1, for example 3 becomes (0, 2).
		return LongSequenceOfIndices(lengths.Select(length => (0L, -1L + length)).ToArray());
	}

	/// <summary>
	/// Enumerates every index tuple with the last dimension varying fastest, for example
	/// [(0,1),(0,1)] gives [0,0],[0,1],[1,0],[1,1].
	/// </summary>
	[JetBrains.Annotations.NotNull]
	public static System.Collections.Generic.IEnumerable<long[]> LongSequenceOfIndices([JetBrains.Annotations.NotNull] (long lowerIndex, long upperIndex)[] dimensions)
	{
		// The bounds are inclusive, and the Aggregate seed of null makes the first dimension the
		// start of the product.
		dimensions.RequiresNotNull(nameof(dimensions));  // Throws an exception here, but just to stabilize the exception type.
		// Each later dimension is listed once and reused for every prefix, not enumerated again
		// per prefix.
		return 
			dimensions.Select(dim => EnumerableUtilities.LongRange(dim.lowerIndex, dim.upperIndex - dim.lowerIndex + 1))
			.Aggregate((System.Collections.Generic.IEnumerable<System.Collections.Generic.IEnumerable<long>>?)null,
				(total, current) => total?.SelectMany(item => (current as System.Collections.Generic.IList<long> ?? current.ToList()),
					(existing, item) => existing.AppendOne(item)) ?? current.Select(EnumerableUtilities.One)).Select(index => index.ToArray());
	}

	/// <summary>
	/// Parses the string representation of multi-dimensional array specifiers in the usual notation "[][,][,,]".
	/// </summary>
	/// <param name="input">A string to parse containing the rank specifiers.</param>
	/// <param name="rankList">Reference to a list containing the ranks of the arrays represented by the specifiers.</param>
	/// <exception cref="System.ArgumentNullException">
	/// input is null.
	/// </exception>
	[System.Diagnostics.CodeAnalysis.SuppressMessage("Microsoft.Design", "CA1031:DoNotCatchGeneralExceptionTypes")]
	[JetBrains.Annotations.CanBeNull]
	[BriviNex.BaseLib.Annotations.Throws(typeof(System.ArgumentNullException))]
	public static System.Exception? TryParseRankSpecifiers([JetBrains.Annotations.NotNull] string input, [JetBrains.Annotations.CanBeNull] out System.Collections.Generic.List<int>? rankList)
	{
		// Parsing stops at the first character that is not '[', so "[,][]" gives ranks 2 and 1; an
		// empty input gives an empty list.
		input.RequiresNotNull(nameof(input));
		// Note: We assume that we operate on the correct, "Invariant" arrays, so we can hard-code the "[" and "]" array specifier characters.
		rankList = new System.Collections.Generic.List<int>();
		// The index points at the next unread character, and the error messages report it as a
		// 0-based position.
		int index = 0;
		while (index < input.Length)
		{
			// Is there another dimension coming?
			if (input[index] != '[')
				break;
			// A bracket with no commas, "[]", is rank 1, and each comma adds one more dimension.
			int rank = 1;
			index++;
			while (index < input.Length)
			{
				// Exit loop if this is not a comma
				if (input[index] != ',')
					break;
				// This was a comma, we found another dimension within current brackets
				rank++;
				index++;
			}
			// Found end of the current dimension?
			if ((index >= input.Length) || (input[index] != ']'))
			{
				// On a format error the out list keeps the ranks parsed so far and is not null.
				return ExceptionExtension.SetErrorId(new System.FormatException(System.FormattableString.Invariant($"Expected ']' at position {index} in array rank specifier \"{input}\".")), "BriviNex.{F1699DB7}");
			}
			// A rank is added only after its closing ']' has been found.
			rankList.Add(rank);
			index++;
		}
		// This is reached only when the loop broke on a character other than '['.
		if (index < input.Length)
		{
			return ExceptionExtension.SetErrorId(new System.FormatException(System.FormattableString.Invariant($"Expected '[' at position {index} in array rank specifiers \"{input}\", encountered '{input[index]}' instead.")), "BriviNex.{9C05CCAE}");
		}
		// Null means success, with rankList holding one entry per bracket pair in order.
		return null;
	}

	/// <summary>
	/// Clones each element through ObjectUtilities.WeakClone; a null array gives null.
	/// </summary>
	[JetBrains.Annotations.ContractAnnotation("null => null; notnull => notnull")]
	[JetBrains.Annotations.CanBeNull]
	[BriviNex.BaseLib.Annotations.ElementsCanBeNull]
	public static object?[]? WeakClone([JetBrains.Annotations.CanBeNull] [BriviNex.BaseLib.Annotations.ElementsCanBeNull] object?[]?array)
	{
		if (array == null)
			return null;
		// A long count is used with a long index over the array.
		long count = array.Length;
		object?[] resultArray = new object[count];
		for (long index = 0; index < count; index++)
		{
			resultArray[index] = ObjectUtilities.WeakClone(array[index]);
		}
		return resultArray;
	}
}
}
