/*
 * Represents a sealed range of Int32 values built on GenericRange<int>. Instances come from the
 * default constructor (0 to 0), the copy constructor, or the Create and CreateFromSize factories,
 * and the factories reject a lower bound above the upper bound. Equality, hashing and
 * serialization all defer to the base class. Equals(object) also demands the exact runtime type,
 * so the == operators, Equals and GetHashCode stay consistent with one another. Clone goes through
 * the copy constructor.
 */
using JetBrains.Annotations;
using System;
using System.Runtime.InteropServices;
using System.Runtime.Serialization;
using BriviNex.BaseLib.Diagnostics;
using BriviNex.BaseLib.Testing;

namespace BriviNex.BaseLib.Internal
{
    /// <summary>
    /// Represents a range of 32-bit signed integer values.
    /// </summary>
    [Serializable]
    [CLSCompliant(true)]
    [ComVisible(false)]
    [InheritTesters(false)]
    [Tester("BriviNex.UnitTestLib.Testers.CopyCtorTester, BriviNex.UnitTestLib, Version=5.84.374.1, Culture=neutral, PublicKeyToken=c45dd07c296c13ff")]
    [Tester("BriviNex.UnitTestLib.Testers.DefaultCtorTester, BriviNex.UnitTestLib, Version=5.84.374.1, Culture=neutral, PublicKeyToken=c45dd07c296c13ff")]
    [Tester("BriviNex.UnitTestLib.Testers.ICloneableTester, BriviNex.UnitTestLib, Version=5.84.374.1, Culture=neutral, PublicKeyToken=c45dd07c296c13ff")]
    [Tester("BriviNex.UnitTestLib.Testers.BinarySerializationTester, BriviNex.UnitTestLib, Version=5.84.374.1, Culture=neutral, PublicKeyToken=c45dd07c296c13ff")]
    [Tester("BriviNex.UnitTestLib.Testers.XmlSerializationTester, BriviNex.UnitTestLib, Version=5.84.374.1, Culture=neutral, PublicKeyToken=c45dd07c296c13ff")]
    [Tester("BriviNex.UnitTestLib.Testers.DataContractSerializationTester, BriviNex.UnitTestLib, Version=5.84.374.1, Culture=neutral, PublicKeyToken=c45dd07c296c13ff")]
    [Tester("BriviNex.UnitTestLib.Testers.InvalidValueDataMemberTester, BriviNex.UnitTestLib, Version=5.84.374.1, Culture=neutral, PublicKeyToken=c45dd07c296c13ff")]
    [Tester("BriviNex.UnitTestLib.Testers.PropertyBehaviorTester, BriviNex.UnitTestLib, Version=5.84.374.1, Culture=neutral, PublicKeyToken=c45dd07c296c13ff")]
    [Tester("BriviNex.UnitTestLib.Testers.ValidValueDataMemberTester, BriviNex.UnitTestLib, Version=5.84.374.1, Culture=neutral, PublicKeyToken=c45dd07c296c13ff")]
    [Tester("BriviNex.UnitTestLib.Testers.EqualityOperatorsTester, BriviNex.UnitTestLib, Version=5.84.374.1, Culture=neutral, PublicKeyToken=c45dd07c296c13ff")]
    [Tester("BriviNex.UnitTestLib.Testers.EquivalenceTester, BriviNex.UnitTestLib, Version=5.84.374.1, Culture=neutral, PublicKeyToken=c45dd07c296c13ff")]
    [Instances("BriviNex.BaseLibFactory.Int32RangeInstances, BriviNex.BaseLibFactory, Version=5.84.374.1, Culture=neutral, PublicKeyToken=c45dd07c296c13ff")]
    public sealed class Int32Range : GenericRange<int>, ISerializable
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="Int32Range"/> class.
        /// </summary>
        /// <remarks>
        /// <para>A default-constructed range has both <see cref="GenericRange{T}.LowerBound"/> and
        /// <see cref="GenericRange{T}.UpperBound"/> set to 0.</para>
        /// </remarks>
        public Int32Range()
            : this(0, 0)
        {
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="Int32Range"/> class.
        /// </summary>
        /// <param name="range">Existing range.</param>
        public Int32Range([NotNull] Int32Range range)
            : base(Always.PassThroughNonNull(range, "range"))
        {
        }

        // Performs no ordering check itself, so callers must pass from <= to; in this class only
        // Create (after its check) and the default constructor (0, 0) reach it.
        private Int32Range(int from, int to)
            : base(from, to)
        {
        }

        // Deserialization constructor for ISerializable; it checks info for null and then hands
        // info and context to the base constructor.
        private Int32Range([NotNull] SerializationInfo info, StreamingContext context)
            : base(Check.PassThroughNonNull(info, "info"), context)
        {
        }

        // Static object.Equals returns true for two nulls and false when exactly one side is null.
        // Otherwise it calls the Equals(object) override below, so the operator follows the same
        // type and bound rules.
        [Pure]
        public static bool operator ==([CanBeNull] Int32Range left, [CanBeNull] Int32Range right)
        {
            return Equals(left, right);
        }

        // Exact negation of the == operator, so the two can never disagree.
        [Pure]
        public static bool operator !=([CanBeNull] Int32Range left, [CanBeNull] Int32Range right)
        {
            return !Equals(left, right);
        }

        // Equal bounds pass the check, so Create(5, 5) gives a one-value range.
        [NotNull]
        public static Int32Range Create(int from, int to)
        {
            Always.Requires(from <= to);
            return new Int32Range(from, to);
        }

        // The upper bound is from + size - 1, so both ends count: from 10 with size 3 gives 10 to
        // 12, which is three values.
        [NotNull]
        public static Int32Range CreateFromSize(int from, int size)
        {
            Always.Requires<ArgumentOutOfRangeException>(size > 0, "size");
            // If the sum overflows in an unchecked context, it wraps to a value below from, and
            // Create's from <= to check then rejects it. For example, from int.MaxValue with size
            // 2 wraps to int.MinValue.
            return Create(from, (from + (size - 1)));
        }

        /// <summary>
        /// Determines whether the specified <see cref="System.Object"/> is equal to the current <see cref="System.Object"/>.
        /// </summary>
        /// <param name="obj">The <see cref="System.Object"/> to compare with the current <see cref="System.Object"/></param>
        /// <returns>
        /// <b>true</b> if the specified <see cref="System.Object"/> is equal to the current <see cref="System.Object"/>; otherwise, <b>false</b>.
        /// </returns>
        /// <filterpriority>2</filterpriority>
        [Pure]
        public override bool Equals(object obj)
        {
            if (obj == null)
                return false;

            // ReSharper disable once ConvertIfStatementToReturnStatement
            if (ReferenceEquals(this, obj))
                return true;

            // An exact type match is required, so a plain GenericRange<int> or another subclass
            // never equals an Int32Range, even with the same bounds.
            if (obj.GetType() != this.GetType())
                return false;

            return this.Equals((Int32Range)obj);
        }

        // Defers to the base class, like Equals, so equal ranges keep equal hash codes.
        [Pure]
        public override int GetHashCode()
        {
            return base.GetHashCode();
        }

        // Returns a new Int32Range through the copy constructor rather than the same reference.
        public override object Clone()
        {
            return DeepClone();
        }

        // Implements ISerializable for this class; it rejects a null info and then lets the base
        // class write its state.
        public void GetObjectData(SerializationInfo info, StreamingContext context)
        {
            Always.RequiresNotNull(info, "info");
            base.GetObjectData(info, context);
        }

        [NotNull]
        private Int32Range DeepClone()
        {
            return new Int32Range(this);
        }

        // Reached only after the null, reference and exact-type checks in Equals(object). It
        // leaves the actual comparison to the base class.
        private bool Equals([NotNull] Int32Range other)
        {
            return base.Equals(other);
        }
    }
}
