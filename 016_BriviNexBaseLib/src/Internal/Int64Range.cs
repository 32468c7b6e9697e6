using System;
using System.Runtime.InteropServices;
using System.Runtime.Serialization;
using JetBrains.Annotations;
using BriviNex.BaseLib.Diagnostics;
using BriviNex.BaseLib.Testing;

namespace BriviNex.BaseLib.Internal
{
    /// <summary>
    /// Represents a range of <see cref="Int64"/> values.
    /// </summary>
    /// <remarks>
    /// <para>
    /// This is an immutable value class, and are equality-comparable. It can be used in hash tables.
    /// This type is safe for multithreaded operations.</para>
    /// </remarks>
    
    [Serializable]
    [CLSCompliant(true)]
    [ComVisible(false)]
    [InheritTesters(false)]
    [Instances("BriviNex.BaseLibFactory.Int64RangeInstances, BriviNex.BaseLibFactory, Version=5.83.1181.1, Culture=neutral, PublicKeyToken=c45dd07c296c13ff")]
    [Tester("BriviNex.UnitTestLib.Testers.BinarySerializationTester, BriviNex.UnitTestLib, Version=5.83.1181.1, Culture=neutral, PublicKeyToken=c45dd07c296c13ff")]
    [Tester("BriviNex.UnitTestLib.Testers.CopyCtorTester, BriviNex.UnitTestLib, Version=5.83.1181.1, Culture=neutral, PublicKeyToken=c45dd07c296c13ff")]
    [Tester("BriviNex.UnitTestLib.Testers.DataContractSerializationTester, BriviNex.UnitTestLib, Version=5.83.1181.1, Culture=neutral, PublicKeyToken=c45dd07c296c13ff")]
    [Tester("BriviNex.UnitTestLib.Testers.DefaultCtorTester, BriviNex.UnitTestLib, Version=5.83.1181.1, Culture=neutral, PublicKeyToken=c45dd07c296c13ff")]
    [Tester("BriviNex.UnitTestLib.Testers.EqualityOperatorsTester, BriviNex.UnitTestLib, Version=5.83.1181.1, Culture=neutral, PublicKeyToken=c45dd07c296c13ff")]
    [Tester("BriviNex.UnitTestLib.Testers.EquivalenceTester, BriviNex.UnitTestLib, Version=5.83.1181.1, Culture=neutral, PublicKeyToken=c45dd07c296c13ff")]
    [Tester("BriviNex.UnitTestLib.Testers.ICloneableTester, BriviNex.UnitTestLib, Version=5.83.1181.1, Culture=neutral, PublicKeyToken=c45dd07c296c13ff")]
    [Tester("BriviNex.UnitTestLib.Testers.InvalidValueDataMemberTester, BriviNex.UnitTestLib, Version=5.83.1181.1, Culture=neutral, PublicKeyToken=c45dd07c296c13ff")]
    [Tester("BriviNex.UnitTestLib.Testers.PropertyBehaviorTester, BriviNex.UnitTestLib, Version=5.83.1181.1, Culture=neutral, PublicKeyToken=c45dd07c296c13ff")]
    [Tester("BriviNex.UnitTestLib.Testers.ValidValueDataMemberTester, BriviNex.UnitTestLib, Version=5.83.1181.1, Culture=neutral, PublicKeyToken=c45dd07c296c13ff")]
    [Tester("BriviNex.UnitTestLib.Testers.XmlSerializationTester, BriviNex.UnitTestLib, Version=5.83.1181.1, Culture=neutral, PublicKeyToken=c45dd07c296c13ff")]
    public  sealed class Int64Range : Range<Int64>, ISerializable
    {
        #region Creation

        /// <summary>
        /// Creates a new instance of <see cref="Int64Range"/> with both <see cref="From"/> and
        /// <see cref="To"/> set to zero (default value).
        /// </summary>
        public Int64Range()
            : this(0, 0)
        { }

        /// <summary>
        /// Creates a new instance of <see cref="Int64Range"/> with <see cref="From"/> and
        /// <see cref="To"/> set to the values from the argument.
        /// </summary>
        /// <param name="range">The <see cref="Int64Range"/> to set <see cref="From"/> and
        /// <see cref="To"/> from.</param>
        /// <remarks>
        /// <para>Copy constructor.</para>
        /// </remarks>

        public Int64Range([NotNull] Int64Range range)
            : base(Always.PassThroughNonNull(range, nameof(range)))
        { }

        /// <summary>
        /// Creates a new instance of <see cref="Int64Range"/> with the specified values for
        /// <see cref="From"/> and <see cref="To"/>.
        /// </summary>
        /// <param name="from">The starting value of the range.</param>
        /// <param name="to">The ending value of the range.</param>
        private Int64Range(Int64 from, Int64 to)
            : base(from, to)
        { }

        #endregion

        #region Serialization support

        /// <summary>
        /// Custom serialization constructor required by ISerializable.
        /// </summary>
        /// <param name="info">The <see cref="SerializationInfo"/>. </param>
        /// <param name="context">The <see cref="StreamingContext"/>. </param>
        private Int64Range([NotNull] SerializationInfo info, StreamingContext context)
            : base(Check.PassThroughNonNull(info, nameof(info)), context)
        { }

        #endregion

        #region Operators

        /// <summary>
        /// Equality operator; returns true if <b>left</b> and <b>right</b> are equal.
        /// </summary>
        /// <param name="left">The first input object to compare. May be null.</param>
        /// <param name="right">The second input object to compare. May be null.</param>
        /// <returns>True if objects are equal.</returns>

        // ReSharper disable AssignNullToNotNullAttribute
        [Pure]
        public static bool operator ==([CanBeNull] Int64Range left, [CanBeNull] Int64Range right)
        {
            // Object.Equals handles null on either side first: two nulls are equal, one null is
            // unequal. Only then is the instance Equals override reached, so neither operator
            // throws on null.
            return Object.Equals(left, right);
        }

        /// <summary>
        /// Inequality operator; returns true if <b>left</b> and <b>right</b> are not equal.
        /// </summary>
        /// <param name="left">The first input object to compare. May be null.</param>
        /// <param name="right">The second input object to compare. May be null.</param>
        /// <returns>True if objects are not equal.</returns>

        [Pure]
        public static bool operator !=([CanBeNull] Int64Range left, [CanBeNull] Int64Range right)
        {
            // Defined through the same call as == so that the two operators can never disagree.
            return (!Object.Equals(left, right));
        }
        // ReSharper restore AssignNullToNotNullAttribute

        #endregion

        #region Public static methods

        /// <summary>
        /// Creates a new instance of <see cref="Int64Range"/> with the specified values for
        /// <see cref="From"/> and <see cref="To"/>.
        /// </summary>
        /// <param name="from">The starting value of the range.</param>
        /// <param name="to">The ending value of the range.</param>
        /// <returns>The new <see cref="Int64Range"/> object.</returns>

        [NotNull]
        public static Int64Range Create(Int64 from, Int64 to)
        {
            // The private constructor does no ordering check of its own, so every public path that
            // supplies bounds must come through here to keep From <= To. Equal bounds are allowed
            // and describe a single value.
            Always.Requires(from <= to);
            return new Int64Range(from, to);
        }

        /// <summary>
        /// Creates a new instance of <see cref="Int64Range"/> with the specified values for
        /// <see cref="From"/> and <see cref="To"/>.
        /// </summary>
        /// <param name="size">The size of the range. (The difference between the <see cref="From"/> and
        /// <see cref="To"/> values will be equal to <paramref name="size"/> minus one.)</param>
        /// <param name="from">The starting value of the range.</param>
        /// <returns>The new <see cref="Int64Range"/> object.</returns>

        [NotNull]
        public static Int64Range CreateFromSize(Int64 from, Int64 size)
        {
            // A size of zero or less would give To below From, so it is rejected here with
            // ArgumentOutOfRangeException rather than reaching the generic check in Create.
            Always.Requires<ArgumentOutOfRangeException>(size > 0, nameof(size));
            // from + (size - 1) runs unchecked unless the build turns on overflow checking, so a
            // large from with a large size can wrap past Int64.MaxValue to a negative end. If it
            // wraps, the from <= to check in Create fails instead of an overflow exception being
            // thrown. Example: from 10, size 5 gives To = 14, five values inclusive.
            return Create(from, from + (size - 1));
        }

        #endregion

        #region ISerializable implementation

        /// <summary>
        /// Custom serialization.
        /// </summary>
        /// <param name="info">The <see cref="SerializationInfo"/> argument.</param>
        /// <param name="context">The <see cref="StreamingContext"/> argument.</param>
        public void GetObjectData(SerializationInfo info, StreamingContext context)
        {
            // The guard runs before base serialization so that a null info fails here under this
            // type's own checks.
            Always.RequiresNotNull(info, nameof(info));

            // All field data is written by the base; this type adds no members of its own, so the
            // serialization constructor only needs to read back what the base writes.
            base.GetObjectData(info, context);
        }

        #endregion

        #region Object methods

        /// <summary>
        /// Compares this <see cref="Int64Range"/> object to the argument object and returns a result indicating whether
        /// or not they are same.
        /// </summary>
        /// <param name="obj">The object to be compared with. May be null.</param>
        /// <returns>True if the objects are deep-value-wise equal.</returns>

        [Pure]
        public override bool Equals(object obj)
        {
            if (obj == null)
                return false;
            // Reference identity is tested before the type comparison so that comparing an
            // instance with itself skips the base value comparison.
            if ((object)this == obj)
                return true;
            // An exact runtime type match is required, not just assignability, so a base
            // Range<Int64> or another range type with the same bounds never compares equal to this
            // one. That keeps Equals symmetric.
            if (obj.GetType() != GetType())
                return false;
            // The cast is safe because of the type check above; this resolves to the private typed
            // overload, not back to this method.
            return Equals((Int64Range) obj);
        }

        /// <summary>
        /// Returns the hash code for this instance.
        /// </summary>
        /// <returns>A 32-bit signed integer hash code.</returns>

        [Pure]
        public override int GetHashCode()
        {
            // Must stay consistent with Equals: both defer to the base, so equal ranges give equal
            // hash codes, which hash tables need.
            return base.GetHashCode();
        }

        #endregion

        #region ICloneable implementation

        ///<summary>
        /// Creates a new object that is a deep copy of this instance.
        ///</summary>
        /// <returns>
        /// A new object that is a copy of this instance.
        /// </returns>
        /// <remarks>
        /// <para>
        /// The method returns a new, independent instance of the object that can be, for example, modified without any
        /// repercussions to the original object.
        /// </para>
        /// </remarks>

        public override Object Clone()
        {
            // The copy constructor gives a new instance with the same bounds, so Clone never
            // returns this instance.
            return DeepClone();
        }

        #endregion
        
        #region Privates

        /// <summary>
        /// Returns a deep copy of this instance.
        /// </summary>
        /// <returns>Cloned instance.</returns>

        [NotNull]
        private Int64Range DeepClone()
        {
            // Passing this never triggers the copy constructor's null guard.
            return new Int64Range(this);
        }


        /// <summary>
        /// Compares this <see cref="Int64Range"/> object to the argument object and returns a result indicating whether
        /// or not they are same.
        /// </summary>
        /// <param name="other">The other object to be compared with.</param>
        /// <returns>True if the objects are deep-value-wise equal.</returns>

        private bool Equals([NotNull] Int64Range other)
        {
            // Field comparison is left entirely to the base; callers reach this only after the
            // exact type check.
            return base.Equals(other);
        }
        
        #endregion
    }
}
