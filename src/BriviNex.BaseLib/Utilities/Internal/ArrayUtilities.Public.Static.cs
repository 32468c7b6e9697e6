using System;
using System.Collections.Generic;
using System.Linq;
using System.Runtime.InteropServices;
using JetBrains.Annotations;
using BriviNex.BaseLib.Annotations;
using BriviNex.BaseLib.Collections.Generic.Internal.Extensions;
using BriviNex.BaseLib.Collections.Generic.Utilities;
using BriviNex.BaseLib.Diagnostics;
using BriviNex.BaseLib.Extensions.Internal;

namespace BriviNex.BaseLib.Utilities.Internal;

#region class ArrayUtilities

/// <summary>
/// Utilities related to arrays.
/// </summary>
[ComVisible(false)]
public static class ArrayUtilities
{
    #region Public Static Methods

    /// <summary>
    /// Appends the specified item to the array.
    /// </summary>
    /// <remarks>
    /// Appending to the end of an array however results in linear-time copying which does not make this method
    /// suitable for scenarios when an array is to be built incrementally by many appending operations - for example
    /// in a loop.
    /// </remarks>
    public static void Add<T>([NotNull] [ItemCanBeNull] ref T[] array, [CanBeNull] T item)
    {
        Always.RequiresNotNull(array, nameof(array));
        Always.Requires(array.Rank == 1, "Attempt to add to an array that is not single-dimensional.");

        var currentLength = array.Length;
        // Resize allocates a new array and the ref parameter is repointed, so other references
        // still see the old, shorter array.
        Array.Resize(ref array, currentLength + 1);
        // GetUpperBound(0) is the new last slot, currentLength for a zero-based array.
        array[array.GetUpperBound(0)] = item;
    }

    /// <summary>
    /// Appends the specified items from the specified list to the array.
    /// </summary>
    public static void AddRange<T>([NotNull] [ItemCanBeNull] ref T[] array,
        [NotNull] [ItemCanBeNull] IReadOnlyList<T> listToAdd)
    {
        Always.RequiresNotNull(array, nameof(array));
        Always.Requires(array.Rank == 1, "Attempt to add range to an array that is not single-dimensional.");
        Always.RequiresNotNull(listToAdd, nameof(listToAdd));

        var currentLength = array.Length;
        // Resizing by zero for an empty list still replaces the array reference.
        Array.Resize(ref array, currentLength + listToAdd.Count);
        var lowerBound = array.GetLowerBound(0);
        for (var i = 0; i < listToAdd.Count; i++)
        {
            // Offsets count from the lower bound so the new items land right after the existing
            // ones.
            array[lowerBound + currentLength + i] = listToAdd[i];
        }
    }

    /// <summary>
    /// Appends the specified items from the specified array to the array.
    /// </summary>
    public static void AddRange<T>([NotNull] [ItemCanBeNull] ref T[] array, [NotNull] [ItemCanBeNull] T[] arrayToAdd)
    {
        Always.RequiresNotNull(array, nameof(array));
        Always.Requires(array.Rank == 1, "Attempt to add range to an array that is not single-dimensional.");
        Always.RequiresNotNull(arrayToAdd, nameof(arrayToAdd));

        var currentLength = array.Length;
        Array.Resize(ref array, currentLength + arrayToAdd.Length);
        var lowerBound = array.GetLowerBound(0);
        Array.Copy(arrayToAdd, 0, array, lowerBound + currentLength, arrayToAdd.Length);
    }

    /// <summary>
    /// Converts each element in the input array to the corresponding value in an output array using a specified converter delegate.
    /// </summary>
    [NotNull]
    [ItemCanBeNull]
    public static TOutput[] ConvertAll<TInput, TOutput>([NotNull] [ItemCanBeNull] TInput[] array, [NotNull] Converter<TInput, TOutput> converter)
    {
        Always.RequiresNotNull(array, nameof(array));
        Always.RequiresNotNull(converter, nameof(converter));

        var outputArray = new TOutput[array.Length];
        // A long index allows the same loop shape as arrays indexed beyond int range.
        for (var i = 0L; i < array.Length; ++i)
        {
            outputArray[i] = converter(array[i]);
        }
        return outputArray;
    }

    /// <summary>
    /// Copies elements from the specified source array to the specified destination array, while allowing the parts of both arrays to use long integers.
    /// </summary>
    public static void Copy<T>([NotNull] [ItemCanBeNull] T[,] sourceArray, [NotNull] [ItemCanBeNull] T[,] destinationArray,
        long length0, long length1)
    {
        Always.RequiresNotNull(sourceArray, nameof(sourceArray));
        Always.RequiresNotNull(destinationArray, nameof(destinationArray));
        Always.Requires(length0 >= 0, nameof(length0));
        Always.Requires(length1 >= 0, nameof(length1));

        // Indices start at 0 in both arrays; length0 and length1 must fit both arrays or the
        // indexer throws.
        for (var i0 = 0L; i0 < length0; i0++)
        {
            for (var i1 = 0L; i1 < length1; i1++)
            {
                destinationArray[i0, i1] = sourceArray[i0, i1];
            }
        }
    }

    /// <summary>
    /// Assigns the specified value to each element of a range of array elements.
    /// </summary>
    [Throws(typeof(ArgumentNullException))]
    [Throws(typeof(ArgumentOutOfRangeException))]
    [Throws(typeof(InvalidCastException))]
    [Throws(typeof(RankException))]
    public static void Fill([NotNull] [ItemCanBeNull] Array array, int startIndex, [CanBeNull] object value,
        int length)
    {
        Always.RequiresNotNull(array, nameof(array));

        // Only single-dimensional arrays are accepted; others get RankException, matching the
        // Throws attributes.
        if (array.Rank != 1)
        {
            throw new RankException();
        }

        Always.Requires<ArgumentOutOfRangeException>(startIndex >= array.GetLowerBound(0),
            nameof(startIndex));
        // The range must end within the last element, for example startIndex 2 and length 3 need
        // an upper bound of at least 4.
        Always.Requires<ArgumentOutOfRangeException>(startIndex + length <= array.GetUpperBound(0) + 1,
            "startIndex + length");

        for (var elementIndex = startIndex; elementIndex < startIndex + length; elementIndex++)
        {
            // SetValue throws InvalidCastException when value does not fit the element type.
            array.SetValue(value, elementIndex);
        }
    }

    /// <summary>
    /// Returns a 64-bit integer that expresses the total length of an array across all of its dimensions.
    /// </summary>
    public static long GetLongLength<T>([NotNull] [ItemCanBeNull] T[] array)
    {
        Always.RequiresNotNull(array, nameof(array));

        return array.Length;
    }

    /// <summary>
    /// Repeats the specified element specific number of time to form a new array.
    /// </summary>
    [NotNull]
    [ItemCanBeNull]
    public static T[] Repeat<T>([CanBeNull] T element, long count)
    {
        Always.Requires<ArgumentOutOfRangeException>(count >= 0, nameof(count));

        var result = new T[count];
        for (var i = 0L; i < count; i++)
        {
            result[i] = element;
        }
        return result;
    }

    /// <summary>
    /// Returns an enumerable collection of the indices of elements stored in an array of specified lengths.
    /// </summary>
    [NotNull]
    public static IEnumerable<long[]> LongSequenceOfIndices([NotNull] long[] lengths)
    {
        Always.RequiresNotNull(lengths, nameof(lengths));

        // Each length becomes the inclusive range 0 to length - 1, so a length of 0 yields no
        // indices for that dimension.
        return LongSequenceOfIndices(
            lengths.Select(length => (0L, length - 1L)).ToArray()
        );
    }

    /// <summary>
    /// Returns an enumerable collection of the indices of elements stored in an array of specified lengths.
    /// </summary>
    [NotNull]
    public static IEnumerable<long[]> LongSequenceOfIndices([NotNull] (long, long)[] dimensions)
    {
        Always.RequiresNotNull(dimensions, nameof(dimensions));

        // Builds the cartesian product dimension by dimension; for ranges (0,1) and (0,2) it
        // yields [0,0], [0,1], [0,2], [1,0], [1,1], [1,2].
        var seqOfSeq = dimensions
            .Select(dim => EnumerableUtilities.LongRange(dim.Item1, 1 + dim.Item2 - dim.Item1)) // Create a sequence of a sequence of possible elements for each dimension.
            .Aggregate(
                seed: null as IEnumerable<IEnumerable<long>>,
                (total, current) => // In a loop over dimensions,
                    total?.SelectMany( // CA1851: Possible multiple enumerations of 'IEnumerable'
                        _ => current as IList<long> ?? current.ToList(),
                        (existing, item) => existing.AppendOne(item)) ??
                    current.Select(EnumerableUtilities.One)
            );

        // Evaluation is deferred; with an empty dimensions array the aggregate stays null and this
        // line throws.
        return seqOfSeq.Select(indices => indices.ToArray());
    }

    /// <summary>
    /// Tries to parse the input string as series of array rank specifier i.e. expression such as <c>"[,]"</c>.
    /// </summary>
    /// <param name="input">Input string.</param>
    /// <param name="rankList">Output list of ranks.</param>
    /// <returns><b>null</b>if the conversion has taken place, otherwise an instance of an <see cref="Exception" /> that has occurred.</returns>
    /// <exception cref="ArgumentNullException">Parameter <paramref name="input" />is <see langword="null" />.</exception>
    [CanBeNull]
    [Throws(typeof(ArgumentNullException))]
    public static Exception TryParseRankSpecifiers([NotNull] string input, [CanBeNull] out List<int> rankList)
    {
        Always.RequiresNotNull(input, nameof(input));

        // The list is created before parsing, so on a format error it holds the ranks parsed so
        // far.
        rankList = new List<int>();

        var pos = 0;
        // An empty input skips the loop and succeeds with an empty list.
        while (pos < input.Length && input[pos] == '[')
        {
            // Rank is one more than the number of commas, so "[]" gives 1 and "[,,]" gives 3.
            var rank = 1;
            pos++;
            while (pos < input.Length)
            {
                if (input[pos] != ',')
                {
                    break;
                }

                rank++;
                pos++;
            }
            // Reaching the end or any character other than a comma or ']' inside brackets is a
            // format error at that position.
            if (pos >= input.Length || input[pos] != ']')
            {
                return new FormatException(
                    $"Expected ']' at position {pos} in array rank specifier \"{input}\".").SetErrorId(errorId:
                    "BriviNex.{F1699DB7}");
            }

            rankList.Add(rank);
            pos++;
        }
        // Trailing text after the last ']' is rejected, for example "[,]x" fails at position 3.
        if (pos < input.Length)
        {
            return new FormatException(
                    $"Expected '[' at position {pos} in array rank specifiers \"{input}\", encountered '{input[pos]}' instead.")
                .SetErrorId(errorId: "BriviNex.{9C05CCAE}");
        }
        return null;
    }

    /// <summary>
    /// Creates a copy of the array that contains references to the elements that have been cloned or not, depending on their weak cloning.
    /// </summary>
    /// <remarks>
    /// <para>If the <paramref name="array" /> is <b>null</b> reference, a <b>null</b> reference will be returned.</para>
    /// <para>If the <paramref name="array" /> has zero size, an empty array, not <b>null</b>, is returned. That allows you to distinguish if the original object existed, but was empty.</para>
    /// </remarks>
    [CanBeNull]
    [ContractAnnotation("null => null; notnull => notnull")]
    [ItemCanBeNull]
    public static object[] WeakClone([CanBeNull] [ItemCanBeNull] object[] array)
    {
        if (array == null)
        {
            return null;
        }

        var length = array.Length;
        // A zero-length input gives an empty array, not null, so existence of the original stays
        // visible.
        var clone = new object[length];
        for (var i = 0L; i < length; i++)
        {
            clone[i] = ObjectUtilities.WeakClone(array[i]); // Valid for a one-dimensional array with zero lower bound
        }
        return clone;
    }

    #endregion // Public Static Methods
}

#endregion // class ArrayUtilities
