using System;
using System.ComponentModel.DataAnnotations;
using System.Diagnostics.CodeAnalysis;
using System.Diagnostics.Contracts;
using System.Runtime.InteropServices;
using System.Runtime.Serialization;
using System.Security;
using JetBrains.Annotations;
using BriviNex.BaseLib.Diagnostics.Contracts;
using BriviNex.BaseLib.Testing;

namespace BriviNex.BaseLib
{
    /// <summary>
    /// Int32 range.
    /// </summary>
    [PublicAPI]
    [Serializable]
    [CLSCompliant(true)]
    [ComVisible(false)]
    [InheritTesters(false)]
    [Tester("BriviNex.UnitTestLib.Testers.DataContractSerializationTester, BriviNex.UnitTestLib, Version=5.50.405.1, Culture=neutral, PublicKeyToken=6faddca41dacb409")]
    [Tester("BriviNex.UnitTestLib.Testers.BinarySerializationTester, BriviNex.UnitTestLib, Version=5.50.405.1, Culture=neutral, PublicKeyToken=6faddca41dacb409")]
    [Tester("BriviNex.UnitTestLib.Testers.XmlSerializationTester, BriviNex.UnitTestLib, Version=5.50.405.1, Culture=neutral, PublicKeyToken=6faddca41dacb409")]
    [Tester("BriviNex.UnitTestLib.Testers.ICloneableTester, BriviNex.UnitTestLib, Version=5.50.405.1, Culture=neutral, PublicKeyToken=6faddca41dacb409")]
    [Tester("BriviNex.UnitTestLib.Testers.EqualityOperatorsTester, BriviNex.UnitTestLib, Version=5.50.405.1, Culture=neutral, PublicKeyToken=6faddca41dacb409")]
    [Tester("BriviNex.UnitTestLib.Testers.DefaultCtorTester, BriviNex.UnitTestLib, Version=5.50.405.1, Culture=neutral, PublicKeyToken=6faddca41dacb409")]
    [Tester("BriviNex.UnitTestLib.Testers.CopyCtorTester, BriviNex.UnitTestLib, Version=5.50.405.1, Culture=neutral, PublicKeyToken=6faddca41dacb409")]
    [Tester("BriviNex.UnitTestLib.Testers.ValidValueDataMemberTester, BriviNex.UnitTestLib, Version=5.50.405.1, Culture=neutral, PublicKeyToken=6faddca41dacb409")]
    [Tester("BriviNex.UnitTestLib.Testers.InvalidValueDataMemberTester, BriviNex.UnitTestLib, Version=5.50.405.1, Culture=neutral, PublicKeyToken=6faddca41dacb409")]
    [Tester("BriviNex.UnitTestLib.Testers.EquivalenceTester, BriviNex.UnitTestLib, Version=5.50.405.1, Culture=neutral, PublicKeyToken=6faddca41dacb409")]
    [Tester("BriviNex.UnitTestLib.Testers.PropertyBehaviorTester, BriviNex.UnitTestLib, Version=5.50.405.1, Culture=neutral, PublicKeyToken=6faddca41dacb409")]
    [Instances("BriviNex.BaseLibFactory.Int32RangeInstances, BriviNex.BaseLibFactory, Version=5.50.405.1, Culture=neutral, PublicKeyToken=6faddca41dacb409")]
    public sealed class Int32Range : Range<int>, ISerializable
    {
        /// <summary>
        /// .ctor
        /// </summary>
        public Int32Range()
            : this(0, 0)
        {
        }

        /// <summary>
        /// Copy constructor.
        /// </summary>
        /// <param name="range">The range to constructor from.</param>
        [SuppressMessage("Microsoft.Design", "CA1062:ValidateArgumentsOfPublicMethods")]
        public Int32Range([NotNull] Int32Range range)
            : base(range.LowerBound, range.UpperBound)
        {
            // The base constructor call has already read range.LowerBound before this body runs,
            // so a null range fails there first. This check still states the non-null contract for
            // static checkers.
            ContractUtils.RequiresNotNull(range, "range");
        }

        /// <summary>
        /// .ctor
        /// </summary>
        /// <param name="from">Lower bound.</param>
        /// <param name="to">Upper bound.</param>
        private Int32Range(int from, int to)
            : base(from, to)
        {
            // This runs only after base(from, to) has already taken the bounds. Reversed bounds
            // therefore reach the base class before this check sees them.
            Contract.Requires<ArgumentException>(from <= to);
        }

        /// <summary>
        /// .ctor
        /// </summary>
        /// <param name="info">The object that holds the serialized object data.</param>
        /// <param name="context">The contextual information about the source or destination.</param>
        private Int32Range([NotNull] SerializationInfo info, StreamingContext context)
            : base(info, context)
        {
            // The base constructor has already read info by the time this check runs.
            ContractUtils.RequiresNotNull(info, "info");
        }

        /// <summary>
        /// Equality operator.
        /// </summary>
        /// <param name="left">The left operand.</param>
        /// <param name="right">The right operand.</param>
        /// <returns></returns>
        [System.Diagnostics.Contracts.Pure]
        [JetBrains.Annotations.Pure]
        public static bool operator ==([CanBeNull] Int32Range left, [CanBeNull] Int32Range right)
        {
            // Object.Equals returns true when both sides are null and false when only one is.
            // Otherwise it defers to left.Equals(right), so the operators and Equals always agree.
            return Object.Equals(left, right);
        }

        /// <summary>
        /// Inequality operator.
        /// </summary>
        /// <param name="left">The left operand.</param>
        /// <param name="right">The right operand.</param>
        /// <returns></returns>
        [System.Diagnostics.Contracts.Pure]
        [JetBrains.Annotations.Pure]
        public static bool operator !=([CanBeNull] Int32Range left, [CanBeNull] Int32Range right)
        {
            // This is kept as the exact negation of the equality operator.
            return !Object.Equals(left, right);
        }

        /// <summary>
        /// Creates a new instance of Int32Range.
        /// </summary>
        /// <param name="from">Lower bound.</param>
        /// <param name="to">Upper bound.</param>
        /// <returns></returns>
        [NotNull]
        public static Int32Range Create(int from, int to)
        {
            // Bounds are checked at the public entry point, before the private constructor runs.
            // Create(5, 3) is rejected, while Create(4, 4) is allowed as a range holding the
            // single value 4.
            Contract.Requires<ArgumentException>(from <= to);
            ContractUtils.EnsuresNotNullResult<Int32Range>();
            var instance = new Int32Range(from, to);
            return instance;
        }

        /// <summary>
        /// Determines whether the specified object is equal to the current object.
        /// </summary>
        /// <param name="obj">The object to compare with the current object.</param>
        /// <returns></returns>
        [System.Diagnostics.Contracts.Pure]
        [JetBrains.Annotations.Pure]
        public override bool Equals(object obj)
        {
            // A null argument is never equal to an instance.
            if (obj is null)
                return false;
            // This is a fast path for comparing an instance with itself.
            if (object.ReferenceEquals(this, obj))
                return true;
            // Types must match exactly, so another Range<int> type with the same bounds is never
            // equal to an Int32Range. This keeps Equals symmetric.
            if (obj.GetType() != GetType())
                return false;
            // The cast cannot fail after the type check above. Because the argument's static type
            // is now Int32Range, this calls the private Equals(Int32Range) overload rather than
            // recursing into this method.
            return Equals((Int32Range) obj);
        }

        /// <summary>
        /// Returns a hash code for this instance.
        /// </summary>
        /// <returns>
        /// A hash code for this instance, suitable for use in hashing algorithms and data structures like a hash table. 
        /// </returns>
        [System.Diagnostics.Contracts.Pure]
        [JetBrains.Annotations.Pure]
        public override int GetHashCode()
        {
            // The hash comes from the base, matching base.Equals used by the private overload.
            // Both must change together, or equal ranges could hash differently.
            return base.GetHashCode();
        }

        /// <summary>
        /// Creates a deep copy of the object.
        /// </summary>
        public override object Clone()
        {
            // The copy constructor duplicates both bounds. Since they are plain ints, the clone
            // shares no state with the original.
            return DeepClone();
        }

        /// <summary>
        /// Populates a <see cref="SerializationInfo" /> with the data that is needed to serialize the target object. 
        /// </summary>
        /// <param name="info">Provides the serialization information.</param>
        /// <param name="context">Provides the serialization context information.</param>
        [SecurityCritical]
        [SuppressMessage("BriviNex.Contracts", "CX5100:ArgumentNotNullRequires", MessageId = "0#")]
        public void GetObjectData(SerializationInfo info, StreamingContext context)
        {
            // This type adds no fields of its own, so the base data is everything that gets
            // serialized.
            NoContract.RequiresNotNull(info, "info");
            // The private serialization constructor restores this same data through base(info,
            // context).
            base.GetObjectData(info, context);
        }

        /// <summary>
        /// Creates a deep copy of the object.
        /// </summary>
        [NotNull]
        [SuppressMessage("Microsoft.Reliability", "CA2000:Dispose objects before losing scope")]
        private Int32Range DeepClone()
        {
            ContractUtils.EnsuresNotNullResult<Int32Range>();
            // The copy constructor reuses the existing bounds, which were already validated when
            // this instance was built.
            var instance = new Int32Range(this);
            return instance;
        }

        /// <summary>
        /// Determines whether the specified object is equal to the current object.
        /// </summary>
        /// <param name="other">The object to compare with the current object. </param>
        [SuppressMessage("Microsoft.Performance", "CA1822:MarkMembersAsStatic")]
        [SuppressMessage("Microsoft.Design", "CA1062:ValidateArgumentsOfPublicMethods")]
        private bool Equals([NotNull] Int32Range other)
        {
            ContractUtils.RequiresNotNull(other, "other");
            // Equality depends only on what the base compares, which is the two bounds.
            bool result = base.Equals(other);
            return result;
        }
    }
}
