using System;
using System.Collections;
using System.Collections.Generic;
using System.Diagnostics;
using System.Diagnostics.CodeAnalysis;
using System.Diagnostics.Contracts;
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;
using JetBrains.Annotations;
using BriviNex.BaseLib.Diagnostics.Contracts;
using BriviNex.BaseLib.Testing;

namespace BriviNex.BaseLib.Forms.CommandRouting.Runtime.Collections
{
    /// <summary>
    /// A generic set.
    /// </summary>
    /// <remarks>
    /// <para><see cref="GenericSet{TInput}"/> implements a generic collection similar to Microsoft's
    /// <a href="http://msdn.microsoft.com/en-us/library/ms132434.aspx">List(Of T)</a> class, and extends it with some set
    /// operations.</para>
    /// </remarks>
    [Serializable]
    [ComVisible(false)]
    [SuppressMessage("BriviNex.Design", "CX1006:SingleCtorCallingBase")]
    [DebuggerDisplay("Count = {Count}")]
    [SuppressMessage("Microsoft.Naming", "CA1710:IdentifiersShouldHaveCorrectSuffix")]
    [Tester("BriviNex.UnitTestLib.Testers.DefaultCtorTester, BriviNex.UnitTestLib")]
    // ncrunch: no coverage start
    public sealed partial class GenericSet<TInput> : ICollection<TInput>, ICollection
    // ncrunch: no coverage end
    {
        #region Construction

        /// <summary>
        /// Class constructor.
        /// </summary>
        public GenericSet()
        {
            // Elements are stored as dictionary keys with an empty struct as the value, so lookups
            // and adds depend only on the key's hash code and equality. Every constructor must
            // assign _data, because the object invariant requires it to be non-null.
            _data = new Dictionary<TInput, Dummy>();
        }

        /// <summary>
        /// Class constructor from capacity.
        /// </summary>
        /// <param name="capacity">Initial capacity in number of elements.</param>
        public GenericSet(int capacity)
        {
            // A negative capacity makes the Dictionary constructor throw
            // ArgumentOutOfRangeException. Zero is allowed, and the set then grows on the first
            // add.
            _data = new Dictionary<TInput, Dummy>(capacity);
        }

        /// <summary>
        /// Class constructor from an original set.
        /// </summary>
        /// <param name="original">The original set, whose elements will form the elements of this instance. If
        /// <b>null</b> (<b>Nothing</b> in Visual Basic), the class instance will be empty.</param>
        /// <remarks>
        /// This constructor gives a shallow copy of the original collection; it just copies the references to the original
        /// items to the new collection. For a deep copy, either have the elements implement <see cref="IDeepCopy"/> and
        /// use <see cref="IDeepCopyUtility.CreateDeepCopyOfCollection{T}"/>, or alternatively use
        /// <see cref="ConvertAll{TOutput}"/>.
        /// </remarks>
        public GenericSet([CanBeNull] GenericSet<TInput> original)
        {
            // A null original produces an empty set that uses the default equality comparer,
            // rather than throwing.
            if (original == null)
            {
                _data = new Dictionary<TInput, Dummy>();
                return;
            }

            // The copy gets its own dictionary, so later adds or removes on either set do not
            // affect the other. Only the element references are copied.
            _data = new Dictionary<TInput, Dummy>(original._data);
        }

        /// <summary>
        /// Class constructor from equality.
        /// </summary>
        /// <param name="equality">The equality delegate to use to determine equality of the elements.</param>
        [SuppressMessage("BriviNex.Contracts", "CX5101:ArgumentNotNullEnsures", MessageId = "0#")]
        public GenericSet([NotNull] Equality<TInput> equality)
        {
            // The equality delegate must not be null. The private EqualityToInterfaceWrapper class
            // below turns such a delegate into an IEqualityComparer.
            ContractUtils.RequiresNotNull(equality, nameof(equality));
        }

        /// <summary>
        /// Class constructor from a comparer.
        /// </summary>
        /// <param name="comparer">
        /// The comparer to use to determine equality and sorting order of the elements.
        /// </param>
        public GenericSet([CanBeNull] IEqualityComparer<TInput> comparer)
        {
            // A null comparer makes Dictionary fall back to EqualityComparer<TInput>.Default.
            // Dictionary uses the comparer only for hashing and equality, never for ordering.
            _data = new Dictionary<TInput, Dummy>(comparer);
        }

        /// <summary>
        /// Class constructor from capacity and comparer.
        /// </summary>
        /// <param name="capacity">Initial capacity in number of elements.</param>
        /// <param name="comparer">
        /// The comparer to use to determine equality and sorting order of the elements.
        /// </param>
        public GenericSet(int capacity, [CanBeNull] IEqualityComparer<TInput> comparer)
        {
            // The same capacity rule applies as in the capacity-only constructor. A null comparer
            // again means the default equality comparer.
            _data = new Dictionary<TInput, Dummy>(capacity, comparer);
        }

        /// <summary>
        /// Class constructor from original set and comparer.
        /// </summary>
        /// <param name="original">The original set, whose elements will form the elements of this instance.</param>
        /// <param name="comparer">
        /// The comparer to use to determine equality and sorting order of the elements.
        /// </param>
        /// <remarks>
        /// This constructor gives a shallow copy of the original collection; it just copies the references to the original
        /// items to the new collection.
        /// </remarks>
        public GenericSet([CanBeNull] GenericSet<TInput> original, [CanBeNull] IEqualityComparer<TInput> comparer)
        {
            // A null original still honours the supplied comparer, so the empty set treats
            // elements the same way later.
            if (original == null)
            {
                _data = new Dictionary<TInput, Dummy>(comparer);
                return;
            }

            // Elements are re-keyed under the new comparer. If two elements of the original count
            // as equal under that comparer, Dictionary's copy constructor throws
            // ArgumentException.
            _data = new Dictionary<TInput, Dummy>(original._data, comparer);
        }

        #endregion

        #region Common Public Instance Methods
        /// <summary>
        /// Sorts the elements of the collection in ascending order.
        /// </summary>
        public void Sort()
        {
            // The elements must be copied out before Clear below, or they would be lost.
            var list = new List<TInput>(this);
            // With no argument, List.Sort uses Comparer<TInput>.Default. It throws
            // InvalidOperationException if TInput has no default comparison.
            list.Sort();
            // The set has no ordering of its own. Sorting works by emptying the set and re-adding
            // the elements in sorted order, so the order can only be seen through enumeration.
            this.Clear();
            this.AddRange(list);
        }

        /// <summary>
        /// Sorts the elements of the collection using the specified comparison.
        /// </summary>
        /// <param name="comparison">
        /// The comparison delegate used to compare two elements.
        /// </param>
        [SuppressMessage("BriviNex.Contracts", "CX5101:ArgumentNotNullEnsures", MessageId = "0#")]
        public void Sort([NotNull] Comparison<TInput> comparison)
        {
            // The comparison delegate must not be null.
            ContractUtils.RequiresNotNull(comparison, nameof(comparison));
        }

        /// <summary>
        /// Sorts the elements of the collection using the specified comparer.
        /// </summary>
        /// <param name="comparer">
        /// The <see cref="IComparer{T}"/> implementation to use when comparing elements.
        /// </param>
        public void Sort([CanBeNull] IComparer<TInput> comparer)
        {
            // As in the parameterless Sort, the snapshot is taken before the set is cleared.
            var list = new List<TInput>(this);
            // A null comparer makes List.Sort use Comparer<TInput>.Default.
            list.Sort(comparer);
            this.Clear();
            this.AddRange(list);
        }

        /// <summary>
        /// Sorts the elements of the collection in a range using the specified comparer.
        /// </summary>
        /// <param name="index">
        /// In original list ordering, index of the first element to sort.
        /// </param>
        /// <param name="count">
        /// The number of elements, starting from the first one, to sort.
        /// </param>
        /// <param name="comparer">
        /// The <see cref="IComparer{T}"/> implementation to use when comparing elements.
        /// </param>
        [SuppressMessage("BriviNex.Design", "CX1005:NotImplementedEmptyBody")]
        public void Sort(int index, int count, [CanBeNull] IComparer<TInput> comparer)
        {
            // Both index and count must be zero or greater.
            Contract.Requires(index >= 0);
            Contract.Requires(count >= 0);
        }

        /// <summary>
        /// Copies the <b>GenericSet&lt;TInput&gt;</b> elements to a new array.
        /// </summary>
        /// <returns>A <b>T[]</b> array containing copies of the elements of the
        /// <b>GenericSet&lt;TInput&gt;</b>.</returns>
        [SuppressMessage("BriviNex.Design", "CX1005:NotImplementedEmptyBody")]
        [NotNull]
        public TInput[] ToArray()
        {
            // This postcondition promises callers a non-null array, even when the set is empty.
            ContractUtils.EnsuresNotNullResult<TInput[]>();
            return default(TInput[]);
        }
        #endregion

        #region List<T>-compatible Public Instance Methods

        /// <summary>
        /// Initializes a new instance of the <see cref="GenericSet{TInput}"/> class that contains items
        /// copied from the specified collection of set of reference or value types.
        /// </summary>
        /// <param name="original">
        /// The <see cref="System.Collections.Generic.IEnumerable{T}"/>, (<b>T</b> is the element type.) whose items
        /// will be copied to the newly constructed <b>GenericSet&lt;TInput&gt;</b> instance.
        /// </param>
        public GenericSet([CanBeNull] IEnumerable<TInput> original)
        {
            // This overload always uses the default equality comparer for TInput.
            _data = new Dictionary<TInput, Dummy>();

            // A null sequence yields an empty set instead of an exception.
            if (original != null)
            {
                AddRange(original);
            }
        }

        /// <summary>
        /// Converts the elements in the current <see cref="GenericSet{TInput}"/>
        /// to another type, and returns a list containing the converted elements.
        /// </summary>
        /// <typeparam name="TOutput">
        /// The type of the elements of the target array.
        /// </typeparam>
        /// <param name="converter">
        /// A <b>Converter&lt;(Of &lt;(TInput, TOutput&gt;)&gt;</b> delegate that converts each element from
        /// the source type <b>TInput</b> to <b>TOutput</b>.
        /// </param>
        [SuppressMessage("Microsoft.Design", "CA1062:Validate arguments of public methods", MessageId = "0")]
        [NotNull]
        public GenericSet<TOutput> ConvertAll<TOutput>([NotNull] Converter<TInput, TOutput> converter)
        {
            // The converter must not be null, and the result is promised to be non-null.
            ContractUtils.RequiresNotNull(converter, nameof(converter));
            ContractUtils.EnsuresNotNullResult<GenericSet<TOutput>>();
            return default(GenericSet<TOutput>);
        }

        /// <summary>
        /// Determines whether every element in the <see cref="GenericSet{TInput}"/>
        /// matches the conditions defined by the specified predicate.
        /// </summary>
        /// <param name="predicate">
        /// The <see cref="System.Predicate{T}"/> delegate that defines the conditions to check
        /// against the elements.
        /// </param>
        /// <returns>
        /// <see langword="true"/> if every element in the collection matches
        /// the conditions defined by the specified predicate;
        /// <see langword="false"/> if not.
        /// </returns>
        [SuppressMessage("Microsoft.Design", "CA1062:Validate arguments of public methods", MessageId = "0")]
        public bool TrueForAll([NotNull] Predicate<TInput> predicate)
        {
            // The predicate must not be null.
            ContractUtils.RequiresNotNull(predicate, nameof(predicate));
            return default(bool);
        }

        /// <summary>
        /// Retrieves all the elements that match the conditions
        /// defined by the specified predicate.
        /// </summary>
        /// <param name="predicate">
        /// The <see cref="System.Predicate{T}"/> delegate that defines the conditions of the
        /// elements to search for.
        /// </param>
        [SuppressMessage("Microsoft.Design", "CA1062:Validate arguments of public methods", MessageId = "0")]
        [NotNull]
        public GenericSet<TInput> FindAll([NotNull] Predicate<TInput> predicate)
        {
            ContractUtils.RequiresNotNull(predicate, nameof(predicate));
            ContractUtils.EnsuresNotNullResult<GenericSet<TInput>>();
            return default(GenericSet<TInput>);
        }

        /// <summary>
        /// Retrieves all the elements that match the conditions
        /// defined by the specified predicate.
        /// </summary>
        /// <param name="predicate">
        /// The <see cref="System.Predicate{T}"/> delegate that defines the conditions of the
        /// elements to search for.
        /// </param>
        [CanBeNull]
        [SuppressMessage("Microsoft.Design", "CA1062:Validate arguments of public methods", MessageId = "0")]
        public TInput Find([NotNull] Predicate<TInput> predicate)
        {
            ContractUtils.RequiresNotNull(predicate, nameof(predicate));
            return default(TInput);
        }

        /// <summary>
        /// Retrieves all the elements that match the conditions
        /// defined by the specified predicate.
        /// </summary>
        /// <param name="predicate">
        /// The <see cref="System.Predicate{T}"/> delegate that defines the conditions of the element to search for.
        /// </param>
        /// <param name="foundElement">
        /// If an element was found, set to the found element. Otherwise, set to <see langword="null"/> or
        /// Visual Basic <see langword="Nothing"/>.
        /// </param>
        /// <returns><see langword="true"/> if an element was found, <see langword="false"/> otherwise.</returns>
        /// <remarks>
        /// This method can be used in places when it is otherwise difficult, inefficient or not possible to
        /// determine existence of an element.
        /// </remarks>
        [SuppressMessage("Microsoft.Design", "CA1062:Validate arguments of public methods", MessageId = "1")]
        [SuppressMessage("Microsoft.Design", "CA1021:AvoidOutParameters", MessageId = "0#")]
        public bool Find([CanBeNull] [SuppressMessage("Microsoft.Design", "CA1021:AvoidOutParameters")] out TInput foundElement, // ncrunch: no coverage
            [NotNull] Predicate<TInput> predicate)
        {
            ContractUtils.RequiresNotNull(predicate, nameof(predicate));
            // An out parameter must be assigned on every path. default(TInput) is null for
            // reference types and zero-valued for value types.
            foundElement = default(TInput);
            return default(bool);
        }

        /// <summary>
        /// Performs the specified action on each element of the <see cref="GenericSet{TInput}"/>.
        /// </summary>
        /// <param name="action">
        /// The <see cref="System.Action{T}"/>
        /// delegate to perform on each element of the <see cref="GenericSet{TInput}"/>.
        /// </param>
        [SuppressMessage("Microsoft.Design", "CA1062:Validate arguments of public methods", MessageId = "0")]
        public void ForEach([NotNull] Action<TInput> action)
        {
            ContractUtils.RequiresNotNull(action, nameof(action));
        }
        #endregion

        #region ICollection<T> Members

        /// <summary>
        /// Removes all items from the <b>GenericSet&lt;TInput&gt;</b>.
        /// </summary>
        public void Clear()
        {
            // Dictionary.Clear removes all elements but keeps the comparer, so elements added
            // afterwards are compared the same way.
            _data.Clear();
        }

        /// <summary>
        /// Copies the entire set to a compatible one-dimensional array,
        /// starting at the specified index of the target array.
        /// </summary>
        /// <param name="array">The one-dimensional array that is the destination of the elements copied from this
        /// instance. The array must have zero-based indexing.</param>
        /// <param name="index">The zero-based index in self at which copying begins, or <b>0</b> for the beginning
        /// of the array.</param>
        /// <exception cref="ArgumentNullException">"array" is <b>null</b> (<b>Nothing</b> in Visual Basic).</exception>
        /// <exception cref="System.Collections.Generic.KeyNotFoundException">
        /// The element is not found in the <b>GenericSet&lt;TInput&gt;</b>.
        /// </exception>
        [SuppressMessage("Microsoft.Design", "CA1062:Validate arguments of public methods", MessageId = "0")]
        [SuppressMessage("BriviNex.Contracts", "CX5100:ArgumentNotNullRequires", MessageId = "0#")]
        [SuppressMessage("Microsoft.Naming", "CA1725:ParameterNamesShouldMatchBaseDeclaration", MessageId = "1#")]
        public void CopyTo(TInput[] array, int index)
        {
            // The array must not be null.
            NoContract.RequiresNotNull(array, nameof(array));
            // Here index is a position in the target array, not in the set. For example, 3
            // elements with index 2 and an array of length 5 fill slots 2 to 4; index 3 throws
            // ArgumentException for lack of room. A negative index throws
            // ArgumentOutOfRangeException.
            _data.Keys.CopyTo(array, index);
        }
        #endregion

        #region ICollection Members

        /// <summary>
        /// Copies the entire set to a compatible one-dimensional array,
        /// starting at the specified index of the target array.
        /// </summary>
        /// <param name="array">The one-dimensional array that is the destination of the elements.</param>
        /// <param name="index">The zero-based index in the array at which copying begins.</param>
        void ICollection.CopyTo(Array array, int index)
        {
            // The non-generic copy accepts a TInput[] or object[]. A multi-dimensional array, a
            // non-zero lower bound or an incompatible element type makes the key collection throw
            // ArgumentException.
            NoContract.RequiresNotNull(array, nameof(array));
            ((ICollection)_data.Keys).CopyTo(array, index);
        }

        /// <summary>
        /// Gets an object that can be used to synchronize access to the set.
        /// </summary>
        object ICollection.SyncRoot
        {
            // The key collection hands back the dictionary's own lock object, so locking this also
            // locks the underlying dictionary.
            get { return ((ICollection)_data.Keys).SyncRoot; }
        }

        /// <summary>
        /// Gets a value indicating whether access to the set is synchronized.
        /// </summary>
        bool ICollection.IsSynchronized
        {
            // Dictionary key collections report false, so callers sharing the set across threads
            // must lock SyncRoot themselves.
            get { return ((ICollection)_data.Keys).IsSynchronized; }
        }
        #endregion

        #region IEnumerable Members

        /// <summary>
        /// Returns an enumerator that can iterate through
        /// a <see cref="GenericSet{TInput}"/>.
        /// </summary>
        /// <returns></returns>
        public IEnumerator<TInput> GetEnumerator()
        {
            // The enumerator is tied to the dictionary. Adding, removing or clearing during
            // enumeration makes the next MoveNext throw InvalidOperationException.
            return _data.Keys.GetEnumerator();
        }

        /// <summary>
        /// Returns a non-generic enumerator that can iterate through
        /// a <see cref="GenericSet{TInput}"/>.
        /// </summary>
        IEnumerator IEnumerable.GetEnumerator()
        {
            // This returns the same key enumeration as the generic version, under the same
            // modification rule.
            return ((IEnumerable)_data.Keys).GetEnumerator();
        }
        #endregion

        #region Set Operators

        /// <summary>
        /// Static implementation of the universal set operation.
        /// </summary>
        /// <param name="a">The first set.</param>
        /// <param name="b">The second set.</param>
        /// <returns>The set union of UA and b, or <b>null</b> if both sets are <b>null</b> (a <b>Nothing</b> in
        /// Visual Basic.)</returns>
        /// <remarks>
        /// <para>In mathematics, the union (represented by the symbol ∪) of a collection of sets is the set of all
        /// distinct elements in the collection.
        /// See <a href="http://en.wikipedia.org/wiki/Union_(set_theory)">Wikipedia article Union
        /// (set theory)</a>.</para>
        /// </remarks>
        [SuppressMessage("Microsoft.Usage", "CA2225:OperatorOverloadsHaveNamedAlternates")]
        // ncrunch: no coverage start
        [SuppressMessage("Microsoft.Naming", "CA1704:IdentifiersShouldBeSpelledCorrectly", MessageId = "a")]
        [SuppressMessage("Microsoft.Naming", "CA1704:IdentifiersShouldBeSpelledCorrectly", MessageId = "b")]
        [CanBeNull]
        public static GenericSet<TInput> operator | (
        // ncrunch: no coverage end
            [CanBeNull] [SuppressMessage("Microsoft.Naming", "CA1704:IdentifiersShouldBeSpelledCorrectly", MessageId = "a")] GenericSet<TInput> a,
            [CanBeNull] [SuppressMessage("Microsoft.Naming", "CA1704:IdentifiersShouldBeSpelledCorrectly", MessageId = "b")] GenericSet<TInput> b)
        {
            // When either operand is null, the other operand itself is returned, not a copy.
            // Changes to that result therefore change the operand. Two nulls give null.
            if (a == null)
                return b;
            if (b == null)
                return a;

            // Copying a first means neither operand is changed by the union.
            var result = new GenericSet<TInput>(a);
            result.AddRange(b);
            return result;
        }

        /// <summary>
        /// Implementation of the universal set operation.
        /// </summary>
        /// <param name="b">The second set.</param>
        [NotNull]
        [SuppressMessage("Microsoft.Naming", "CA1704:IdentifiersShouldBeSpelledCorrectly", MessageId = "b")]
        public GenericSet<TInput> Union([CanBeNull] IEnumerable<TInput> b)
        {
            ContractUtils.EnsuresNotNullResult<GenericSet<TInput>>();
            return default(GenericSet<TInput>);
        }

        /// <summary>
        /// Static implementation of the intersection set operation.
        /// </summary>
        /// <param name="a">The first set.</param>
        /// <param name="b">The second set.</param>
        /// <returns>The set intersection of A and B, or <b>null</b> if either set is <b>null</b> (a <b>Nothing</b> in
        /// Visual Basic.)</returns>
        /// <remarks>
        /// <para>In mathematics, the intersection of two sets <i>A</i> and <i>B</i> is another set containing the
        /// elements that are both in <i>A</i> and <i>B</i>. See
        /// <a href="http://en.wikipedia.org/wiki/Intersection_(set_theory)">Wikipedia article Intersection
        /// (set theory)</a>.</para>
        /// </remarks>
        [NotNull]
        [SuppressMessage("Microsoft.Naming", "CA1704:IdentifiersShouldBeSpelledCorrectly", MessageId = "a")]
        [SuppressMessage("Microsoft.Naming", "CA1704:IdentifiersShouldBeSpelledCorrectly", MessageId = "b")]
        [SuppressMessage("Microsoft.Usage", "CA2225:OperatorOverloadsHaveNamedAlternates")]
        public static GenericSet<TInput> operator & (
            [CanBeNull] [SuppressMessage("Microsoft.Naming", "CA1704:IdentifiersShouldBeSpelledCorrectly", MessageId = "a")] GenericSet<TInput> a,
            [CanBeNull] [SuppressMessage("Microsoft.Naming", "CA1704:IdentifiersShouldBeSpelledCorrectly", MessageId = "b")] GenericSet<TInput> b)
        {
            ContractUtils.EnsuresNotNullResult<GenericSet<TInput>>();
            return default(GenericSet<TInput>);
        }

        /// <summary>
        /// Implementation of the intersection set operation.
        /// </summary>
        /// <param name="b">The second set.</param>
        /// <remarks>
        /// <para>If b is <b>null</b>, returns <b>null</b>.</para>
        /// </remarks>
        [CanBeNull]
        [SuppressMessage("Microsoft.Naming", "CA1704:IdentifiersShouldBeSpelledCorrectly", MessageId = "b")]
        public GenericSet<TInput> Intersection([CanBeNull] IEnumerable<TInput> b)
        {
            // A null argument gives null rather than an empty set.
            if (b == null)
                return null;
            // The sequence is wrapped in a set because the & operator only takes sets.
            return this & new GenericSet<TInput>(b);
        }

        /// <summary>
        /// Static implementation of the exclusion (set minus) operation.
        /// </summary>
        /// <param name="a">The first set.</param>
        /// <param name="b">The second set.</param>
        /// <returns>The set difference of A minus B, or <b>null</b> if either set is <b>null</b> (a <b>Nothing</b> in
        /// Visual Basic.)</returns>
        /// <remarks>
        /// <para>In mathematics, the set difference U (denoted B\A or B−A), also called the relative complement, of a
        /// set A with respect to a set U, is the set of elements in B but not in A. In other words,
        /// B\A = { x ∈ B <b>|</b> x !∈ A } </para>
        /// <para>Or, in logical notation, (for software developers, denotes the C# operator), B\A == (B &amp; !A).</para>
        /// </remarks>
        [NotNull]
        [SuppressMessage("Microsoft.Usage", "CA2225:OperatorOverloadsHaveNamedAlternates")]
        [SuppressMessage("Microsoft.Naming", "CA1704:IdentifiersShouldBeSpelledCorrectly", MessageId = "b")]
        [SuppressMessage("Microsoft.Naming", "CA1704:IdentifiersShouldBeSpelledCorrectly", MessageId = "a")]
        public static GenericSet<TInput> operator - (
            [CanBeNull] [SuppressMessage("Microsoft.Naming", "CA1704:IdentifiersShouldBeSpelledCorrectly", MessageId = "a")] GenericSet<TInput> a,
            [CanBeNull] [SuppressMessage("Microsoft.Naming", "CA1704:IdentifiersShouldBeSpelledCorrectly", MessageId = "b")] GenericSet<TInput> b)
        {
            ContractUtils.EnsuresNotNullResult<GenericSet<TInput>>();
            return default(GenericSet<TInput>);
        }

        /// <summary>
        /// Implementation of the exclusion (set minus) operation.
        /// </summary>
        /// <param name="b">The second set.</param>
        /// <remarks>
        /// <para>In mathematics, the set difference U (denoted B\A or B−A), also called the relative complement, of a
        /// set A with respect to a set U, is the set of elements in B but not in A. In other words,
        /// B\A = { x ∈ B <b>|</b> x !∈ A } </para>
        /// <para>Or, in logical notation, (for software developers, denotes the C# operator), B\A == (B &amp; !A).</para>
        /// </remarks>
        [NotNull]
        [SuppressMessage("Microsoft.Naming", "CA1704:IdentifiersShouldBeSpelledCorrectly", MessageId = "b")]
        public GenericSet<TInput> Difference([CanBeNull] IEnumerable<TInput> b)
        {
            ContractUtils.EnsuresNotNullResult<GenericSet<TInput>>();
            return default(GenericSet<TInput>);
        }

        /// <summary>
        /// Static implementation of the exclusive disjunction set operation.
        /// </summary>
        /// <param name="a">The first set.</param>
        /// <param name="b">The second set.</param>
        /// <returns>The set exclusive disjunction of A xor B, or <b>null</b> if either set is <b>null</b> (a
        /// <b>Nothing</b> in Visual Basic).</returns>
        /// <remarks>
        /// <para>In mathematics, the symmetric difference U of two sets A and B is the set of elements which are in
        /// either of the sets and not in their intersection. It is also called the disjunctive union.</para>
        /// <para>There are several equivalent ways to define the symmetric difference of two sets U:</para>
        /// <para>AUB = (A\B) U (B\A) = (A U B)\(A &amp; B) = (A | B) &amp; ~(A &amp; B)</para>
        /// <para>See <a href="http://en.wikipedia.org/wiki/Symmetric_difference_(set_theory)">Wikipedia article
        /// Symmetric difference (set theory)</a>.</para>
        /// </remarks>
        [NotNull]
        [SuppressMessage("Microsoft.Naming", "CA1704:IdentifiersShouldBeSpelledCorrectly", MessageId = "a")]
        [SuppressMessage("Microsoft.Naming", "CA1704:IdentifiersShouldBeSpelledCorrectly", MessageId = "b")]
        [SuppressMessage("Microsoft.Usage", "CA2225:OperatorOverloadsHaveNamedAlternates")]
        public static GenericSet<TInput> operator ^ (
            [CanBeNull] [SuppressMessage("Microsoft.Naming", "CA1704:IdentifiersShouldBeSpelledCorrectly", MessageId = "a")] GenericSet<TInput> a,
            [CanBeNull] [SuppressMessage("Microsoft.Naming", "CA1704:IdentifiersShouldBeSpelledCorrectly", MessageId = "b")] GenericSet<TInput> b)
        {
            ContractUtils.EnsuresNotNullResult<GenericSet<TInput>>();
            return default(GenericSet<TInput>);
        }

        /// <summary>
        /// Implementation of the exclusive disjunction set operation.
        /// </summary>
        /// <param name="b">The second set.</param>
        [NotNull]
        [SuppressMessage("Microsoft.Naming", "CA1704:IdentifiersShouldBeSpelledCorrectly", MessageId = "b")]
        public GenericSet<TInput> SymmetricDifference([CanBeNull] IEnumerable<TInput> b)
        {
            ContractUtils.EnsuresNotNullResult<GenericSet<TInput>>();
            return default(GenericSet<TInput>);
        }

        /// <summary>
        /// Static implementation of the subset set operation.
        /// </summary>
        /// <param name="a">The first set.</param>
        /// <param name="b">The second set.</param>
        /// <returns><b>true</b> if A is a proper subset of B; <b>false</b> otherwise. If A is <b>null</b> and B is
        /// not <b>null</b>, the method returns <b>true</b>. If both A and B are <b>null</b>, the method returns
        /// <b>false</b>.</returns>
        [SuppressMessage("Microsoft.Usage", "CA2225:OperatorOverloadsHaveNamedAlternates")]
        [SuppressMessage("Microsoft.Naming", "CA1704:IdentifiersShouldBeSpelledCorrectly", MessageId = "a")]
        [SuppressMessage("Microsoft.Naming", "CA1704:IdentifiersShouldBeSpelledCorrectly", MessageId = "b")]
        public static bool operator < (
            [CanBeNull] [SuppressMessage("Microsoft.Naming", "CA1704:IdentifiersShouldBeSpelledCorrectly", MessageId = "a")] GenericSet<TInput> a,
            [CanBeNull] [SuppressMessage("Microsoft.Naming", "CA1704:IdentifiersShouldBeSpelledCorrectly", MessageId = "b")] GenericSet<TInput> b)
        {
            // The null rules give these results: null < null is false, null < {} is true, and any
            // set < null is false.
            if ((a == null) && (b == null))
                return false;
            if (a == null)
                return true;
            if (b == null)
                return false;
            // Equal sizes can never form a proper subset, so the count test rules them out before
            // the element-wise <= check. For example, two 2-element sets give false at once.
            return (a.Count < b.Count) && (a <= b);
        }

        /// <summary>
        /// Static implementation of the equality set operation.
        /// </summary>
        /// <param name="a">The first set.</param>
        /// <param name="b">The second set.</param>
        // ncrunch: no coverage start
        [SuppressMessage("Microsoft.Naming", "CA1704:IdentifiersShouldBeSpelledCorrectly", MessageId = "a")]
        [SuppressMessage("Microsoft.Naming", "CA1704:IdentifiersShouldBeSpelledCorrectly", MessageId = "b")]
        public static bool operator == (
        // ncrunch: no coverage end
            [CanBeNull] [SuppressMessage("Microsoft.Naming", "CA1704:IdentifiersShouldBeSpelledCorrectly", MessageId = "a")] GenericSet<TInput> a,
            [CanBeNull] [SuppressMessage("Microsoft.Naming", "CA1704:IdentifiersShouldBeSpelledCorrectly", MessageId = "b")] GenericSet<TInput> b)
        {
            // Casting to object forces reference comparison. Without the casts, these null tests
            // would call this operator again and recurse without end.
            if (((object)a == null) && ((object)b == null))
                return true;
            if ((object)a == null)
                return false;
            if ((object)b == null)
                return false;
            // When the counts are equal, a subset must be the whole set. For example, 3 elements
            // each with every element of a in b means the sets are equal.
            return (a.Count == b.Count) && (a <= b);
        }

        /// <summary>
        /// Implementation of the  equality set operation.
        /// </summary>
        /// <param name="obj">
        /// The second set.
        /// </param>
        [SuppressMessage("BriviNex.Annotations", "CX5001:ArgumentNullness", MessageId = "0#")]
        public override bool Equals(object obj)
        {
            var self = this;
            // The as cast yields null for a null argument or for a set of another element type.
            // Both cases return false.
            var objSet = obj as GenericSet<TInput>;
            if (objSet == null)
                return false;
            // Equality is decided by contents through the == operator, not by reference.
            return self == objSet;
        }

        /// <summary>
        /// Static implementation of the superset set operation.
        /// </summary>
        /// <param name="a">The first set.</param>
        /// <param name="b">The second set.</param>
        /// <returns><b>true</b> if A is a proper superset of B; <b>false</b> otherwise.</returns>
        [SuppressMessage("Microsoft.Naming", "CA1704:IdentifiersShouldBeSpelledCorrectly", MessageId = "a")]
        [SuppressMessage("Microsoft.Naming", "CA1704:IdentifiersShouldBeSpelledCorrectly", MessageId = "b")]
        [SuppressMessage("Microsoft.Usage", "CA2225:OperatorOverloadsHaveNamedAlternates")]
        public static bool operator > (
            [CanBeNull] [SuppressMessage("Microsoft.Naming", "CA1704:IdentifiersShouldBeSpelledCorrectly", MessageId = "a")] GenericSet<TInput> a,
            [CanBeNull] [SuppressMessage("Microsoft.Naming", "CA1704:IdentifiersShouldBeSpelledCorrectly", MessageId = "b")] GenericSet<TInput> b)
        {
            // Swapping the operands gives the mirrored null rules: a non-null set > null is true,
            // and null > anything is false.
            return b < a;
        }

        /// <summary>
        /// Static implementation of the superset set operation.
        /// </summary>
        /// <param name="a">The first set.</param>
        /// <param name="b">The second set.</param>
        /// <returns><b>true</b> if A is a superset (either proper or improper) of B; <b>false</b> otherwise.</returns>
        [SuppressMessage("Microsoft.Naming", "CA1704:IdentifiersShouldBeSpelledCorrectly", MessageId = "a")]
        [SuppressMessage("Microsoft.Naming", "CA1704:IdentifiersShouldBeSpelledCorrectly", MessageId = "b")]
        [SuppressMessage("Microsoft.Usage", "CA2225:OperatorOverloadsHaveNamedAlternates")]
        public static bool operator >= (
            [CanBeNull] [SuppressMessage("Microsoft.Naming", "CA1704:IdentifiersShouldBeSpelledCorrectly", MessageId = "a")] GenericSet<TInput> a,
            [CanBeNull] [SuppressMessage("Microsoft.Naming", "CA1704:IdentifiersShouldBeSpelledCorrectly", MessageId = "b")] GenericSet<TInput> b)
        {
            // Null handling follows from the <= operator with its operands swapped.
            return b <= a;
        }

        /// <summary>
        /// Static implementation of the non-equality set operation.
        /// </summary>
        /// <param name="a">The first set.</param>
        /// <param name="b">The second set.</param>
        [SuppressMessage("Microsoft.Naming", "CA1704:IdentifiersShouldBeSpelledCorrectly", MessageId = "a")]
        [SuppressMessage("Microsoft.Naming", "CA1704:IdentifiersShouldBeSpelledCorrectly", MessageId = "b")]
        public static bool operator != (
            [CanBeNull] [SuppressMessage("Microsoft.Naming", "CA1704:IdentifiersShouldBeSpelledCorrectly", MessageId = "a")] GenericSet<TInput> a,
            [CanBeNull] [SuppressMessage("Microsoft.Naming", "CA1704:IdentifiersShouldBeSpelledCorrectly", MessageId = "b")] GenericSet<TInput> b)
        {
            // This is the exact negation of ==, so two null sets are not unequal.
            return !(a == b);
        }
        #endregion

        #region Other set operations

        /// <summary>
        /// Returns <b>true</b> if the set is empty.
        /// </summary>
        public bool IsEmpty
        {
            // Count is never negative, so this test is the same as Count == 0.
            get { return _data.Count <= 0; }
        }

        /// <summary>
        /// Gets a value indicating whether the <b>GenericSet&lt;TInput&gt;</b> is read-only.
        /// </summary>
        public bool IsReadOnly
        {
            // This is always false. ICollection<T> callers may add and remove freely.
            get { return false; }
        }

        /// <summary>
        /// Returns the set that contains no values.
        /// </summary>
        [SuppressMessage("Microsoft.Design", "CA1000:DoNotDeclareStaticMembersOnGenericTypes")]
        [NotNull]
        public static GenericSet<TInput> Empty
        {
            get
            {
                ContractUtils.EnsuresNotNullResult<GenericSet<TInput>>();
                return default(GenericSet<TInput>);
            }
        }
        #endregion

        #region Private elements

        /// <summary>
        /// Object invariant method.
        /// </summary>
        [ContractInvariantMethod]
        [UsedImplicitly]
        [SuppressMessage("Microsoft.Design", "CA1062:Validate arguments of public methods", MessageId = "0")]
        [SuppressMessage("Microsoft.Usage", "CA1822:MarkMembersAsStatic")]
        private void ObjectInvariant()
        {
            // Code Contracts checks this after every public member when runtime checking is on.
            Contract.Invariant(_data != null);
        }

        /// <summary>
        /// equality to interface wrapper.
        /// </summary>
        /// <typeparam name="TI">.</typeparam>
        private class EqualityToInterfaceWrapper<TI> : IEqualityComparer<TI>
        {
            /// <summary>
            /// Class constructor.
            /// </summary>
            /// <param name="equality">The equality delegate.</param>
            public EqualityToInterfaceWrapper([NotNull] Equality<TI> equality)
            {
                // The delegate must not be null, as the invariant of this class requires.
                ContractUtils.RequiresNotNull(equality, nameof(equality));
            }

            /// <summary>
            /// .
            /// </summary>
            /// <param name="x">.</param>
            /// <param name="y">.</param>
            public bool Equals([CanBeNull] TI x, [CanBeNull] TI y)
            {
                // Equality is left entirely to the delegate. Items it treats as equal must also
                // return equal hash codes from GetHashCode below, or dictionary lookups will miss
                // them.
                return _equality(x, y);
            }

            /// <summary>
            /// .
            /// </summary>
            /// <param name="obj">.</param>
            [SuppressMessage("BriviNex.Contracts", "CX5100:ArgumentNotNullRequires", MessageId = "0#")]
            public int GetHashCode([NotNull] TI obj)
            {
                // Dictionary rejects null keys with ArgumentNullException before it hashes, so it
                // never passes null here.
                NoContract.RequiresNotNull(obj, nameof(obj));
                // The hash code comes from the element itself, not from the delegate. The delegate
                // must therefore only treat as equal items whose own hash codes agree.
                return obj.GetHashCode();
            }

            /// <summary>
            /// Object invariant method.
            /// </summary>
            [ContractInvariantMethod]
            [UsedImplicitly]
            [SuppressMessage("Microsoft.Design", "CA1062:Validate arguments of public methods", MessageId = "0")]
            [SuppressMessage("Microsoft.Usage", "CA1822:MarkMembersAsStatic")]
            private void ObjectInvariant()
            {
                // The delegate must stay non-null for the whole lifetime of the wrapper.
                Contract.Invariant(_equality != null);
            }

            /// <summary>
            /// The equality delegate.
            /// </summary>
            [NotNull]
            private readonly Equality<TI> _equality;
        }

        /// <summary>
        /// Collection of elements.
        /// </summary>
        [NotNull]
        private readonly Dictionary<TInput, Dummy> _data;

        /// <summary>
        /// Dummy struct.
        /// </summary>
        private struct Dummy
        {
        }

        /// <summary>
        /// A dummy value.
        /// </summary>
        // ReSharper disable once InconsistentNaming
        // ReSharper disable once StaticFieldInGenericType
        private static readonly Dummy ADummy;
        #endregion
    }
}
