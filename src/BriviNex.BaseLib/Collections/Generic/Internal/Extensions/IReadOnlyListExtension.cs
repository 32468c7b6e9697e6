using System;
using System.Collections.Generic;
using System.Linq;
using System.Runtime.InteropServices;
using System.Text;
using JetBrains.Annotations;
using BriviNex.BaseLib.Diagnostics;
using BriviNex.BaseLib.Extensions.Internal;
using BriviNex.BaseLib.Internal;
using BriviNex.BaseLib.Utilities.Internal;

namespace BriviNex.BaseLib.Collections.Generic.Internal.Extensions;

/// <summary>
/// Extension methods for <see cref="IReadOnlyList{T}"/>.
/// </summary>
[ComVisible(false)]
// ReSharper disable once InconsistentNaming
public static class IReadOnlyListExtension
{
    #region Methods

    /// <summary>
    /// Determines if both lists have equal contents, in the same order, using default equality comparer.
    /// Annotates the relevant member name on inequality.
    /// </summary>
    /// <param name="first">First list.</param>
    /// <param name="second">Second list.</param>
    /// <returns>
    /// <b>true</b> if two lists are considered equal, <b>false</b> if they are not.
    /// </returns>
    /// <exception cref="ArgumentException">
    /// This method was called on a list or an argument that contains <b>null</b> elements.
    /// </exception>
    [MustUseReturnValue]
    [Pure]
    public static bool AnnotatedSequenceEqual<T>([ItemNotNull] [NotNull] this IReadOnlyList<T> first, [ItemNotNull] [NotNull] IReadOnlyList<T> second)
    {
        Always.RequiresAllNotNull(first, nameof(first));
        Always.RequiresAllNotNull(second, nameof(second));

        // The same instance is always equal to itself, so the element scan is skipped.
        if (ReferenceEquals(first, second))
            return true;

        // A length mismatch is reported under the Count member name, not an index, and no elements
        // are compared.
        if (second.Count != first.Count)
            return false.AnnotateWithMemberName(Object2.EqualsAnnotationList, nameof(IReadOnlyList<T>.Count));

        // Zip pairs elements by position; counts are already equal here, so no element is skipped.
        // Element Equals is called directly, so null elements would throw; that is why all
        // elements were checked for null above.
        var mismatchIndex = first.Zip(second, (element, other) => element.Equals(other)).FindIndex(b => !b);
        if (mismatchIndex < 0)
            return true;

        // The annotation records the first position where the lists differ, e.g. lists [1, 2, 3]
        // and [1, 5, 3] give index 1.
        return false.AnnotateWithIndexValue(Object2.EqualsAnnotationList, mismatchIndex);
    }

    /// <summary>
    /// Projects each element of a sequence into a new form by calling a selector function, and creates a resulting array from this projection.
    /// </summary>
    /// <param name="source">List of values.</param>
    /// <param name="selector">An element projection function.</param>
    /// <returns>
    /// Array of the selected elements.
    /// </returns>
    /// <remarks>
    /// <para>
    /// This is identical to <see cref="System.Linq.Enumerable.ToArray{TSource}"/>,
    /// plus it guarantees that the resulting array size is exactly known.
    /// </para>
    /// </remarks>
    [ItemCanBeNull]
    [NotNull]
    public static TResult[] ArraySelect<TSource, TResult>([ItemCanBeNull] [NotNull] this IReadOnlyList<TSource> source, [NotNull] Func<TSource, TResult> selector)
    {
        Always.RequiresNotNull(source, nameof(source));
        Always.RequiresNotNull(selector, nameof(selector));

        var count = source.Count;
        // The array is sized from Count before projecting, so the list must not change size while
        // the selector runs.
        var array = new TResult[count];

        for (var i = 0; i < count; i++)
        {
            var item = source[i];
            array[i] = selector(item);
        }

        return array;
    }

    /// <summary>
    /// Chops the list into chunks of elements of specified size.
    /// </summary>
    /// <param name="readOnlyList">The list.</param>
    /// <param name="chunkProcessor">The chunk worker delegate.</param>
    /// <param name="chunkSize">Size of the chunks. If 0 or no less then the count, the result is a single chunk containing the whole list.</param>
    public static void ChunkProcess<TInput>([ItemCanBeNull] [NotNull] this IReadOnlyList<TInput> readOnlyList, [NotNull] Action<IReadOnlyList<TInput>> chunkProcessor, int chunkSize)
    {
        Always.RequiresNotNull(readOnlyList, nameof(readOnlyList));
        Always.RequiresNotNull(chunkProcessor, nameof(chunkProcessor));
        Always.Requires<ArgumentOutOfRangeException>(chunkSize >= 0, nameof(chunkSize));

        // The action is wrapped as a selector that returns its chunk unchanged, so ChunkSelect's
        // one-output-per-input rule always holds and the chunk logic lives in one place.
        var processor = new Func<IReadOnlyList<TInput>, IEnumerable<TInput>>(list =>
        {
            chunkProcessor(list);
            return list;
        });

        // Only the selector's side effects matter here; the array built by ChunkSelect is thrown
        // away.
        ObjectUtilities.Ignore(readOnlyList.ChunkSelect(processor, chunkSize));
    }

    /// <summary>
    /// Chops the list into chunks of elements of specified size, invokes a selector delegate on all of them,
    /// and concatenates the results returned by the delegate.
    /// </summary>
    /// <param name="readOnlyList">The list.</param>
    /// <param name="chunkSelector">The chunk worker delegate.</param>
    /// <param name="chunkSize">Size of the chunk. If 0 or no less then the count, the result is equal to simply invoking the <paramref name="chunkSelector"/> on the entire list.</param>
    /// <returns>
    /// The result of invoking the <paramref name="chunkSelector"/> on each chunk and concatenating the results.
    /// </returns>
    [ItemCanBeNull]
    [MustUseReturnValue]
    [NotNull]
    [Pure]
    public static TOutput[] ChunkSelect<TInput, TOutput>([ItemCanBeNull] [NotNull] this IReadOnlyList<TInput> readOnlyList, [NotNull] Func<IReadOnlyList<TInput>, IEnumerable<TOutput>> chunkSelector, int chunkSize)
    {
        Always.RequiresNotNull(readOnlyList, nameof(readOnlyList));
        Always.RequiresNotNull(chunkSelector, nameof(chunkSelector));
        Always.Requires<ArgumentOutOfRangeException>(chunkSize >= 0, nameof(chunkSize));

        // A chunkSize of 0 means no chunking: the selector runs once on the whole list and its
        // output is returned as is, with no check on its length.
        if (chunkSize == 0)
            return chunkSelector(readOnlyList).AsArray();

        var count = readOnlyList.Count;

        // Include the case where chunkSize is exactly equal to count.
        if (chunkSize >= count)
            return chunkSelector(readOnlyList).AsArray();

        // Results are written by source position, so each chunk's selector must return exactly one
        // item per input element; a shorter output leaves default slots and a longer one throws
        // IndexOutOfRangeException. For example, count 10 with chunkSize 4 gives chunks of 4, 4
        // and 2 elements starting at 0, 4 and 8.
        var resultArray = new TOutput[count];

        for (var chunkStartIndex = 0; chunkStartIndex < count; chunkStartIndex += chunkSize)
        {
            // The last chunk takes whatever is left, so 10 elements with chunkSize 4 end with a
            // chunk of 10 - 8 = 2 elements.
            var chunkElements = Math.Min(count - chunkStartIndex, chunkSize);
            // Each chunk is a fresh array, so the selector never sees the source list itself and
            // may keep or change its chunk without touching the source.
            var chunk = new TInput[chunkElements];
            for (var chunkIndex = 0; chunkIndex < chunkElements; chunkIndex++)
            {
                chunk[chunkIndex] = readOnlyList[chunkStartIndex + chunkIndex];
            }
            var partialResult = chunkSelector(chunk);
            var partialIndex = 0;
            foreach (var item in partialResult)
            {
                resultArray[chunkStartIndex + partialIndex] = item;
                partialIndex++;
            }
        }

        return resultArray;
    }

    /// <summary>
    /// Determines whether an object-reference is in a <see cref="IReadOnlyList{T}"/>.
    /// </summary>
    /// <param name="readOnlyList">The list.</param>
    /// <param name="item">The item.</param>
    /// <returns>
    /// <b>true</b> if the item is in the list, <b>false</b> if it is not.
    /// </returns>
    /// <exception cref="ArgumentException">The <paramref name="readOnlyList"/> contains <b>null</b> elements.
    /// </exception>
    [MustUseReturnValue]
    [Pure]
    public static bool ContainsReference<T>([ItemNotNull] [NotNull] this IReadOnlyList<T> readOnlyList, [CanBeNull] T item)
    {
        Always.RequiresAllNotNull(readOnlyList, nameof(readOnlyList));

        // Reference identity is used, so an overridden Equals on T does not apply.
        return readOnlyList.Any(arg => ReferenceEquals(arg, item));
    }

    /// <summary>
    /// Returns the index of the first element of a list to match a condition.
    /// </summary>
    /// <param name="readOnlyList">The list.</param>
    /// <param name="item">The sought item.</param>
    /// <returns>
    /// Index of the first element to match the condition, or <b>-1</b> if no element matches.
    /// </returns>
    /// <exception cref="ArgumentException">The <paramref name="readOnlyList"/> contains <b>null</b> elements.
    /// </exception>
    [MustUseReturnValue]
    [Pure]
    public static int IndexOfReference<T>([ItemNotNull] [NotNull] this IReadOnlyList<T> readOnlyList, [CanBeNull] T item)
    {
        Always.RequiresAllNotNull(readOnlyList, nameof(readOnlyList));

        // Reference identity is used, so an overridden Equals on T does not apply, and the first
        // matching position is returned.
        return readOnlyList.FindIndex(arg => ReferenceEquals(arg, item));
    }

    /// <summary>
    /// Selects whether to perform either the <paramref name="thenListActor"/> or the <paramref name="elseListActor"/> delegate, according to a condition.
    /// In contrast to <see cref="op_IfThenElseTwoArg{TSource,TResult}"/>,
    /// the delegates are applied on sub-lists built from the list, rather than on individual elements.
    /// </summary>
    /// <param name="readOnlyList">The list.</param>
    /// <param name="condition">The condition.</param>
    /// <param name="thenListActor">The "then" delegate applied to the sublist of elements satisfying the condition.</param>
    /// <param name="elseListActor">The "else" delegate applied to the sublist of elements not satisfying the condition.</param>
    public static void IfThenElse<TInput>([ItemNotNull] [NotNull] this IReadOnlyList<TInput> readOnlyList, [NotNull] Predicate<TInput> condition, [NotNull] Action<IReadOnlyList<TInput>> thenListActor, [NotNull] Action<IReadOnlyList<TInput>> elseListActor)
    {
        Always.RequiresAllNotNull(readOnlyList, nameof(readOnlyList));
        Always.RequiresNotNull(condition, nameof(condition));
        Always.RequiresNotNull(thenListActor, nameof(thenListActor));
        Always.RequiresNotNull(elseListActor, nameof(elseListActor));

        // The actions are wrapped as selectors that return their input, so the three-way split and
        // reordering stay in the generic overload and the output length always matches.
        var thenListSelector = new Func<IReadOnlyList<TInput>, IEnumerable<TInput>>(list =>
        {
            thenListActor(list);
            return list;
        });

        var elseListSelector = new Func<IReadOnlyList<TInput>, IEnumerable<TInput>>(list =>
        {
            elseListActor(list);
            return list;
        });

        readOnlyList.IfThenElse(condition, thenListSelector, elseListSelector);
    }

    /// <summary>
    /// Selects whether to perform either the <paramref name="thenListSelector"/> or the <paramref name="elseListSelector"/> delegate, according to a condition.
    /// In contrast to <see cref="op_IfThenElseTwoArg{TSource,TResult}"/>,
    /// the delegates are applied on sub-lists built from the list, rather than on individual elements.
    /// The outputs of the delegates are concatenated in the same order as was the order of the source elements
    /// they are related to.
    /// </summary>
    /// <param name="readOnlyList">The list.</param>
    /// <param name="condition">The condition.</param>
    /// <param name="thenListSelector">The "then" delegate applied to the sublist of elements satisfying the condition.</param>
    /// <param name="elseListSelector">The "else" delegate applied to the sublist of elements not satisfying the condition.</param>
    /// <returns>
    /// The <paramref name="thenListSelector"/> and <paramref name="elseListSelector"/> results concatenated
    /// in the same order as was the order of the source elements they are related to.
    /// </returns>
    [ItemCanBeNull]
    [NotNull]
    public static TOutput[] IfThenElse<TInput, TOutput>([ItemCanBeNull] [NotNull] this IReadOnlyList<TInput> readOnlyList, [NotNull] Predicate<TInput> condition, [NotNull] Func<IReadOnlyList<TInput>, IEnumerable<TOutput>> thenListSelector, [NotNull] Func<IReadOnlyList<TInput>, IEnumerable<TOutput>> elseListSelector)
    {
        Always.RequiresNotNull(readOnlyList, nameof(readOnlyList));
        Always.RequiresNotNull(condition, nameof(condition));
        Always.RequiresNotNull(thenListSelector, nameof(thenListSelector));
        Always.RequiresNotNull(elseListSelector, nameof(elseListSelector));

        var count = readOnlyList.Count;

        switch (count)
        {
            case 0:
                return Array.Empty<TOutput>();

            // A single element goes straight to the chosen selector as the whole source list, with
            // no sublist copy.
            case 1:
                if (condition(readOnlyList[0]))
                    return thenListSelector(readOnlyList).AsArray();
                return elseListSelector(readOnlyList).AsArray();

            default:
                var thenList = new List<TInput>();
                var thenIndices = new List<int>();
                var elseList = new List<TInput>();
                var elseIndices = new List<int>();

                for (var i = 0; i < count; i++)
                {
                    var item = readOnlyList[i];
                    if (condition(item))
                    {
                        thenList.Add(item);
                        thenIndices.Add(i);
                    }
                    else
                    {
                        elseList.Add(item);
                        elseIndices.Add(i);
                    }
                }

                var thenListCount = thenList.Count;
                var elseListCount = elseList.Count;

                // A selector is never called with an empty sublist; a null result is only ever
                // used in the branch that returns the other side.
                var thenResult = thenListCount == 0 ? null : thenListSelector(thenList);
                var elseResult = elseListCount == 0 ? null : elseListSelector(elseList);

                // When every element falls on one side, that selector's output is returned as is,
                // with no reordering or length check, so it may differ in length from the source.
                if (thenListCount == 0)
                    return elseResult.AsArray();

                if (elseListCount == 0)
                    return thenResult.AsArray();

                // With both branches non-empty, results are put back in source order through the
                // recorded indices, so each selector must return exactly as many items as the
                // sublist it got. For example, source [a, b, c] with b matching gives thenIndices
                // [1] and elseIndices [0, 2].
                var resultArray = new TOutput[count];

                var resultIndex = 0;
                foreach (var item in thenResult)
                {
                    resultArray[thenIndices[resultIndex]] = item;
                    resultIndex++;
                }

                resultIndex = 0;
                foreach (var item in elseResult)
                {
                    resultArray[elseIndices[resultIndex]] = item;
                    resultIndex++;
                }

                return resultArray;
        }
    }

    /// <summary>
    /// Finds the index of the last element of a list that satisfies a condition.
    /// </summary>
    /// <param name="readOnlyList">The list.</param>
    /// <param name="predicate">The predicate.</param>
    /// <returns>
    /// Index of the last element satisfying the condition, or <b>-1</b> if no element matches.
    /// </returns>
    [MustUseReturnValue]
    [Pure]
    public static int LastIndexOf<T>([ItemCanBeNull] [NotNull] this IReadOnlyList<T> readOnlyList, [NotNull] Func<T, bool> predicate)
    {
        Always.RequiresNotNull(readOnlyList, nameof(readOnlyList));
        Always.RequiresNotNull(predicate, nameof(predicate));

        // The index found in the reversed sequence is counted from the end and mapped back: with
        // count 5, reverse index 0 is source index 4, and reverse index 1 is source index 3.
        var reverseIndex = readOnlyList.Reverse().FindIndex(predicate);
        return reverseIndex >= 0 ? readOnlyList.Count - reverseIndex - 1 : -1;
    }

    /// <summary>
    /// Determines the index of the given object-reference in a <see cref="IReadOnlyList{T}"/> from the end.
    /// </summary>
    /// <param name="readOnlyList">The list.</param>
    /// <param name="item">The item.</param>
    /// <returns>
    /// The index where the item was found; <b>-1</b> if the item was not found.
    /// </returns>
    /// <exception cref="ArgumentException">The <paramref name="readOnlyList"/> contains <b>null</b> elements.
    /// </exception>
    [MustUseReturnValue]
    [Pure]
    public static int LastIndexOfReference<T>([ItemNotNull] [NotNull] this IReadOnlyList<T> readOnlyList, [CanBeNull] T item)
    {
        Always.RequiresAllNotNull(readOnlyList, nameof(readOnlyList));

        // Reference identity is used, so equal but distinct instances are not matched, and a null
        // item never matches because the list has no null elements.
        return readOnlyList.LastIndexOf(arg => ReferenceEquals(arg, item));
    }

    /// <summary>
    /// Identifies unique items (according to the default comparer) in the list, and applies a delegate on them.
    /// </summary>
    /// <param name="source">The source list.</param>
    /// <param name="listActor">The list actor.</param>
    /// <remarks>
    /// <para>
    /// This method can improve performance by optimizing the case of multiple equal items in the list,
    /// comparing their hash codes first and the objects only when hash codes are equal.
    /// Where possible, no delegate is allocated.
    /// </para>
    /// </remarks>
    public static void OptimizingApply<TSource>([ItemNotNull] [NotNull] this IReadOnlyList<TSource> source, [NotNull] Action<IReadOnlyList<TSource>> listActor)
    {
        Always.RequiresAllNotNull(source, nameof(source));
        Always.RequiresNotNull(listActor, nameof(listActor));

        source.OptimizingApply(listActor, EqualityComparer<TSource>.Default);
    }

    /// <summary>
    /// Identifies unique items (according to a given comparer) in the list, and applies a delegate on them.
    /// </summary>
    /// <param name="source">The source list.</param>
    /// <param name="listActor">The list actor.</param>
    /// <param name="comparer">The comparer.</param>
    /// <returns>
    /// <paramref name="source"/>, to allow for method chaining.
    /// </returns>
    /// <remarks>
    /// <para>
    /// This method can improve performance by optimizing the case of multiple equal items in the list,
    /// comparing their hash codes first and the objects only when hash codes are equal.
    /// Where possible, no delegate is allocated.
    /// </para>
    /// </remarks>
    [ItemNotNull]
    [NotNull]
    public static IReadOnlyList<TSource> OptimizingApply<TSource>([ItemNotNull] [NotNull] this IReadOnlyList<TSource> source, [NotNull] Action<IReadOnlyList<TSource>> listActor, [NotNull] IEqualityComparer<TSource> comparer)
    {
        Always.RequiresAllNotNull(source, nameof(source));
        Always.RequiresNotNull(listActor, nameof(listActor));
        Always.RequiresNotNull(comparer, nameof(comparer));

        // ReSharper disable once ConvertClosureToMethodGroup
        source.OptimizingForEach(list => listActor(list), comparer);
        // The source is returned unchanged so calls can be chained.
        return source;
    }

    /// <summary>
    /// Identifies unique items (according to a given comparer) in the list, and applies a delegate on them.
    /// The difference from the <see cref="OptimizingApply{TSource}(System.Collections.Generic.IReadOnlyList{TSource},System.Action{System.Collections.Generic.IReadOnlyList{TSource}},System.Collections.Generic.IEqualityComparer{TSource})"/>
    /// is that the input delegate does not return anything,
    /// and that the method itself does not return anything.
    /// </summary>
    /// <param name="source">The source list.</param>
    /// <param name="listActor">The list actor.</param>
    /// <param name="comparer">The comparer.</param>
    /// <remarks>
    /// <para>
    /// This method can improve performance by optimizing the case of multiple equal items in the list,
    /// comparing their hash codes first and the objects only when hash codes are equal.
    /// Where possible, no delegate is allocated.
    /// </para>
    /// </remarks>
    public static void OptimizingForEach<TSource>([ItemNotNull] [NotNull] this IReadOnlyList<TSource> source, [NotNull] Action<IReadOnlyList<TSource>> listActor, [NotNull] IEqualityComparer<TSource> comparer)
    {
        Always.RequiresAllNotNull(source, nameof(source));
        Always.RequiresNotNull(listActor, nameof(listActor));
        Always.RequiresNotNull(comparer, nameof(comparer));

        var count = source.Count;

        switch (count)
        {
            case 0:
                // An empty list never calls the action.
                return;

            case 1:
                // A single element cannot have duplicates, so the source itself is passed with no
                // copy.
                listActor(source);
                return;

            default:

                // Duplicates under the comparer are dropped before the action runs, so the action
                // gets each distinct element once. The HashSet does not promise any order, so the
                // action must not rely on the source order.
                var uniqueList = new HashSet<TSource>(source, comparer).ToList();
                listActor(uniqueList);
                break;
        }
    }

    /// <summary>
    /// Identifies unique items (according to the default comparer) in the list, and projects an array from their images under a selector function.
    /// </summary>
    /// <param name="source">List of values.</param>
    /// <param name="listSelector">An element projection function.</param>
    /// <returns>
    /// Array of the selected elements.
    /// </returns>
    /// <remarks>
    /// <para>
    /// This method can improve performance by optimizing the case of multiple equal items in the list,
    /// comparing their hash codes first and the objects only when hash codes are equal.
    /// Where possible, delegate is allocated only for unique items.
    /// </para>
    /// </remarks>
    [ItemCanBeNull]
    [NotNull]
    public static TResult[] OptimizingSelect<TSource, TResult>([ItemCanBeNull] [NotNull] this IReadOnlyList<TSource> source, [NotNull] Func<IReadOnlyList<TSource>, IEnumerable<TResult>> listSelector)
    {
        Always.RequiresNotNull(source, nameof(source));
        Always.RequiresNotNull(listSelector, nameof(listSelector));

        return source.OptimizingSelect(listSelector, EqualityComparer<TSource>.Default);
    }

    /// <summary>
    /// Identifies unique items (according to a given comparer) in the list, and projects an array from their images under a selector function.
    /// </summary>
    /// <param name="source">List of values.</param>
    /// <param name="listSelector">An element projection function.</param>
    /// <param name="comparer">The comparer.</param>
    /// <returns>
    /// Array of the selected elements.
    /// </returns>
    /// <remarks>
    /// <para>
    /// This method can improve performance by optimizing the case of multiple equal items in the list,
    /// comparing their hash codes first and the objects only when hash codes are equal.
    /// Where possible, delegate is allocated only for unique items.
    /// </para>
    /// </remarks>
    [ItemCanBeNull]
    [NotNull]
    public static TResult[] OptimizingSelect<TSource, TResult>([ItemCanBeNull] [NotNull] this IReadOnlyList<TSource> source, [NotNull] Func<IReadOnlyList<TSource>, IEnumerable<TResult>> listSelector, [NotNull] IEqualityComparer<TSource> comparer)
    {
        Always.RequiresNotNull(source, nameof(source));
        Always.RequiresNotNull(listSelector, nameof(listSelector));
        Always.RequiresNotNull(comparer, nameof(comparer));

        var count = source.Count;

        switch (count)
        {
            case 0:
                return Array.Empty<TResult>();

            case 1:
                // Single throws unless the selector returns exactly one item for a one-element
                // list.
                return new[]
                {
                    listSelector(source).Single()
                };

            default:
                // Map source elements to indices in the source list; key = source list element, value = list of indices to the source list elements.
                var sourceToIndicesDictionary = new Dictionary<TSource, List<int>>(comparer);

                for (var sourceIndex = 0; sourceIndex < count; sourceIndex++)
                {
                    var element = source[sourceIndex];
                    if (!sourceToIndicesDictionary.TryGetValue(element, out var indexList))
                    {
                        indexList = new List<int>();
                        sourceToIndicesDictionary.AddNew(element, indexList);
                    }
                    indexList.Add(sourceIndex);
                }

                // We need to convert the dictionary keys to list to establish order.
                var uniqueList = sourceToIndicesDictionary.Keys.ToList();
                // The result is copied right away, so a lazy selector output is read only once,
                // before results are spread back to the source positions.
                var uniqueResultList = listSelector(uniqueList).ToList(); // Any interfering modifications of sourceToIndicesDictionary here won't blow up due to this ToList().
                var resultArray = new TResult[count];

                for (var uniqueIndex = 0; uniqueIndex < uniqueList.Count; uniqueIndex++)
                {
                    var uniqueSourceElement = uniqueList[uniqueIndex];
                    var result = uniqueResultList[uniqueIndex];
                    // Each result is copied to every source position whose element is equal under
                    // the comparer; for example, source [x, y, x] gives unique [x, y], and result
                    // 0 fills positions 0 and 2.
                    foreach (var arrayIndex in sourceToIndicesDictionary[uniqueSourceElement])
                    {
                        resultArray[arrayIndex] = result;
                    }
                }

                return resultArray;
        }
    }

    /// <summary>
    /// Identifies unique items (according to the default comparer) in the source list, and projects an array from their images under a selector function.
    /// The <paramref name="selector"/> delegate will be invoked on each element exactly once.
    /// </summary>
    /// <param name="source">List of source values.</param>
    /// <param name="selector">A selector function.</param>
    [ItemCanBeNull]
    [NotNull]
    public static TResult[] OptimizingSelect<TSource, TResult>([ItemCanBeNull] [NotNull] this IReadOnlyList<TSource> source, [NotNull] Func<TSource, TResult> selector)
    {
        Always.RequiresNotNull(source, nameof(source));
        Always.RequiresNotNull(selector, nameof(selector));

        return source.OptimizingSelect(selector, EqualityComparer<TSource>.Default);
    }

    /// <summary>
    /// Identifies unique items (according to a given comparer) in a  list, projects an array from their images under a selector function.
    /// The <paramref name="selector"/> delegate will be invoked on each element exactly once.
    /// </summary>
    /// <param name="source">List of source values.</param>
    /// <param name="selector">A selector function.</param>
    /// <param name="comparer">The comparer.</param>
    [ItemCanBeNull]
    [NotNull]
    public static TResult[] OptimizingSelect<TSource, TResult>([ItemCanBeNull] [NotNull] this IReadOnlyList<TSource> source, [NotNull] Func<TSource, TResult> selector, [NotNull] IEqualityComparer<TSource> comparer)
    {
        Always.RequiresNotNull(source, nameof(source));
        Always.RequiresNotNull(selector, nameof(selector));
        Always.RequiresNotNull(comparer, nameof(comparer));

        var count = source.Count;

        switch (count)
        {
            case 0:
                return Array.Empty<TResult>();

            case 1:
                // A single element is projected directly, with no dictionary.
                return new[]
                {
                    selector(source[0])
                };

            default:
                var result = new TResult[count];
                // The first result for each distinct element is cached, so later equal elements
                // reuse it and the selector runs once per distinct element, not once per position.
                // A null element would be rejected as a key here.
                var dictionary = new Dictionary<TSource, TResult>(comparer);
                for (var i = 0; i < count; i++)
                {
                    var element = source[i];
                    if (!dictionary.TryGetValue(element, out var mappedResult))
                    {
                        mappedResult = selector(element);
                        dictionary.AddNew(element, mappedResult);
                    }
                    result[i] = mappedResult;
                }
                return result;
        }
    }

    /// <summary>
    /// Switches by expected value of a key selector applied on each list element.
    /// Calls given delegate on each element according to its key
    /// as if calling a C# 'switch' statement with the expected key values.
    /// </summary>
    /// <param name="readOnlyList">The list of elements.</param>
    /// <param name="keySelector">Function returning the key for each element.</param>
    /// <param name="outputActor">The output delegate applied on each distinct key and the list of elements 
    /// having that key.</param>
    public static void SwitchCase<TInput, TKey>([ItemNotNull] [NotNull] this IReadOnlyList<TInput> readOnlyList, [NotNull] Func<TInput, TKey> keySelector, [NotNull] Action<TKey, IReadOnlyList<TInput>> outputActor)
    {
        Always.RequiresAllNotNull(readOnlyList, nameof(readOnlyList));
        Always.RequiresNotNull(keySelector, nameof(keySelector));
        Always.RequiresNotNull(outputActor, nameof(outputActor));

        readOnlyList.SwitchCase(keySelector, EqualityComparer<TKey>.Default, outputActor);
    }

    /// <summary>
    /// Switches by expected value of a key selector applied on each list element.
    /// Calls given delegate on each element according to its key
    /// as if calling a C# 'switch' statement with the expected key values.
    /// </summary>
    /// <param name="readOnlyList">The list of elements.</param>
    /// <param name="keySelector">Function returning the key for each element.</param>
    /// <param name="outputSelector">The output delegate applied on each distinct key and the list of elements
    /// having that key.</param>
    /// <returns>The list of outputs, in the same order as the input list elements they correspond to.</returns>
    [ItemCanBeNull]
    [NotNull]
    public static TOutput[] SwitchCase<TInput, TOutput, TKey>([ItemCanBeNull] [NotNull] this IReadOnlyList<TInput> readOnlyList, [NotNull] Func<TInput, TKey> keySelector, [NotNull] Func<TKey, IReadOnlyList<TInput>, IEnumerable<TOutput>> outputSelector)
    {
        Always.RequiresNotNull(readOnlyList, nameof(readOnlyList));
        Always.RequiresNotNull(keySelector, nameof(keySelector));
        Always.RequiresNotNull(outputSelector, nameof(outputSelector));

        return readOnlyList.SwitchCase(keySelector, EqualityComparer<TKey>.Default, outputSelector);
    }

    /// <summary>
    /// Switches by expected value of a key selector applied on each list element, with a custom equality comparer.
    /// Calls given delegate on each element according to its key
    /// as if calling a C# 'switch' statement with the expected key values.
    /// </summary>
    /// <param name="readOnlyList">The list of elements.</param>
    /// <param name="keySelector">Function returning the key for each element.</param>
    /// <param name="keyComparer">The key comparer.</param>
    /// <param name="outputActor">The output delegate applied on each distinct key and the list of elements
    /// having that key.</param>
    public static void SwitchCase<TInput, TKey>([ItemNotNull] [NotNull] this IReadOnlyList<TInput> readOnlyList, [NotNull] Func<TInput, TKey> keySelector, [NotNull] IEqualityComparer<TKey> keyComparer, [NotNull] Action<TKey, IReadOnlyList<TInput>> outputActor)
    {
        Always.RequiresAllNotNull(readOnlyList, nameof(readOnlyList));
        Always.RequiresNotNull(keySelector, nameof(keySelector));
        Always.RequiresNotNull(keyComparer, nameof(keyComparer));
        Always.RequiresNotNull(outputActor, nameof(outputActor));

        readOnlyList.SwitchCase(keySelector, keyComparer, (key, list) =>
        {
            outputActor(key, list);
            return list;
        });
    }

    /// <summary>
    /// Switches by expected value of a key selector applied on each list element, with a custom equality comparer.
    /// Calls given delegate on each element according to its key
    /// as if calling a C# 'switch' statement with the expected key values.
    /// </summary>
    /// <param name="readOnlyList">The list of elements.</param>
    /// <param name="keySelector">Function returning the key for each element.</param>
    /// <param name="keyComparer">The key comparer.</param>
    /// <param name="outputSelector">The output delegate applied on each distinct key and the list of elements
    /// having that key.</param>
    /// <returns>The list of outputs, in the same order as the input list elements they correspond to.</returns>
    [ItemCanBeNull]
    [NotNull]
    public static TOutput[] SwitchCase<TInput, TOutput, TKey>([ItemCanBeNull] [NotNull] this IReadOnlyList<TInput> readOnlyList, [NotNull] Func<TInput, TKey> keySelector, [NotNull] IEqualityComparer<TKey> keyComparer, [NotNull] Func<TKey, IReadOnlyList<TInput>, IEnumerable<TOutput>> outputSelector)
    {
        Always.RequiresNotNull(readOnlyList, nameof(readOnlyList));
        Always.RequiresNotNull(keySelector, nameof(keySelector));
        Always.RequiresNotNull(keyComparer, nameof(keyComparer));
        Always.RequiresNotNull(outputSelector, nameof(outputSelector));

        var count = readOnlyList.Count;
        if (count == 0)
            return Array.Empty<TOutput>();

        if (count == 1)
        {
            var key = keySelector(readOnlyList[0]);
            // A one-element list passes the whole list as the group, so the output is returned
            // without any position mapping or length check.
            return outputSelector(key, readOnlyList).AsArray();
        }

        // Map keys to lists of elements.
        var elementGroupDictionary = new Dictionary<TKey, List<TInput>>(keyComparer);
        // Elements and their positions are grouped under the same key in the same pass, so the
        // n-th element of a group lines up with the n-th index of that group.
        var indicesGroupDictionary = new Dictionary<TKey, List<int>>(keyComparer);
        for (var i = 0; i < count; i++)
        {
            var item = readOnlyList[i];
            var key = keySelector(item);
            if (!elementGroupDictionary.TryGetValue(key, out var elementList))
            {
                elementList = new List<TInput>();
                elementGroupDictionary.AddNew(key, elementList);
            }
            elementList.Add(item);
            if (!indicesGroupDictionary.TryGetValue(key, out var indicesList))
            {
                indicesList = new List<int>();
                indicesGroupDictionary.AddNew(key, indicesList);
            }
            indicesList.Add(i);
        }

        // Map keys to outputs.
        var outputGroupDictionary = new Dictionary<TKey, IEnumerable<TOutput>>(keyComparer);
        foreach (var kvp in elementGroupDictionary)
        {
            var key = kvp.Key;
            // The selector runs once per distinct key, in the order keys were first seen, and its
            // output is read later, so a lazy output is enumerated only at that point.
            var output = outputSelector(key, kvp.Value);
            outputGroupDictionary.AddNew(key, output);
        }

        // Prepare the resulting array.
        var resultArray = new TOutput[count];
        foreach (var kvp in outputGroupDictionary)
        {
            var key = kvp.Key;
            var outputs = kvp.Value;
            List<int> indexList = null;
            var innerPosition = 0;
            foreach (var item in outputs)
            {
                // The index list is fetched only when a group yields output. Each group must
                // return no more items than it has elements, or indexing past the list throws;
                // returning fewer leaves default slots.
                indexList ??= indicesGroupDictionary[key];
                var position = indexList[innerPosition];
                resultArray[position] = item;
                innerPosition++;
            }
        }

        return resultArray;
    }

    /// <summary>
    /// Converts an <see cref="IReadOnlyList{T}"/> of objects to a dictionary of lists, each list containing indices of elements with
    /// the given <paramref name="keyComparer">comparer</paramref>.
    /// </summary>
    /// <param name="sourceList">The source list.</param>
    /// <param name="keySelector">The key selector.</param>
    /// <param name="keyComparer">The key comparer.</param>
    [BriviNex.BaseLib.Annotations.ElementsNotNull]
    [NotNull]
    public static Dictionary<TKey, List<int>> ToGroupIndexListDictionary<TSource, TKey>([ItemNotNull] [NotNull] this IReadOnlyList<TSource> sourceList, [NotNull] Func<TSource, TKey> keySelector, [NotNull] IEqualityComparer<TKey> keyComparer)
    {
        Always.RequiresAllNotNull(sourceList, nameof(sourceList));
        Always.RequiresNotNull(keySelector, nameof(keySelector));
        Always.RequiresNotNull(keyComparer, nameof(keyComparer));

        var sourceCount = sourceList.Count;

        // Capacity is sized for the worst case of every element having its own key, so the
        // dictionary never grows during the loop.
        var result = new Dictionary<TKey, List<int>>(sourceCount, keyComparer);

        for (var index = 0; index < sourceCount; index++)
        {
            var key = keySelector(sourceList[index]);
            if (!result.TryGetValue(key, out var groupIndexList))
            {
                groupIndexList = new List<int>();
                // Indices are added in ascending order, so each group's list is sorted by source
                // position.
                result[key] = groupIndexList;
            }

            groupIndexList.Add(index);
        }

        return result;
    }

    /// <summary>
    /// Creates and returns a string representation of the specified read-only-collection.
    /// </summary>
    /// <param name="readOnlyList">The read-only-list of elements to format.</param>
    /// <param name="formatProvider">The format provider to use when converting elements.</param>
    /// <param name="elementFormatter">The delegate to call when a single element is to be formatted.</param>
    /// <param name="arrayFormattingParameters">The array formatting parameters.</param>
    /// <returns>
    /// The string representation of the values in the specified list of elements.
    /// </returns>
    [NotNull]
    public static string ToString<T>([ItemCanBeNull] [NotNull] this IReadOnlyList<T> readOnlyList, [CanBeNull] IFormatProvider formatProvider, [NotNull] Func<object, IFormatProvider, string> elementFormatter, [NotNull] ArrayFormattingParameters arrayFormattingParameters)
    {
        Always.RequiresNotNull(readOnlyList, nameof(readOnlyList));
        Always.RequiresNotNull(elementFormatter, nameof(elementFormatter));
        Always.RequiresNotNull(arrayFormattingParameters, nameof(arrayFormattingParameters));

        return readOnlyList.ToString(formatProvider, elementFormatter, arrayFormattingParameters, "...", "{", "}");
    }

    /// <summary>
    /// Creates and returns a string representation of the specified read-only-collection.
    /// </summary>
    /// <param name="readOnlyList">The read-only-list of elements to format.</param>
    /// <param name="formatProvider">The format provider to use when converting elements.</param>
    /// <param name="elementFormatter">The delegate to call when a single element is to be formatted.</param>
    /// <param name="arrayFormattingParameters">The array formatting parameters.</param>
    /// <param name="ellipsis">The ellipsis.</param>
    /// <param name="dimensionPrefix">The dimension prefix.</param>
    /// <param name="dimensionPostfix">The dimension postfix.</param>
    /// <returns>
    /// The string representation of the values in the specified list of elements.
    /// </returns>
    [NotNull]
    public static string ToString<T>([ItemCanBeNull] [NotNull] this IReadOnlyList<T> readOnlyList, [CanBeNull] IFormatProvider formatProvider, [NotNull] Func<object, IFormatProvider, string> elementFormatter, [NotNull] ArrayFormattingParameters arrayFormattingParameters, [NotNull] string ellipsis, [NotNull] string dimensionPrefix, [NotNull] string dimensionPostfix)
    {
        Always.RequiresNotNull(readOnlyList, nameof(readOnlyList));
        Always.RequiresNotNull(elementFormatter, nameof(elementFormatter));
        Always.RequiresNotNull(arrayFormattingParameters, nameof(arrayFormattingParameters));
        Always.RequiresNotNull(ellipsis, nameof(ellipsis));
        Always.RequiresNotNull(dimensionPrefix, nameof(dimensionPrefix));
        Always.RequiresNotNull(dimensionPostfix, nameof(dimensionPostfix));

        var count = readOnlyList.Count;
        // An empty list gives an empty string, without the prefix and postfix.
        if (count == 0)
            return string.Empty;

        var stringBuilder = new StringBuilder();
        // The smaller of the two limits caps how many elements are printed. For example, with
        // limits 10 and 3, a five-element list shows three elements, then a separator and the
        // ellipsis.
        var elementMaximumCount = Math.Min(arrayFormattingParameters.MaximumSegmentElements, arrayFormattingParameters.MaximumTotalElements);

        stringBuilder.Append(dimensionPrefix);
        for (var index = 0; index < count; index++)
        {
            // The separator comes before every element after the first, including before the
            // ellipsis, so a cut-off list ends with a separator and then the ellipsis.
            if (index >= 1)
            {
                stringBuilder.Append(arrayFormattingParameters.ElementSeparator);
            }
            if (index >= elementMaximumCount)
            {
                stringBuilder.Append(ellipsis);
                break;
            }
            var element = readOnlyList[index];
            var elementString = elementFormatter(element, formatProvider);
            stringBuilder.Append(elementString);
        }
        stringBuilder.Append(dimensionPostfix);

        return stringBuilder.ToString();
    }

    /// <summary>
    /// Creates and returns a string representation of the specified read-only-collection, including number of elements.
    /// </summary>
    /// <param name="readOnlyList">The read-only-list of elements to format.</param>
    /// <param name="formatProvider">The format provider to use when converting elements.</param>
    /// <param name="arrayFormattingParameters">The array formatting parameters.</param>
    /// <returns>
    /// The string representation of the values in the specified list of elements.
    /// </returns>
    [NotNull]
    public static string ToStringWithCount<T>([ItemCanBeNull] [NotNull] this IReadOnlyList<T> readOnlyList, [CanBeNull] IFormatProvider formatProvider, [NotNull] ArrayFormattingParameters arrayFormattingParameters)
    {
        Always.RequiresNotNull(readOnlyList, nameof(readOnlyList));
        Always.RequiresNotNull(arrayFormattingParameters, nameof(arrayFormattingParameters));

        // The list count goes in square brackets before the formatted elements, e.g. "[3] {a, b,
        // c}" when the separator is ", ". A null element is formatted as an empty string.
        return string.Format(formatProvider, $"[{{0}}] {{1}}", readOnlyList.Count, readOnlyList.ToString(formatProvider, (o, _) => o?.FormatToString(formatProvider, arrayFormattingParameters) ?? string.Empty, arrayFormattingParameters));
    }

    #endregion
}
