using System;
using System.Collections;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using System.Runtime.InteropServices;
using JetBrains.Annotations;
using BriviNex.BaseLib.Collections.Extensions;
using BriviNex.BaseLib.Collections.Generic.Implementation;
using BriviNex.BaseLib.Collections.Generic.Utilities;
using BriviNex.BaseLib.Collections.Specialized;
using BriviNex.BaseLib.Diagnostics;
using BriviNex.BaseLib.Extensions.Internal;
using BriviNex.BaseLib.OperationModel;
using BriviNex.BaseLib.OperationModel.Generic;
using BriviNex.BaseLib.OperationModel.Generic.Internal;
using BriviNex.BaseLib.Threading;
using BriviNex.BaseLib.Threading.Extensions;
using BriviNex.BaseLib.Threading.Utilities;
using BriviNex.BaseLib.Timing;
using BriviNex.BaseLib.Utilities.Internal;

namespace BriviNex.BaseLib.Collections.Generic.Internal.Extensions
{
    /// <summary>
    /// Extension methods for <see cref="IEnumerable{T}"/> type.
    /// </summary>
    [ComVisible(false)]
    public static class IEnumerableExtension
    {
        /// <summary>
        /// Determines whether no element of the sequence is <b>null</b>.
        /// </summary>
        /// <param name="source">The source sequence.</param>
        /// <returns><b>true</b> if the sequence contains no <b>null</b> element, <b>false</b> otherwise.</returns>
        [MustUseReturnValue, Pure]
        public static bool AllNotNull<T>([NotNull] this IEnumerable<T> source)
        {
            Always.RequiresNotNull(source, "source");

            return source.All(element => element != null);
        }

        /// <summary>
        /// Adds boolean value to each element, indicating whether the element is the last element of <see cref="IEnumerable{T}"/> sequence.
        /// </summary>
        ///
        /// <param name="source">
        /// The source <see cref="IEnumerable{T}"/>.
        /// </param>
        ///
        /// <returns>
        /// A sequence of tuples [element, isLast] for each corresponding element of <paramref name="source"/>.
        /// </returns>
        [NotNull]
        public static IEnumerable<(T, bool)> AddIsLastIndicator<T>([NotNull] this IEnumerable<T> source)
        {
            // The argument check runs when AddIsLastIndicator is called. Enumeration is deferred
            // to the local iterator, so a null source fails at once, not on the first MoveNext.
            Always.RequiresNotNull(source, "source");

            return AddIsLastIndicatorIterator();

            // One element is always held back until the next one arrives, because only then is it
            // known not to be the last. An empty source yields nothing.
            IEnumerable<(T, bool)> AddIsLastIndicatorIterator()
            {
                using (IEnumerator<T> enumerator = source.GetEnumerator())
                {
                    bool hasElement = false;
                    T element = default;
                    while (enumerator.MoveNext())
                    {
                        if (hasElement)
                            yield return (element, false);
                        element = enumerator.Current;
                        hasElement = true;
                    }
                    if (hasElement)
                        yield return (element, true);
                }
            }
        }

        /// <summary>
        /// Returns <c>true</c> if all of the elements of the specified <see cref="IEnumerable{T}"/> sequence are disjoint, otherwise <c>false</c>.
        /// </summary>
        ///
        /// <param name="source">
        /// The source <see cref="IEnumerable{T}"/> whose elements are to be tested for uniqueness.
        /// </param>
        ///
        /// <returns>
        /// <c>true</c> if all of the elements of the specified <see cref="IEnumerable{T}"/> sequence are disjoint, otherwise <c>false</c>.
        /// </returns>
        [MustUseReturnValue]
        [Pure]
        public static bool AllAreDistinct<T>([NotNull] this IEnumerable<T> source)
        {
            Always.RequiresNotNull(source, "source");

            // The HashSet uses the default equality comparer, and the loop stops at the first
            // duplicate without reading the rest.
            HashSet<T> hashSet = new HashSet<T>();
            foreach (T element in source)
            {
                if (!hashSet.Add(element))
                    return false;
            }
            return true;
        }

        /// <summary>
        /// Returns <c>true</c> if all of the elements of the specified <see cref="IEnumerable{T}"/> sequence
        /// are not <c>null</c>, otherwise <c>false</c>.
        /// </summary>
        ///
        /// <param name="source">
        /// The source <see cref="IEnumerable{T}"/>.
        /// </param>
        ///
        /// <returns>
        /// <c>true</c> if all of the elements of the specified <see cref="IEnumerable{T}"/> sequence
        /// are not <c>null</c>, otherwise <c>false</c>.
        /// </returns>
        [MustUseReturnValue]
        [Pure]
        public static bool AllAreNotNull<T>([NotNull] this IEnumerable<T> source)
        {
            Always.RequiresNotNull(source, "source");

            return source.All(element => element != null);
        }

        /// <summary>
        /// Returns a new <see cref="IEnumerable{T}"/> whose elements are copied from the input collection, with
        /// an element passed in parameter appended at the end.
        /// </summary>
        ///
        /// <param name="source">
        /// The source <see cref="IEnumerable{T}" />.
        /// </param>
        /// <param name="element">
        /// The element to append.
        /// </param>
        ///
        /// <returns>
        /// A new <see cref="IEnumerable{T}"/> whose elements are copied from the input collection, with
        /// an element passed in parameter appended at the end.
        /// </returns>
        [NotNull]
        public static IEnumerable<T> AppendOne<T>([NotNull] this IEnumerable<T> source, T element)
        {
            Always.RequiresNotNull(source, "source");

            return source.Concat(EnumerableUtilities.One(element));
        }

        /// <summary>
        /// <para>
        /// Either returns a new <see cref="IEnumerable{T}" /> whose elements are copied from the input collection,
        /// with an element passed in parameter appended at the end; or returns the input collection itself unmodified.
        /// </para>
        /// <para>
        /// Appending the element only happens if the specified condition is <c>true</c>.
        /// </para>
        /// <para>
        /// The element is produced by a function that is evaluated at the time when appending occurs, and
        /// not enumeration time.
        /// </para>
        /// </summary>
        ///
        /// <param name="source">
        /// The source <see cref="IEnumerable{T}" />.
        /// </param>
        /// <param name="condition">
        /// The condition, which when <c>false</c> causes the appending to be skipped.
        /// </param>
        /// <param name="elementFunction">
        /// The function to evaluate in order to get the element to append. This only happens if the condition is <c>true</c>.
        /// </param>
        ///
        /// <returns>
        /// A new <see cref="IEnumerable{T}"/> whose elements are copied from the input collection, with
        /// an element passed in parameter appended at the end; or the input collection itself unmodified.
        /// </returns>
        [NotNull]
        public static IEnumerable<T> AppendOneIf<T>([NotNull] this IEnumerable<T> source, bool condition, [NotNull] Func<T> elementFunction)
        {
            Always.RequiresNotNull(source, "source");
            Always.RequiresNotNull(elementFunction, "elementFunction");

            if (!condition)
                return source;
            return source.AppendOne(elementFunction());
        }

        /// <summary>
        /// <para>
        /// Either returns a new <see cref="IEnumerable{T}" /> whose elements are copied from the input collection,
        /// with an element passed in parameter appended at the end; or returns the input collection itself unmodified.
        /// </para>
        /// <para>
        /// Appending the element only happens if the specified condition is <c>true</c>.
        /// </para>
        /// </summary>
        ///
        /// <param name="source">
        /// The source <see cref="IEnumerable{T}" />.
        /// </param>
        /// <param name="condition">
        /// The condition, which when <c>false</c> causes the appending to be skipped.
        /// </param>
        /// <param name="element">
        /// The element to append. This only happens if the condition is <c>true</c>.
        /// </param>
        ///
        /// <returns>
        /// A new <see cref="IEnumerable{T}" /> whose elements are copied from the input collection, with
        /// an element passed in parameter appended at the end; or returns the input collection itself unmodified.
        /// </returns>
        [NotNull]
        public static IEnumerable<T> AppendOneIf<T>([NotNull] this IEnumerable<T> source, bool condition, [CanBeNull] T element)
        {
            Always.RequiresNotNull(source, "source");

            if (!condition)
                return source;
            return source.AppendOne(element);
        }

        /// <summary>
        /// Returns result of applying a specified action on each element of the input collection, as an
        /// <see cref="IEnumerable{T}"/> sequence.
        /// </summary>
        ///
        /// <param name="source">
        /// The <see cref="IEnumerable{T}"/> sequence, whose elements to apply the action to.
        /// </param>
        /// <param name="action">
        /// The action to apply.
        /// </param>
        ///
        /// <returns>
        /// The result of applying a specified action on each element of the input collection, as an
        /// <see cref="IEnumerable{T}"/> sequence.
        /// </returns>
        [NotNull]
        public static IEnumerable<TSource> Apply<TSource>([NotNull] this IEnumerable<TSource> source, [NotNull] Action<TSource> action)
        {
            // Apply is itself an iterator method, so these checks run only when enumeration
            // starts, not at the call. Each enumeration runs the action again for every element.
            Always.RequiresNotNull(source, "source");
            Always.RequiresNotNull(action, "action");

            foreach (TSource element in source)
                yield return action.Apply(element);
        }

        /// <summary>
        /// Returns input sequence as an array.
        /// If the input sequence is already an array instance, it is simply cast back.
        /// </summary>
        ///
        /// <param name="source">
        /// The input sequence.
        /// </param>
        ///
        /// <returns>
        /// The input sequence as an array.
        /// </returns>
        [ItemCanBeNull]
        [NotNull]
        public static TSource[] AsArray<TSource>([NotNull] this IEnumerable<TSource> source)
        {
            Always.RequiresNotNull(source, "source");

            return source as TSource[] ?? source.ToArray();
        }

        /// <summary>
        /// Returns input sequence as an <see cref="IReadOnlyList{TSource}"/> instance.
        /// If the input sequence is already an <see cref="IReadOnlyList{TSource}"/> instance, it is simply cast back.
        /// </summary>
        ///
        /// <param name="source">
        /// The input sequence to return <see cref="IReadOnlyList{TSource}"/> instance from.
        /// </param>
        ///
        /// <returns>
        /// The input sequence as an <see cref="IReadOnlyList{TSource}"/> instance.
        /// </returns>
        [ItemCanBeNull]
        [NotNull]
        public static IReadOnlyList<TSource> AsIReadOnlyList<TSource>([NotNull] this IEnumerable<TSource> source)
        {
            Always.RequiresNotNull(source, "source");

            return source as IReadOnlyList<TSource> ?? source.ToList();
        }

        /// <summary>
        /// Returns a Boolean value determining whether or not the source sequence can be cast to the specified result type.
        /// </summary>
        /// <param name="source">The source sequence.</param>
        /// <param name="resultType">The result type.</param>
        /// <returns><c>true</c> if the source sequence can be cast to the specified result type, otherwise <c>false</c>.</returns>
        public static bool CanCast<TSource>([NotNull] this IEnumerable<TSource> source, [NotNull] Type resultType)
        {
            Always.RequiresNotNull(source, "source");
            Always.RequiresNotNull(resultType, "resultType");

            // resultType must be TSource itself or a subclass of it. A wider type is rejected
            // before any element is read.
            if (!resultType.IsSameOrSubclassOf(typeof(TSource)))
                return false;
            // A null element counts as castable. Every other element's runtime type must be
            // resultType or derived from it.
            return source.All(element => element == null || element.GetType().IsSameOrSubclassOf(resultType));
        }

        /// <summary>
        /// Splits the sequence into chunks of the specified size; or, when the chunk size is zero, returns the
        /// whole sequence as a single chunk.
        /// </summary>
        /// <param name="source">The source sequence.</param>
        /// <param name="chunkSize">The maximum size of each chunk, or zero for no chunking.</param>
        /// <returns>A sequence of chunks.</returns>
        [NotNull]
        public static IEnumerable<IEnumerable<T>> ChunkOrKeep<T>([NotNull] this IEnumerable<T> source, int chunkSize)
        {
            Always.RequiresNotNull(source, "source");
            Always.Requires<ArgumentOutOfRangeException>(chunkSize >= 0, "chunkSize");

            IEnumerable<IEnumerable<T>> result;
            // Chunk produces arrays of at most chunkSize elements. A size of 0 returns the
            // untouched source as the single chunk, without copying it.
            if (chunkSize != 0)
            {
                result = Chunk(source, chunkSize);
                return result;
            }
            result = new One<IEnumerable<T>>(source);
            return result;
        }

        /// <summary>
        /// Returns null when there are no exceptions, the exception itself when there is one, or an aggregate exception.
        /// </summary>
        [CanBeNull]
        public static Exception NoneOrSingleOrAggregate([NotNull] this IEnumerable<Exception> exceptions) =>
            BriviNex.BaseLib.Utilities.Internal.ExceptionUtilities.NoneOrSingleOrAggregate(exceptions);

        /// <summary>
        /// Returns the exception when there is one, or an aggregate exception.
        /// </summary>
        [NotNull]
        public static Exception SingleOrAggregate([NotNull] this IEnumerable<Exception> exceptions) =>
            BriviNex.BaseLib.Utilities.Internal.ExceptionUtilities.SingleOrAggregate(exceptions);

        /// <summary>
        /// Splits the sequence into arrays of at most the specified size (as Enumerable.Chunk, which net48 lacks).
        /// </summary>
        /// <param name="source">The source sequence.</param>
        /// <param name="size">The maximum size of each chunk; must be positive.</param>
        /// <returns>A sequence of chunks; the last one can be shorter.</returns>
        [NotNull, ItemNotNull]
        public static IEnumerable<T[]> Chunk<T>([NotNull] this IEnumerable<T> source, int size)
        {
            Always.RequiresNotNull(source, "source");
            Always.Requires<ArgumentOutOfRangeException>(size > 0, "size");
            return ChunkIterator(source, size);

            static IEnumerable<T[]> ChunkIterator(IEnumerable<T> sequence, int chunkSize)
            {
                // The list grows as needed, so a huge size (such as int.MaxValue for "no limit") allocates nothing up front.
                var chunk = new List<T>();
                foreach (T element in sequence)
                {
                    chunk.Add(element);
                    if (chunk.Count == chunkSize)
                    {
                        yield return chunk.ToArray();
                        chunk.Clear();
                    }
                }
                if (chunk.Count != 0)
                    yield return chunk.ToArray();
            }
        }

        /// <summary>
        /// Determines if the sequence contains (by reference) the element.
        /// </summary>
        ///
        /// <param name="source">
        /// The sequence.
        /// </param>
        /// <param name="value">
        /// The element.
        /// </param>
        ///
        /// <returns>
        /// <c>True</c> if the sequence contains the element, compared by reference. Otherwise, <c>false</c>.
        /// </returns>
        [MustUseReturnValue]
        [Pure]
        public static bool ContainsReference<T>([NotNull] this IEnumerable<T> source, [CanBeNull] T value)
        {
            Always.RequiresNotNull(source, "source");

            // Cannot use LINQ .Contains(), because it uses EqualityComparer<T>.Default, which might not
            // be reference comparison.
            return source.Any(one => ReferenceEquals(one, value));
        }

        /// <summary>
        /// Wraps the specified sequence with a keyboard-controlled (lazy) enumerator so that
        /// advancing to next element only continues if the user presses a key.
        /// </summary>
        /// <param name="source">The source sequence.</param>
        /// <returns>
        /// The source sequence wrapped with a keyboard-controlled (lazy) enumerator so that
        /// advancing to next element only continues if the user presses a key.
        /// </returns>
        [NotNull]
        public static IEnumerable<TSource> ControlByKeyboard<TSource>([NotNull] this IEnumerable<TSource> source)
        {
            Always.RequiresNotNull(source, "source");

            // A new keyboard-controlled enumerator over a fresh source enumerator is created for
            // each enumeration.
            return new EnumeratorCreatorEnumerable<TSource>(
                () => new KeyboardControlledEnumerator<TSource>(source.GetEnumerator()));
        }

        /// <summary>
        /// Returns the source sequence with the element at the specified zero-based index repeated once.
        /// </summary>
        /// <param name="source">The source sequence.</param>
        /// <param name="index">The zero-based index of the element to duplicate.</param>
        /// <returns>The source sequence with the specified element duplicated.</returns>
        [NotNull]
        public static IEnumerable<TSource> DuplicateAt<TSource>([NotNull] this IEnumerable<TSource> source, int index)
        {
            Always.RequiresNotNull(source, "source");
            Always.Requires<ArgumentOutOfRangeException>(index >= 0, "index");

            // Argument checks run at the call, while the range check for the end of the sequence
            // can run only after the whole source is enumerated.
            return DuplicateAtIterator();

            IEnumerable<TSource> DuplicateAtIterator()
            {
                // index of the element being enumerated
                int i = 0;

                foreach (TSource element in source)
                {
                    yield return element;
                    if (i == index)
                        yield return element;
                    i++;
                }

                // If index is at or past the number of elements, the error comes only after every
                // element has already been yielded.
                if (i <= index)
                    throw new ArgumentOutOfRangeException("index", index, "Attempt to duplicate an element beyond the end of sequence.");
            }
        }

        /// <summary>
        /// <para>
        /// Elides (or 'ellipts') a rendering of an <see cref="IEnumerable{T}"/> sequence by serving at most
        /// <paramref name="maximumInputCount"/> elements, and if that number is exceeded, serving an extra ellipsis element.
        /// </para>
        /// <para>
        /// No more elements are taken from the source sequence than necessary to call the <see cref="IEnumerator.MoveNext"/> method
        /// <paramref name="maximumInputCount"/> + 1 times.
        /// </para>
        /// </summary>
        /// <typeparam name="T">The type of elements.</typeparam>
        /// <param name="input">The source sequence</param>
        /// <param name="maximumInputCount">The number of elements to serve from the source sequence before the ellipsis.</param>
        /// <param name="ellipsis">The element to represent the beginning of the elision.</param>
        /// <returns>
        /// A sequence of elements from the source sequence, with at the most one representing the beginning of the elision.
        /// </returns>
        [NotNull]
        public static IEnumerable<T> Ellipt<T>([NotNull] this IEnumerable<T> input, int maximumInputCount, [CanBeNull] T ellipsis)
        {
            // Because of the yield statements, these checks run only when enumeration begins.
            Always.RequiresNotNull(input, "input");
            Always.Requires<ArgumentOutOfRangeException>(maximumInputCount >= 0, "maximumInputCount");

            int taken = 0;

            foreach (T element in input)
            {
                taken++;
                // With maximumInputCount 2, the input a,b,c,d gives a,b,ellipsis, and a,b gives
                // a,b with no ellipsis. With 0, any non-empty input gives only the ellipsis.
                if (taken > maximumInputCount)
                {
                    yield return ellipsis;
                    // avoid calling MoveNext()
                    // in effect, cut the sequence here; there might or might not be more elements
                    break;
                }
                yield return element;
            }
        }

        /// <summary>
        /// Returns the specified sequence, ending the iteration after a specified timeout.
        /// </summary>
        /// <param name="items">The sequence to return.</param>
        /// <param name="timing">The timing instance to use.</param>
        /// <param name="millisecondsTimeout">The timeout in milliseconds (using <see cref="System.Threading.Timeout.Infinite"/> is a valid value).</param>
        /// <returns>The specified sequence, ending iteration after a specified timeout.</returns>
        [NotNull]
        public static IEnumerable<T> EndAfter<T>([NotNull] this IEnumerable<T> items, [NotNull] ITiming timing, int millisecondsTimeout)
        {
            Always.RequiresNotNull(items, "items");
            Always.RequiresNotNull(timing, "timing");
            Always.Requires<ArgumentOutOfRangeException>(millisecondsTimeout >= -1, "millisecondsTimeout");

            // A timeout of -1 means no limit, so the sequence is returned unwrapped. A timeout of
            // 0 yields no elements if the interval already counts as over on the first check.
            if (millisecondsTimeout >= 0)
            {
                return new EndAfterEnumerable<T>(items, timing, millisecondsTimeout);
            }
            return items;
        }

        /// <summary>
        /// <para>
        /// Returns a new <see cref="IEnumerable{T}"/> whose elements are copied from the input collection,
        /// while excluding elements with certain value.
        /// </para>
        /// <para>
        /// The elements are compared using the <see cref="object.Equals(object, object)"/> method.
        /// </para>
        /// </summary>
        ///
        /// <param name="items">
        /// The source sequence.
        /// </param>
        /// <param name="value">
        /// The value of the elements that will be excluded from the sequence.
        /// </param>
        ///
        /// <returns>
        /// A new <see cref="IEnumerable{T}"/> whose elements are copied from the input collection, while elements
        /// equal to <paramref name="value"/> are left out.
        /// </returns>
        [NotNull]
        public static IEnumerable<T> Exclude<T>([NotNull] this IEnumerable<T> items, [CanBeNull] T value)
        {
            Always.RequiresNotNull(items, "items");

            return items.Where(item => !object.Equals(item, value));
        }

        /// <summary>
        /// Searches for an element that matches the conditions defined by the specified <paramref name="predicate"/>
        /// function, and returns the zero-based index of the first occurrence within the entire sequence.
        /// </summary>
        /// <param name="items">The sequence.</param>
        /// <param name="predicate">The conditions the element must meet.</param>
        /// <returns>
        /// <para>
        /// The zero-based index of the first occurrence of an element that matches the conditions defined
        /// by <paramref name="predicate"/>, if found; -1 otherwise.
        /// </para>
        /// </returns>
        public static int FindIndex<T>([NotNull] this IEnumerable<T> items, [NotNull] Func<T, bool> predicate)
        {
            Always.RequiresNotNull(items, "items");
            Always.RequiresNotNull(predicate, "predicate");

            int index = 0;
            foreach (T item in items)
            {
                if (predicate(item))
                    return index;
                index++;
            }
            return -1;
        }

        /// <summary>
        /// Searches for an element that matches the conditions defined by the specified <paramref name="predicate"/>
        /// function, and returns the zero-based index of the first occurrence within the entire sequence,
        /// or the count of elements in the sequence.
        /// </summary>
        /// <param name="items">The sequence.</param>
        /// <param name="predicate">The conditions the element must meet.</param>
        /// <returns>
        /// Zero-based index of the first occurrence of an element that matches the conditions defined by
        /// <paramref name="predicate" />, if found, or the count of elements in the sequence.
        /// </returns>
        public static int FindIndexOrCount<T>([NotNull] this IEnumerable<T> items, [NotNull] Func<T, bool> predicate)
        {
            Always.RequiresNotNull(items, "items");
            Always.RequiresNotNull(predicate, "predicate");

            int index = 0;
            foreach (T item in items)
            {
                if (predicate(item))
                    return index;
                index++;
            }
            return index;
        }

        /// <summary>
        /// Returns the first element of a sequence that is not <see langword="null"/> (Nothing in Visual Basic).
        /// </summary>
        /// <typeparam name="TSource">The type of elements in the sequence.</typeparam>
        /// <param name="source">The sequence to return the first element of.</param>
        /// <returns>The first element of the sequence that is not <see langword="null"/> (Nothing in Visual Basic).</returns>
        /// <remarks>
        /// <para>
        /// This method requires that there is at least one element in <paramref name="source"/> that is not <see langword="null"/>
        /// (Nothing in Visual Basic).
        /// </para>
        /// </remarks>
        [NotNull]
        public static TSource FirstNotNull<TSource>([NotNull] this IEnumerable<TSource> source)
        {
            Always.RequiresNotNull(source, "source");

            return source.First(item => item != null);
        }

        /// <summary>
        /// Returns the first element of a sequence that is not <see langword="null"/> (Nothing in Visual Basic),
        /// or else returns a default value.
        /// </summary>
        /// <param name="source">The sequence to return the first element of.</param>
        /// <returns><see langword="null"/> (Nothing in Visual Basic) if there is no element in <paramref name="source"/>
        /// that is not <see langword="null"/> (Nothing in Visual Basic); otherwise, the first element in
        /// <paramref name="source"/> that is not <see langword="null"/> (Nothing in Visual Basic).</returns>
        [NotNull]
        public static TSource FirstNotNullOrDefault<TSource>([NotNull] this IEnumerable<TSource> source)
        {
            Always.RequiresNotNull(source, "source");

            return source.FirstOrDefault(item => item != null);
        }

        /// <summary>
        /// Performs a specified action on each element from a sequence.
        /// </summary>
        /// <param name="source">
        /// The source sequence.
        /// </param>
        /// <param name="action">
        /// The action to perform on each element of the source sequence.
        /// </param>
        public static void ForAll<TSource>([NotNull] this IEnumerable<TSource> source, [NotNull] Action<TSource> action)
        {
            Always.RequiresNotNull(source, "source");
            Always.RequiresNotNull(action, "action");

            foreach (TSource element in source)
                action(element);
        }

        /// <summary>
        /// Performs a specified action on each element and its index from a sequence.
        /// </summary>
        /// <param name="source">
        /// The source sequence.
        /// </param>
        /// <param name="action">
        /// The action to perform on each element of the source sequence, with additional index argument.
        /// </param>
        public static void ForAll<TSource>([NotNull] this IEnumerable<TSource> source, [NotNull] Action<int, TSource> action)
        {
            Always.RequiresNotNull(source, "source");
            Always.RequiresNotNull(action, "action");

            int index = 0;
            foreach (TSource element in source)
                action(index++, element);
        }

        /// <summary>
        /// Groups the elements of a sequence into chunks that have certain maximum size,
        /// according to a specified key selector function, and comparing keys by using the default comparer for the type
        /// of the key.
        /// </summary>
        ///
        /// <param name="source">
        /// The source sequence whose elements to group into chunks.
        /// </param>
        /// <param name="keySelector">
        /// A function to extract the key for each element.
        /// </param>
        /// <param name="keyChunkSize">
        /// Maximal count of elements with equal key, in each chunk.
        /// </param>
        ///
        /// <returns>
        /// An <see cref="IEnumerable{T}" /> sequence whose elements are chunks of the input sequence, grouped
        /// by the subsequent elements having the same key being inside the same chunk.
        /// </returns>
        [NotNull]
        public static IEnumerable<IEnumerable<TSource>> GroupChunk<TSource, TKey>([NotNull] this IEnumerable<TSource> source,
            [NotNull] Func<TSource, TKey> keySelector, int keyChunkSize)
        {
            Always.RequiresNotNull(source, "source");
            Always.RequiresNotNull(keySelector, "keySelector");
            Always.Requires(keyChunkSize >= 0, "keyChunkSize");

            return GroupChunk(source, keySelector, keyChunkSize, (IEqualityComparer<TKey>)EqualityComparer<TKey>.Default);
        }

        /// <summary>
        /// Groups the elements of a sequence into chunks that have certain maximum size,
        /// according to a specified key selector function, and compares keys by using a specified comparer.
        /// </summary>
        ///
        /// <param name="source">
        /// The source sequence whose elements to group into chunks.
        /// </param>
        /// <param name="keySelector">
        /// A function to extract the key for each element.
        /// </param>
        /// <param name="keyChunkSize">
        /// Maximal count of elements with equal key, in each chunk.
        /// </param>
        /// <param name="keyComparer">
        /// An <see cref="IEqualityComparer{T}" /> to compare keys with.
        /// </param>
        ///
        /// <returns>
        /// An <see cref="IEnumerable{T}" /> sequence whose elements are chunks of the input sequence, grouped
        /// by the subsequent elements having the same key being inside the same chunk.
        /// </returns>
        [NotNull]
        public static IEnumerable<IEnumerable<TSource>> GroupChunk<TSource, TKey>([NotNull] this IEnumerable<TSource> source,
            [NotNull] Func<TSource, TKey> keySelector, int keyChunkSize, [NotNull] IEqualityComparer<TKey> keyComparer)
        {
            Always.RequiresNotNull(source, "source");
            Always.RequiresNotNull(keySelector, "keySelector");
            Always.Requires(keyChunkSize >= 0, "keyChunkSize");
            Always.RequiresNotNull(keyComparer, "keyComparer");

            return GroupChunk(source, keySelector, keyChunkSize, (Func<TKey, int>)null, keyComparer);
        }

        /// <summary>
        /// Groups the elements of a sequence into chunks that have certain maximum size,
        /// according to a specified key selector function, and comparing keys by using a specified comparer.
        /// </summary>
        ///
        /// <param name="source">
        /// The source sequence whose elements to group into chunks.
        /// </param>
        /// <param name="keySelector">
        /// A function to extract the key for each element.
        /// </param>
        /// <param name="keyChunkSize">
        /// Maximal default count of elements with equal key, in each chunk.
        /// </param>
        /// <param name="keyChunkSizeFunction">
        /// A function to override maximal count of elements with equal key, in each chunk.
        /// </param>
        /// <param name="keyComparer">
        /// An <see cref="IEqualityComparer{T}" /> to compare keys with.
        /// </param>
        ///
        /// <returns>
        /// An <see cref="IEnumerable{T}" /> sequence whose elements are chunks of the input sequence, grouped
        /// by the subsequent elements having the same key being inside the same chunk.
        /// </returns>
        [NotNull]
        public static IEnumerable<IEnumerable<TSource>> GroupChunk<TSource, TKey>([ItemCanBeNull] [NotNull] this IEnumerable<TSource> source,
            [NotNull] Func<TSource, TKey> keySelector, int keyChunkSize, [CanBeNull] Func<TKey, int> keyChunkSizeFunction,
            [NotNull] IEqualityComparer<TKey> keyComparer)
        {
            Always.RequiresNotNull(source, "source");
            Always.RequiresNotNull(keySelector, "keySelector");
            Always.Requires(keyChunkSize >= 0, "keyChunkSize");
            Always.RequiresNotNull(keyComparer, "keyComparer");

            // With a size of 0 and no size function there is no limit, so the whole source is
            // returned as one lazy chunk.
            if (keyChunkSize != 0 || keyChunkSizeFunction != null)
                return source.InternalTrueGroupChunk(keySelector, keyChunkSize, keyChunkSizeFunction, keyComparer);
            return new One<IEnumerable<TSource>>(source);
        }

        /// <summary>
        /// Processes chunks that have certain maximum size, according to a specified key selector function,
        /// and comparing keys by using the default comparer for the type of the key.
        /// </summary>
        ///
        /// <param name="source">
        /// The source sequence whose elements to group into chunks for processing.
        /// </param>
        /// <param name="keySelector">
        /// A function to extract the key for each element.
        /// </param>
        /// <param name="chunkProcessor">
        /// An <see cref="Action{T}" /> to perform on each chunk.
        /// </param>
        /// <param name="keyChunkSize">
        /// Maximal count of elements with equal key, in each chunk.
        /// </param>
        public static void GroupChunkProcess<TInput, TKey>([NotNull] this IEnumerable<TInput> source,
            [NotNull] Func<TInput, TKey> keySelector, [NotNull] Action<IEnumerable<TInput>> chunkProcessor, int keyChunkSize)
        {
            Always.RequiresNotNull(source, "source");
            Always.RequiresNotNull(keySelector, "keySelector");
            Always.RequiresNotNull(chunkProcessor, "chunkProcessor");
            Always.Requires(keyChunkSize >= 0, "keyChunkSize");

            GroupChunk(source, keySelector, keyChunkSize, (IEqualityComparer<TKey>)EqualityComparer<TKey>.Default).ForAll(chunkProcessor);
        }

        /// <summary>
        /// <para>
        /// Groups the elements of a sequence into chunks that have certain maximum size,
        /// according to a specified key selector function, and comparing keys by using the default comparer for the type
        /// of the key.
        /// </para>
        /// <para>
        /// Projects each chunk using a chunk selector function, and flattens the results.
        /// </para>
        /// </summary>
        ///
        /// <param name="source">
        /// The source sequence, whose elements to group into chunks.
        /// </param>
        /// <param name="keySelector">
        /// A function to extract the key for each element.
        /// </param>
        /// <param name="chunkSelector">
        /// A function to return the chunk-specific result values as a function of a collection of corresponding source elements.
        /// </param>
        /// <param name="keyChunkSize">
        /// Maximal count of elements with equal key, in each chunk.
        /// </param>
        ///
        /// <returns>
        /// An <see cref="IEnumerable{T}" /> sequence of the results of <paramref name="chunkSelector"/> applied to the chunks
        /// of the input sequence.
        /// </returns>
        [NotNull]
        public static IEnumerable<TOutput> GroupChunkSelect<TInput, TKey, TOutput>([NotNull] this IEnumerable<TInput> source,
            [NotNull] Func<TInput, TKey> keySelector, [NotNull] Func<IEnumerable<TInput>, IEnumerable<TOutput>> chunkSelector,
            int keyChunkSize)
        {
            Always.RequiresNotNull(source, "source");
            Always.RequiresNotNull(keySelector, "keySelector");
            Always.RequiresNotNull(chunkSelector, "chunkSelector");
            Always.Requires(keyChunkSize >= 0, "keyChunkSize");

            return GroupChunk(source, keySelector, keyChunkSize, (IEqualityComparer<TKey>)EqualityComparer<TKey>.Default).SelectMany(chunkSelector);
        }

        /// <summary>
        /// Groups elements of the specified <paramref name="source"/> sequence by a specified
        /// <paramref name="keySelector"/> function.
        /// For each group, imposes timeout on calling a specified result selector function to produce results.
        /// </summary>
        ///
        /// <param name="source">
        /// The source sequence, whose elements to group.
        /// </param>
        /// <param name="keySelector">
        /// A function to extract the key for each element.
        /// </param>
        /// <param name="resultSelector">
        /// The result selector function to invoke.
        /// </param>
        /// <param name="failureResultFunction">
        /// The function that produces a substitute result in case of timeout.
        /// </param>
        /// <param name="millisecondsTimeout">
        /// The timeout in milliseconds (using <see cref="System.Threading.Timeout.Infinite"/> is a valid value).
        /// </param>
        /// <param name="abortIncomplete">
        /// Specifies whether to immediately abort a task when timeout occurs, if necessary. The use of this parameter is
        /// <b>highly discouraged</b>. Please avoid using this parameter.
        /// </param>
        ///
        /// <returns>The result of the <paramref name="resultSelector"/> function, or substitution in case of timeout.</returns>
        [ItemCanBeNull]
        [NotNull]
        public static TOutput[] GroupImposeTimeout<TInput, TKey, TOutput>([NotNull] this IEnumerable<TInput> source,
            [NotNull] Func<TInput, TKey> keySelector,
            [NotNull] Func<IEnumerable<TInput>, IEnumerable<TOutput>> resultSelector,
            [NotNull] Func<TInput, int, TOutput> failureResultFunction,
            int millisecondsTimeout,
            bool abortIncomplete)
        {
            Always.RequiresNotNull(source, "source");
            Always.RequiresNotNull(keySelector, "keySelector");
            Always.RequiresNotNull(resultSelector, "resultSelector");
            Always.RequiresNotNull(failureResultFunction, "failureResultFunction");
            Always.Requires(TimeoutUtilities.IsValidTimeout(millisecondsTimeout), "millisecondsTimeout");

            // Each key group goes to ImposeTimeout on its own, so a timeout replaces only that
            // group's outputs with substitutes.
            return IParallelismExtension.GroupSelect<TInput, TKey, TOutput>(Parallelism.Maximum, source, keySelector,
                (_, inputs) => inputs.ImposeTimeout(resultSelector, failureResultFunction, millisecondsTimeout, abortIncomplete).ToArray());
        }

        /// <summary>
        /// Computes hash code of all elements, assuming order-sensitive instance.
        /// </summary>
        ///
        /// <param name="source">The sequence of elements.</param>
        ///
        /// <returns>Hash code of all elements, assuming order-sensitive instance.</returns>
        ///
        /// <remarks>
        /// <para>
        /// The hash is computed by <see cref="object.GetHashCode" /> of each element.
        /// </para>
        /// </remarks>
        public static int HashCodeOfElements<TSource>([ItemCanBeNull] [NotNull] this IEnumerable<TSource> source)
        {
            Always.RequiresNotNull(source, "source");

            return HashCodeOfElements(source, true);
        }

        /// <summary>
        /// Computes hash code of all elements, optionally considering the instance to be order-sensitive.
        /// </summary>
        ///
        /// <param name="source">The sequence of elements.</param>
        /// <param name="orderSensitive">
        /// If true, considers the instance to be order-sensitive.
        /// If false, the order of elements has no influence on hash value.
        /// </param>
        ///
        /// <returns>
        /// Hash code of all elements, optionally considering the instance to be order-sensitive.
        /// </returns>
        ///
        /// <remarks>
        /// <para>
        /// The hash is computed by <see cref="object.GetHashCode" /> of each element.
        /// </para>
        /// </remarks>
        public static int HashCodeOfElements<TSource>([ItemCanBeNull] [NotNull] this IEnumerable<TSource> source, bool orderSensitive)
        {
            Always.RequiresNotNull(source, "source");

            int hashCode = 0;
            foreach (TSource element in source)
            {
                if (orderSensitive)
                    hashCode *= 397;
                // The order-sensitive form multiplies by 397 before adding each hash, so position
                // changes the result. For element hashes 1 and 2, this gives (0 * 397 + 1) * 397 +
                // 2 = 399, while reversed it gives 2 * 397 + 1 = 795. Without order sensitivity
                // both orders sum to 3. Overflow wraps in the default unchecked context. A null
                // adds 0, but it still shifts the result in the ordered form.
                hashCode += element == null ? 0 : element.GetHashCode();
            }
            return hashCode;
        }

        /// <summary>
        /// Computes hash code of all elements, using the specified equality comparer, and
        /// using order-sensitive instance.
        /// </summary>
        ///
        /// <param name="source">The sequence of elements.</param>
        /// <param name="equalityComparer">The equality comparer.</param>
        ///
        /// <returns>
        /// Hash code of all elements, using the specified equality comparer, and
        /// using order-sensitive instance.
        /// </returns>
        ///
        /// <remarks>
        /// <para>
        /// The hash is computed by <see cref="IEqualityComparer{T}.GetHashCode(T)" /> method of each element.
        /// </para>
        /// </remarks>
        public static int HashCodeOfElements<TSource>([NotNull] this IEnumerable<TSource> source, [NotNull] IEqualityComparer<TSource> equalityComparer)
        {
            Always.RequiresNotNull(source, "source");
            Always.RequiresNotNull(equalityComparer, "equalityComparer");

            return HashCodeOfElements(source, equalityComparer, true);
        }

        /// <summary>
        /// Computes hash code of all elements, using the specified equality comparer, and
        /// optionally considering the instance to be order-sensitive.
        /// </summary>
        ///
        /// <param name="source">The sequence of elements.</param>
        /// <param name="equalityComparer">The equality comparer.</param>
        /// <param name="orderSensitive">
        /// If true, considers the instance to be order-sensitive.
        /// If false, the order of elements has no influence on hash value.
        /// </param>
        ///
        /// <returns>
        /// Hash code of all elements, using the specified equality comparer, and
        /// optionally considering the instance to be order-sensitive.
        /// </returns>
        ///
        /// <remarks>
        /// <para>
        /// The hash is computed by <see cref="IEqualityComparer{T}.GetHashCode(T)" /> method of each element.
        /// </para>
        /// </remarks>
        public static int HashCodeOfElements<TSource>([NotNull] this IEnumerable<TSource> source, [NotNull] IEqualityComparer<TSource> equalityComparer, bool orderSensitive)
        {
            Always.RequiresNotNull(source, "source");
            Always.RequiresNotNull(equalityComparer, "equalityComparer");

            int hashCode = 0;
            foreach (TSource element in source)
            {
                if (orderSensitive)
                    hashCode *= 397;
                // This uses the same scheme as the overload above, with the comparer's hash for
                // each element. Nulls are never passed to the comparer and count as 0.
                hashCode += element == null ? 0 : equalityComparer.GetHashCode(element);
            }
            return hashCode;
        }

        /// <summary>
        /// Determines whether the <see cref="IEnumerable{T}" /> has at least specified count of elements.
        /// This method is a memory- and performance friendly version of the <c>Count() &gt;= count</c> expression.
        /// </summary>
        ///
        /// <param name="source">
        /// The <see cref="IEnumerable{T}" />.
        /// </param>
        /// <param name="count">
        /// The number of elements to compare.
        /// </param>
        ///
        /// <returns>
        /// <c>true</c> if the <see cref="IEnumerable{T}" /> has at least specified count of elements; otherwise, <c>false</c>.
        /// </returns>
        public static bool HasLengthAtLeast<TSource>([NotNull] this IEnumerable<TSource> source, int count)
        {
            Always.RequiresNotNull(source, "source");
            Always.Requires<ArgumentOutOfRangeException>(count >= 0, "count");

            int sourceCount = source.CountIfMaterialized();
            // A negative value means the count is not known without enumerating, so the check
            // falls through to the partial scan below.
            if (sourceCount >= 0)
                return sourceCount >= count;
            // Skipping count - 1 elements and then finding one more proves that at least count
            // elements exist, without a full count. Example: count 3 skips 2 and checks for a
            // third. Count 0 is always true and never enumerates.
            return count == 0 || source.Skip(count - 1).Any();
        }

        /// <summary>
        /// Activates the specified result selector function, and returns its result.
        /// However, if the timeout elapses, the specified failure result function is called instead,
        /// and its result is returned.
        /// </summary>
        ///
        /// <param name="source">The source input sequence.</param>
        /// <param name="resultSelector">
        /// The <see cref="Func{T, TResult}" /> to evaluate.
        /// Note the function returns sequence of outputs, not just one output.
        /// </param>
        /// <param name="failureResultFunction">
        /// The function which is called instead of <paramref name="resultSelector" />
        /// if the timeout expires. The parameters are the one input element from the <paramref name="source"/> that
        /// times out, and a timeout (the value of <paramref name="millisecondsTimeout"/>).
        /// </param>
        /// <param name="millisecondsTimeout">The timeout in milliseconds (using <see cref="System.Threading.Timeout.Infinite" /> is a valid value).</param>
        /// <param name="abortIncomplete">
        /// Specifies whether to immediately abort a task when timeout occurs, if necessary. The use of this parameter is
        /// <b>highly discouraged</b>. Please avoid using this parameter.
        /// </param>
        ///
        /// <returns>The result of the <paramref name="resultSelector" /> function, or substitution in case of timeout.</returns>
        [NotNull]
        public static IEnumerable<TOutput> ImposeTimeout<TInput, TOutput>([NotNull] this IEnumerable<TInput> source,
            [NotNull] Func<IEnumerable<TInput>, IEnumerable<TOutput>> resultSelector,
            [NotNull] Func<TInput, int, TOutput> failureResultFunction,
            int millisecondsTimeout,
            bool abortIncomplete)
        {
            Always.RequiresNotNull(source, "source");
            Always.RequiresNotNull(resultSelector, "resultSelector");
            Always.RequiresNotNull(failureResultFunction, "failureResultFunction");
            Always.Requires(TimeoutUtilities.IsValidTimeout(millisecondsTimeout), "millisecondsTimeout");

            IEnumerable<TOutput> outputs = null;
            // Only the call to resultSelector is timed. If it returns a lazy sequence, enumerating
            // that sequence later is not covered by the timeout. On timeout, one substitute is
            // produced per input, lazily, and each receives the timeout value.
            if (!ActionExtension.Perform(() => { outputs = resultSelector(source); }, millisecondsTimeout, abortIncomplete))
                return source.Select(input => failureResultFunction(input, millisecondsTimeout));
            return outputs;
        }

        /// <summary>
        /// Returns the zero-based index of the first occurrence of an element within the entire sequence,
        /// using the default equality comparer.
        /// </summary>
        /// <typeparam name="T">The type of elements.</typeparam>
        /// <param name="items">The sequence to search.</param>
        /// <param name="item">The element to search for.</param>
        /// <returns>
        /// <para>
        /// The zero-based index of the first occurrence of <paramref name="item"/> within the entire
        /// sequence, if found; -1 otherwise.
        /// </para>
        /// </returns>
        public static int IndexOf<T>([NotNull] this IEnumerable<T> items, [NotNull] T item)
        {
            Always.RequiresNotNull(items, "items");
            Always.RequiresNotNull((object)item, "item");

            // Equality uses EqualityComparer<T>.Default, with the searched item passed as the
            // first argument.
            return items.FindIndex(i => EqualityComparer<T>.Default.Equals(item, i));
        }

        /// <summary>
        /// Returns a specified number of contiguous elements from the start of a sequence, with the count
        /// being an <see cref="Int64"/>.
        /// </summary>
        /// <typeparam name="TSource">The type of the elements of source.</typeparam>
        /// <param name="source">The sequence to return elements from.</param>
        /// <param name="count">The number of elements to return.</param>
        /// <returns>Returns a specified number of contiguous elements from the start of a sequence.</returns>
        [NotNull]
        [Annotations.Throws(typeof(ArgumentNullException))]
        public static IEnumerable<TSource> LongTake<TSource>([NotNull] this IEnumerable<TSource> source, long count)
        {
            Always.RequiresNotNull(source, "source");

            return LongTakeIterator(source, count);
        }

        /// <summary>
        /// Returns a new <see cref="IEnumerable{T}"/> whose enumerator, when called, enumerates the specified
        /// sequence while memoizing previously obtained elements.
        /// </summary>
        /// <param name="source">The sequence to be memoized.</param>
        /// <returns>
        /// A new <see cref="IEnumerable{T}"/> whose enumerator, when called, enumerates the specified
        /// sequence while memoizing previously obtained elements.
        /// </returns>
        [NotNull]
        public static IEnumerable<TSource> MemoizeAll<TSource>([NotNull] this IEnumerable<TSource> source)
        {
            Always.RequiresNotNull(source, "source");

            // Each source element, or the exception that ended enumeration, is wrapped as a
            // ValueResult before memoizing. A failure is therefore stored at its position and
            // rethrown by GetValueOrRethrow on every replay, not only on the first pass.
            return new MemoizingEnumerable<ValueResult<TSource>>(source.SelectOnErrorValueResult())
                .Select(result => result.GetValueOrRethrow());
        }

        /// <summary>
        /// Returns the last element from a sequence with at least one element.
        /// </summary>
        /// <param name="source">
        /// The sequence to return the last element of. It must contain at least one element.
        /// </param>
        /// <returns>The last element in the sequence.</returns>
        [NotNull]
        public static TSource NonNullLast<TSource>([NotNull] this IEnumerable<TSource> source)
        {
            Always.RequiresNotNull(source, "source");
            // The whole source is copied into a list once to prove it is not empty. Last then
            // enumerates it again.
            Always.Requires(source.ToList().Count > 0, "source");

            return source.Last();
        }

        /// <summary>
        /// Returns a single element from a sequence that contains exactly one element.
        /// </summary>
        /// <param name="source">The sequence to return the single element of.</param>
        /// <returns>The single element of the input sequence.</returns>
        [NotNull]
        public static TSource NonNullSingle<TSource>([NotNull] this IEnumerable<TSource> source)
        {
            Always.RequiresNotNull(source, "source");

            return source.Single();
        }

        /// <summary>
        /// <para>
        /// Groups the elements of a sequence into chunks that have certain maximum size, optionally,
        /// according to a specified key selector function, and comparing keys by using the default comparer
        /// for the type of the key.
        /// </para>
        /// <para>
        /// When <paramref name="keySelector"/> is null, equivalent to <see cref="IReadOnlyListExtension.ChunkProcess{T}" />.
        /// Otherwise, equivalent to <see cref="GroupChunkProcess{TInput,TKey}(IEnumerable{TInput},Func{TInput,TKey},Action{IEnumerable{TInput}},int)"/>.
        /// </para>
        /// </summary>
        /// <typeparam name="TInput">The type of the input elements.</typeparam>
        /// <typeparam name="TKey">The type of the key.</typeparam>
        /// <param name="source">The source sequence, whose elements to group into chunks for processing.</param>
        /// <param name="keySelector">The key selector function. The function can be null.</param>
        /// <param name="chunkProcessor">The chunk processor.</param>
        /// <param name="keyChunkSize">
        /// Maximal count of elements with equal key, in each chunk.
        /// </param>
        public static void OptionalGroupChunkProcess<TInput, TKey>([NotNull] this IEnumerable<TInput> source,
            [CanBeNull] Func<TInput, TKey> keySelector, [NotNull] Action<IEnumerable<TInput>> chunkProcessor, int keyChunkSize)
        {
            Always.RequiresNotNull(source, "source");
            Always.RequiresNotNull(chunkProcessor, "chunkProcessor");
            Always.Requires(keyChunkSize >= 0, "keyChunkSize");

            if (keySelector == null)
            {
                // ChunkProcess works on the list type, so the sequence is copied into a List
                // before chunking.
                source.ToList().ChunkProcess(chunkProcessor, keyChunkSize);
                return;
            }
            source.GroupChunkProcess(keySelector, chunkProcessor, keyChunkSize);
        }

        /// <summary>
        /// <para>
        /// Groups the elements of a sequence into chunks that have certain maximum size, optionally,
        /// according to a specified key selector function, and comparing keys by using the default comparer
        /// for the type of the key.
        /// </para>
        /// <para>
        /// Projects each chunk using a chunk selector function, and flattens the results.
        /// </para>
        /// <para>
        /// When <paramref name="keySelector"/> is null, equivalent to <see cref="IReadOnlyListExtension.ChunkSelect{T,TResult}" />.
        /// Otherwise, equivalent to <see cref="GroupChunkSelect{TInput,TKey,TOutput}(IEnumerable{TInput},Func{TInput,TKey},Func{IEnumerable{TInput},IEnumerable{TOutput}},int)"/>.
        /// </para>
        /// </summary>
        /// <typeparam name="TInput">The type of the input elements.</typeparam>
        /// <typeparam name="TKey">The type of the key.</typeparam>
        /// <typeparam name="TOutput">The type of the output elements.</typeparam>
        /// <param name="source">The source sequence, whose elements to group into chunks for processing.</param>
        /// <param name="keySelector">The key selector function. The function can be null.</param>
        /// <param name="chunkSelector">The chunk selector.</param>
        /// <param name="keyChunkSize">
        /// Maximal count of elements with equal key, in each chunk.
        /// </param>
        [NotNull]
        public static IEnumerable<TOutput> OptionalGroupChunkSelect<TInput, TKey, TOutput>([NotNull] this IEnumerable<TInput> source,
            [CanBeNull] Func<TInput, TKey> keySelector, [NotNull] Func<IEnumerable<TInput>, IEnumerable<TOutput>> chunkSelector,
            int keyChunkSize)
        {
            Always.RequiresNotNull(source, "source");
            Always.RequiresNotNull(chunkSelector, "chunkSelector");
            Always.Requires(keyChunkSize >= 0, "keyChunkSize");

            if (keySelector != null)
                return source.GroupChunkSelect(keySelector, chunkSelector, keyChunkSize);
            // The sequence is copied into a list here as well, before ChunkSelect runs.
            return source.ToList().ChunkSelect(chunkSelector, keyChunkSize);
        }

        /// <summary>
        /// <para>
        /// Returns the first element that satisfies both the required predicate and the optional preferred predicate.
        /// If there is no such element, or if no preferred predicate is given, returns the first element that satisfies
        /// the required predicate.
        /// </para>
        /// <para>
        /// If there are no elements that satisfy the required predicate, returns a default value.
        /// </para>
        /// </summary>
        /// <typeparam name="TSource">The element type of the source sequence.</typeparam>
        /// <param name="source">The sequence.</param>
        /// <param name="requiredPredicate">The predicate that the element must satisfy.</param>
        /// <param name="preferredPredicate">The predicate that the element preferably should satisfy, if possible. This is an optional predicate.</param>
        /// <returns>
        /// The first element that satisfies both predicates, or else the first element that satisfies the required predicate,
        /// or else a default value.
        /// </returns>
        [CanBeNull]
        public static TSource PreferredOrFirstOrDefault<TSource>([NotNull] this IEnumerable<TSource> source,
            [NotNull] Func<TSource, bool> requiredPredicate, [CanBeNull] Func<TSource, bool> preferredPredicate)
        {
            Always.RequiresNotNull(source, "source");
            Always.RequiresNotNull(requiredPredicate, "requiredPredicate");

            if (preferredPredicate == null)
                return source.FirstOrDefault(requiredPredicate);

            // Both Where chains run lazily over the source. The source may therefore be enumerated
            // up to twice: once by Any and once by First or FirstOrDefault.
            IEnumerable<TSource> requiredElements = source.Where(requiredPredicate);
            IEnumerable<TSource> requiredPreferredElements = requiredElements.Where(preferredPredicate);
            // If no required element is also preferred, the first required element is the
            // fallback, or default when none exists.
            if (!requiredPreferredElements.Any())
                return requiredElements.FirstOrDefault();
            return requiredPreferredElements.First();
        }

        /// <summary>
        /// Returns a new <see cref="IEnumerable{T}" /> whose elements are copied from the input collection, with
        /// an element passed in parameter prepended at the start (that is, at index 0).
        /// </summary>
        ///
        /// <param name="source">
        /// The source <see cref="IEnumerable{T}" />.
        /// </param>
        /// <param name="element">
        /// The element to prepend.
        /// </param>
        ///
        /// <returns>
        /// A new <see cref="IEnumerable{T}" /> whose elements are copied from the input collection, with
        /// an element passed in parameter prepended at the start (that is, at index 0).
        /// </returns>
        [NotNull]
        public static IEnumerable<T> PrependOne<T>([NotNull] this IEnumerable<T> source, T element)
        {
            Always.RequiresNotNull(source, "source");

            return EnumerableUtilities.One(element).Concat(source);
        }

        /// <summary>
        /// Quickly obtains a count of elements without allocating any memory.
        /// </summary>
        ///
        /// <param name="source">
        /// The source sequence.
        /// </param>
        ///
        /// <returns>
        /// Element count, or -1 if count is not readily available without enumeration of elements.
        /// </returns>
        public static int QuickGetCount<TSource>([NotNull] this IEnumerable<TSource> source)
        {
            Always.RequiresNotNull(source, "source");

            switch (source)
            {
                // IReadOnlyCollection is tried first. Types such as List<T> implement both generic
                // interfaces, and the result is the same either way. ICollection covers
                // non-generic collections.
                case IReadOnlyCollection<TSource> readOnlyCollection:
                    return readOnlyCollection.Count;
                case ICollection<TSource> collection:
                    return collection.Count;
                case ICollection nonGenericCollection:
                    return nonGenericCollection.Count;
                default:
                    return -1;
            }
        }

        /// <summary>
        /// <para>
        /// Returns a new <see cref="IEnumerable{T}" /> whose elements are copied from the input collection,
        /// with the last element replaced by another element. If the input collection has no elements, the result
        /// consists of just the other element.
        /// </para>
        /// </summary>
        ///
        /// <param name="source">
        /// The source <see cref="IEnumerable{T}" />.
        /// </param>
        /// <param name="element">
        /// The element to replace the last element with.
        /// </param>
        ///
        /// <returns>
        /// A new <see cref="IEnumerable{T}" /> whose elements are copied from the input collection,
        /// with the last element replaced by another element.
        /// </returns>
        [NotNull]
        public static IEnumerable<TSource> ReplaceLast<TSource>([NotNull] this IEnumerable<TSource> source, [CanBeNull] TSource element)
        {
            Always.RequiresNotNull(source, "source");

            return source.TakeAllButLast().AppendOne(element);
        }

        /// <summary>
        /// Returns the element that all elements of a sequence are equal to, using the default equality comparer,
        /// or a default value if the sequence is empty or if there is a different element.
        /// </summary>
        /// <typeparam name="TSource">The type of the elements of source.</typeparam>
        /// <param name="source">The <see cref="IEnumerable{T}"/> to return the sole element, if the same, of.</param>
        /// <returns>
        /// The only element of a sequence, or a default value if the sequence is
        /// empty or if there is a different element.
        /// </returns>
        [CanBeNull]
        public static TSource SameElementOrDefault<TSource>([ItemNotNull] [NotNull] this IEnumerable<TSource> source)
        {
            // A single element is returned as is, and an empty sequence gives default(TSource).
            return SameElementOrDefault(Always.PassThroughNonNull(source, "source"), default(TSource), (IEqualityComparer<TSource>)EqualityComparer<TSource>.Default);
        }

        /// <summary>
        /// Returns the element that all elements of a sequence are equal to, using a specified equality comparer,
        /// or a default value if the sequence is empty or if there is a different element.
        /// </summary>
        /// <typeparam name="TSource">The type of the elements of source.</typeparam>
        /// <param name="source">The <see cref="IEnumerable{T}"/> to return the sole element, if the same, of.</param>
        /// <param name="equalityComparer">The equality comparer to use.</param>
        /// <returns>
        /// The only element of a sequence, or a default value if the sequence is
        /// empty or if there is a different element.
        /// </returns>
        [CanBeNull]
        public static TSource SameElementOrDefault<TSource>([ItemNotNull] [NotNull] this IEnumerable<TSource> source, [NotNull] IEqualityComparer<TSource> equalityComparer)
        {
            return SameElementOrDefault(Always.PassThroughNonNull(source, "source"), default(TSource), Always.PassThroughNonNull(equalityComparer, "equalityComparer"));
        }

        /// <summary>
        /// Returns the element that all elements of a sequence are equal to, using the default equality comparer,
        /// or a specified value if the sequence is empty or if there is a different element.
        /// </summary>
        /// <typeparam name="TSource">The type of the elements of source.</typeparam>
        /// <param name="source">The <see cref="IEnumerable{T}"/> to return the sole element, if the same, of.</param>
        /// <param name="defaultValue">The value to return if the sequence is empty or if there is a different element.</param>
        /// <returns>
        /// The only element of a sequence, or <paramref name="defaultValue"/> if the sequence is
        /// empty or if there is a different element.
        /// </returns>
        [CanBeNull]
        public static TSource SameElementOrDefault<TSource>([ItemNotNull] [NotNull] this IEnumerable<TSource> source, [CanBeNull] TSource defaultValue)
        {
            return SameElementOrDefault(Always.PassThroughNonNull(source, "source"), defaultValue, (IEqualityComparer<TSource>)EqualityComparer<TSource>.Default);
        }

        /// <summary>
        /// Returns the element that all elements of a sequence are equal to, using a specified equality comparer,
        /// or a specified value if the sequence is empty or if there is a different element.
        /// </summary>
        /// <typeparam name="TSource">The type of the elements of source.</typeparam>
        /// <param name="source">The <see cref="IEnumerable{T}"/> to return the sole element, if the same, of.</param>
        /// <param name="defaultValue">The value to return if the sequence is empty or if there is a different element.</param>
        /// <param name="equalityComparer">The equality comparer to use.</param>
        /// <returns>
        /// The only element of a sequence, or <paramref name="defaultValue"/> if the sequence is
        /// empty or if there is a different element.
        /// </returns>
        [CanBeNull]
        public static TSource SameElementOrDefault<TSource>([ItemNotNull] [NotNull] this IEnumerable<TSource> source, [CanBeNull] TSource defaultValue,
            [NotNull] IEqualityComparer<TSource> equalityComparer)
        {
            Always.RequiresNotNull(source, "source");
            Always.RequiresNotNull(equalityComparer, "equalityComparer");

            // The first element becomes the candidate, and each later element is compared with it.
            // The first mismatch returns defaultValue without reading the rest.
            bool first = true;
            TSource result = defaultValue;
            foreach (TSource element in source)
            {
                if (first)
                {
                    result = element;
                    first = false;
                }
                else if (!equalityComparer.Equals(result, element))
                    return defaultValue; // Not same, early bailout
            }
            return result;
        }

        /// <summary>
        /// Returns the second last element of a sequence, or a default value if the sequence contains less than two elements.
        /// </summary>
        /// <typeparam name="TSource">The type of the elements of <paramref name="source"/>.</typeparam>
        /// <param name="source">A sequence to take the second last element of.</param>
        /// <returns>A default value if the source sequence contains less than two elements; otherwise, the second last element in the sequence.</returns>
        [CanBeNull]
        public static TSource SecondLastOrDefault<TSource>([NotNull] this IEnumerable<TSource> source)
        {
            Always.RequiresNotNull(source, "source");

            // Reverse buffers the whole sequence before skipping, so an endless source never
            // returns. With fewer than two elements the result is default.
            return source.Reverse().Skip(1).FirstOrDefault();
        }

        /// <summary>
        /// Returns the original sequence, with elements projected as is, and invoking the error selector
        /// method instead of throwing exceptions during enumeration, producing additional element.
        /// </summary>
        /// <param name="source">The source sequence.</param>
        /// <param name="onErrorSelector">The error selector.</param>
        /// <returns>The elements of the source sequence, followed by the result of invoking the error selector on an exception that occurs during the enumeration of the source sequence.</returns>
        [ItemCanBeNull]
        [NotNull]
        public static IEnumerable<TSource> SelectOnError<TSource>([NotNull] this IEnumerable<TSource> source, [NotNull] Func<Exception, TSource> onErrorSelector)
        {
            Always.RequiresNotNull(source, "source");
            Always.RequiresNotNull(onErrorSelector, "onErrorSelector");

            return SelectOnError(source, element => element, onErrorSelector);
        }

        /// <summary>
        /// Projects each element of a sequence into a new form, also invoking the error selector
        /// method instead of throwing exceptions during enumeration, producing additional element.
        /// </summary>
        ///
        /// <typeparam name="TSource">The type of the elements of source.</typeparam>
        /// <typeparam name="TResult">The type of the elements of the resulting sequence.</typeparam>
        ///
        /// <param name="source">A sequence of values to convert.</param>
        /// <param name="elementSelector">A transform function to apply to each element.</param>
        /// <param name="onErrorSelector">A function that converts exceptions to TResult values.</param>
        ///
        /// <returns>
        /// A sequence whose elements are the result of invoking the transform function on each element, followed by
        /// the result of the error selector in case of an exception.
        /// </returns>
        ///
        /// <remarks>
        /// Examples of exceptions are:
        /// An exception thrown by <see cref="IEnumerator.MoveNext"/> or <see cref="IEnumerator.Current"/> called from within
        /// the object returned by the <see cref="M:System.Collections.IEnumerable.GetEnumerator"/> method.
        /// </remarks>
        [ItemCanBeNull]
        [NotNull]
        public static IEnumerable<TResult> SelectOnError<TSource, TResult>([NotNull] this IEnumerable<TSource> source,
            [NotNull] Func<TSource, TResult> elementSelector, [NotNull] Func<Exception, TResult> onErrorSelector)
        {
            Always.RequiresNotNull(source, "source");
            Always.RequiresNotNull(elementSelector, "elementSelector");
            Always.RequiresNotNull(onErrorSelector, "onErrorSelector");

            return SelectOnErrorIterator();

            IEnumerable<TResult> SelectOnErrorIterator()
            {
                using (IEnumerator<TSource> enumerator = source.GetEnumerator())
                {
                    // A yield return cannot sit inside a try block that has a catch clause. The
                    // exception is therefore captured first and turned into a value outside the
                    // try. Exceptions from elementSelector or onErrorSelector are not caught.
                    while (true)
                    {
                        // That's a long way to call and handle exceptions on just MoveNext, but maybe it makes sense
                        // to preserve the structure of the code to have all method calls inside try-catch block.
                        Exception exception = null;
                        bool hasNextElement = false;
                        try
                        {
                            hasNextElement = enumerator.MoveNext();
                        }
                        catch (Exception moveNextException)
                        {
                            exception = moveNextException;
                        }

                        if (exception != null)
                        {
                            // An exception from MoveNext ends the sequence after one error
                            // element. The enumerator is not advanced again.
                            yield return onErrorSelector(exception);
                            break;
                        }
                        if (!hasNextElement)
                            break;

                        TSource element = default;
                        try
                        {
                            element = enumerator.Current;
                        }
                        catch (Exception currentException)
                        {
                            exception = currentException;
                        }

                        if (exception != null)
                        {
                            // An exception from Current also ends the sequence after one error
                            // element, because the enumerator state is unknown after the failure.
                            yield return onErrorSelector(exception);
                            break;
                        }
                        yield return elementSelector(element);
                    }
                }
            }
        }

        /// <summary>
        /// Projects each element of a sequence into a new form, by incorporating exceptions as values.
        /// </summary>
        /// <typeparam name="TSource">The type of the elements of source.</typeparam>
        /// <param name="source">A sequence of values to convert into value results.</param>
        /// <returns>
        /// A sequence whose elements are the result of invoking the value result function on each element of
        /// source.
        /// </returns>
        [ItemNotNull]
        [NotNull]
        public static IEnumerable<ValueResult<TSource>> SelectOnErrorValueResult<TSource>([NotNull] this IEnumerable<TSource> source)
        {
            // Success and failure become ValueResult values, so the resulting sequence never
            // throws for exceptions that come from the source enumerator.
            return SelectOnError<TSource, ValueResult<TSource>>(Always.PassThroughNonNull(source, "source"), ValueResult.Success, ValueResult.Failure<TSource>);
        }

        /// <summary>
        /// <para>
        /// Determines whether two sequences are in a specific sort order, by comparing the elements by using
        /// the default comparer for their type.
        /// (By the lack of other specification, when the first <i>n</i> elements compare equally, the longer
        /// sequence sorts after the shorter one.)
        /// </para>
        /// </summary>
        ///
        /// <typeparam name="TSource">The type of the elements of the input sequences.</typeparam>
        /// <param name="first">The first sequence.</param>
        /// <param name="second">The second sequence.</param>
        ///
        /// <returns>
        /// Returns a negative value if <paramref name="first"/> sorts before <paramref name="second"/>, 0 if they are equal,
        /// and a positive value if <paramref name="first"/> sorts after <paramref name="second"/>.
        /// </returns>
        public static int SequenceCompare<TSource>([NotNull] this IEnumerable<TSource> first, [NotNull] IEnumerable<TSource> second)
        {
            Always.RequiresNotNull(first, "first");
            Always.RequiresNotNull(second, "second");

            return SequenceCompare(first, second, (IComparer<TSource>)Comparer<TSource>.Default);
        }

        /// <summary>
        /// <para>
        /// Determines whether two sequences are in a specific sort order, by comparing the elements by using
        /// a specified comparer.
        /// (By the lack of other specification, when the first <i>n</i> elements compare equally, the longer
        /// sequence sorts after the shorter one.)
        /// </para>
        /// </summary>
        ///
        /// <typeparam name="TSource">The type of the elements of the input sequences.</typeparam>
        /// <param name="first">The first sequence.</param>
        /// <param name="second">The second sequence.</param>
        /// <param name="comparer">The comparer.</param>
        ///
        /// <returns>
        /// Returns a negative value if <paramref name="first"/> sorts before <paramref name="second"/>, 0 if they are equal,
        /// and a positive value if <paramref name="first"/> sorts after <paramref name="second"/>.
        /// </returns>
        public static int SequenceCompare<TSource>([NotNull] this IEnumerable<TSource> first, [NotNull] IEnumerable<TSource> second,
            [NotNull] IComparer<TSource> comparer)
        {
            Always.RequiresNotNull(first, "first");
            Always.RequiresNotNull(second, "second");
            Always.RequiresNotNull(comparer, "comparer");

            using (IEnumerator<TSource> e1 = first.GetEnumerator())
            using (IEnumerator<TSource> e2 = second.GetEnumerator())
            {
                while (e1.MoveNext())
                {
                    // The first sequence still has an element but the second has ended, so with an
                    // equal prefix the first sequence sorts after. Example: [1, 2] against [1]
                    // gives 1.
                    if (!e2.MoveNext())
                        // first is longer
                        return 1;
                    // The first nonzero comparison decides the result, and later elements are not
                    // read. Example: [1, 3] against [1, 2, 9] gives the sign of Compare(3, 2).
                    int result = comparer.Compare(e1.Current, e2.Current);
                    if (result != 0)
                        return result;
                }
                if (e2.MoveNext())
                    // second is longer
                    return -1;
                // the same length
                return 0;
            }
        }

        /// <summary>
        /// <para>
        /// Determines whether two sequences are the same, by comparing the elements at the same positions
        /// using a specified match function.
        /// </para>
        /// </summary>
        ///
        /// <remarks>
        /// <para>
        /// The specified match function must be commutative, i.e., <c>matcher(x, y)</c> should have the same result
        /// as <c>matcher(y, x)</c>.
        /// </para>
        /// <para>
        /// The sequences must not contain <c>null</c> elements, because a <c>null</c> element is taken for the end of the sequence.
        /// </para>
        /// </remarks>
        ///
        /// <typeparam name="TFirst">The type of elements of the first sequence.</typeparam>
        /// <typeparam name="TSecond">The type of elements of the second sequence.</typeparam>
        /// <param name="first">The first sequence.</param>
        /// <param name="second">The second sequence.</param>
        /// <param name="matcher">The match function. Must be commutative.</param>
        ///
        /// <returns><c>true</c> if sequences match, or <c>false</c> otherwise.</returns>
        public static bool SequenceMatch<TFirst, TSecond>([NotNull] this IEnumerable<TFirst> first, [NotNull] IEnumerable<TSecond> second,
            [NotNull] Func<TFirst, TSecond, bool> matcher)
            where TFirst : class
            where TSecond : class
        {
            Always.RequiresNotNull(first, "first");
            Always.RequiresNotNull(second, "second");
            Always.RequiresNotNull(matcher, "matcher");

            // -1 means no limit on the count of examined elements.
            return SequenceMatch(first, second, matcher, -1L);
        }

        /// <summary>
        /// <para>
        /// Determines whether two sequences are the same, by comparing the elements at the same positions
        /// using a specified match function, with a limited maximum count of elements examined.
        /// </para>
        /// </summary>
        ///
        /// <remarks>
        /// <para>
        /// The specified match function must be commutative, i.e., <c>matchFunction(x, y)</c> should have the same result
        /// as <c>matchFunction(y, x)</c>.
        /// </para>
        /// <para>
        /// The sequences must not contain <c>null</c> elements, because a <c>null</c> element is taken for the end of the sequence.
        /// </para>
        /// <para>
        /// The <paramref name="maximumCount"/> parameter can save a lot of time when detecting whether two semi-infinite
        /// sequences are the same. However, the answer then only tells whether the first <paramref name="maximumCount"/>
        /// elements of the sequences match.
        /// </para>
        /// </remarks>
        ///
        /// <typeparam name="TFirst">The type of elements of the first sequence.</typeparam>
        /// <typeparam name="TSecond">The type of elements of the second sequence.</typeparam>
        /// <param name="first">The first sequence.</param>
        /// <param name="second">The second sequence.</param>
        /// <param name="matchFunction">The match function. Must be commutative.</param>
        /// <param name="maximumCount">The maximum count of elements to examine from each sequence (-1 to examine all elements).</param>
        ///
        /// <returns><c>true</c> if sequences match, or <c>false</c> otherwise.</returns>
        public static bool SequenceMatch<TFirst, TSecond>([NotNull] this IEnumerable<TFirst> first, [NotNull] IEnumerable<TSecond> second,
            [NotNull] Func<TFirst, TSecond, bool> matchFunction, long maximumCount)
            where TFirst : class
            where TSecond : class
        {
            Always.RequiresNotNull(first, "first");
            Always.RequiresNotNull(second, "second");
            Always.RequiresNotNull(matchFunction, "matchFunction");

            // Need to use "semi-infinite" sequences, just passing default is not enough, because it might match some
            // items in the longer sequence.
            first = first.Concat(EnumerableUtilities.RepeatForever(default(TFirst)));
            second = second.Concat(EnumerableUtilities.RepeatForever(default(TSecond)));

            // Both sequences are padded with endless defaults, so Zip never stops on the shorter
            // one. A pair of two nulls means both real sequences have ended. Example: [a, b]
            // against [a] gives Positive, Negative, None, None and so on, so the result is false.
            IEnumerable<Sign> compares = first.Zip(second, (firstElement, secondElement) =>
            {
                if (firstElement == null && secondElement == null)
                    return Sign.None;
                if (firstElement == null || secondElement == null)
                    return Sign.Negative;
                if (!matchFunction(firstElement, secondElement))
                    return Sign.Negative;
                return Sign.Positive;
            });
            // The limit is applied before the stop at the end marker. Even with two endless
            // inputs, no more than maximumCount pairs are examined.
            if (maximumCount >= 0L)
                compares = compares.LongTake(maximumCount);
            // This cuts the endless padded tail at the first pair where both are null. Without it,
            // All would never finish on matching inputs. A null inside either sequence is read as
            // its end, which is why the elements must not be null.
            compares = compares.TakeWhile(compare => compare != Sign.None);
            return compares.All(compare => compare == Sign.Positive);
        }

        /// <summary>
        /// Returns index of the first unequal element from two sequences, using the default equality comparer, or -1 if there are no
        /// unequal elements.
        /// </summary>
        ///
        /// <param name="first">The first sequence.</param>
        /// <param name="second">The second sequence.</param>
        ///
        /// <returns>
        /// Index of the first unequal element from two sequences, or -1 if there are no unequal elements.
        /// </returns>
        public static int SequenceUnequalIndex<TSource>([NotNull] this IEnumerable<TSource> first, [NotNull] IEnumerable<TSource> second)
        {
            Always.RequiresNotNull(first, "first");
            Always.RequiresNotNull(second, "second");

            return SequenceUnequalIndex(first, second, (IEqualityComparer<TSource>)null);
        }

        /// <summary>
        /// Returns index of the first unequal element from two sequences, using the specified equality comparer, or -1 if there are no
        /// unequal elements.
        /// </summary>
        ///
        /// <param name="first">The first sequence.</param>
        /// <param name="second">The second sequence.</param>
        /// <param name="comparer">
        /// An <see cref="IEqualityComparer{T}"/> to compare elements.
        /// If <c>null</c>, uses the default comparer.
        /// </param>
        ///
        /// <returns>
        /// Index of the first unequal element from two sequences, or -1 if there are no unequal elements.
        /// </returns>
        public static int SequenceUnequalIndex<TSource>([NotNull] this IEnumerable<TSource> first, [NotNull] IEnumerable<TSource> second,
            [CanBeNull] IEqualityComparer<TSource> comparer)
        {
            Always.RequiresNotNull(first, "first");
            Always.RequiresNotNull(second, "second");

            return first.InternalSequenceUnequalIndex(second, false, comparer);
        }

        /// <summary>
        /// Returns index of the first unequal element from two sequences, using the default equality comparer, or the count of elements
        /// in the sequences if there are no unequal elements.
        /// </summary>
        ///
        /// <param name="first">The first sequence.</param>
        /// <param name="second">The second sequence.</param>
        ///
        /// <returns>
        /// Index of the first unequal element from two sequences, or the count of elements in the sequences if there are no unequal elements.
        /// </returns>
        public static int SequenceUnequalIndexOrCount<TSource>([NotNull] this IEnumerable<TSource> first, [NotNull] IEnumerable<TSource> second)
        {
            Always.RequiresNotNull(first, "first");
            Always.RequiresNotNull(second, "second");

            return SequenceUnequalIndexOrCount(first, second, (IEqualityComparer<TSource>)null);
        }

        /// <summary>
        /// Returns index of the first unequal element from two sequences, using the specified equality comparer, or the count of elements
        /// in the sequences if there are no unequal elements.
        /// </summary>
        ///
        /// <param name="first">The first sequence.</param>
        /// <param name="second">The second sequence.</param>
        /// <param name="comparer">
        /// An <see cref="IEqualityComparer{T}"/> to compare elements.
        /// If <c>null</c>, uses the default comparer.
        /// </param>
        ///
        /// <returns>
        /// Index of the first unequal element from two sequences, or the count of elements in the sequences if there are no unequal elements.
        /// </returns>
        public static int SequenceUnequalIndexOrCount<TSource>([NotNull] this IEnumerable<TSource> first, [NotNull] IEnumerable<TSource> second,
            [CanBeNull] IEqualityComparer<TSource> comparer)
        {
            Always.RequiresNotNull(first, "first");
            Always.RequiresNotNull(second, "second");

            return first.InternalSequenceUnequalIndex(second, true, comparer);
        }

        /// <summary>
        /// Bypasses an element in the source sequence at the specified zero-based index.
        /// </summary>
        ///
        /// <typeparam name="TSource">The type of elements in the sequence.</typeparam>
        ///
        /// <param name="source">
        /// The source sequence.
        /// </param>
        /// <param name="index">
        /// A zero-based index of element to skip.
        /// </param>
        ///
        /// <returns>
        /// A sequence with the specified element bypassed.
        /// </returns>
        [NotNull]
        public static IEnumerable<TSource> SkipAt<TSource>([NotNull] this IEnumerable<TSource> source, int index)
        {
            Always.RequiresNotNull(source, "source");
            Always.Requires<ArgumentOutOfRangeException>(index >= 0, "index");

            // An index past the end is not an error. The sequence then comes back unchanged.
            return source.Where((_, i) => i != index);
        }

        /// <summary>
        /// Returns the only element of a sequence, or a default value if the sequence is empty or
        /// contains more than one element.
        /// </summary>
        /// <typeparam name="TSource">The type of the elements of source.</typeparam>
        /// <param name="source">An <see cref="IEnumerable{T}"/> to return the sole element of.</param>
        /// <returns>
        /// The only element of a sequence, or a default value if the sequence is
        /// empty or contains more than one element.
        /// </returns>
        [CanBeNull]
        public static TSource SoloElementOrDefault<TSource>([NotNull] this IEnumerable<TSource> source)
        {
            Always.RequiresNotNull(source, "source");

            return SoloElementOrValue(source, default(TSource));
        }

        /// <summary>
        /// Returns the only element of a sequence that satisfies a specified condition, or a default value if
        /// no such element exists or more than one such element exists.
        /// </summary>
        /// <typeparam name="TSource">The type of the elements of source.</typeparam>
        /// <param name="source">An <see cref="IEnumerable{T}"/> to return a single element from.</param>
        /// <param name="predicate">A function to test an element for a condition.</param>
        /// <returns>
        /// The single element of the input sequence that satisfies a condition, or a default value if
        /// no such element exists or more than one such element exists.
        /// </returns>
        [CanBeNull]
        public static TSource SoloElementOrDefault<TSource>([NotNull] this IEnumerable<TSource> source, [NotNull] Func<TSource, bool> predicate)
        {
            Always.RequiresNotNull(source, "source");
            Always.RequiresNotNull(predicate, "predicate");

            return SoloElementOrValue(source, default(TSource), predicate);
        }

        /// <summary>
        /// Returns the only element of a sequence, or a specified value if the sequence is empty
        /// or if there is more than one element in the sequence.
        /// </summary>
        /// <typeparam name="TSource">The type of elements in the sequence.</typeparam>
        /// <param name="source">The sequence to return the only element of.</param>
        /// <param name="value">The value to return if there is not exactly one element in the sequence.</param>
        /// <returns>The only element of the input sequence, or <paramref name="value"/> if there is not exactly one element in the sequence.</returns>
        [CanBeNull]
        public static TSource SoloElementOrValue<TSource>([NotNull] this IEnumerable<TSource> source, [CanBeNull] TSource value)
        {
            Always.RequiresNotNull(source, "source");

            // For lists the answer comes from Count without enumerating. A predicate-filtered
            // source from the overload below is never a list, so it takes the enumerator path.
            if (source is IList<TSource> list)
            {
                if (list.Count != 1)
                    return value;
                return list[0];
            }

            using (IEnumerator<TSource> e = source.GetEnumerator())
            {
                if (!e.MoveNext())
                    return value;
                TSource element = e.Current;
                // Enumeration stops after at most two elements, so the method finishes on long or
                // endless sources.
                return !e.MoveNext() ? element : value;
            }
        }

        /// <summary>
        /// Returns the only element of a sequence that satisfies a specified condition,
        /// or a specified value if no such element exists or more than one such element exists.
        /// </summary>
        /// <typeparam name="TSource">The type of the elements of source.</typeparam>
        /// <param name="source">An <see cref="IEnumerable{T}"/> to return a single element from.</param>
        /// <param name="value">The value to return if there is not exactly one element for which <paramref name="predicate"/> returns true.</param>
        /// <param name="predicate">A function to test an element for a condition.</param>
        /// <returns>
        /// The single element of the input sequence that satisfies a condition, or <paramref name="value"/>
        /// if there is not exactly one such element.
        /// </returns>
        [CanBeNull]
        public static TSource SoloElementOrValue<TSource>([NotNull] this IEnumerable<TSource> source, [CanBeNull] TSource value,
            [NotNull] Func<TSource, bool> predicate)
        {
            Always.RequiresNotNull(source, "source");
            Always.RequiresNotNull(predicate, "predicate");

            return SoloElementOrValue(source.Where(predicate), value);
        }

        /// <summary>
        /// Swaps an element in the source sequence at the specified zero-based index with the next element.
        /// </summary>
        ///
        /// <typeparam name="TSource">The type of elements in the sequence.</typeparam>
        ///
        /// <param name="source">
        /// The source sequence.
        /// </param>
        /// <param name="index1">
        /// An index of the element to swap with the next one.
        /// </param>
        ///
        /// <returns>
        /// A sequence with the specified elements swapped.
        /// </returns>
        [NotNull]
        public static IEnumerable<TSource> SwapAt<TSource>([NotNull] this IEnumerable<TSource> source, int index1)
        {
            Always.RequiresNotNull(source, "source");
            Always.Requires<ArgumentOutOfRangeException>(index1 >= 0, "index1");

            // Swapping with the next element needs index1 + 1 to exist. Otherwise the iterator
            // throws for index2 after enumerating.
            return SwapAt(source, index1, index1 + 1);
        }

        /// <summary>
        /// Swaps an element in the source sequence at the specified zero-based index with an element
        /// at different zero-based index.
        /// </summary>
        ///
        /// <typeparam name="TSource">The type of elements in the sequence.</typeparam>
        ///
        /// <param name="source">
        /// The source sequence.
        /// </param>
        /// <param name="index1">
        /// An index of either (not both) element with which to swap.
        /// </param>
        /// <param name="index2">
        /// An index of either (not both) element with which to swap.
        /// </param>
        ///
        /// <returns>
        /// A sequence with the specified elements swapped.
        /// </returns>
        [NotNull]
        public static IEnumerable<TSource> SwapAt<TSource>([NotNull] this IEnumerable<TSource> source, int index1, int index2)
        {
            Always.RequiresNotNull(source, "source");
            Always.Requires<ArgumentOutOfRangeException>(index1 >= 0, "index1");
            Always.Requires<ArgumentOutOfRangeException>(index2 >= 0, "index2");

            // Equal indexes return the source unchanged, and no end-of-sequence range check is
            // made.
            if (index1 == index2)
                // optimization
                return source;
            return source.InternalSwapAt(index1, index2);
        }

        /// <summary>
        /// Takes all but the last element of the sequence.
        /// </summary>
        /// <param name="source">The source sequence.</param>
        /// <typeparam name="TSource">The type of elements in the sequence.</typeparam>
        /// <returns>A sequence that contains all but the last element of the input sequence.</returns>
        [NotNull]
        public static IEnumerable<TSource> TakeAllButLast<TSource>([NotNull] this IEnumerable<TSource> source)
        {
            // This method is also an iterator, so a null source is reported on the first MoveNext,
            // not at the call. An empty or one-element source yields nothing.
            Always.RequiresNotNull(source, "source");

            using (IEnumerator<TSource> e = source.GetEnumerator())
            {
                bool first = true;
                TSource element = default;
                while (e.MoveNext())
                {
                    if (!first)
                        yield return element;
                    element = e.Current;
                    first = false;
                }
            }
        }

        /// <summary>
        /// Creates a new <see cref="Collection{T}" /> from an <see cref="IEnumerable{T}" />.
        /// </summary>
        /// <typeparam name="TSource">The type of the elements of source.</typeparam>
        /// <remarks>
        /// Note that in addition to using this method, there is also a constructor <see cref="Collection{T}(IList{T})" /> that accepts an
        /// <see cref="IList{T}" />.
        /// </remarks>
        [ItemCanBeNull]
        [NotNull]
        public static Collection<TSource> ToCollection<TSource>([ItemCanBeNull] [NotNull] this IEnumerable<TSource> source)
        {
            // Elements are added one by one in source order. Duplicates and nulls are kept.
            Always.RequiresNotNull(source, "source");

            Collection<TSource> result = new Collection<TSource>();
            foreach (TSource element in source)
                result.Add(element);
            return result;
        }

        /// <summary>
        /// Creates a new <see cref="Dictionary{TKey,TValue}"/> from an <see cref="IEnumerable{T}" />,
        /// overwriting existing elements with recurring key.
        /// </summary>
        /// <typeparam name="TKey">The type of the keys.</typeparam>
        /// <typeparam name="TSource">The type of the values.</typeparam>
        /// <param name="source">The input sequence containing values.</param>
        /// <param name="keySelector">The function that extracts the keys.</param>
        [Annotations.ElementsCanBeNull]
        [NotNull]
        public static Dictionary<TKey, TSource> ToDictionaryOverwritingDuplicates<TSource, TKey>([ItemCanBeNull] [NotNull] this IEnumerable<TSource> source,
            [NotNull] Func<TSource, TKey> keySelector)
        {
            Always.RequiresNotNull(source, "source");
            Always.RequiresNotNull(keySelector, "keySelector");

            return ToDictionaryOverwritingDuplicates<TSource, TKey, TSource>(source, keySelector, src => src, (IEqualityComparer<TKey>)null);
        }

        /// <summary>
        /// Creates a new <see cref="Dictionary{TKey,TValue}"/> from an <see cref="IEnumerable{T}" />, using a specified key equality comparer,
        /// overwriting existing elements with recurring key.
        /// </summary>
        /// <typeparam name="TKey">The type of the keys.</typeparam>
        /// <typeparam name="TSource">The type of the values.</typeparam>
        /// <param name="source">The input sequence containing values.</param>
        /// <param name="keySelector">The function that extracts the keys.</param>
        /// <param name="comparer">The comparer that is used to compare keys for equality.</param>
        [Annotations.ElementsCanBeNull]
        [NotNull]
        public static Dictionary<TKey, TSource> ToDictionaryOverwritingDuplicates<TSource, TKey>([ItemCanBeNull] [NotNull] this IEnumerable<TSource> source,
            [NotNull] Func<TSource, TKey> keySelector, [CanBeNull] IEqualityComparer<TKey> comparer)
        {
            Always.RequiresNotNull(source, "source");
            Always.RequiresNotNull(keySelector, "keySelector");

            return ToDictionaryOverwritingDuplicates<TSource, TKey, TSource>(source, keySelector, src => src, comparer);
        }

        /// <summary>
        /// Creates a new <see cref="Dictionary{TKey,TValue}" />  from an <see cref="IEnumerable{T}" />,
        /// overwriting existing elements with recurring key.
        /// </summary>
        /// <typeparam name="TKey">The type of the keys.</typeparam>
        /// <typeparam name="TSource">The type of the elements.</typeparam>
        /// <typeparam name="TElement">The type of the result dictionary's values.</typeparam>
        /// <param name="source">The input sequence containing elements.</param>
        /// <param name="keySelector">The function that extracts the keys.</param>
        /// <param name="elementSelector">The function that extracts the values.</param>
        [Annotations.ElementsCanBeNull]
        [NotNull]
        public static Dictionary<TKey, TElement> ToDictionaryOverwritingDuplicates<TSource, TKey, TElement>([ItemCanBeNull] [NotNull] this IEnumerable<TSource> source,
            [NotNull] Func<TSource, TKey> keySelector, [NotNull] Func<TSource, TElement> elementSelector)
        {
            Always.RequiresNotNull(source, "source");
            Always.RequiresNotNull(keySelector, "keySelector");
            Always.RequiresNotNull(elementSelector, "elementSelector");

            return ToDictionaryOverwritingDuplicates(source, keySelector, elementSelector, (IEqualityComparer<TKey>)null);
        }

        /// <summary>
        /// Creates a new <see cref="Dictionary{TKey,TValue}"/> from an <see cref="IEnumerable{T}" />,
        /// using a specified key equality comparer,
        /// overwriting existing elements with recurring key.
        /// </summary>
        /// <typeparam name="TKey">The type of the keys.</typeparam>
        /// <typeparam name="TSource">The type of the elements.</typeparam>
        /// <typeparam name="TElement">The type of the result dictionary's values.</typeparam>
        /// <param name="source">The input sequence containing elements.</param>
        /// <param name="keySelector">The function that extracts the keys.</param>
        /// <param name="elementSelector">The function that extracts the values.</param>
        /// <param name="comparer">The comparer that is used to compare keys for equality.</param>
        [Annotations.ElementsCanBeNull]
        [NotNull]
        public static Dictionary<TKey, TElement> ToDictionaryOverwritingDuplicates<TSource, TKey, TElement>([ItemCanBeNull] [NotNull] this IEnumerable<TSource> source,
            [NotNull] Func<TSource, TKey> keySelector, [NotNull] Func<TSource, TElement> elementSelector, [CanBeNull] IEqualityComparer<TKey> comparer)
        {
            Always.RequiresNotNull(source, "source");
            Always.RequiresNotNull(keySelector, "keySelector");
            Always.RequiresNotNull(elementSelector, "elementSelector");

            // Cannot just call dictionary constructor on duplicates, because it throws, so we cannot reuse the implementation in BCL.
            // Cannot use any LINQ functionality for similar reason.
            Dictionary<TKey, TElement> result = new Dictionary<TKey, TElement>(comparer);
            foreach (TSource element in source)
            {
                TKey key = keySelector(element);
                // The indexer replaces the value stored for an existing key, so the last element
                // with a given key wins. Example: (k, 1), (k, 2) give k mapped to 2. A null key
                // makes Dictionary throw.
                result[key] = elementSelector(element);
            }
            return result;
        }

        /// <summary>
        /// Creates a new <see cref="SortedSet{T}" /> from an <see cref="IEnumerable{T}" />.
        /// </summary>
        /// <typeparam name="TSource">The type of the elements.</typeparam>
        [ItemCanBeNull]
        [NotNull]
        public static SortedSet<TSource> ToSortedSet<TSource>([ItemCanBeNull] [NotNull] this IEnumerable<TSource> source)
        {
            Always.RequiresNotNull(source, "source");

            // SortedSet removes duplicates under the default comparer, so the result can have
            // fewer elements than the source.
            return new SortedSet<TSource>(source);
        }

        /// <summary>
        /// Creates a new <see cref="ObservableCollection{T}" /> from an <see cref="IEnumerable{T}" />.
        /// </summary>
        /// <typeparam name="TSource">The type of the elements.</typeparam>
        [ItemCanBeNull]
        [NotNull]
        public static ObservableCollection<TSource> ToObservableCollection<TSource>([ItemCanBeNull] [NotNull] this IEnumerable<TSource> source)
        {
            Always.RequiresNotNull(source, "source");

            return new ObservableCollection<TSource>(source);
        }

        /// <summary>
        /// Returns a sequence whose elements are weak clones of the elements of the source sequence.
        /// </summary>
        /// <typeparam name="TSource">The type of the elements.</typeparam>
        /// <param name="source">The source sequence.</param>
        /// <returns>A sequence of weak clones of the source elements.</returns>
        [NotNull]
        public static IEnumerable<TSource> WeakCloneElements<TSource>([ItemCanBeNull] [NotNull] this IEnumerable<TSource> source)
        {
            Always.RequiresNotNull(source, "source");

            // Each element is cloned lazily on every enumeration, so repeated enumeration produces
            // new clones each time.
            return source.Select<TSource, TSource>(ObjectUtilities.WeakClone);
        }

        /// <summary>
        /// This returns the index of the first differing position. If one sequence ends early, it
        /// returns the length of the shorter one. Example: [1, 2] against [1, 2, 3] gives 2, and
        /// [1, 5] against [1, 2] gives 1.
        /// </summary>
        private static int InternalSequenceUnequalIndex<TSource>([NotNull] this IEnumerable<TSource> first, [NotNull] IEnumerable<TSource> second,
            bool returnCountWhenEqual, [CanBeNull] IEqualityComparer<TSource> comparer)
        {
            if (comparer == null)
                comparer = EqualityComparer<TSource>.Default;

            int index = 0;
            using (IEnumerator<TSource> e1 = first.GetEnumerator())
            using (IEnumerator<TSource> e2 = second.GetEnumerator())
            {
                while (e1.MoveNext())
                {
                    if (!e2.MoveNext())
                        return index;
                    if (!comparer.Equals(e1.Current, e2.Current))
                        return index;
                    index++;
                }
                if (e2.MoveNext())
                    return index;
            }
            // Equal sequences of length n give n when returnCountWhenEqual is set, and -1
            // otherwise.
            return returnCountWhenEqual ? index : -1;
        }

        /// <summary>
        /// Elements between the two indexes are buffered until the element at the higher index
        /// arrives, so only that span is held in memory. Example: indexes 1 and 3 on a,b,c,d,e give
        /// a,d,c,b,e.
        /// </summary>
        [NotNull]
        private static IEnumerable<TSource> InternalSwapAt<TSource>([NotNull] this IEnumerable<TSource> source, int index1, int index2)
        {
            return SwapAtIterator();

            IEnumerable<TSource> SwapAtIterator()
            {
                // The indexes are put in order so that the loop below can assume index1 < index2.
                // Callers may pass them in either order.
                if (index1 > index2)
                    ObjectUtilities.Swap(ref index1, ref index2);

                int i = 0;
                TSource element1 = default;
                List<TSource> tempList = null;
                foreach (TSource element in source)
                {
                    if (i < index1)
                        yield return element;
                    else if (i == index1)
                        element1 = element;
                    else if (i < index2)
                    {
                        // The list is created only when at least one element lies strictly between
                        // the two indexes. Adjacent indexes never allocate it.
                        if (tempList == null)
                            tempList = new List<TSource>(index2 - index1);
                        tempList.Add(element);
                    }
                    else if (i == index2)
                    {
                        yield return element;
                        if (tempList != null)
                        {
                            foreach (TSource tempElement in tempList)
                                yield return tempElement;
                        }
                        yield return element1;
                    }
                    else
                        yield return element;
                    i++;
                }

                // The range error is raised only after the source is exhausted. Elements before
                // index1 have already been yielded to the caller by then.
                if (i <= index2)
                    throw new ArgumentOutOfRangeException("index2", index2, "Attempt to swap an element beyond the end of sequence.");
            }
        }

        /// <summary>
        /// This materializes the source and splits it into chunks that each hold at most the
        /// allowed number of elements per key. Source order is kept within each key.
        /// </summary>
        [NotNull]
        private static IEnumerable<IEnumerable<TSource>> InternalTrueGroupChunk<TSource, TKey>([ItemCanBeNull] [NotNull] this IEnumerable<TSource> source,
            [NotNull] Func<TSource, TKey> keySelector, int keyChunkSize, [CanBeNull] Func<TKey, int> keyChunkSizeFunction,
            [NotNull] IEqualityComparer<TKey> keyComparer)
        {
            int[] keyChunkSizeArray;
            TSource[] sourceArray = source.ToArray();
            // If the whole sequence is no longer than keyChunkSize, no key can exceed the limit,
            // so a single chunk is returned. When keyChunkSize is 0, this path is taken only for
            // an empty source.
            if (sourceArray.Length <= keyChunkSize)
                return EnumerableUtilities.One(sourceArray);

            Dictionary<TKey, List<int>> groupIndexListDictionary = IReadOnlyListExtension.ToGroupIndexListDictionary(sourceArray, keySelector, keyComparer);
            int groupCount = groupIndexListDictionary.Count;
            if (keyChunkSizeFunction == null)
                keyChunkSizeArray = ArrayUtilities.Repeat(keyChunkSize, groupCount);
            else
            {
                // The sizes are computed from Keys in the same order that Values is read later.
                // Both come from the same unmodified dictionary, so position i in
                // keyChunkSizeArray belongs to the i-th index list.
                keyChunkSizeArray = groupIndexListDictionary.Keys
                    .Select(key => CombineKeyChunkSizes(keyChunkSizeFunction(key), keyChunkSize))
                    .ToArray();
                // If no group is larger than its own size, splitting would produce one chunk
                // anyway, so the whole array is returned as is.
                if (groupIndexListDictionary.Values
                    .Select((ints, i) => (ints, i))
                    .All(tuple => tuple.ints.Count <= keyChunkSizeArray[tuple.i]))
                    return EnumerableUtilities.One(sourceArray);
            }

            return InternalTrueGroupChunk2<TSource, TKey>(sourceArray, groupIndexListDictionary, keyChunkSizeArray);

            // A size of 0 means no limit from that side, so the nonzero size wins. When both sizes
            // are set, the smaller one applies. Examples: (0, 5) gives 5, (3, 0) gives 3, and (3,
            // 5) gives 3. When both are 0 there is no limit at all.
            static int CombineKeyChunkSizes(int functionChunkSize, int defaultChunkSize)
            {
                if (functionChunkSize == 0)
                    return defaultChunkSize != 0 ? defaultChunkSize : int.MaxValue;
                if (defaultChunkSize == 0)
                    return functionChunkSize;
                return Math.Min(functionChunkSize, defaultChunkSize);
            }
        }

        [NotNull]
        private static IEnumerable<IEnumerable<TSource>> InternalTrueGroupChunk2<TSource, TKey>([ItemCanBeNull] [NotNull] TSource[] sourceArray,
            [Annotations.ElementsNotNull] [NotNull] Dictionary<TKey, List<int>> groupIndexListDictionary,
            [NotNull] int[] keyChunkSizeArray)
        {
            Check.RequiresAll(keyChunkSizeArray, i => i >= 0, "keyChunkSizeArray");

            return GroupChunkIterator();

            // Each pass takes up to the allowed count from every group in turn and builds one
            // chunk. Within a chunk, elements are ordered by group, not by original position.
            // Example: keys A,A,A,B with size 2 give the chunks [A1, A2, B1] and [A3].
            IEnumerable<IEnumerable<TSource>> GroupChunkIterator()
            {
                int groupCount = groupIndexListDictionary.Count;
                // The index lists are read in the same order as the Keys used to build
                // keyChunkSizeArray, so groupIndex addresses matching entries in both arrays.
                List<int>[] indexListArray = groupIndexListDictionary.Values.ToArray();
                // This holds, per group, the position within its index list where the next chunk
                // starts. All positions start at 0.
                int[] indexFromArray = new int[groupCount];
                while (true)
                {
                    List<TSource> chunk = new List<TSource>();
                    bool hasElements = false;
                    for (int groupIndex = 0; groupIndex < groupCount; groupIndex++)
                    {
                        List<int> indexList = indexListArray[groupIndex];
                        int indexFrom = indexFromArray[groupIndex];
                        int count = Math.Min(keyChunkSizeArray[groupIndex], indexList.Count - indexFrom);
                        if (count != 0)
                        {
                            chunk.AddRange(Enumerable.Range(indexFrom, count).Select(j => sourceArray[indexList[j]]));
                            hasElements = true;
                        }
                        indexFromArray[groupIndex] = indexFrom + count;
                    }
                    // A pass that adds nothing means every group is used up. Without this check
                    // the loop would yield empty chunks forever.
                    if (!hasElements)
                        break;
                    yield return chunk;
                }
            }
        }

        [NotNull]
        private static IEnumerable<TSource> LongTakeIterator<TSource>([NotNull] IEnumerable<TSource> source, long count)
        {
            // A count of zero or less yields nothing and never calls GetEnumerator on the source.
            if (count > 0L)
            {
                foreach (TSource element in source)
                {
                    yield return element;
                    // The loop breaks right after the last wanted element, so the source is not
                    // advanced one step further.
                    if (--count == 0L)
                        break;
                }
            }
        }

        /// <summary>
        /// Joins the specified lines, terminating each of them with a new line.
        /// </summary>
        /// <param name="lines">The lines to join.</param>
        /// <returns>The joined lines, or an empty string if there are no lines.</returns>
        [NotNull]
        public static string JoinLines([NotNull] this IEnumerable<string> lines)
        {
            Always.RequiresNotNull(lines, "lines");

            // The lines are enumerated once by Any and again by Join. Each line, including the
            // last, ends with NewLine. Example: ["a", "b"] gives "a" NewLine "b" NewLine.
            if (!lines.Any())
                return string.Empty;
            return string.Join(Environment.NewLine, lines) + Environment.NewLine;
        }

        /// <summary>
        /// Creates a new <see cref="StringCollection"/> from a sequence of strings.
        /// </summary>
        /// <param name="enumerable">The source sequence of strings.</param>
        /// <returns>A new <see cref="StringCollection"/> containing the strings.</returns>
        [ItemCanBeNull]
        [NotNull]
        public static StringCollection ToStringCollection([ItemCanBeNull] [NotNull] this IEnumerable<string> enumerable)
        {
            Always.RequiresNotNull(enumerable, "enumerable");

            return new StringCollection(enumerable);
        }

        private class EndAfterEnumerable<T> : IEnumerable<T>
        {
            [NotNull] private readonly IEnumerable<T> _innerEnumerable;
            private readonly int _millisecondsTimeout;
            [NotNull] private readonly ITiming _timing;

            public EndAfterEnumerable([NotNull] IEnumerable<T> innerEnumerable, [NotNull] ITiming timing, int millisecondsTimeout)
            {
                _innerEnumerable = innerEnumerable;
                _millisecondsTimeout = millisecondsTimeout;
                _timing = timing;
            }

            public IEnumerator<T> GetEnumerator()
            {
                // The timer starts when an enumerator is created, not when EndAfter is called.
                // Each enumeration gets its own full timeout.
                return new EndAfterEnumerator<T>(_innerEnumerable.GetEnumerator(), _timing, _timing.GetTickCount64(), _millisecondsTimeout);
            }

            IEnumerator IEnumerable.GetEnumerator()
            {
                return GetEnumerator();
            }
        }

        private class EndAfterEnumerator<T> : IEnumerator<T>
        {
            [NotNull] private readonly IEnumerator<T> _innerEnumerator;
            private readonly int _millisecondsTimeout;
            private readonly long _startTick;
            [NotNull] private readonly ITiming _timing;

            public EndAfterEnumerator([NotNull] IEnumerator<T> innerEnumerator, [NotNull] ITiming timing, long startTick, int millisecondsTimeout)
            {
                _innerEnumerator = innerEnumerator;
                _millisecondsTimeout = millisecondsTimeout;
                _startTick = startTick;
                _timing = timing;
            }

            public void Dispose()
            {
                _innerEnumerator.Dispose();
            }

            public bool MoveNext()
            {
                // The deadline is checked before each advance, including the first one. Work
                // already running inside the inner MoveNext is not interrupted, so one slow
                // element can run past the timeout.
                if (TickCountUtilities.IsIntervalOver(_startTick, _millisecondsTimeout, _timing.GetTickCount64()))
                    return false;
                return _innerEnumerator.MoveNext();
            }

            public void Reset()
            {
                _innerEnumerator.Reset();
            }

            public T Current => _innerEnumerator.Current;

            /// <summary>
            /// The non-generic Current reads through the inner enumerator's own non-generic
            /// Current, not through the typed property.
            /// </summary>
            object IEnumerator.Current => ((IEnumerator)_innerEnumerator).Current;
        }

        private class MemoizingEnumerable<T> : IEnumerable<T>
        {
            private bool _done;
            [NotNull] private readonly IEnumerable<T> _innerEnumerable;
            [CanBeNull] private IEnumerator<T> _innerEnumerator;
            [ItemCanBeNull] [NotNull] private readonly List<T> _memoizedList = new List<T>();
            [NotNull] private readonly object _serialize = new object();

            public MemoizingEnumerable([NotNull] IEnumerable<T> innerEnumerable)
            {
                _innerEnumerable = innerEnumerable;
            }

            /// <summary>
            /// Every enumerator shares one inner enumerator and one memoized list. An enumerator
            /// first replays what is already stored, then pulls new elements from the shared inner
            /// enumerator. Those new elements are added to the list, so later enumerators see them
            /// without enumerating the source again.
            /// </summary>
            public IEnumerator<T> GetEnumerator()
            {
                int index = 0;
                while (true)
                {
                    T element;
                    lock (_serialize)
                    {
                        // Replaying memoized elements first
                        if (index >= _memoizedList.Count)
                        {
                            // Instead of initializing a field here, could initialize it in constructor, but only if we were sure
                            // that no one holds the constructor result without enumerating it immediately.
                            if (_innerEnumerator == null)
                                _innerEnumerator = _innerEnumerable.GetEnumerator();

                            // Once the inner enumerator is exhausted, _done makes later enumerators stop
                            // after the replay. This keeps MoveNext from being called on a disposed
                            // enumerator.
                            if (_done)
                                break;

                            // Then keep moving to next elements
                            if (!_innerEnumerator.MoveNext())
                            {
                                _innerEnumerator.Dispose();
                                _done = true;
                                break;
                            }

                            // Each element is stored before it is yielded. An enumerator abandoned
                            // right after this yield still leaves the element in the list for later
                            // replays.
                            _memoizedList.Add(_innerEnumerator.Current);
                        }
                        element = _memoizedList[index];
                    }
                    index++;
                    yield return element;
                }
            }

            IEnumerator IEnumerable.GetEnumerator()
            {
                return GetEnumerator();
            }
        }
    }
}
