using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Globalization;
using System.Runtime.InteropServices;
using System.Runtime.Serialization;
using System.Xml;
using System.Xml.Schema;
using System.Xml.Serialization;

using JetBrains.Annotations;

using BriviNex.BaseLib.Annotations;
using BriviNex.BaseLib.Diagnostics;
using BriviNex.BaseLib.Extensions.Internal;
using BriviNex.BaseLib.Runtime.Serialization.Extensions;
using BriviNex.BaseLib.Testing;
using BriviNex.BaseLib.Utilities.Internal;
using BriviNex.BaseLib.Xml.Extensions;

namespace BriviNex.BaseLib.Internal
{

#region GenericRange class

/// <summary>
/// A generic representation of range.
/// </summary>
[Serializable]
[CLSCompliant(true)]
[ComVisible(false)]
[Tester("BriviNex.UnitTestLib.Testers.ICloneableTester, BriviNex.UnitTestLib, Version=5.83.1181.1, Culture=neutral, PublicKeyToken=c45dd07c296c13ff")]
[Tester("BriviNex.UnitTestLib.Testers.XmlSerializationTester, BriviNex.UnitTestLib, Version=5.83.1181.1, Culture=neutral, PublicKeyToken=c45dd07c296c13ff")]
[Instances("BriviNex.BaseLibFactory.RangeInstances, BriviNex.BaseLibFactory, Version=5.83.1181.1, Culture=neutral, PublicKeyToken=c45dd07c296c13ff")]
[Designable(false)]
public class GenericRange<T>: Object2, ICloneable, IComparable<GenericRange<T>>, IComparable<T>, IComparable, ISerializable, IXmlSerializable
	where T: IComparable<T>
{
#region Construction

/// <summary>
/// Constructor.
/// </summary>
public GenericRange([NotNull] GenericRange<T> range)
	: this(Always.PassThroughNonNull(range, nameof(range)).LowerBound,
		Always.PassThroughNonNull(range, nameof(range)).UpperBound)
{
}

/// <summary>
/// Constructor, internal.
/// </summary>
internal GenericRange([NotNull] T lowerBound, [NotNull] T upperBound)
{
	_lowerBound = lowerBound;
	_upperBound = upperBound;
}

#endregion

#region Serialization

/// <summary>
/// Constructor, used when deserializing.
/// </summary>
protected GenericRange([NotNull] SerializationInfo info, StreamingContext context)
{
	Always.RequiresNotNull(info, nameof(info));
	T? localLowerBound = info.GetObject<T>("LowerBound");
	if (localLowerBound == null)
		throw (new SerializationException()).SetErrorId("BriviNex.{AB88C166}");
	_lowerBound = localLowerBound;
	T? localUpperBound = info.GetObject<T>("UpperBound");
	if (localUpperBound == null)
		throw (new SerializationException()).SetErrorId("BriviNex.{4E3883DE}");
	_upperBound = localUpperBound;
}

#endregion

#region ICloneable interface

/// <summary>
/// Creates a new object that is a copy of the current instance.
/// </summary>
/// <returns>
/// A new object that is a copy of this instance.
/// </returns>
public virtual object Clone()
{
	return DeepClone();
}

#endregion

#region ISerializable interface

/// <seealso cref="Object2.GetObjectData"/>
public virtual void GetObjectData(SerializationInfo info, StreamingContext context)
{
	Always.RequiresNotNull(info, nameof(info));
	info.AddValue("LowerBound", LowerBound);
	info.AddValue("UpperBound", UpperBound);
}

#endregion

#region IXmlSerializable interface methods

public virtual XmlSchema? GetSchema()
{
	// We don't use schema
	return null;
}

public virtual void ReadXml(XmlReader reader)
{
	Always.RequiresNotNull(reader, nameof(reader));
	reader.MoveToContent();
	bool wasEmptyElement = reader.IsEmptyElement;
	reader.ReadStartElement();
	if (!wasEmptyElement)
	{
		ReadXmlElement(reader);
		reader.ReadEndElement();
	}
}

public virtual void WriteXml(XmlWriter writer)
{
	Always.RequiresNotNull(writer, nameof(writer));
	WriteXmlElement(writer);
}

#endregion

#region Overriden Object methods

/// <summary>
/// Returns a string that represents the current object.
/// </summary>
/// <returns>
/// A string that represents the current object.
/// </returns>
public override string ToString()
{
	return "{" + LowerBound + "->" + UpperBound + "}";
}

/// <summary>
/// Determines whether the specified object is equal to the current object.
/// </summary>
/// <param name="obj">The object to compare with the current object. </param>
/// <returns>
/// true if the specified object is equal to the current object; otherwise, false.
/// </returns>
public override bool Equals([CanBeNull] object? obj)
{
	if (obj is GenericRange<T> other)
	{
		// Equality is decided by LowerBound through CompareTo, plus an UpperBound check, so two
		// ranges with the same bounds are equal even if they are different instances or subclasses
		// that carry other data.
		return CompareTo(other) == 0 && UpperBound.CompareTo(other.UpperBound) == 0;
	}
	return false;
}

/// <summary>
/// Serves as a hash function for a particular type.
/// </summary>
/// <returns>
/// A hash code for the current object.
/// </returns>
public override int GetHashCode()
{
	// Hashing only the lower bound keeps equal ranges (same lower and upper bound) on the same
	// hash code; ranges that differ only in UpperBound collide, which is allowed.
	return LowerBound.GetHashCode();
}

#endregion

#region Reading from XML element

protected virtual void ReadXmlElement([NotNull] XmlReader reader)
{
	Always.RequiresNotNull(reader, nameof(reader));
	// We use T instead of typeof(T).IsPrimitive because, e.g., DateTime needs special treatment
	T? localLowerBound = reader.Deserialize<T>("LowerBound", XmlNs);
	if (localLowerBound == null)
		throw (new XmlException()).SetErrorId("BriviNex.{CA08B1F0}");
	_lowerBound = localLowerBound;
	T? localUpperBound = reader.Deserialize<T>("UpperBound", XmlNs);
	if (localUpperBound == null)
		throw (new XmlException()).SetErrorId("BriviNex.{5B54ABD5}");
	_upperBound = localUpperBound;
}

#endregion

#region Writing to XML element

protected virtual void WriteXmlElement([NotNull] XmlWriter writer)
{
	Always.RequiresNotNull(writer, nameof(writer));
	writer.Serialize("LowerBound", XmlNs, LowerBound);
	writer.Serialize("UpperBound", XmlNs, UpperBound);
}

#endregion

#region Operators

/// <summary>
/// Equality operator.
/// </summary>
public static bool operator ==([CanBeNull] GenericRange<T>? left, [CanBeNull] GenericRange<T>? right)
{
	// Object.Equals handles nulls and then calls the overridden Equals, so the == operator agrees
	// with Equals: {1->5} == {1->9} is false, as is Equals on the same pair.
	return Equals(left, right);
}

/// <summary>
/// Inequality operator.
/// </summary>
public static bool operator !=([CanBeNull] GenericRange<T>? left, [CanBeNull] GenericRange<T>? right)
{
	return !(left == right);
}

/// <summary>
/// Greater than operator.
/// </summary>
public static bool operator >([NotNull] GenericRange<T> left, [NotNull] GenericRange<T> right)
{
	Always.RequiresNotNull(left, nameof(left));
	Always.RequiresNotNull(right, nameof(right));
	return left.CompareTo(right) > 0;
}

/// <summary>
/// Smaller than operator.
/// </summary>
public static bool operator <([NotNull] GenericRange<T> left, [NotNull] GenericRange<T> right)
{
	Always.RequiresNotNull(left, nameof(left));
	Always.RequiresNotNull(right, nameof(right));
	return left.CompareTo(right) < 0;
}

/// <summary>
/// Greater than operator.
/// </summary>
public static bool operator >([NotNull] GenericRange<T> left, [NotNull] T right)
{
	Always.RequiresNotNull(left, nameof(left));
	Always.RequiresNotNull(right, nameof(right));
	return left.CompareTo(right) > 0;
}

/// <summary>
/// Smaller than operator.
/// </summary>
public static bool operator <([NotNull] GenericRange<T> left, [NotNull] T right)
{
	Always.RequiresNotNull(left, nameof(left));
	Always.RequiresNotNull(right, nameof(right));
	return left.CompareTo(right) < 0;
}

/// <summary>
/// Greater or equal to operator.
/// </summary>
public static bool operator >=([NotNull] GenericRange<T> left, [NotNull] GenericRange<T> right)
{
	Always.RequiresNotNull(left, nameof(left));
	Always.RequiresNotNull(right, nameof(right));
	return left.CompareTo(right) >= 0;
}

/// <summary>
/// Smaller or equal to operator.
/// </summary>
public static bool operator <=([NotNull] GenericRange<T> left, [NotNull] GenericRange<T> right)
{
	Always.RequiresNotNull(left, nameof(left));
	Always.RequiresNotNull(right, nameof(right));
	return left.CompareTo(right) <= 0;
}

/// <summary>
/// Greater or equal to operator.
/// </summary>
public static bool operator >=([NotNull] GenericRange<T> left, [NotNull] T right)
{
	Always.RequiresNotNull(left, nameof(left));
	Always.RequiresNotNull(right, nameof(right));
	return left.CompareTo(right) >= 0;
}

/// <summary>
/// Smaller or equal to operator.
/// </summary>
public static bool operator <=([NotNull] GenericRange<T> left, [NotNull] T right)
{
	Always.RequiresNotNull(left, nameof(left));
	Always.RequiresNotNull(right, nameof(right));
	return left.CompareTo(right) <= 0;
}

/// <summary>
/// XOR operator.
/// </summary>
/// <exception cref="ArgumentNullException">
/// <paramref name="left" /> or <paramref name="right" /> has the value <c>null</c>.
/// </exception>
[NotNull]
public static GenericRange<T> operator ^([NotNull] GenericRange<T> left, [NotNull] GenericRange<T> right)
{
	Always.RequiresNotNull(left, nameof(left));
	Always.RequiresNotNull(right, nameof(right));
	return left.Complement(right);
}

/// <summary>
/// OR operator.
/// </summary>
/// <exception cref="ArgumentNullException">
/// <paramref name="left" /> or <paramref name="right" /> has the value <c>null</c>.
/// </exception>
[NotNull]
public static GenericRange<T> operator |([NotNull] GenericRange<T> left, [NotNull] GenericRange<T> right)
{
	Always.RequiresNotNull(left, nameof(left));
	Always.RequiresNotNull(right, nameof(right));
	return left.Union(right);
}

/// <summary>
/// AND operator.
/// </summary>
/// <exception cref="ArgumentNullException">
/// <paramref name="left" /> or <paramref name="right" /> has the value <c>null</c>.
/// </exception>
[NotNull]
public static GenericRange<T> operator &([NotNull] GenericRange<T> left, [NotNull] GenericRange<T> right)
{
	Always.RequiresNotNull(left, nameof(left));
	Always.RequiresNotNull(right, nameof(right));
	return left.Intersect(right);
}

#endregion

#region IComparable interface and methods

/// <summary>
/// Compares the current instance with another object of the same type and returns
/// an integer that indicates whether the current instance precedes, follows, or occurs
/// in the same position in the sort order as the other object.
/// </summary>
/// <exception cref="ArgumentNullException"><paramref name="other"/> is
/// <c>null</c>.</exception>
public int CompareTo([NotNull] GenericRange<T> other)
{
	Always.RequiresNotNull(other, nameof(other));
	// Ordering looks at LowerBound alone; ranges sharing a lower bound compare as 0 whatever their
	// upper bounds, so sorting keeps no order between them.
	return LowerBound.CompareTo(other.LowerBound);
}

/// <summary>
/// Compares the current instance with another object of the same type and returns
/// an integer that indicates whether the current instance precedes, follows, or occurs
/// in the same position in the sort order as the other object.
/// </summary>
/// <exception cref="ArgumentNullException"><paramref name="other"/> is
/// <c>null</c>.</exception>
public int CompareTo([NotNull] T other)
{
	Always.RequiresNotNull(other, nameof(other));
	// Comparing with a bare value also uses only LowerBound: {3->9} compared with 5 is negative
	// even though 5 lies inside the range.
	return LowerBound.CompareTo(other);
}

/// <summary>
/// Compares the current instance with another object of the same or another type, and returns
/// an integer that indicates whether the current instance precedes, follows, or occurs
/// in the same position in the sort order as the other object.
/// </summary>
public int CompareTo([CanBeNull] object? obj)
{
	if (obj is GenericRange<T> range)
	{
		return CompareTo(range);
	}

	if (obj is T comparableValue)
	{
		return CompareTo(comparableValue);
	}

	// Any object that is neither a GenericRange<T> nor a T, null included, throws instead of sorting to
	// one end.
	throw (new InvalidOperationException(string.Format(CultureInfo.CurrentCulture, "Cannot compare to {0}", obj)))
		.SetErrorId("BriviNex.{844E8CEE}");
}

#endregion

#region Helper methods

[DebuggerBrowsable(DebuggerBrowsableState.Never)]
[NotNull]
private string XmlNs
{
	get { return ObjectUtilities.DataContractStaticNamespace(this); }
}

[NotNull]
private GenericRange<T> DeepClone()
{
	return new GenericRange<T>(this);
}

#endregion

#region Data members

[DebuggerBrowsable(DebuggerBrowsableState.Never)]
[NotNull]
private T _lowerBound;

[DebuggerBrowsable(DebuggerBrowsableState.Never)]
[NotNull]
private T _upperBound;

#endregion

#region Public properties

/// <summary>
/// Property LowerBound.
/// </summary>
[NotNull]
public T LowerBound
{
	[Pure]
	get { return _lowerBound; }
}

/// <summary>
/// Property UpperBound.
/// </summary>
[NotNull]
public T UpperBound
{
	[Pure]
	get { return _upperBound; }
}

#endregion

#region Methods

/// <summary>
/// Tells whether this range contains the specified value.
/// </summary>
/// <param name="value">Value to test for containment in this range.</param>
/// <returns><c>true</c> if successful, <c>false</c> otherwise.</returns>
/// <exception cref="ArgumentNullException">
/// <paramref name="value" /> has the value <c>null</c>.
/// </exception>
[Pure]
[MustUseReturnValue]
public bool Contains([NotNull] T value)
{
	Always.RequiresNotNull(value, nameof(value));
	// Both bounds are inclusive: {2->5} contains 2 and 5. Nothing here checks that LowerBound is
	// at or below UpperBound, so a reversed range contains no value.
	return (LowerBound.CompareTo(value) <= 0) && (UpperBound.CompareTo(value) >= 0);
}

/// <summary>
/// Tells whether this range contains the other specified range.
/// </summary>
/// <param name="value">GenericRange to test for containment by this range.</param>
/// <returns><c>true</c> if successful, <c>false</c> otherwise.</returns>
/// <exception cref="ArgumentNullException">
/// <paramref name="value" /> has the value <c>null</c>.
/// </exception>
[Pure]
[MustUseReturnValue]
public bool Contains([NotNull] GenericRange<T> value)
{
	Always.RequiresNotNull(value, nameof(value));
	int lbCompare = LowerBound.CompareTo(value.LowerBound);
	int ubCompare = UpperBound.CompareTo(value.UpperBound);
	// Containment is inclusive on both sides, so every range contains itself and equal-bound
	// ranges contain each other.
	return (lbCompare <= 0) && (ubCompare >= 0);
}

/// <summary>
/// Tells whether this range is contained by the other specified range.
/// </summary>
/// <param name="value">GenericRange to test for containment against this range.</param>
/// <returns><c>true</c> if successful, <c>false</c> otherwise.</returns>
/// <exception cref="ArgumentNullException"><paramref name="value" /> has the value
/// <c>null</c>.</exception>
[Pure]
[MustUseReturnValue]
public bool IsContainedBy([NotNull] GenericRange<T> value)
{
	Always.RequiresNotNull(value, nameof(value));
	// Flip the logic
	return value.Contains(this);
}

/// <summary>
/// Tells whether this range overlaps the other specified range.
/// </summary>
/// <param name="value">GenericRange to test for overlap by this range.</param>
/// <returns><c>true</c> if successful, <c>false</c> otherwise.</returns>
/// <exception cref="ArgumentNullException">
/// <paramref name="value" /> has the value <c>null</c>.
/// </exception>
[Pure]
[MustUseReturnValue]
public bool Overlaps([NotNull] GenericRange<T> value)
{
	Always.RequiresNotNull(value, nameof(value));
	// All four endpoint tests are needed: when one range lies strictly inside the other, only the
	// checks against the outer range's contents succeed. Shared endpoints count as overlap, so
	// {1->3} overlaps {3->5}.
	return Contains(value.LowerBound) || Contains(value.UpperBound) || value.Contains(LowerBound) ||
		value.Contains(UpperBound);
}

/// <summary>
/// Returns the intersection of this range with the other range.
/// </summary>
/// <param name="value">GenericRange to find the intersection with.</param>
/// <exception cref="ArgumentNullException">
/// <paramref name="value" /> has the value <c>null</c>.
/// </exception>
[Pure]
[MustUseReturnValue]
[NotNull]
public GenericRange<T> Intersect([NotNull] GenericRange<T> value)
{
	Always.RequiresNotNull(value, nameof(value));
	// The bounds below are only meaningful for overlapping ranges; disjoint input would yield a
	// lower bound above the upper bound.
	Always.Requires(Overlaps(value), "Intersect makes no sense unless there is an overlap.");
	// Takes the larger lower bound and the smaller upper bound: {1->5} & {3->8} gives {3->5};
	// touching ranges {1->3} & {3->5} give the single point {3->3}.
	T localLowerBound =
		((LowerBound.CompareTo(value.LowerBound) > 0) ? LowerBound : value.LowerBound);
	T localUpperBound =
		((UpperBound.CompareTo(value.UpperBound) >= 0) ? value.UpperBound : UpperBound);
	return new GenericRange<T>(localLowerBound, localUpperBound);
}

/// <summary>
/// Returns the union of this range with the other range.
/// </summary>
/// <param name="value">GenericRange to find the union with.</param>
/// <exception cref="ArgumentNullException">
/// <paramref name="value" /> has the value <c>null</c>.
/// </exception>
[Pure]
[MustUseReturnValue]
[NotNull]
public GenericRange<T> Union([NotNull] GenericRange<T> value)
{
	Always.RequiresNotNull(value, nameof(value));
	// Adjacent or overlapping ranges are required, so the result never spans a gap; {1->3} |
	// {3->6} gives {1->6}.
	Always.Requires(IsContiguousWith(value), "Union makes no sense unless there is a contiguous border.");
	// When one range already holds the other, that existing instance is returned rather than a new
	// one.
	if (Contains(value))
		return this;
	if (value.Contains(this))
		return value;
	// Takes the smaller lower bound and the larger upper bound: {1->4} | {3->8} gives {1->8}.
	T localLowerBound =
		((LowerBound.CompareTo(value.LowerBound) < 0) ? LowerBound : value.LowerBound);
	T localUpperBound =
		((UpperBound.CompareTo(value.UpperBound) > 0) ? UpperBound : value.UpperBound);
	return new GenericRange<T>(localLowerBound, localUpperBound);
}

/// <summary>
/// Returns the complement of this range with respect to the other range.
/// </summary>
/// <param name="value">GenericRange to subtract from this range.</param>
/// <returns>
/// The resulting range.
/// </returns>
/// <exception cref="ArgumentNullException">
/// <paramref name="value" /> has the value <c>null</c>.
/// </exception>
[Pure]
[MustUseReturnValue]
[NotNull]
public GenericRange<T> Complement([NotNull] GenericRange<T> value)
{
	Always.RequiresNotNull(value, nameof(value));
	// A range fully inside this one would leave two pieces, which a single GenericRange cannot hold, so
	// that case is rejected up front.
	Always.Requires(!Contains(value), nameof(value));
	// Disjoint ranges remove nothing, and this same instance is returned.
	if (Overlaps(value))
	{
		T localGateA = value.LowerBound;
		// If this range starts inside value, the remainder starts at value.UpperBound: {3->8} ^
		// {1->5} gives {5->8}. Endpoints are shared, not excluded.
		T localLowerBound =
			(((LowerBound.CompareTo(localGateA) > 0) && (LowerBound.CompareTo(value.UpperBound) < 0))
			? value.UpperBound : LowerBound);
		// If this range ends inside value, the remainder ends at value.LowerBound: {1->6} ^ {4->9}
		// gives {1->4}.
		return
			(((UpperBound.CompareTo(localGateA) > 0) && (UpperBound.CompareTo(value.UpperBound) < 0))
			? new GenericRange<T>(localLowerBound, localGateA) : new GenericRange<T>(localLowerBound, UpperBound));
	}
	return this;
}

/// <summary>
/// Returns the enumeration of ranges obtained by splitting this range
/// at the specified position.
/// </summary>
/// <param name="position">Position (value) at which to split this range.</param>
/// <returns>Enumeration of the result.</returns>
/// <exception cref="ArgumentNullException">
/// <paramref name="position" /> has the value <c>null</c>.
/// </exception>
[Pure]
[MustUseReturnValue]
[NotNull]
public IEnumerable<GenericRange<T>> Split([NotNull] T position)
{
	Always.RequiresNotNull(position, nameof(position));
	Always.Requires(Contains(position), nameof(position));
	// Splitting at an endpoint would produce an empty piece, so the range itself is returned as
	// the only element.
	if ((LowerBound.CompareTo(position) == 0) || (UpperBound.CompareTo(position) == 0))
	{
		yield return this;
	}
	else
	{
		// The split position belongs to both halves: {1->9} split at 4 gives {1->4} and {4->9}.
		yield return GenericRange.Create(LowerBound, position);
		yield return GenericRange.Create(position, UpperBound);
	}
}

/// <summary>
/// Returns the enumeration of elements in the range,
/// obtained through repeated use of the specified <paramref name="incrementor"/>, starting
/// at <see cref="LowerBound"/> and ending at or below the <see cref="UpperBound"/>.
/// </summary>
/// <param name="incrementor">Delegate to use to obtain the next element from the passed previous one.</param>
/// <returns>Enumeration of the result.</returns>
/// <exception cref="ArgumentNullException">
/// <paramref name="incrementor" /> has the value <c>null</c>.
/// </exception>
[Pure]
[MustUseReturnValue]
[NotNull]
public IEnumerable<T> Iterate([NotNull] Func<T, T> incrementor)
{
	Always.RequiresNotNull(incrementor, nameof(incrementor));
	// LowerBound is always yielded, even when the incrementor's next value already passes
	// UpperBound.
	yield return LowerBound;
	T value = incrementor(LowerBound);
	// The loop ends only once the incrementor moves past UpperBound; an incrementor that never
	// increases makes the sequence endless.
	while (UpperBound.CompareTo(value) >= 0)
	{
		yield return value;
		value = incrementor(value);
	}
}

/// <summary>
/// Returns the enumeration of elements in the range,
/// obtained through repeated use of the specified <paramref name="decrementor"/>, starting
/// at <see cref="UpperBound"/> and ending at or above the <see cref="LowerBound"/>.
/// </summary>
/// <param name="decrementor">Delegate to use to obtain the next element from the passed previous one.</param>
/// <returns>Enumeration of the result.</returns>
/// <exception cref="ArgumentNullException">
/// <paramref name="decrementor" /> has the value <c>null</c>.
/// </exception>
[Pure]
[MustUseReturnValue]
[NotNull]
public IEnumerable<T> ReverseIterate([NotNull] Func<T, T> decrementor)
{
	Always.RequiresNotNull(decrementor, nameof(decrementor));
	// UpperBound is always yielded first, mirroring Iterate.
	yield return UpperBound;
	T value = decrementor(UpperBound);
	// CompareTo(value) compares LowerBound with value, so the loop keeps going while value is at
	// or above LowerBound.
	while (CompareTo(value) <= 0)
	{
		yield return value;
		value = decrementor(value);
	}
}

/// <summary>
/// Tells whether this range is contiguous with the other specified range,
/// which means whether a value is contained in this range and the other
/// range iff it is contained in the Union of the two ranges.
/// </summary>
/// <param name="range">GenericRange to test for contiguity with this range.</param>
/// <returns><c>true</c> if successful, <c>false</c> otherwise.</returns>
/// <exception cref="ArgumentNullException"><paramref name="range" /> has the value
/// <c>null</c>.</exception>
[Pure]
[MustUseReturnValue]
public bool IsContiguousWith([NotNull] GenericRange<T> range)
{
	Always.RequiresNotNull(range, nameof(range));
	// Overlap; if there is an overlap, they are contiguous
	if (Overlaps(range) || range.Overlaps(this) || range.Contains(this) || Contains(range))
		return true;
	// Adjacency; they would have to be adjacent
	if (UpperBound.Equals(range.LowerBound))
		return true;
	if (LowerBound.Equals(range.UpperBound))
		return true;
	// Others
	return false;
}

[UsedImplicitly]
private void ObjectInvariant()
{
}

#endregion

}

#endregion

#region GenericRange<TKey, TValue> class

[Serializable]
[ComVisible(false)]
[Tester("BriviNex.UnitTestLib.Testers.ICloneableTester, BriviNex.UnitTestLib, Version=5.83.1181.1, Culture=neutral, PublicKeyToken=c45dd07c296c13ff")]
public sealed class GenericRange<TKey, TValue>: GenericRange<TKey>
	where TKey: IComparable<TKey>
{
#region Construction

/// <summary>
/// Constructor for deserialization.
/// </summary>
/// <param name="info">The SerializationInfo instance.</param>
/// <param name="context">The StreamingContext instance.</param>
private GenericRange([NotNull] SerializationInfo info, StreamingContext context)
	: base(Check.PassThroughNonNull(info, nameof(info)), context)
{
	// We use TValue instead of typeof(TValue).IsPrimitive because, e.g., DateTime needs special treatment
	TValue? localValue = info.GetObject<TValue>("Value");
	if (localValue == null)
		throw (new SerializationException()).SetErrorId("BriviNex.{00E2F1BC}");
	_value = localValue;
}

#endregion

#region ICloneable interface

/// <summary>
/// Creates a new object that is a copy of the current instance.
/// </summary>
/// <returns>
/// A new object that is a copy of this instance.
/// </returns>
public override object Clone()
{
	return DeepClone();
}

#endregion

#region ISerializable interface

/// <seealso cref="Object2.GetObjectData"/>
public override void GetObjectData(SerializationInfo info, StreamingContext context)
{
	Always.RequiresNotNull(info, nameof(info));
	base.GetObjectData(info, context);
	info.AddValue("Value", Value);
}

#endregion

#region Overriden Object methods

#region Equals methods

/// <summary>
/// Returns a value indicating whether the current instance
/// and the specified object of the same type are equal.
/// </summary>
/// <exception cref="ArgumentNullException"><paramref name="other"/> is
/// <c>null</c>.</exception>
public bool Equals([NotNull] GenericRange<TKey, TValue> other)
{
	Always.RequiresNotNull(other, nameof(other));
	// GenericRange bounds must match via the base Equals, and Value must match via the default comparer
	// for TValue.
	return base.Equals(other) && EqualityComparer<TValue>.Default.Equals(_value, other._value);
}

/// <summary>
/// Determines whether the specified object is equal to the current object.
/// </summary>
/// <param name="obj">The object to compare with the current object. </param>
/// <returns>
/// true if the specified object is equal to the current object; otherwise, false.
/// </returns>
public override bool Equals(object? obj)
{
	if (obj == null)
		return false;
	if (ReferenceEquals(this, obj))
		return true;
	return obj is GenericRange<TKey, TValue> other && Equals(other);
}

#endregion

/// <summary>
/// Serves as a hash function for a particular type.
/// </summary>
/// <returns>
/// A hash code for the current object.
/// </returns>
public override int GetHashCode()
{
	unchecked
	{
		// Hash code for a GenericRange can be hash code for the Key, times 397, XOR-ed with the hash code for the Value.
		return (base.GetHashCode() * 397) ^ EqualityComparer<TValue>.Default.GetHashCode(_value);
	}
}

#endregion

#region Operators

/// <summary>
/// Equality operator.
/// </summary>
public static bool operator ==([CanBeNull] GenericRange<TKey, TValue>? left, [CanBeNull] GenericRange<TKey, TValue>? right)
{
	// Object.Equals handles nulls and then calls the overridden Equals, so both bounds and Value
	// are compared.
	return Equals(left, right);
}

/// <summary>
/// Inequality operator.
/// </summary>
public static bool operator !=([CanBeNull] GenericRange<TKey, TValue>? left, [CanBeNull] GenericRange<TKey, TValue>? right)
{
	return !Equals(left, right);
}

#endregion

#region Trivial constructors

/// <summary>
/// Constructor.
/// </summary>
/// <exception cref="ArgumentNullException"><paramref name="range" /> is
/// <c>null</c>.</exception>
public GenericRange([NotNull] GenericRange<TKey, TValue> range) :
	this(
		Always.PassThroughNonNull(range, nameof(range)).LowerBound,
		Always.PassThroughNonNull(range, nameof(range)).UpperBound,
		Always.PassThroughNonNull(range, nameof(range)).Value)
{
}

/// <summary>
/// Constructor.
/// </summary>
/// <exception cref="ArgumentNullException"><paramref name="lowerBound" /> is
/// <c>null</c>.</exception>
/// <exception cref="ArgumentNullException"><paramref name="upperBound" /> is
/// <c>null</c>.</exception>
/// <exception cref="ArgumentNullException"><paramref name="value" /> is
/// <c>null</c>.</exception>
internal GenericRange([NotNull] TKey lowerBound, [NotNull] TKey upperBound, [NotNull] TValue value)
	: base(Check.PassThroughNonNull(lowerBound, nameof(lowerBound)),
		Check.PassThroughNonNull(upperBound, nameof(upperBound)))
{
	// The value argument is not null-checked here, unlike the bounds.
	_value = value;
}

#endregion

#region Public properties

/// <summary>
/// Value.
/// </summary>
[NotNull]
public TValue Value
{
	get { return _value; }
}

#endregion

#region Data members

[DebuggerBrowsable(DebuggerBrowsableState.Never)]
[NotNull]
private readonly TValue _value;

#endregion

#region Methods

[NotNull]
public GenericRange<TKey, TValue> DeepClone()
{
	return new GenericRange<TKey, TValue>(this);
}

[UsedImplicitly]
private void ObjectInvariant()
{
}

#endregion
}

#endregion

#region GenericRangeArray<T> class

[Serializable]
[ComVisible(false)]
public sealed class GenericRangeArray<T>: GenericRange<int>
{
#region Construction

private GenericRangeArray([NotNull] SerializationInfo info, StreamingContext context)
: base(Check.PassThroughNonNull(info, nameof(info)), context)
{
	_values = info.GetObjectNotNull<T[]>("Values");
}
#endregion

#region Equals methods

/// <summary>
/// Returns a value indicating whether the current instance
/// and the specified object of the same type are equal.
/// </summary>
/// <exception cref="ArgumentNullException"><paramref name="other"/> is
/// <c>null</c>.</exception>
public bool Equals([NotNull] GenericRangeArray<T> other)
{
	Always.RequiresNotNull(other, nameof(other));
	// Array Equals is reference equality, so two RangeArrays with equal contents in separate
	// arrays are not equal.
	return base.Equals(other) && _values.Equals(other._values);
}

/// <summary>
/// Determines whether the specified object is equal to the current object.
/// </summary>
/// <param name="obj">The object to compare with the current object. </param>
/// <returns>
/// true if the specified object is equal to the current object; otherwise, false.
/// </returns>
public override bool Equals(object? obj)
{
	if (obj == null)
		return false;
	if (ReferenceEquals(this, obj))
		return true;
	return obj is GenericRangeArray<T> other && Equals(other);
}

#endregion

#region GetHashCode method

/// <summary>
/// Serves as a hash function for a particular type.
/// </summary>
/// <returns>
/// A hash code for the current object.
/// </returns>
public override int GetHashCode()
{
	unchecked
	{
		// Hash code for a GenericRangeArray can be hash code for the Key, times 397, XOR-ed with the hash code for the Values.
		return (base.GetHashCode() * 397) ^ _values.GetHashCode();
	}
}

#endregion

#region Operators

/// <summary>
/// Equality operator.
/// </summary>
public static bool operator ==(
	[CanBeNull] GenericRangeArray<T>? left, [CanBeNull] GenericRangeArray<T>? right)
{
	return Equals(left, right);
}

/// <summary>
/// Inequality operator.
/// </summary>
public static bool operator !=(
	[CanBeNull] GenericRangeArray<T>? left, [CanBeNull] GenericRangeArray<T>? right)
{
	return !Equals(left, right);
}

#endregion

#region Trivial constructors

/// <summary>
/// Constructor.
/// </summary>
/// <param name="startIndex">First index that is occupied in the array.</param>
/// <param name="values">The array.</param>
internal GenericRangeArray(int startIndex, [NotNull] [ItemNotNull] T[] values): base(
	startIndex, startIndex + Check.PassThroughAllNonNull(values, nameof(values)).Length - 1)
{
	_values = values;
}

/// <summary>
/// Constructor.
/// </summary>
public GenericRangeArray([NotNull] GenericRangeArray<T> rangeArray) : this(
	Always.PassThroughNonNull(rangeArray, nameof(rangeArray)).LowerBound,
	Always.PassThroughNonNull(rangeArray, nameof(rangeArray)).Values)
{
}

#endregion

#region Public properties

/// <summary>
/// Values.
/// </summary>
[NotNull]
[ItemNotNull]
public T[] Values
{
	get { return _values; }
}

#endregion

#region Data members

[DebuggerBrowsable(DebuggerBrowsableState.Never)]
[NotNull]
[ItemNotNull]
private readonly T[] _values;

#endregion

#region Methods

/// <summary>
/// Creates a new object that is a copy of the current instance.
/// </summary>
/// <returns>
/// A new object that is a copy of this instance.
/// </returns>
public override object Clone()
{
	return DeepClone();
}

/// <seealso cref="Object2.GetObjectData"/>
public override void GetObjectData(SerializationInfo info, StreamingContext context)
{
	Always.RequiresNotNull(info, nameof(info));
	base.GetObjectData(info, context);
	info.AddValue("Values", Values);
}

[NotNull]
private GenericRangeArray<T> DeepClone()
{
	return new GenericRangeArray<T>(this);
}

[UsedImplicitly]
private void ObjectInvariant()
{
}

#endregion

}

#endregion

}
