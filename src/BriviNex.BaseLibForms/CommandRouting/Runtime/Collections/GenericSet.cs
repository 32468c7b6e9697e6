using System;
using System.Collections.Generic;
using System.Diagnostics;
using JetBrains.Annotations;
using BriviNex.BaseLib.Annotations;
using BriviNex.BaseLib.Diagnostics;
using BriviNex.BaseLib.Testing;

namespace BriviNex.BaseLib.Forms.CommandRouting.Runtime.Collections
{
/// <summary>
/// Represents a strongly-typed set of objects.
/// </summary>
/// <typeparam name="TInput">The type of elements in the set.</typeparam>
/// <remarks>
/// <para>
/// The <strong>GenericSet</strong> class represents an unordered collection of unique objects
/// of type <i>TInput</i>. It allows enumeration, tests if a specific object is present,
/// provides a number of set operations similar to mathematical set operations, and makes it possible
/// to convert it to a fixed-size array.
/// </para>
/// <para>
/// Internally, <strong>GenericSet</strong> uses an associative array (as a hash table),
/// so, most methods that operate on elements, e.g. <see cref="Add"/> or <see cref="Contains"/>
/// methods, have an execution time close to <i>O(1)</i>, regardless of number of elements.
/// </para>
/// <para>
/// The functionality of this class is somewhat similar to <see cref="List{T}"/> such as
/// sorting, searching, and implementing the <see cref="ICollection{T}"/>.
/// </para>
/// </remarks>
[Serializable, System.Runtime.InteropServices.ComVisible(false)]
[Tester("BriviNex.UnitTestLib.Testers.DefaultCtorTester, BriviNex.UnitTestLib, Version=5.84.374.1, Culture=neutral, PublicKeyToken=c45dd07c296c13ff")]
[DebuggerDisplay("Count = {Count}")]
public sealed class GenericSet<TInput>: ICollection<TInput>, System.Collections.ICollection
{

    /// <summary>
    /// Never assigned, so this holds null. Every value in the dictionary is this same null
    /// reference; only the keys carry meaning.
    /// </summary>
    private static readonly Dummy ADummy;

    [NotNull]
    private readonly Dictionary<TInput, Dummy> _data;

    /// <summary>
    /// The class constructor.
    /// </summary>
    public GenericSet()
    {
        // With no comparer given, the dictionary uses EqualityComparer<TInput>.Default.
        _data = new Dictionary<TInput, Dummy>();
    }

    /// <summary>
    /// Initializes a new, empty set that has the specified initial capacity.
    /// </summary>
    /// <param name="capacity">The initial capacity.</param>
    public GenericSet(int capacity)
    {
        // A negative capacity makes the dictionary throw ArgumentOutOfRangeException. Zero is
        // allowed.
        _data = new Dictionary<TInput, Dummy>(capacity);
    }

    /// <summary>
    /// Initializes a new set that contains the elements of the original.
    /// </summary>
    /// <param name="original">
    /// If <see langword="null"/>, the new instance works identically to a fresh instance,
    /// and simply calls the default constructor.
    /// </param>
    public GenericSet([CanBeNull, ItemNotNull] GenericSet<TInput> original)
    {
        Always.RequiresNullOrAllNotNull(original, "original");

        // Copying from a dictionary takes the entries only. The new dictionary uses the default
        // comparer, not the comparer of original.
        if (original is null)
            _data = new Dictionary<TInput, Dummy>();
        else
            _data = new Dictionary<TInput, Dummy>(original._data);
    }

    /// <summary>
    /// Initializes a new, empty set that uses a specified equality method.
    /// </summary>
    /// <param name="equality">The equality method to use.</param>
    /// <remarks>
    /// This constructor wraps the <paramref name="equality"/> delegate into an inner object that
    /// implements <see cref="IEqualityComparer{T}"/> interface. It does not accept the
    /// <see cref="IEqualityComparer{T}"/> interface directly since the conversion from
    /// a delegate to such an interface would be done implicitly, which would not be understood well
    /// when overload resolution calls the constructor.
    /// </remarks>
    public GenericSet([NotNull] Equality<TInput> equality)
    {
        Always.RequiresNotNull(equality, "equality");

        // The delegate decides equality, but hashing still uses the elements' own hash codes.
        _data = new Dictionary<TInput, Dummy>(new EqualityToInterfaceWrapper<TInput>(equality));
    }

    /// <summary>
    /// Initializes a new, empty set that uses a specified equality comparer.
    /// </summary>
    /// <param name="comparer">The equality comparer to use.</param>
    public GenericSet([CanBeNull] IEqualityComparer<TInput> comparer)
    {
        // A null comparer makes the dictionary fall back to EqualityComparer<TInput>.Default.
        _data = new Dictionary<TInput, Dummy>(comparer);
    }

    /// <summary>
    /// Initializes a new, empty set that has the specified initial capacity and that uses a specified equality comparer.
    /// </summary>
    /// <param name="capacity">The initial capacity.</param>
    /// <param name="comparer">The equality comparer to use.</param>
    public GenericSet(int capacity, [CanBeNull] IEqualityComparer<TInput> comparer)
    {
        _data = new Dictionary<TInput, Dummy>(capacity, comparer);
    }

    /// <summary>
    /// Initializes a new set that contains the elements of the original,
    /// and that uses a specified equality comparer.
    /// </summary>
    /// <param name="original">
    /// If <see langword="null"/>, the new instance works identically to a fresh instance
    /// that has the specified equality comparer.
    /// </param>
    /// <param name="comparer">The equality comparer to use.</param>
    public GenericSet
    (
        [CanBeNull, ItemNotNull] GenericSet<TInput> original,
        [CanBeNull] IEqualityComparer<TInput> comparer
    )
    {
        Always.RequiresNullOrAllNotNull(original, "original");

        if (original is null)
            _data = new Dictionary<TInput, Dummy>(comparer);
        else
            _data = new Dictionary<TInput, Dummy>(original._data, comparer);
    }

    /// <summary>
    /// Sorts the elements in the entire <see cref="GenericSet{T}"/> using the <see cref="IComparable{T}"/>
    /// generic interface implemented by each element of the <see cref="GenericSet{T}"/>.
    /// </summary>
    /// <exception cref="InvalidOperationException">
    /// One or more elements in the collection do not implement the
    /// <see cref="IComparable{T}"/> generic interface.
    /// </exception>
    public void Sort()
    {
        // The elements are copied out first because the set's own enumerator fails once Clear
        // changes the dictionary. Sorting the list before clearing also means a failing comparer
        // throws while the set is still untouched.
        var tempList = new List<TInput>(this);
        tempList.Sort();
        // The set is emptied and refilled from the sorted list so the keys are added again in
        // sorted order. Clear keeps the dictionary's comparer.
        Clear();
        AddRange(tempList);
    }

    /// <summary>
    /// Sorts the elements in the entire <see cref="GenericSet{T}"/> using the specified comparison.
    /// </summary>
    /// <param name="comparison">
    /// The <see cref="Comparison{T}"/> to use when comparing elements.
    /// </param>
    /// <exception cref="ArgumentException">
    /// The implementation of <paramref name="comparison"/> caused an error during the sort.
    /// For example, <paramref name="comparison"/> might not return 0 when comparing an item with itself.
    /// </exception>
    public void Sort([NotNull] Comparison<TInput> comparison)
    {
        Always.RequiresNotNull(comparison, "comparison");

        // The comparison runs on the list copy, so an exception thrown by it leaves the set
        // unchanged.
        var tempList = new List<TInput>(this);
        tempList.Sort(comparison);
        Clear();
        AddRange(tempList);
    }

    /// <summary>
    /// Sorts the elements in the entire <see cref="GenericSet{T}"/> using the specified comparer.
    /// </summary>
    /// <param name="comparer">
    /// The <see cref="IComparer{T}"/> implementation to use when comparing elements,
    /// or <see langword="null"/> to use the default comparer <see cref="Comparer{T}.Default"/>.
    /// </param>
    /// <exception cref="ArgumentException">
    /// The comparer is <see langword="null"/>, and the default comparer
    /// <see cref="Comparer{T}.Default"/> cannot find an
    /// implementation of the <see cref="IComparable{T}"/> generic interface or
    /// the <see cref="IComparable"/> interface for type <i>T</i>.
    /// <br/>-or-<br/>
    /// The implementation of <paramref name="comparer"/> caused an error during the sort.
    /// For example, <paramref name="comparer"/> might not return 0 when comparing an item with itself.
    /// </exception>
    public void Sort([CanBeNull] IComparer<TInput> comparer)
    {
        // A null comparer is passed through, and List.Sort then falls back to Comparer<T>.Default.
        var tempList = new List<TInput>(this);
        tempList.Sort(comparer);
        Clear();
        AddRange(tempList);
    }

    /// <summary>
    /// Sorts the elements in a range of elements in <see cref="GenericSet{T}"/> using
    /// the specified comparer.
    /// </summary>
    /// <param name="index">The zero-based <see cref="GenericSet{T}"/> index at which the range starts.</param>
    /// <param name="count">The length of the range to sort.</param>
    /// <param name="comparer">
    /// The <see cref="IComparer{T}"/> implementation to use when comparing elements,
    /// or <see langword="null"/> to use the default comparer <see cref="Comparer{T}.Default"/>.
    /// </param>
    /// <exception cref="ArgumentOutOfRangeException">
    /// <paramref name="index"/> is less than 0.
    /// <br/>-or-<br/>
    /// <paramref name="count"/> is less than 0.
    /// </exception>
    /// <exception cref="ArgumentException">
    /// <paramref name="index"/> and <paramref name="count"/> do not denote a valid range of elements in the
    /// <see cref="GenericSet{T}"/>.
    /// <br/>-or-<br/>
    /// <paramref name="comparer"/> is <see langword="null"/>, and the default comparer
    /// <see cref="Comparer{T}.Default"/> cannot find an implementation
    /// of the <see cref="IComparable{T}"/> generic interface or
    /// the <see cref="IComparable"/> interface for type <i>T</i>.
    /// <br/>-or-<br/>
    /// The implementation of <paramref name="comparer"/> caused an error during the sort.
    /// For example, <paramref name="comparer"/> might not return 0 when comparing an item with itself.
    /// </exception>
    public void Sort(int index, int count, [CanBeNull] IComparer<TInput> comparer)
    {
        // Only negative values are checked here. If index plus count runs past Count, List.Sort
        // throws ArgumentException. That happens before Clear, so the set is left as it was.
        Always.Requires(index >= 0, "index");
        Always.Requires(count >= 0, "count");

        var tempList = new List<TInput>(this);
        tempList.Sort(index, count, comparer);
        Clear();
        AddRange(tempList);
    }

    /// <summary>
    /// Copies the given set to a new array.
    /// </summary>
    /// <returns>
    /// A new array containing the elements of the given set.
    /// </returns>
    [NotNull, ItemNotNull]
    public TInput[] ToArray()
    {
        // The array length is taken from Keys.Count, so the array is exactly as long as the set.
        var result = new TInput[_data.Keys.Count];
        _data.Keys.CopyTo(result, 0);
        return result;
    }

    /// <summary>
    /// Initializes a new instance of the <see cref="GenericSet{TInput}"/> class that contains all items from
    /// the specified collection.
    /// </summary>
    /// <param name="original">
    /// If <see langword="null"/>, the new instance works identically to a fresh instance,
    /// and simply calls the default constructor.
    /// </param>
    public GenericSet([CanBeNull] IEnumerable<TInput> original)
    {
        _data = new Dictionary<TInput, Dummy>();

        if (original is not null)
        {
            // Each element goes through Add. Duplicates in original collapse into one, and a null
            // element throws. The set uses the default comparer.
            AddRange(original);
        }
    }

    /// <summary>
    /// Adds an element to the current set.
    /// </summary>
    /// <param name="a">
    /// The element to add to the set. Must not be <see langword="null"/>.
    /// </param>
    public void Add([NotNull] TInput a)
    {
        Always.RequiresNotNull(a, "a");
        // The indexer is used rather than Dictionary.Add, so adding an element that is already
        // present does not throw and the count stays the same.
        _data[a] = ADummy;
    }

    /// <summary>
    /// Adds all elements of a given enumeration to the current set.
    /// </summary>
    /// <param name="range">
    /// The enumeration object that contains the elements to add to the set. Must not contain
    /// <see langword="null"/> objects.
    /// <br/>
    /// If <see langword="null"/>, the method does nothing.
    /// </param>
    public void AddRange([CanBeNull] IEnumerable<TInput> range)
    {
        if (range is not null)
        {
            foreach (var element in range)
            {
                // Add throws on a null element. Elements added before that point stay in the set,
                // so a failed call can leave it partly filled.
                Add(element);
            }
        }
    }

    /// <summary>
    /// Removes all elements of a given enumeration from the current collection.
    /// </summary>
    /// <param name="range">
    /// The enumeration object that contains the elements to remove from the set. Must not contain
    /// <see langword="null"/> objects.
    /// <br/>
    /// If <see langword="null"/>, the method does nothing.
    /// </param>
    public void RemoveRange([CanBeNull] IEnumerable<TInput> range)
    {
        if (range is not null)
        {
            foreach (var element in range)
            {
                // Remove throws on a null element. Elements removed before that point stay
                // removed.
                Remove(element);
            }
        }
    }

    /// <summary>
    /// Converts the elements in the current <see cref="GenericSet{TInput}"/> to another type, and returns a
    /// set containing the converted elements.
    /// </summary>
    /// <typeparam name="TOutput">
    /// The type of the elements of the target set.
    /// </typeparam>
    /// <param name="converter">
    /// A <see cref="Converter{TInput,TOutput}"/> that converts each element
    /// from one type to another type.
    /// </param>
    /// <returns>
    /// A <see cref="GenericSet{TInput}"/> of the target type containing the converted elements from the current
    /// <see cref="GenericSet{TInput}"/>.
    /// </returns>
    [NotNull, ItemNotNull]
    public GenericSet<TOutput> ConvertAll<TOutput>
    (
        [NotNull] Converter<TInput, TOutput> converter
    )
    {
        Always.RequiresNotNull(converter, "converter");

        // Count is only a capacity hint. The converter may map several elements to the same
        // output, so the result can hold fewer elements. A null output makes Add throw.
        var outputSet = new GenericSet<TOutput>(Count);
        foreach (var element in this)
        {
            var convertedElement = converter(element);
            outputSet.Add(convertedElement);
        }
        return outputSet;
    }

    /// <summary>
    /// Determines whether every element in the <see cref="GenericSet{TInput}"/> matches the conditions defined by
    /// the specified predicate.
    /// </summary>
    /// <param name="predicate">
    /// The <see cref="Predicate{TInput}"/> delegate that defines the conditions to check against the elements.
    /// </param>
    /// <returns>
    /// <see langword="true"/> if every element in the <see cref="GenericSet{TInput}"/> matches the conditions
    /// defined by the specified predicate; otherwise, <see langword="false"/>. If the set has no elements,
    /// the return value is <see langword="true"/>.
    /// </returns>
    public bool TrueForAll([NotNull] Predicate<TInput> predicate)
    {
        Always.RequiresNotNull(predicate, "predicate");

        foreach (var element in this)
        {
            if (!predicate(element))
                return false;
        }
        return true;
    }

    /// <summary>
    /// Retrieves all the elements that match the conditions defined by the specified predicate.
    /// </summary>
    /// <param name="predicate">
    /// The <see cref="Predicate{TInput}"/> delegate that defines the conditions of the elements to search for.
    /// </param>
    /// <returns>
    /// A <see cref="GenericSet{TInput}"/> containing all the elements that match the conditions defined by
    /// the specified predicate, if found; otherwise, an empty <see cref="GenericSet{TInput}"/>.
    /// </returns>
    [NotNull, ItemNotNull]
    public GenericSet<TInput> FindAll([NotNull] Predicate<TInput> predicate)
    {
        Always.RequiresNotNull(predicate, "predicate");

        // The result uses the default comparer, not this set's comparer.
        var outputSet = new GenericSet<TInput>();
        foreach (var element in this)
        {
            if (predicate(element))
            {
                outputSet.Add(element);
            }
        }
        return outputSet;
    }

    /// <summary>
    /// Searches for an element that matches the conditions defined by the specified predicate, and returns
    /// the first occurrence within the entire <see cref="GenericSet{TInput}"/>.
    /// </summary>
    /// <param name="predicate">
    /// The <see cref="Predicate{T}"/> delegate that defines the conditions of the element to search for.
    /// </param>
    /// <returns>
    /// The first element that matches the conditions defined by the specified predicate,
    /// if found; otherwise, <see langword="null"/>.
    /// </returns>
    [CanBeNull]
    public TInput Find([NotNull] Predicate<TInput> predicate)
    {
        Always.RequiresNotNull(predicate, "predicate");

        // The first match depends on the dictionary's enumeration order, not on any sort key.
        foreach (var element in this)
        {
            if (predicate(element))
                return element;
        }
        // For value types this is the type's default, for example 0, which cannot be told apart
        // from a match with that value. The overload with an out parameter reports success
        // separately.
        return default(TInput);
    }

    /// <summary>
    /// Searches for an element that matches the conditions defined by the specified predicate, and
    /// returns the first occurrence within the entire <see cref="GenericSet{TInput}"/>.
    /// </summary>
    /// <param name="foundElement">
    /// Return value: the first element that matches the conditions defined by the specified predicate,
    /// if found; otherwise, <see langword="null"/>.
    /// </param>
    /// <param name="predicate">
    /// The <see cref="Predicate{T}"/> delegate that defines the conditions of the element to search for.
    /// </param>
    /// <returns>
    /// <see langword="true"/> if an element that matches the conditions defined by the specified predicate
    /// is found; otherwise, <see langword="false"/>.
    /// </returns>
    public bool Find([CanBeNull] out TInput foundElement, [NotNull] Predicate<TInput> predicate)
    {
        Always.RequiresNotNull(predicate, "predicate");

        foreach (var element in this)
        {
            if (predicate(element))
            {
                foundElement = element;
                return true;
            }
        }

        foundElement = default;
        return false;
    }

    /// <summary>
    /// Performs the specified action on each element of the <see cref="GenericSet{T}"/>.
    /// </summary>
    /// <param name="action">
    /// The <see cref="T:System.Action`1"/> delegate to perform on each element of the <see cref="GenericSet{T}"/>.
    /// </param>
    public void ForEach([NotNull] Action<TInput> action)
    {
        Always.RequiresNotNull(action, "action");

        foreach (var element in this)
        {
            action(element);
        }
    }

    // --- ICollection implementation ---

    /// <summary>
    /// Removes all elements from a set.
    /// </summary>
    public void Clear()
    {
        _data.Clear();
    }

    /// <summary>
    /// Determines whether a set contains a given element.
    /// </summary>
    /// <param name="a">
    /// An object to locate in the set. Must not be <see langword="null"/>.
    /// </param>
    /// <returns>
    /// <see langword="true"/> if <paramref name="a"/> is found in the set;
    /// otherwise <see langword="false"/>.
    /// </returns>
    public bool Contains([NotNull] TInput a)
    {
        Always.RequiresNotNull(a, "a");

        return _data.ContainsKey(a);
    }

    /// <summary>
    /// Copies the set elements to an existing one-dimensional <see cref="Array"/>,
    /// starting at the specified destination <see cref="Array"/> index.
    /// </summary>
    /// <param name="array">
    /// The one-dimensional <see cref="Array"/> that is the destination of the elements copied from
    /// set. The array must have zero-based indexing.
    /// </param>
    /// <param name="index">
    /// The zero-based index in <paramref name="array"/> at which copying begins.
    /// </param>
    public void CopyTo([ItemCanBeNull] TInput[] array, int index)
    {
        Always.RequiresNotNull(array, "array");

        // An array too short to hold Count elements from index onward makes the keys collection
        // throw ArgumentException.
        _data.Keys.CopyTo(array, index);
    }

    /// <summary>
    /// Removes an element from a set.
    /// </summary>
    /// <param name="a">
    /// An object that should be removed from the set. Must not be
    /// <see langword="null"/>.
    /// </param>
    /// <returns><see langword="true"/> if the element is successfully removed; otherwise,
    /// <see langword="false"/>. This method also returns
    /// <see langword="false"/> if item was not found in the set.
    /// </returns>
    public bool Remove([NotNull] TInput a)
    {
        Always.RequiresNotNull(a, "a");

        // An element that is not present gives false, without throwing.
        return _data.Remove(a);
    }

    // --- IEnumerable implementation ---

    /// <summary>
    /// Returns an enumerator that iterates through a collection.
    /// </summary>
    /// <returns>
    /// An <see cref="IEnumerator{T}"/> object that can be used to iterate through the collection.
    /// </returns>
    public IEnumerator<TInput> GetEnumerator()
    {
        // The keys enumerator fails if the set is changed during enumeration. Callers must not add
        // or remove elements inside a foreach over the set.
        return _data.Keys.GetEnumerator();
    }

    // --- Other set operations ---

    /// <summary>
    /// Returns a set containing all the elements that are in a set or another set.
    /// </summary>
    /// <param name="a">The first set. If null, can be considered empty set.</param>
    /// <param name="b">The second set. If null, can be considered empty set.</param>
    /// <returns>
    /// A set containing all the elements that are in
    /// <paramref name="a"/> or in <paramref name="b"/>
    /// </returns>
    [CanBeNull, ItemNotNull]
    public static GenericSet<TInput> operator |
    (
        [CanBeNull, ItemNotNull] GenericSet<TInput> a,
        [CanBeNull, ItemNotNull] GenericSet<TInput> b
    )
    {
        Always.RequiresNullOrAllNotNull(a, "a");
        Always.RequiresNullOrAllNotNull(b, "b");

        // When one operand is null, the other operand is returned as it is, not copied. Two nulls
        // give null.
        if (a is null)
            return b;
        if (b is null)
            return a;
        // The result starts as a copy of a with the default comparer, and then b's elements are
        // added. Elements already in a are not added twice.
        var result = new GenericSet<TInput>(a);
        result.AddRange(b);
        return result;
    }

    /// <summary>
    /// Returns the set formed by all elements in the current set,
    /// or in enumeration b.
    /// </summary>
    /// <param name="b">The enumeration</param>
    /// <returns>
    /// The set formed by all elements in the current set, or in enumeration b.
    /// </returns>
    [ItemNotNull, NotNull]
    public GenericSet<TInput> Union([CanBeNull] IEnumerable<TInput> b)
    {
        if (b is null)
        {
            // This returns the current instance itself, not a copy. Changing the returned set
            // changes this one.
            return this;
        }
        // b is first turned into a set so the operator can be used. Duplicates and null elements
        // in b are handled by Add during that copy.
        return this | new GenericSet<TInput>(b);
    }

    /// <summary>
    /// Returns a set containing common elements in the specified set objects.
    /// </summary>
    /// <param name="a">The first set. If null, can be considered empty set.</param>
    /// <param name="b">The second set. If null, can be considered empty set.</param>
    /// <returns>
    /// A set containing the common elements in the specified set objects.
    /// </returns>
    [NotNull, ItemNotNull]
    public static GenericSet<TInput> operator &
    (
        [CanBeNull, ItemNotNull] GenericSet<TInput> a,
        [CanBeNull, ItemNotNull] GenericSet<TInput> b
    )
    {
        Always.RequiresNullOrAllNotNull(a, "a");
        Always.RequiresNullOrAllNotNull(b, "b");

        var result = new GenericSet<TInput>();
        // The cost grows with a's count, and each element is looked up in b. If either operand is
        // null, the result is empty.
        if (a is not null)
            foreach (var outerSetElement in a)
            {
                if (b is not null)
                    if (b.Contains(outerSetElement))
                        result.Add(outerSetElement);
            }
        return result;
    }

    /// <summary>
    /// Returns a set containing common elements in the current set and enumeration b.
    /// </summary>
    /// <param name="b">The enumeration.</param>
    /// <returns>
    /// A set containing common elements in the current set and enumeration b.
    /// If <paramref name="b"/> is null, the return value is null.
    /// </returns>
    [CanBeNull, ItemNotNull]
    public GenericSet<TInput> Intersection([CanBeNull] IEnumerable<TInput> b)
    {
        if (b is null)
        {
            // A null enumeration gives null here, while Union, Difference and SymmetricDifference
            // return the current set for the same input.
            return null;
        }
        // The result contains only elements of this set that also appear in b.
        return this & new GenericSet<TInput>(b);
    }

    /// <summary>
    /// Returns a set that consists of set <paramref name="a"/>
    /// with all elements common to <paramref name="b"/> removed.
    /// </summary>
    /// <param name="a">The first set. If null, can be considered empty set.</param>
    /// <param name="b">The second set. If null, can be considered empty set.</param>
    /// <returns>
    /// A set that consists of the elements of <paramref name="a"/>
    /// with all elements common to <paramref name="b"/> removed.
    /// </returns>
    [NotNull, ItemNotNull]
    public static GenericSet<TInput> operator -
    (
        [CanBeNull, ItemNotNull] GenericSet<TInput> a,
        [CanBeNull, ItemNotNull] GenericSet<TInput> b
    )
    {
        Always.RequiresNullOrAllNotNull(a, "a");
        Always.RequiresNullOrAllNotNull(b, "b");

        var result = new GenericSet<TInput>();
        if (a is not null)
            foreach (var outerSetElement in a)
            {
                // With a null b, every element of a is kept.
                if (b is null || !b.Contains(outerSetElement))
                    result.Add(outerSetElement);
            }
        return result;
    }

    /// <summary>
    /// Returns the current set with all elements common to enumeration b removed.
    /// </summary>
    /// <param name="b">The enumeration.</param>
    /// <returns>
    /// The current set with all elements common to enumeration b removed.
    /// </returns>
    [NotNull, ItemNotNull]
    public GenericSet<TInput> Difference([CanBeNull] IEnumerable<TInput> b)
    {
        if (b is null)
        {
            // With a null b, the current instance itself is returned, not a copy.
            return this;
        }
        // For example, {1,2,3} minus {2,5} gives {1,3}. Elements only in b have no effect.
        return this - new GenericSet<TInput>(b);
    }

    /// <summary>
    /// Returns a set that contains only the elements that are present in either
    /// set <paramref name="a"/> or set <paramref name="b"/>, but not both.
    /// </summary>
    /// <param name="a">The first set. If null, can be considered empty set.</param>
    /// <param name="b">The second set. If null, can be considered empty set.</param>
    /// <returns>
    /// A set that contains only the elements that are present in either
    /// set <paramref name="a"/> or set <paramref name="b"/>, but not both.
    /// </returns>
    [NotNull, ItemNotNull]
    public static GenericSet<TInput> operator ^
    (
        [CanBeNull, ItemNotNull] GenericSet<TInput> a,
        [CanBeNull, ItemNotNull] GenericSet<TInput> b
    )
    {
        Always.RequiresNullOrAllNotNull(a, "a");
        Always.RequiresNullOrAllNotNull(b, "b");

        var result = new GenericSet<TInput>();
        // The first pass keeps elements only in a, and the second pass keeps elements only in b.
        // For example, {1,2,3} ^ {3,4} gives {1,2,4}.
        if (a is not null)
            foreach (var outerSetElement in a)
            {
                if (b is null || !b.Contains(outerSetElement))
                    result.Add(outerSetElement);
            }
        if (b is not null)
            foreach (var outerSetElement in b)
            {
                // An element that reaches this point is not in a, so it cannot already be in the
                // result from the first pass.
                if (a is null || !a.Contains(outerSetElement))
                    result.Add(outerSetElement);
            }
        return result;
    }

    /// <summary>
    /// Returns a set that contains only the elements that are present in either
    /// the current set or enumeration b, but not both.
    /// </summary>
    /// <param name="b">The enumeration.</param>
    /// <returns>
    /// A set that contains only the elements that are present in either
    /// the current set or enumeration b, but not both.
    /// </returns>
    [ItemNotNull, NotNull]
    public GenericSet<TInput> SymmetricDifference([CanBeNull] IEnumerable<TInput> b)
    {
        if (b is null)
        {
            // With a null b, the current instance itself is returned, not a copy.
            return this;
        }
        return this ^ new GenericSet<TInput>(b);
    }

    /// <summary>
    /// Determines whether a set is a subset of another set.
    /// </summary>
    /// <param name="a">The first set. If null, can be considered empty set.</param>
    /// <param name="b">The second set. If null, can be considered empty set.</param>
    /// <returns>
    /// <see langword="true"/> if set <paramref name="a"/> is a subset of
    /// set <paramref name="b"/>; otherwise, <see langword="false"/>.
    /// </returns>
    public static bool operator <=
    (
        [CanBeNull, ItemNotNull] GenericSet<TInput> a,
        [CanBeNull, ItemNotNull] GenericSet<TInput> b
    )
    {
        Always.RequiresNullOrAllNotNull(a, "a");
        Always.RequiresNullOrAllNotNull(b, "b");

        // Two nulls are not a subset of each other here, although == returns true for two nulls. A
        // null a with a non-null b is a subset.
        if (a is null && b is null)
            return false;
        if (a is null)
            return true;

        foreach (var element in a)
        {
            // A null b fails only once there is an element to test. An empty a with a null b never
            // enters the loop and so returns true.
            if (b is null)
                return false;
            if (!b.Contains(element))
                return false;
        }
        return true;
    }

    /// <summary>
    /// Determines whether a set is a proper subset of another set, and therefore
    /// not equal to the other set.
    /// </summary>
    /// <param name="a">The first set. If null, can be considered empty set.</param>
    /// <param name="b">The second set. If null, can be considered empty set.</param>
    /// <returns>
    /// <see langword="true"/> if set <paramref name="a"/> is a proper subset of
    /// set <paramref name="b"/>; otherwise, <see langword="false"/>.
    /// </returns>
    public static bool operator <
    (
        [CanBeNull, ItemNotNull] GenericSet<TInput> a,
        [CanBeNull, ItemNotNull] GenericSet<TInput> b
    )
    {
        Always.RequiresNullOrAllNotNull(a, "a");
        Always.RequiresNullOrAllNotNull(b, "b");

        if (a is null && b is null)
            return false;
        if (a is null)
            return true;
        if (b is null)
            return false;
        // A smaller count plus a subset test proves a proper subset. For example, {1} < {1,2}: 1 <
        // 2 and 1 is in b, so true. For {1,2} < {1,2} the count check alone gives false.
        if (a.Count >= b.Count)
            return false;
        // ReSharper disable once RedundantParentheses
        return (a <= b);
    }

    /// <summary>
    /// Determines whether two sets contain the same elements.
    /// </summary>
    /// <param name="a">The first set. If null, can be considered empty set.</param>
    /// <param name="b">The second set. If null, can be considered empty set.</param>
    /// <returns>
    /// <see langword="true"/> if sets <paramref name="a"/> and <paramref name="b"/> are equal;
    /// otherwise, <see langword="false"/>.
    /// </returns>
    public static bool operator ==
    (
        [CanBeNull, ItemNotNull] GenericSet<TInput> a,
        [CanBeNull, ItemNotNull] GenericSet<TInput> b
    )
    {
        Always.RequiresNullOrAllNotNull(a, "a");
        Always.RequiresNullOrAllNotNull(b, "b");

        if (a is null && b is null)
            return true;
        if (a is null)
            return false;
        if (b is null)
            return false;
        // Both sides hold unique elements, so equal counts plus a subset test prove equality. For
        // example, {1,2} == {2,1}: both counts are 2, and 1 and 2 are both in b.
        if (a.Count != b.Count)
            return false;
        // ReSharper disable once RedundantParentheses
        return (a <= b);
    }

    /// <summary>
    /// Determines whether the current set is a proper superset of the other set.
    /// </summary>
    /// <param name="a">The first set. If null, can be considered empty set.</param>
    /// <param name="b">The second set. If null, can be considered empty set.</param>
    /// <returns>
    /// <see langword="true"/> if set <paramref name="a"/> is a proper superset of
    /// set <paramref name="b"/>; otherwise, <see langword="false"/>.
    /// </returns>
    public static bool operator >
    (
        [CanBeNull, ItemNotNull] GenericSet<TInput> a,
        [CanBeNull, ItemNotNull] GenericSet<TInput> b
    )
    {
        Always.RequiresNullOrAllNotNull(a, "a");
        Always.RequiresNullOrAllNotNull(b, "b");

        // A proper superset is the same test as a proper subset with the operands swapped,
        // including how nulls are handled.
        return (b < a);
    }

    /// <summary>
    /// Determines whether a set is a superset of another set.
    /// </summary>
    /// <param name="a">The first set. If null, can be considered empty set.</param>
    /// <param name="b">The second set. If null, can be considered empty set.</param>
    /// <returns><see langword="true"/> if set <paramref name="a"/> is a superset of
    /// set <paramref name="b"/>; otherwise, <see langword="false"/>.
    /// </returns>
    public static bool operator >=
    (
        [CanBeNull, ItemNotNull] GenericSet<TInput> a,
        [CanBeNull, ItemNotNull] GenericSet<TInput> b
    )
    {
        Always.RequiresNullOrAllNotNull(a, "a");
        Always.RequiresNullOrAllNotNull(b, "b");

        // A superset is the subset test with the operands swapped, so b null and a null together
        // give false.
        return (b <= a);
    }

    /// <summary>
    /// Determines whether two sets are unequal.
    /// </summary>
    /// <param name="a">The first set. If null, can be considered empty set.</param>
    /// <param name="b">The second set. If null, can be considered empty set.</param>
    /// <returns>
    /// <see langword="true"/> if sets <paramref name="a"/> and <paramref name="b"/> are not equal;
    /// otherwise, <see langword="false"/>.
    /// </returns>
    public static bool operator !=
    (
        [CanBeNull, ItemNotNull] GenericSet<TInput> a,
        [CanBeNull, ItemNotNull] GenericSet<TInput> b
    )
    {
        Always.RequiresNullOrAllNotNull(a, "a");
        Always.RequiresNullOrAllNotNull(b, "b");

        // Because of this, two nulls are never unequal.
        return !(a == b);
    }

    // --- System.Object implementation ---

    /// <summary>
    /// Determines whether the specified object is equal to the current object.
    /// <br/>
    /// Two sets are considered equal if they contain the same elements.
    /// </summary>
    /// <param name="obj">
    /// Another object to compare to.
    /// </param>
    /// <returns>
    /// <see langword="true"/> if the specified object is equal to the current object;
    /// otherwise, <see langword="false"/>.
    /// </returns>
    [MustUseReturnValue]
    public override bool Equals(object obj)
    {
        var that = this;
        // A null obj, or a set of another element type, fails the type test and gives false.
        if (!(obj is GenericSet<TInput> other))
            return false;
        return (that == other);
    }

    /// <summary>
    /// Serves as a hash function for a particular type. <see cref="GetHashCode"/> is suitable for use in
    /// a hashing algorithm and data structures like a hash table.
    /// </summary>
    /// <returns>
    /// A hash code for the current object.
    /// </returns>
    [MustUseReturnValue]
    public override int GetHashCode()
    {
        int result = 0;
        foreach (var element in this)
        {
            // XOR ignores order, which matches Equals ignoring order. For Int32 elements, {1,2}
            // gives 1 ^ 2 = 3 whatever the enumeration order. An empty set gives 0. The element's
            // own GetHashCode is used, not the set's comparer.
            result ^= element.GetHashCode();
        }
        return result;
    }

    // --- Class invariants ---

    /// <summary>
    /// Defines the invariants of this class.
    /// </summary>
    [UsedImplicitly]
    private void ObjectInvariant()
    {
    }

    // --- Inner types ---

    /// <summary>
    /// Inner dummy type, used in <see cref="_data"/> dictionary values.
    /// <br/>
    /// (Since a set is implemented by a dictionary, and a dictionary is
    /// a key / value pair, we need something to fill the value in. Dummy
    /// values are used for this purpose.)
    /// </summary>
    [DebuggerDisplay("[Dummy]")]
    private class Dummy
    {
    }

    /// <summary>
    /// An implementation of <see cref="IEqualityComparer{T}"/> that wraps an
    /// <see cref="Equality{T}"/> delegate.
    /// </summary>
    private class EqualityToInterfaceWrapper<TI> : IEqualityComparer<TI>
    {

        [NotNull]
        private readonly Equality<TI> _equality;

        public EqualityToInterfaceWrapper([NotNull] Equality<TI> equality)
        {
            _equality = equality;
        }

        public bool Equals([CanBeNull] TI x, [CanBeNull] TI y)
        {
            return _equality(x, y);
        }

        /// <summary>
        /// The hash comes from the element's own GetHashCode, not from the delegate. Elements the
        /// delegate calls equal must therefore also return the same hash code, or they land in
        /// different buckets and are never compared at all.
        /// </summary>
        public int GetHashCode([NotNull] TI obj)
        {
            return obj.GetHashCode();
        }

        [UsedImplicitly]
        void ObjectInvariant()
        {
        }
    }

    // --- ICollection implementation ---

    /// <summary>
    /// Gets the number of elements actually contained in a set.
    /// </summary>
    public int Count => _data.Count;

    /// <summary>
    /// Gets a <see langword="bool"/> value indicating if the collection is empty.
    /// </summary>
    /// <remarks>
    /// The value of this property is <see langword="true"/> if the collection is empty;
    /// otherwise it is <see langword="false"/>.
    /// </remarks>
    /// <seealso cref="Count"/>
    public bool IsEmpty => _data.Count <= 0;

    /// <summary>
    /// Gets a value indicating whether the <see cref="GenericSet{TInput}"/> is read-only.
    /// </summary>
    /// <returns>
    /// The value of this property is always <see langword="false"/>,
    /// which means that the <see cref="GenericSet{TInput}"/> object is not read-only.
    /// </returns>
    public bool IsReadOnly => false;

    // --- Properties ---

    /// <summary>
    /// Gets an empty set.
    /// </summary>
    [NotNull, ItemNotNull]
    public static GenericSet<TInput> Empty => new GenericSet<TInput>(0);

    /// <summary>
    /// Synchronization state is taken from the keys collection, so locking on SyncRoot locks the
    /// same object the dictionary exposes.
    /// </summary>
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    object System.Collections.ICollection.SyncRoot => ((System.Collections.ICollection) _data.Keys).SyncRoot;

    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    bool System.Collections.ICollection.IsSynchronized => ((System.Collections.ICollection) _data.Keys).IsSynchronized;

    // --- ICollection (non-generic) ---

    [Throws(typeof(ArgumentException))]
    [Throws(typeof(ArgumentNullException))]
    [Throws(typeof(ArgumentOutOfRangeException))]
    void System.Collections.ICollection.CopyTo
    (
        [ItemCanBeNull] Array array,
        [ValueLimits(0, int.MaxValue)] int index
    )
    {
        Always.RequiresNotNull(array, "array");
        // A negative index is rejected here with ArgumentOutOfRangeException before the keys
        // collection is called.
        Always.Requires<ArgumentOutOfRangeException>(index >= 0, "index");

        ((System.Collections.ICollection) _data.Keys).CopyTo(array, index);
    }

    // --- IEnumerable (non-generic) ---

    System.Collections.IEnumerator System.Collections.IEnumerable.GetEnumerator()
    {
        // Enumeration without generics walks the same keys as the generic enumerator.
        return ((System.Collections.IEnumerable) _data.Keys).GetEnumerator();
    }
}

}
