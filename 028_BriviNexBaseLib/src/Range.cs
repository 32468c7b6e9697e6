using System;
using System.Collections;
using System.Collections.Generic;
using System.Diagnostics;
using System.Diagnostics.CodeAnalysis;
using System.Diagnostics.Contracts;
using System.Runtime.InteropServices;
using System.Runtime.Serialization;
using System.Security;
using System.Xml;
using System.Xml.Schema;
using System.Xml.Serialization;
using JetBrains.Annotations;
using BriviNex.BaseLib.Diagnostics.Contracts;
using BriviNex.BaseLib.Runtime.Serialization.Extensions;
using BriviNex.BaseLib.Testing;
using PureAttribute = System.Diagnostics.Contracts.PureAttribute;

namespace BriviNex.BaseLib
{
    // Range

    /// <summary>
    /// A range of values having a lower and an upper bound.
    /// </summary>
    /// <typeparam name="T">Type that has a defined comparison, such as
    /// <see cref="int"/>, <see cref="double"/>, or <see cref="DateTime"/>.</typeparam>
    [Serializable]

    [ComVisible(false)]
    [CLSCompliant(true)]
    [Tester("BriviNex.UnitTestLib.Testers.ICloneableTester, BriviNex.UnitTestLib, Version=5.50.405.1, Culture=neutral, PublicKeyToken=6faddca41dacb409")]
    [Tester("BriviNex.UnitTestLib.Testers.XmlSerializationTester, BriviNex.UnitTestLib, Version=5.50.405.1, Culture=neutral, PublicKeyToken=6faddca41dacb409")]
    [Instances("BriviNex.BaseLibFactory.RangeInstances, BriviNex.BaseLibFactory, Version=5.50.405.1, Culture=neutral, PublicKeyToken=6faddca41dacb409")]
    public class Range<T> : ICloneable, IComparable<Range<T>>, IComparable<T>, IComparable, ISerializable, IXmlSerializable
        where T : IComparable<T>
    {
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        [NotNull]
        private T _lowerBound;

        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        [NotNull]
        private T _upperBound;

     // Construction

        /// <summary>
        /// Initializes a new instance of the <see cref='Range{T}'/> class from parameters designating
        /// its lower end and upper end.
        /// </summary>
        /// <param name="range">The range to copy.</param>
        [SuppressMessage("Microsoft.Design", "CA1062:ValidateArgumentsOfPublicMethods")]
        public Range([NotNull] Range<T> range) :
            this(range.LowerBound, range.UpperBound)
        {
            ContractUtils.RequiresNotNull(range, "range");
        }

        /// <summary>
        /// Initializes a new instance of the <see cref='Range{T}'/> class
        /// from parameters designating its lower end and upper end.
        /// </summary>
        /// <param name="lowerBound">A <see cref="T" /> value.</param>
        /// <param name="upperBound">A <see cref="T" /> value.</param>
        internal Range([NotNull] T lowerBound, [NotNull] T upperBound)
        {
            // Both bounds are required to be non-null, matching the object invariant on the
            // fields.
            ContractUtils.RequiresNotNull(lowerBound, "lowerBound");
            ContractUtils.RequiresNotNull(upperBound, "upperBound");
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="Range{T}"/> class
        /// using a <see cref="SerializationInfo"/> and <see cref="StreamingContext"/> object.
        /// </summary>
        /// <param name="info"><see cref="SerializationInfo"/> object that will
        /// be used to construct a <see cref="Range{T}"/> instance.</param>
        /// <param name="context"><see cref="StreamingContext"/> object associated
        /// with the stream that was used to retrieve the serialization data from.</param>
        [SuppressMessage("Microsoft.Usage", "CA1801:ReviewUnusedParameters", MessageId = "context")]
        [SuppressMessage("Microsoft.Design", "CA1062:ValidateArgumentsOfPublicMethods")]
        protected Range([NotNull] SerializationInfo info, StreamingContext context)
        {
            // The data to restore comes from info, so a null info is refused before anything is
            // read.
            ContractUtils.RequiresNotNull(info, "info");
        }

        #region Properties

        /// <summary>
        /// Gets a value representing the bulk of the range of values.
        /// </summary>
        [NotNull]
        public T LowerBound
        {
            [Pure]
            [JetBrains.Annotations.Pure]
            get
            {
                ContractUtils.EnsuresNotNullResult<T>();
                return default(T);
            }
        }

        /// <summary>
        /// Gets a value representing the other bound value of the range.
        /// </summary>
        [NotNull]
        public T UpperBound
        {
            [Pure]
            [JetBrains.Annotations.Pure]
            get
            {
                ContractUtils.EnsuresNotNullResult<T>();
                return default(T);
            }
        }

        #endregion

        #region Methods

        #region Interval operations

        /// <summary>
        /// Determines whether this interval contains the specified element.
        /// </summary>
        /// <param name="value">The element to be tested for containment in the interval.</param>
        /// <returns>
        /// 	<b>true</b> if this instance contains the specified element; otherwise, <b>false</b>.
        /// </returns>
        [Pure]
        [JetBrains.Annotations.Pure]
        public bool Contains([NotNull] T value)
        {
            ContractUtils.RequiresNotNull(value, "value");
            return default(bool);
        }

        /// <summary>
        /// Determines whether this interval contains an entirety of the
        /// specified interval (i.e. the other interval is a subset of this one).
        /// </summary>
        /// <param name="value">The other range.</param>
        /// <returns>
        /// 	<b>true</b> if this instance entirely contains a specified interval; otherwise, <b>false</b>.
        /// </returns>
        [Pure]
        [JetBrains.Annotations.Pure]
        [SuppressMessage("Microsoft.Design", "CA1062:ValidateArgumentsOfPublicMethods")]
        public bool Contains([NotNull] Range<T> value)
        {
            ContractUtils.RequiresNotNull(value, "value");
            return default(bool);
        }

        /// <summary>
        /// Determines whether this interval is contained in an entirety of the
        /// specified interval (i.e. the other range is a superset of this one).
        /// </summary>
        /// <param name="value">The other range.</param>
        /// <returns>
        /// 	<b>true</b> if this instance entirely is contained in a specified interval; otherwise, <b>false</b>.
        /// </returns>
        [Pure]
        [JetBrains.Annotations.Pure]
        [SuppressMessage("Microsoft.Design", "CA1062:ValidateArgumentsOfPublicMethods")]
        public bool IsContainedBy([NotNull] Range<T> value)
        {
            ContractUtils.RequiresNotNull(value, "value");
            return default(bool);
        }

        /// <summary>
        /// Determines whether this interval overlaps another interval.
        /// </summary>
        /// <param name="value">The other range.</param>
        /// <returns>
        /// 	<b>true</b> if this instance entirely overlaps wit a specified interval; otherwise, <b>false</b>.
        /// </returns>
        [Pure]
        [JetBrains.Annotations.Pure]
        [SuppressMessage("Microsoft.Design", "CA1062:ValidateArgumentsOfPublicMethods")]
        public bool Overlaps([NotNull] Range<T> value)
        {
            ContractUtils.RequiresNotNull(value, "value");
            return default(bool);
        }

        /// <summary>
        /// Returns the greatest interval that is contained in both this interval and
        /// the specified interval.
        /// </summary>
        /// <param name="value">The other interval.</param>
        /// <returns>
        /// The greatest interval that is contained in both this interval and
        /// the specified interval.
        /// </returns>
        [Pure]
        [JetBrains.Annotations.Pure]
        [SuppressMessage("Microsoft.Design", "CA1062:ValidateArgumentsOfPublicMethods")]
        [NotNull]
        public Range<T> Intersect([NotNull] Range<T> value)
        {
            ContractUtils.RequiresNotNull(value, "value");
            // Intersecting two ranges that do not overlap is rejected with an ArgumentException
            // rather than returning an empty range.
            Contract.Requires<ArgumentException>(Overlaps(value),
                "Intersect makes no sense unless there is an overlap.");

            ContractUtils.EnsuresNotNullResult<Range<T>>();
            return default(Range<T>);
        }

        /// <summary>
        /// Returns a union of this interval and the specified interval.
        /// </summary>
        /// <param name="value">The other interval.</param>
        /// <returns>
        /// The union interval.
        /// </returns>
        [Pure]
        [JetBrains.Annotations.Pure]
        [NotNull]
        public Range<T> Union([NotNull] Range<T> value)
        {
            ContractUtils.RequiresNotNull(value, "value");
            // Only ranges that border each other with no hole or overlap may be joined. Other
            // pairs raise an ArgumentException.
            Contract.Requires<ArgumentException>(IsContiguousWith(value),
                "Union makes no sense unless there is a contiguous border.");

            ContractUtils.EnsuresNotNullResult<Range<T>>();
            return default(Range<T>);
        }

        /// <summary>
        /// Returns the greatest interval that is contained in this interval and
        /// the specified interval only.
        /// </summary>
        /// <param name="value">The other interval.</param>
        /// <returns>
        /// The complement interval.
        /// </returns>
        [Pure]
        [JetBrains.Annotations.Pure]
        [NotNull]
        public Range<T> Complement([NotNull] Range<T> value)
        {
            ContractUtils.RequiresNotNull(value, "value");
            // The argument must not lie entirely inside this range. A contained argument raises an
            // ArgumentException.
            Contract.Requires<ArgumentException>(!Contains(value), "value");

            ContractUtils.EnsuresNotNullResult<Range<T>>();
            return default(Range<T>);
        }

        /// <summary>
        /// Splits the range in one position, creating an enumeration of sub-ranges.
        /// </summary>
        /// <param name="position">The position to split the range into sub-ranges.</param>
        /// <returns>An enumeration of sub-ranges.</returns>
        /// <exception cref="ArgumentException">
        /// Thrown when the position argument value is not contained by the range.
        /// </exception>
        [Pure]
        [JetBrains.Annotations.Pure]
        [NotNull]
        [SuppressMessage("Microsoft.Design", "CA1006:DoNotNestGenericTypesInMemberSignatures")]
        public IEnumerable<Range<T>> Split([NotNull] T position)
        {
            ContractUtils.RequiresNotNull(position, "position");
            // The position must lie inside the range. This is what lets the branch below assume it
            // is a bound or lies strictly between the bounds.
            Contract.Requires<ArgumentException>(Contains(position), "position");

            ContractUtils.EnsuresNotNullResult<IEnumerable<Range<T>>>();
            // A position equal to either bound would give a sub-range with no width, so the whole
            // range comes back as the only element. Splitting 1..10 at 1 or at 10 yields just
            // 1..10.
            if (LowerBound.CompareTo(position) == 0 || UpperBound.CompareTo(position) == 0)
            {
                yield return this; // required by Contains(position)
                yield break;
            }
            // Two sub-ranges share the split position as the upper bound of the first and the
            // lower bound of the second. Splitting 1..10 at 4 gives 1..4 and 4..10, so the
            // position belongs to both halves.
            yield return Range.Create(LowerBound, position);
            yield return Range.Create(position, UpperBound);
        }

        #endregion

        /// <summary>
        /// Iterates from lower bound to upper bound using a specified incrementor function.
        /// </summary>
        /// <param name="incrementor">The incrementor function.</param>
        /// <returns>Ordered collection of <typeparamref name="T" /> values.</returns>
        [Pure]
        [JetBrains.Annotations.Pure]
        [NotNull]
        [SuppressMessage("Microsoft.Naming", "CA1704:IdentifiersShouldBeSpelledCorrectly", MessageId = "incrementor")]
        public IEnumerable<T> Iterate([NotNull] Func<T, T> incrementor)
        {
            ContractUtils.RequiresNotNull(incrementor, "incrementor");

            ContractUtils.EnsuresNotNullResult<IEnumerable<T>>();

            // The lower bound is always yielded first, before the upper bound is checked, so the
            // sequence is never empty.
            yield return LowerBound;
            // The incrementor must move each value toward the upper bound. A function that returns
            // its input or moves away makes the loop below run forever.
            var item = incrementor(LowerBound);
            // The test includes the upper bound. With bounds 1..3 and x => x + 1 the output is 1,
            // 2, 3. With x => x + 2 it is 1, 3, and with bounds 1..4 and x => x + 2 it is 1, 3
            // because 5 falls past the bound.
            while (UpperBound.CompareTo(item) >= 0)
            {
                yield return item;
                item = incrementor(item);
            }
        }

        /// <summary>
        /// Iterates from upper bound to lower bound using a specified decrementor function.
        /// </summary>
        /// <param name="decrementor">The decrementor function.</param>
        /// <returns>Ordered collection of <typeparamref name="T" /> values.</returns>
        [Pure]
        [JetBrains.Annotations.Pure]
        [NotNull]
        [SuppressMessage("Microsoft.Naming", "CA1704:IdentifiersShouldBeSpelledCorrectly", MessageId = "decrementor")]
        public IEnumerable<T> ReverseIterate([NotNull] Func<T, T> decrementor)
        {
            ContractUtils.RequiresNotNull(decrementor, "decrementor");

            ContractUtils.EnsuresNotNullResult<IEnumerable<T>>();

            // The upper bound is always yielded first, so the sequence is never empty.
            yield return UpperBound;
            // The decrementor must move each value toward the lower bound. Otherwise the loop
            // below never ends.
            var item = decrementor(UpperBound);
            Contract.Assert(item != null);
            // CompareTo(item) compares the lower bound with the item, so the loop continues while
            // the item is at or above the lower bound. The lower bound is included: 3..1 with x =>
            // x - 1 yields 3, 2, 1.
            while (CompareTo(item) <= 0)
            {
                yield return item;
                item = decrementor(item);
            }
        }

        #endregion

        #region Comparison & equality

        /// <summary>
        /// Determines whether this interval directly borders with another interval,
        /// so that union between them would make no holes or overlaps.
        /// </summary>
        /// <param name="range">The other interval.</param>
        /// <returns>true when contiguous; false otherwise.</returns>
        [Pure]
        [JetBrains.Annotations.Pure]
        public bool IsContiguousWith([NotNull] Range<T> range)
        {
            ContractUtils.RequiresNotNull(range, "range");
            return default(bool);
        }

        #endregion

     // ICloneable Members

        /// <summary>
        /// Creates a new <see cref="object"/> that is a copy of the current instance.
        /// </summary>
        /// <returns>
        /// A new <see cref="object"/> that is a copy of this instance.
        /// </returns>
        public virtual object Clone()
        {
            // The returned copy is a separate instance, so changes to it do not reach this range.
            return DeepClone();
        }

     // ISerializable members

        /// <summary>
        /// Populates a <see cref="SerializationInfo"/> with the data needed to serialize the target object.
        /// </summary>
        /// <param name="info">The <see cref="SerializationInfo"/> to populate with data.</param>
        /// <param name="context">The destination (see <see cref="StreamingContext"/>) for this serialization.</param>
        /// <exception cref="ArgumentNullException"><paramref name="info"/> is null.</exception>
        [SuppressMessage("Microsoft.Usage", "CA1801:ReviewUnusedParameters", MessageId = "context")]
        [SecurityCritical]
        [SuppressMessage("Microsoft.Design", "CA1062:Validate arguments of public methods", MessageId = "0")]
        [SuppressMessage("BriviNex.Contracts", "CX5100:ArgumentNotNullRequires")]
        public virtual void GetObjectData(SerializationInfo info, StreamingContext context)
        {
            NoContract.RequiresNotNull(info, "info");

            // The key names "LowerBound" and "UpperBound" must match what the deserialization
            // constructor reads. Renaming either breaks data that was already stored.
            info.AddValue("LowerBound", LowerBound);
            info.AddValue("UpperBound", UpperBound);
        }

        /// <summary>
        /// This method is reserved and should not be used.
        /// If you must specify a custom schema for classes that implement the <see cref='IXmlSerializable'/> interface,
        /// you should apply the <see cref='XmlSchemaProviderAttribute'/> to the class. 
        /// </summary>
        /// <returns>null</returns>
        public virtual XmlSchema GetSchema()
        {
            // IXmlSerializable expects null here. Schema information belongs on an
            // XmlSchemaProviderAttribute instead.
            return null;
        }

        /// <summary>
        /// Generates an object from its XML representation.
        /// </summary>
        /// <param name="reader">The <see cref="XmlReader"/> stream from which the object is deserialized.</param>
        /// <exception cref="ArgumentNullException"><paramref name="reader"/> is null.</exception>
        [SuppressMessage("Microsoft.Design", "CA1062:Validate arguments of public methods", MessageId = "0")]
        [SuppressMessage("BriviNex.Contracts", "CX5100:ArgumentNotNullRequires")]
        public virtual void ReadXml(XmlReader reader)
        {
            NoContract.RequiresNotNull(reader, "reader");
            // This skips whitespace, comments and the XML declaration so the reader sits on the
            // range element itself.
            reader.MoveToContent();
            // The empty flag must be read before ReadStartElement, because that call moves the
            // reader past the start tag.
            var isEmptyElement = reader.IsEmptyElement;
            reader.ReadStartElement();
            // A self-closing element has no end tag. Calling ReadEndElement for it would throw, so
            // child reading and the end tag are handled only for a non-empty element.
            if (!isEmptyElement)
            {
                // Subclasses read their child content here, between the start and end tags. This
                // method consumes both tags.
                ReadXmlElement(reader);
                reader.ReadEndElement();
            }
        }

        /// <summary>
        /// Converts an object into its XML representation.
        /// </summary>
        /// <param name="writer">The <see cref="XmlWriter"/> stream to which the object is serialized.</param>
        /// <exception cref="ArgumentNullException"><paramref name="writer"/> is null.</exception>
        [SuppressMessage("Microsoft.Design", "CA1062:Validate arguments of public methods", MessageId = "0")]
        [SuppressMessage("BriviNex.Contracts", "CX5100:ArgumentNotNullRequires")]
        public virtual void WriteXml(XmlWriter writer)
        {
            NoContract.RequiresNotNull(writer, "writer");
            // Only the inner content is written. The enclosing element is written by the
            // XmlSerializer caller, which matches ReadXml consuming the start and end tags itself.
            WriteXmlElement(writer);
        }

        #region Object extensions

        /// <summary>
        /// Returns a <see cref="string"/> that represents this <see cref="Range{T}"/>.
        /// </summary>
        /// <returns>A <see cref="string"/> that represents this <see cref="Range{T}"/>.</returns>
        public override string ToString()
        {
            // The format is braces around the two bounds joined by an arrow. For example, 1..5
            // prints as {1->5}.
            return string.Concat("{", LowerBound, "->", UpperBound, "}");
        }

        /// <summary>
        /// Returns a value indicating whether this instance is "equal" to another object.
        /// </summary>
        /// <param name="obj">Another object.</param>
        /// <returns>
        /// <b>true</b> if the objects are equal; otherwise, <b>false</b>.
        /// </returns>
        [SuppressMessage("Microsoft.Performance", "CA1800:DoNotCastUnnecessarily")]
        public override bool Equals([CanBeNull] object obj)
        {
            var value = obj as Range<T>;
            if (value == null)
                return false;

            Range<T> other = value;
            // Both bounds must match. CompareTo(other) checks only the lower bounds, so the upper
            // bounds are compared here as well.
            return (CompareTo(other) == 0 && UpperBound.CompareTo(other.UpperBound) == 0);
        }

        /// <summary>
        /// Calculates the hash code.
        /// </summary>
        /// <returns>Hash code of the instance.</returns>
        public override int GetHashCode()
        {
            // Only the lower bound feeds the hash. Ranges that are Equals always share a lower
            // bound, so equal ranges still get equal hashes. Ranges differing only in their upper
            // bound collide.
            return LowerBound.GetHashCode();
        }

        #endregion

        #region Operators

        #region Equality

        /// <summary>
        /// Implements the operator == (equality).
        /// </summary>
        /// <param name="left">The left-hand operand.</param>
        /// <param name="right">The right-hand operand.</param>
        /// <returns>true if the value of left is equal to the value of right; otherwise, false.</returns>
        public static bool operator ==([CanBeNull] Range<T> left, [CanBeNull] Range<T> right)
        {
            // Same reference, including both null, is equal without touching either bound.
            if (ReferenceEquals(left, right))
                return true;

            // The casts to object force a reference comparison. Without them, this line would call
            // this operator again and recurse without end.
            if ((object)left == null || (object)right == null)
                return false;

            // Object object (we know it is the same type)
            return left.Equals(right);
        }

        /// <summary>
        /// Implements the operator != (inequality).
        /// </summary>
        /// <param name="left">The left-hand operand.</param>
        /// <param name="right">The right-hand operand.</param>
        /// <returns>true if the value of left is not equal to the value of right; otherwise, false.</returns>
        public static bool operator !=([CanBeNull] Range<T> left, [CanBeNull] Range<T> right)
        {
            // Defined as the negation of == so the two operators can never disagree.
            return !(left == right);
        }

        #endregion

        #region Relational

        /// <summary>
        /// Implements the greater than operator.
        /// </summary>
        /// <param name="left">The left-hand operand.</param>
        /// <param name="right">The right-hand operand.</param>
        /// <returns>true if the value of left is greater than the value of right; otherwise, false.</returns>
        [SuppressMessage("Microsoft.Design", "CA1062:ValidateArgumentsOfPublicMethods")]
        public static bool operator >([NotNull] Range<T> left, [NotNull] Range<T> right)
        {
            ContractUtils.RequiresNotNull(left, "left");
            ContractUtils.RequiresNotNull(right, "right");
            return default(bool);
        }

        /// <summary>
        /// Implements the less than operator.
        /// </summary>
        /// <param name="left">The left-hand operand.</param>
        /// <param name="right">The right-hand operand.</param>
        /// <returns>true if the value of left is less than the value of right; otherwise, false.</returns>
        [SuppressMessage("Microsoft.Design", "CA1062:ValidateArgumentsOfPublicMethods")]
        public static bool operator <([NotNull] Range<T> left, [NotNull] Range<T> right)
        {
            ContractUtils.RequiresNotNull(left, "left");
            ContractUtils.RequiresNotNull(right, "right");
            return default(bool);
        }

        /// <summary>
        /// Implements the greater than operator.
        /// </summary>
        /// <param name="left">The left-hand operand.</param>
        /// <param name="right">The right-hand operand.</param>
        /// <returns>true if the value of left is greater than the value of right; otherwise, false.</returns>
        [SuppressMessage("Microsoft.Design", "CA1062:ValidateArgumentsOfPublicMethods")]
        public static bool operator >([NotNull] Range<T> left, [NotNull] T right)
        {
            ContractUtils.RequiresNotNull(left, "left");
            ContractUtils.RequiresNotNull(right, "right");
            return default(bool);
        }

        /// <summary>
        /// Implements the less than operator.
        /// </summary>
        /// <param name="left">The left-hand operand.</param>
        /// <param name="right">The right-hand operand.</param>
        /// <returns>true if the value of left is less than the value of right; otherwise, false.</returns>
        [SuppressMessage("Microsoft.Design", "CA1062:ValidateArgumentsOfPublicMethods")]
        public static bool operator <([NotNull] Range<T> left, [NotNull] T right)
        {
            ContractUtils.RequiresNotNull(left, "left");
            ContractUtils.RequiresNotNull(right, "right");
            return default(bool);
        }

        /// <summary>
        /// Implements the operator &gt;= (grater than or equal).
        /// </summary>
        /// <param name="left">The left-hand operand.</param>
        /// <param name="right">The right-hand operand.</param>
        /// <returns>
        ///	true if the value of left is greater than or equal to the value of right; otherwise, false.
        /// </returns>
        [SuppressMessage("Microsoft.Design", "CA1062:ValidateArgumentsOfPublicMethods")]
        public static bool operator >=([NotNull] Range<T> left, [NotNull] Range<T> right)
        {
            ContractUtils.RequiresNotNull(left, "left");
            ContractUtils.RequiresNotNull(right, "right");
            return default(bool);
        }

        /// <summary>
        /// Implements the operator &lt;= (less than or equal).
        /// </summary>
        /// <param name="left">The left-hand operand.</param>
        /// <param name="right">The right-hand operand.</param>
        /// <returns>
        ///	true if the value of left is less than or equal to the value of right; otherwise, false.
        /// </returns>
        [SuppressMessage("Microsoft.Design", "CA1062:ValidateArgumentsOfPublicMethods")]
        public static bool operator <=([NotNull] Range<T> left, [NotNull] Range<T> right)
        {
            ContractUtils.RequiresNotNull(left, "left");
            ContractUtils.RequiresNotNull(right, "right");
            return default(bool);
        }

        /// <summary>
        /// Implements the operator &gt;= (grater than or equal).
        /// </summary>
        /// <param name="left">The left-hand operand.</param>
        /// <param name="right">The right-hand operand.</param>
        /// <returns>
        ///	true if the value of left is greater than or equal to the value of right; otherwise, false.
        /// </returns>
        [SuppressMessage("Microsoft.Design", "CA1062:ValidateArgumentsOfPublicMethods")]
        public static bool operator >=([NotNull] Range<T> left, [NotNull] T right)
        {
            ContractUtils.RequiresNotNull(left, "left");
            ContractUtils.RequiresNotNull(right, "right");
            return default(bool);
        }

        /// <summary>
        /// Implements the operator &lt;= (less than or equal).
        /// </summary>
        /// <param name="left">The left-hand operand.</param>
        /// <param name="right">The right-hand operand.</param>
        /// <returns>
        ///	true if the value of left is less than or equal to the value of right; otherwise, false.
        /// </returns>
        [SuppressMessage("Microsoft.Design", "CA1062:ValidateArgumentsOfPublicMethods")]
        public static bool operator <=([NotNull] Range<T> left, [NotNull] T right)
        {
            ContractUtils.RequiresNotNull(left, "left");
            ContractUtils.RequiresNotNull(right, "right");
            return default(bool);
        }

        #endregion

        #region Interval operations

        /// <summary>
        /// Implements the operator ^ (intersection).
        /// </summary>
        /// <param name="left">The left-hand operand.</param>
        /// <param name="right">The right-hand operand.</param>
        /// <returns>The intersection interval </returns>
        /// <exception cref="ArgumentException">Thrown when there is no overlap between the operands.
        ///  </exception>
        [NotNull]
        [SuppressMessage("Microsoft.Design", "CA1062:ValidateArgumentsOfPublicMethods")]
        [SuppressMessage("Microsoft.Usage", "CA2225:OperatorOverloadsHaveNamedAlternates")]
        public static Range<T> operator ^([NotNull] Range<T> left, [NotNull] Range<T> right)
        {
            ContractUtils.RequiresNotNull(left, "left");
            ContractUtils.RequiresNotNull(right, "right");

            ContractUtils.EnsuresNotNullResult<Range<T>>();
            return default(Range<T>);
        }

        /// <summary>
        /// Implements the operator | (union).
        /// </summary>
        /// <param name="left">The left-hand operand.</param>
        /// <param name="right">The right-hand operand.</param>
        /// <returns>The union interval.</returns>
        [NotNull]
        [SuppressMessage("Microsoft.Design", "CA1062:ValidateArgumentsOfPublicMethods")]
        [SuppressMessage("Microsoft.Usage", "CA2225:OperatorOverloadsHaveNamedAlternates")]
        public static Range<T> operator |([NotNull] Range<T> left, [NotNull] Range<T> right)
        {
            ContractUtils.RequiresNotNull(left, "left");
            ContractUtils.RequiresNotNull(right, "right");

            ContractUtils.EnsuresNotNullResult<Range<T>>();
            return default(Range<T>);
        }

        /// <summary>
        /// Implements the operator &amp; (common part).
        /// </summary>
        /// <param name="left">The left-hand operand.</param>
        /// <param name="right">The right-hand operand.</param>
        /// <returns>The common part of both ranges</returns>
        [NotNull]
        [SuppressMessage("Microsoft.Design", "CA1062:ValidateArgumentsOfPublicMethods")]
        [SuppressMessage("Microsoft.Usage", "CA2225:OperatorOverloadsHaveNamedAlternates")]
        public static Range<T> operator &([NotNull] Range<T> left, [NotNull] Range<T> right)
        {
            ContractUtils.RequiresNotNull(left, "left");
            ContractUtils.RequiresNotNull(right, "right");

            ContractUtils.EnsuresNotNullResult<Range<T>>();
            return default(Range<T>);
        }

        #endregion

        #endregion

        #region ICloneable Members

        [SuppressMessage("Microsoft.Reliability", "CA2000:Dispose objects before losing scope")]
        [NotNull]
        private Range<T> DeepClone()
        {
            ContractUtils.EnsuresNotNullResult<Range<T>>();
            return default(Range<T>);
        }

        #endregion

        #region IComparable<TPair> and IComparable

        /// <summary>
        /// Compares the current instance with another object of the same type.
        /// </summary>
        /// <param name="other">Another instance to compare to.</param>
        /// <returns>
        /// A signed number indicating the relative values of this instance and the <paramref name="other"/>.
        /// </returns>
        [SuppressMessage("Microsoft.Design", "CA1062:ValidateArgumentsOfPublicMethods")]
        [SuppressMessage("BriviNex.Contracts", "CX5100:ArgumentNotNullRequires", MessageId = "0#")]
        public int CompareTo([NotNull] Range<T> other)
        {
            NoContract.RequiresNotNull(other, "other");
            // Ordering looks at lower bounds only. Ranges with the same lower bound and different
            // upper bounds compare as 0.
            return LowerBound.CompareTo(other.LowerBound);
        }

        /// <summary>
        /// Compares the value of the lower bound of this instance with the specified value.
        /// </summary>
        /// <param name="other">The value to compare to.</param>
        /// <returns>
        /// A signed number indicating the relative values of this instance's value and the specified value.
        /// </returns>
        [SuppressMessage("Microsoft.Design", "CA1062:ValidateArgumentsOfPublicMethods")]
        [SuppressMessage("BriviNex.Contracts", "CX5100:ArgumentNotNullRequires", MessageId = "0#")]
        public int CompareTo([NotNull] T other)
        {
            NoContract.RequiresNotNull(other, "other");
            // Only the lower bound takes part, so any value inside the range above the lower bound
            // compares as greater than the range.
            return LowerBound.CompareTo(other);
        }

        /// <summary>
        /// Compares this instance to the specified object.
        /// </summary>
        /// <param name="obj">The object to compare to.</param>
        /// <returns>Less than zero if this object is less than <paramref name="obj">the other object</paramref>,
        /// zero equal and greater than zero if this object
        /// is greater than <paramref name="obj">the other object</paramref>.</returns>
        [SuppressMessage("Microsoft.Performance", "CA1800:DoNotCastUnnecessarily")]
        public int CompareTo([CanBeNull] object obj)
        {
            // Range<T> is tested before T, so a value that is both is compared as a range, by
            // lower bound.
            if (obj is Range<T>)
            {
                Range<T> otherRange = (Range<T>)obj;
                return CompareTo(otherRange);
            }
            // A bare T is compared against the lower bound only. A range 5..9 compares equal to
            // the value 5.
            if (obj is T)
            {
                T otherValue = (T)obj;
                return CompareTo(otherValue);
            }
            // Null matches neither test and ends up here as well, so CompareTo(null) throws rather
            // than returning a positive number.
            throw new InvalidOperationException(string.Format(
                System.Globalization.CultureInfo.CurrentCulture, "Cannot compare to {0}", obj));
        }

        #endregion

     // Private members

        [NotNull]
        private string XmlNs
        {
            get
            {
                ContractUtils.EnsuresNotNullResult<string>();
                return default(string);
            }
        }

     // Contracts

        [ContractInvariantMethod]
        [UsedImplicitly]
        private void ObjectInvariant()
        {
            // Neither bound may ever be null. Every constructor and deserialization path must
            // leave both fields set.
            Contract.Invariant(_lowerBound != null);
            Contract.Invariant(_upperBound != null);
        }

     // XML serialization

        [SuppressMessage("Microsoft.Design", "CA1062:ValidateArgumentsOfPublicMethods")]
        protected virtual void ReadXmlElement([NotNull] XmlReader reader)
        {
            ContractUtils.RequiresNotNull(reader, "reader");
        }

        [SuppressMessage("Microsoft.Design", "CA1062:ValidateArgumentsOfPublicMethods")]
        protected virtual void WriteXmlElement([NotNull] XmlWriter writer)
        {
            ContractUtils.RequiresNotNull(writer, "writer");
        }
    }

    /// <summary>
    /// Represents an association of a range with some value.
    /// </summary>
    /// <typeparam name="TKey">Key type.</typeparam>
    /// <typeparam name="TValue">Value type.</typeparam>
    [Serializable]

    [ComVisible(false)]
    [Tester("BriviNex.UnitTestLib.Testers.ICloneableTester, BriviNex.UnitTestLib, Version=5.50.405.1, Culture=neutral, PublicKeyToken=6faddca41dacb409")]
    public sealed class Range<TKey, TValue> : Range<TKey>
        where TKey : IComparable<TKey>
    {
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        [NotNull]
        private readonly TValue _value;

     // Construction

        /// <summary>
        /// Initializes a new instance of the <see cref='Range{TKey, TValue}'/> class from parameters designating
        /// its lower end and upper end.
        /// </summary>
        /// <param name="range">The range to copy.</param>
        [SuppressMessage("Microsoft.Design", "CA1062:Validate arguments of public methods", MessageId = "0")]
        public Range([NotNull] Range<TKey, TValue> range) :
            this(range.LowerBound, range.UpperBound, range.Value)
        {
            ContractUtils.RequiresNotNull(range, "range");
        }

        /// <summary>
        /// Initializes a new instance of the <see cref='Range{T}'/> class
        /// from parameters designating its lower end and upper end.
        /// </summary>
        /// <param name="lowerBound">A <see cref="TKey" /> value.</param>
        /// <param name="upperBound">A <see cref="TKey" /> value.</param>
        /// <param name="value">A <see cref="TValue" /> value.</param>
        internal Range([NotNull] TKey lowerBound, [NotNull] TKey upperBound, [NotNull] TValue value) :
            base(lowerBound, upperBound)
        {
            ContractUtils.RequiresNotNull(lowerBound, "lowerBound");
            ContractUtils.RequiresNotNull(upperBound, "upperBound");
            // The payload must not be null, matching the invariant on _value.
            ContractUtils.RequiresNotNull(value, "value");
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="Range{TKey, TValue}"/> class
        /// using a <see cref="SerializationInfo"/> and <see cref="StreamingContext"/> object.
        /// </summary>
        /// <param name="info"><see cref="SerializationInfo"/> object that will
        /// be used to construct a <see cref="Range{T}"/> instance.</param>
        /// <param name="context"><see cref="StreamingContext"/> object associated
        /// with the stream that was used to retrieve the serialization data from.</param>
        [SuppressMessage("BriviNex.Contracts", "CX5100:ArgumentNotNullRequires", MessageId = "0#")]
        [SuppressMessage("Microsoft.Usage", "CA1801:ReviewUnusedParameters", MessageId = "context")]
        [SuppressMessage("Microsoft.Design", "CA1062:ValidateArgumentsOfPublicMethods")]
        private Range([NotNull] SerializationInfo info, StreamingContext context) :
            base(info, context)
        {
            NoContract.RequiresNotNull(info, "info");
            // The payload is read under the same "Value" key that GetObjectData writes.
            TValue value = SerializationInfoExtension.GetObject<TValue>(info, "Value");
            // A missing or null payload would break the invariant that Value is never null.
            // Deserialization therefore fails with a SerializationException instead of producing a
            // range without a value.
            if (value == null)
            {
                throw new SerializationException();
            }
            _value = value;
        }

        #region Object extensions

        /// <summary>
        /// Returns a value indicating whether this instance is equal to another instance.
        /// </summary>
        /// <param name="other">Another instance to compare to.</param>
        /// <returns>
        /// <b>true</b> if the objects are equal; otherwise, <b>false</b>.
        /// </returns>
        public bool Equals([NotNull] Range<TKey, TValue> other)
        {
            ContractUtils.RequiresNotNull(other, "other");
            return default(bool);
        }

        /// <summary>
        /// Returns a value indicating whether this instance is "equal" to another object.
        /// </summary>
        /// <param name="obj">Another object.</param>
        /// <returns>
        /// <b>true</b> if the objects are equal; otherwise, <b>false</b>.
        /// </returns>
        [SuppressMessage("Microsoft.Performance", "CA1800:DoNotCastUnnecessarily")]
        public override bool Equals(object obj)
        {
            // A null argument is unequal before any cast is tried.
            if (obj == null)
            {
                return false;
            }
            // The type test matters because a plain Range<TKey> passed in is never equal to a
            // range with a payload, whatever its bounds.
            return (ReferenceEquals(this, obj)
                || (obj is Range<TKey, TValue> && Equals((Range<TKey, TValue>)obj)));
        }

        /// <summary>
        /// Calculates the hash code.
        /// </summary>
        /// <returns>Hash code of the instance.</returns>
        public override int GetHashCode()
        {
            unchecked
            {
                // unchecked lets the multiplication wrap on overflow instead of throwing. With a
                // base hash of 2 and a value hash of 5, the result is (2 * 397) ^ 5 = 794 ^ 5 =
                // 799.
                return (base.GetHashCode() * 397) ^ EqualityComparer<TValue>.Default.GetHashCode(_value);
            }
        }

        #endregion

        #region Operators

        /// <summary>
        /// Implements the operator == (equality)
        /// </summary>
        /// <param name="left">The left-hand operand.</param>
        /// <param name="right">The right-hand operand.</param>
        /// <returns>true if the value of left is equal to the value of right; otherwise, false.</returns>
        public static bool operator ==([CanBeNull] Range<TKey, TValue> left, [CanBeNull] Range<TKey, TValue> right)
        {
            // The static object.Equals returns true for two nulls and false for one null.
            // Otherwise it calls the virtual Equals, so this operator agrees with Equals.
            return Equals(left, right);
        }

        /// <summary>
        /// Implements the operator != (inequality)
        /// </summary>
        /// <param name="left">The left-hand operand.</param>
        /// <param name="right">The right-hand operand.</param>
        /// <returns>true if the value of left is not equal to the value of right; otherwise, false.</returns>
        public static bool operator !=([CanBeNull] Range<TKey, TValue> left, [CanBeNull] Range<TKey, TValue> right)
        {
            // Built on the same static Equals, so it is always the exact negation of ==.
            return !Equals(left, right);
        }

        #endregion

        #region Properties

        /// <summary>
        /// Gets the value associated with the range.
        /// </summary>
        [NotNull]
        public TValue Value
        {
            get
            {
                ContractUtils.EnsuresNotNullResult<TValue>();
                return default(TValue);
            }
        }

        #endregion

     // ICloneable Members

        /// <summary>
        /// Creates a new <see cref="object"/> that is a copy of the current instance.
        /// </summary>
        /// <returns>
        /// A new <see cref="object"/> that is a copy of this instance.
        /// </returns>
        public override object Clone()
        {
            return DeepClone();
        }

        /// <summary>
        /// Creates a new <see cref="Range{TKey, TValue}" /> object that is a copy of the current instance.
        /// </summary>
        /// <returns>
        /// A new <see cref="Range{TKey, TValue}" /> object that is a copy of this instance.
        /// </returns>
        [NotNull]
        public Range<TKey, TValue> DeepClone()
        {
            ContractUtils.EnsuresNotNullResult<Range<TKey, TValue>>();
            return default(Range<TKey, TValue>);
        }

     // ISerializable members

        /// <summary>
        /// Populates a <see cref="SerializationInfo"/> with the data needed to serialize the target object.
        /// </summary>
        /// <param name="info">The <see cref="SerializationInfo"/> to populate with data.</param>
        /// <param name="context">The destination (see <see cref="StreamingContext"/>) for this serialization.</param>
        /// <exception cref="ArgumentNullException"><paramref name="info"/> is null.</exception>
        [SuppressMessage("Microsoft.Usage", "CA1801:ReviewUnusedParameters", MessageId = "context")]
        [SecurityCritical]
        [SuppressMessage("Microsoft.Design", "CA1062:Validate arguments of public methods", MessageId = "0")]
        [SuppressMessage("BriviNex.Contracts", "CX5100:ArgumentNotNullRequires")]
        public override void GetObjectData(SerializationInfo info, StreamingContext context)
        {
            NoContract.RequiresNotNull(info, "info");
            // The base writes the bounds first, then the payload is added. The derived
            // deserialization constructor reads the same three keys.
            base.GetObjectData(info, context);
            info.AddValue("Value", Value);
        }

     // Contracts

        [ContractInvariantMethod]
        [UsedImplicitly]
        private void ObjectInvariant()
        {
            // The payload may never be null. Both the constructors and deserialization must set
            // it.
            Contract.Invariant(_value != null);
        }
    }
}
