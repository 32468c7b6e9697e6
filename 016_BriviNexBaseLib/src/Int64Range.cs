using System;
using System.Diagnostics.CodeAnalysis;
using System.Runtime.InteropServices;
using System.Runtime.Serialization;
using JetBrains.Annotations;
using BriviNex.BaseLib.Diagnostics;
using BriviNex.BaseLib.Testing;

// ReSharper disable once CheckNamespace
namespace BriviNex.BaseLib
{

	/// <summary>
	///
	/// Represents a range of <see cref="long">integers</see>.
	///
	/// </summary>
	[Serializable]
	[CLSCompliant(true)]
	[ComVisible(false)]
	[SuppressMessage("Microsoft.Design", "CA1036:OverrideMethodsOnComparableTypes", Justification = "This type does not have ordering in a broader sense.")]
	[Tester("BriviNex.UnitTestLib.Testers.ICloneableTester, BriviNex.UnitTestLib, Version=5.64.0.5, Culture=neutral, PublicKeyToken=c45dd07c296c13ff")]
	[Tester("BriviNex.UnitTestLib.Testers.ValidValueDataMemberTester, BriviNex.UnitTestLib, Version=5.64.0.5, Culture=neutral, PublicKeyToken=c45dd07c296c13ff")]
	[Tester("BriviNex.UnitTestLib.Testers.InvalidValueDataMemberTester, BriviNex.UnitTestLib, Version=5.64.0.5, Culture=neutral, PublicKeyToken=c45dd07c296c13ff")]
	[Tester("BriviNex.UnitTestLib.Testers.PropertyBehaviorTester, BriviNex.UnitTestLib, Version=5.64.0.5, Culture=neutral, PublicKeyToken=c45dd07c296c13ff")]
	[Tester("BriviNex.UnitTestLib.Testers.DataContractSerializationTester, BriviNex.UnitTestLib, Version=5.64.0.5, Culture=neutral, PublicKeyToken=c45dd07c296c13ff")]
	[Tester("BriviNex.UnitTestLib.Testers.EquivalenceTester, BriviNex.UnitTestLib, Version=5.64.0.5, Culture=neutral, PublicKeyToken=c45dd07c296c13ff")]
	[Tester("BriviNex.UnitTestLib.Testers.EqualityOperatorsTester, BriviNex.UnitTestLib, Version=5.64.0.5, Culture=neutral, PublicKeyToken=c45dd07c296c13ff")]
	[Tester("BriviNex.UnitTestLib.Testers.DefaultCtorTester, BriviNex.UnitTestLib, Version=5.64.0.5, Culture=neutral, PublicKeyToken=c45dd07c296c13ff")]
	[Tester("BriviNex.UnitTestLib.Testers.CopyCtorTester, BriviNex.UnitTestLib, Version=5.64.0.5, Culture=neutral, PublicKeyToken=c45dd07c296c13ff")]
	[Tester("BriviNex.UnitTestLib.Testers.BinarySerializationTester, BriviNex.UnitTestLib, Version=5.64.0.5, Culture=neutral, PublicKeyToken=c45dd07c296c13ff")]
	[Tester("BriviNex.UnitTestLib.Testers.XmlSerializationTester, BriviNex.UnitTestLib, Version=5.64.0.5, Culture=neutral, PublicKeyToken=c45dd07c296c13ff")]
	[Instances("BriviNex.BaseLibFactory.Int64RangeInstances, BriviNex.BaseLibFactory, Version=5.64.0.5, Culture=neutral, PublicKeyToken=c45dd07c296c13ff")]
	[InheritTesters(false)]
	public sealed class Int64Range : Range<long>, ISerializable
	{

		/// <summary>
		/// Initializes a new instance of the <see cref="Int64Range"/> class.
		/// </summary>
		public Int64Range()
			: this(0, 0)
		{
		}

		/// <summary>
		/// Initializes a new instance of the <see cref="Int64Range"/> class.
		/// </summary>
		/// <param name="range">
		/// The object this instance is to be created as a copy of.
		/// </param>
		public Int64Range([NotNull] Int64Range range) : base(Always.PassThroughNonNull(range, nameof(range)))
		{
		}

		/// <summary>
		/// Initializes a new instance of the <see cref="Int64Range"/> class from the specified endpoint values.
		/// </summary>
		/// <param name="from">The "From" part of the range.</param>
		/// <param name="to">The "To" part of the range.</param>
		private Int64Range(long from, long to) : base(from, to)
		{
		}

		/// <summary>
		/// Deserializes a new instance of the <see cref="Int64Range" /> class.
		/// </summary>
		/// <param name="info">The serialization info.</param>
		/// <param name="context">The context.</param>
		private Int64Range([NotNull] SerializationInfo info, StreamingContext context) : base(Check.PassThroughNonNull(info, nameof(info)), context)
		{
		}

		/// <summary>
		/// Equality operator.
		/// </summary>
		/// <param name="left">The left-hand side of the comparison.</param>
		/// <param name="right">The right-hand side of the comparison.</param>
		[Pure]
		public static bool operator ==([CanBeNull] Int64Range left, [CanBeNull] Int64Range right)
		{
			// The static object.Equals returns true when both operands are null and false when
			// only one is null. Otherwise it calls the Equals(object) override, so the operator
			// never dereferences a null operand.
			return Equals(left, right);
		}

		/// <summary>
		/// Non-equality operator.
		/// </summary>
		/// <param name="left">The left-hand side of the comparison.</param>
		/// <param name="right">The right-hand side of the comparison.</param>
		[Pure]
		public static bool operator !=([CanBeNull] Int64Range left, [CanBeNull] Int64Range right)
		{
			// This is defined as the exact negation of ==, so the two operators cannot disagree on
			// the same pair, null pairs included.
			return !Equals(left, right);
		}

		/// <summary>
		///
		/// Creates a new range from the specified endpoints.
		///
		/// </summary>
		/// <param name="from">The "From" part of the range.</param>
		/// <param name="to">The "To" part of the range.</param>
		[NotNull]
		public static Int64Range Create(long from, long to)
		{
			// Preconditions
			Always.Requires<ArgumentException>(from <= to);

			// Reaching this line means from <= to, so a single-point range such as 5..5 is
			// accepted. An empty or reversed range can never be built through this factory.
			return new Int64Range(from, to);
		}

		/// <summary>
		///
		/// Creates a new range from the specified start and the size.
		///
		/// </summary>
		/// <param name="from">The "From" part of the range.</param>
		/// <param name="size">Size of the range.</param>
		[NotNull]
		public static Int64Range CreateFromSize(long from, long size)
		{
			// Preconditions
			Always.Requires<ArgumentOutOfRangeException>(size > 0);

			// The range is inclusive at both ends, so the last value is from + size - 1. For
			// example, from = 10 and size = 5 gives 10..14, and size = 1 gives 10..10. Subtracting
			// one from size before adding keeps from = 0 with size = long.MaxValue inside long,
			// giving 0..long.MaxValue - 1. The result still goes through Create, so its from <= to
			// rule applies here as well.
			return Create(from, from + (size - 1));
		}

		/// <summary>
		/// Comparison for equality.
		/// </summary>
		[Pure]
		public override bool Equals([CanBeNull] object obj)
		{
			// Null is never equal to an instance. This test must come before the GetType call
			// below, which would otherwise dereference null.
			if (ReferenceEquals(null, obj))
				return false;
			// Identity is a shortcut only. The value comparison below would give the same answer.
			if (ReferenceEquals(this, obj))
				return true;
			// An exact type match is required, so an object of any other Range type never equals
			// this one, even when its endpoints match.
			if (obj.GetType() != GetType())
				return false;
			// The cast cannot fail, because the type check above has already passed.
			return Equals((Int64Range) obj);
		}

		/// <summary>
		/// Serves as a hash function for a particular type.
		/// </summary>
		[Pure]
		public override int GetHashCode()
		{
			// Hashing is left entirely to the base, as equality is. The two must stay paired: if
			// either one is changed alone, equal ranges could hash differently.
			return base.GetHashCode();
		}

		/// <summary>
		/// Returns a deep clone of this object.
		/// </summary>
		[NotNull]
		[SuppressMessage("Microsoft.Naming", "CA1716:IdentifiersShouldNotMatchKeywords", MessageId = "Clone", Justification = "Symmetry with ICloneable.Clone")]
		public override object Clone()
		{
			// Cloning goes through the copy constructor, so a clone equals the original but is a
			// distinct reference.
			return DeepClone();
		}

		#region ISerializable interface

		/// <summary>
		/// Populates a <see cref="T:System.Runtime.Serialization.SerializationInfo" /> with the data needed to serialize the target object.
		/// </summary>
		/// <param name="info">The <see cref="T:System.Runtime.Serialization.SerializationInfo" /> to populate with data.</param>
		/// <param name="context">The destination for this serialization (see <see cref="T:System.Runtime.Serialization.StreamingContext" />).</param>
		/// <exception cref="ArgumentNullException">The <c>info</c> parameter is a <see langword="null" /> reference (<c>Nothing</c> in Visual Basic).</exception>
		public void GetObjectData(SerializationInfo info, StreamingContext context)
		{
			// Preconditions
			Always.RequiresNotNull(info, nameof(info));

			// The base writes all of the state. The private deserialization constructor hands the
			// same info back to the base, so both sides must stay in step.
			base.GetObjectData(info, context);
		}

		#endregion

		/// <summary>
		/// Returns a deep copy of this instance.
		/// </summary>
		[NotNull]
		private Int64Range DeepClone()
		{
			// The copy constructor rejects null and passes this instance to the base copy
			// constructor.
			return new Int64Range(this);
		}

		/// <summary>
		/// Type-specific comparison for equality.
		/// </summary>
		private bool Equals([NotNull] Int64Range other)
		{
			// This is reached only from Equals(object) after the null and type checks, so other is
			// a non-null Int64Range here.
			return base.Equals(other);
		}

	}
}
