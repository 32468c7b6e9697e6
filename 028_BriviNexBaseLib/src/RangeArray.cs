namespace BriviNex.BaseLib
{
    using System;
    using System.Collections.Generic;
    using System.Diagnostics;
    using System.Diagnostics.CodeAnalysis;
    using System.Diagnostics.Contracts;
    using System.Runtime.InteropServices;
    using System.Runtime.Serialization;
    using JetBrains.Annotations;
    using BriviNex.BaseLib.Diagnostics.Contracts;
    using BriviNex.BaseLib.Runtime.Serialization.Extensions;

    /// <summary>
    /// Arrays of elements with a given lower bound.
    /// </summary>
    /// <typeparam name="T">
    /// The type of the elements.
    /// </typeparam>
    [Serializable]
    [ComVisible(false)]
    public sealed class RangeArray<T> : Range<int>
    {
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        [NotNull]
        private readonly T[] _values;

        /// <summary>
        /// Initializes a new instance of the <see cref="RangeArray{T}" /> class from serialization info and streaming context.
        /// </summary>
        /// <param name="info">The serialization information.</param>
        /// <param name="context">The streaming context.</param>
        [SuppressMessage("BriviNex.Contracts", "CX5100:ArgumentNotNullRequires", MessageId = "0#")]
        [SuppressMessage("Microsoft.Design", "CA1062:ValidateArgumentsOfPublicMethods")]
        [SuppressMessage("Microsoft.Usage", "CA1801:ReviewUnusedParameters", MessageId = "context")]
        private RangeArray([NotNull] SerializationInfo info, StreamingContext context)
            : base(info, context)
        {
            NoContract.RequiresNotNull(info, "info");

            // The key must match the one written in GetObjectData; the base constructor has
            // already read the bounds from the same info.
            _values = info.GetObjectNotNull<T[]>("Values");
        }

        /// <summary>
        /// Determines whether two objects are equal.
        /// </summary>
        /// <param name="left">The first object.</param>
        /// <param name="right">The second object.</param>
        /// <returns>
        /// <b>true</b> if the objects are equal, <b>false</b> otherwise.
        /// </returns>
        public static bool operator ==([CanBeNull] RangeArray<T> left, [CanBeNull] RangeArray<T> right)
        {
            // The static Equals gives true when both are null and false when only one is, and
            // otherwise calls the Equals(object) override.
            return Equals(left, right);
        }

        /// <summary>
        /// Determines whether two objects are not equal.
        /// </summary>
        /// <param name="left">The first object.</param>
        /// <param name="right">The second object.</param>
        /// <returns>
        /// <b>true</b> if objects are not equal, <b>false</b> otherwise.
        /// </returns>
        public static bool operator !=([CanBeNull] RangeArray<T> left, [CanBeNull] RangeArray<T> right)
        {
            // Negation of the same null-aware comparison used by ==.
            return !Equals(left, right);
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="RangeArray{T}" /> class.
        /// </summary>
        /// <param name="startIndex">Start index.</param>
        /// <param name="values">Values.</param>
        internal RangeArray(int startIndex, [NotNull] T[] values)
            : base(startIndex, startIndex + values.Length - 1)
        {
            // The base range is fixed from the array length: start 5 with 3 values spans 5..7, and
            // an empty array gives an upper bound of start - 1.
            ContractUtils.RequiresNotNull(values, "values");

            // The caller's array is kept as given, not copied, so later writes to it show through
            // Values.
            _values = values;
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="RangeArray{T}" /> class by copying another one.
        /// </summary>
        /// <param name="rangeArray">The other <see cref="RangeArray{T}" />.</param>
        [SuppressMessage("Microsoft.Design", "CA1062:ValidateArgumentsOfPublicMethods")]
        public RangeArray([NotNull] RangeArray<T> rangeArray)
            : this(rangeArray.LowerBound, (T[]) rangeArray.Values.Clone())
        {
            // rangeArray is dereferenced by the chained constructor call before this check runs.
            ContractUtils.RequiresNotNull(rangeArray, "rangeArray");
        }

        /// <summary>
        /// Values.
        /// </summary>
        [NotNull]
        [SuppressMessage("Microsoft.Performance", "CA1819:PropertiesShouldNotReturnArrays")]
        public T[] Values
        {
            // Returns the stored array itself, so writes through it change this instance.
            get { ContractUtils.EnsuresNotNullResult<T[]>(); return (_values); }
        }

        /// <summary>
        /// Creates a deep copy of this object.
        /// </summary>
        /// <returns>An object that is a deep copy of this instance.</returns>
        /// <seealso cref="System.ICloneable.Clone"/>
        public override object Clone()
        {
            // Boxed as object to satisfy the overridden signature.
            return (DeepClone());
        }

        /// <summary>
        /// When implemented in a derived class, populates a <see cref="System.Runtime.Serialization.SerializationInfo" /> with the data needed to serialize the target object.
        /// </summary>
        /// <param name="info">The <see cref="System.Runtime.Serialization.SerializationInfo" /> to populate with data.</param>
        /// <param name="context">The destination (see <see cref="System.Runtime.Serialization.StreamingContext" />) for this serialization.</param>
        /// <exception cref="System.ArgumentNullException"><i>info</i> is <b>null</b>.</exception>
        /// <exception cref="System.Security.SecurityException">The caller does not have the required permission.</exception>
        [System.Security.SecurityCritical]
        [SuppressMessage("Microsoft.Usage", "CA1801:ReviewUnusedParameters", MessageId = "context")]
        [SuppressMessage("Microsoft.Design", "CA1062:Validate arguments of public methods", MessageId = "0")]
        [SuppressMessage("BriviNex.Contracts", "CX5100:ArgumentNotNullRequires")]
        public override void GetObjectData(SerializationInfo info, StreamingContext context)
        {
            NoContract.RequiresNotNull(info, "info");

            // The base writes the bounds that the serialization constructor reads back through
            // base(info, context); leaving this call out would lose the range.
            base.GetObjectData(info, context);
            // Stored under "Values" so the serialization constructor can read it back.
            info.AddValue("Values", Values);
        }

        /// <summary>
        /// Determines whether the specified <see cref="RangeArray{T}" /> is equal to this instance.
        /// </summary>
        /// <param name="other">The <see cref="RangeArray{T}" /> to compare with this instance.</param>
        /// <returns>
        ///   <b>true</b> if the specified <see cref="RangeArray{T}" /> is equal to this instance; otherwise, <b>false</b>.
        /// </returns>
        public bool Equals([NotNull] RangeArray<T> other)
        {
            ContractUtils.RequiresNotNull(other, "other");

            // Bounds are compared first, so equal elements at different start indices still
            // differ: start 1 with {a, b} spans 1..2, while start 0 with {a, b} spans 0..1.
            return (base.Equals(other) && ArrayUtils.HasEqualElements(Values, other.Values));
        }

        /// <summary>
        /// Determines whether the specified <see cref="System.Object" /> is equal to this instance.
        /// </summary>
        /// <param name="obj">The <see cref="System.Object" /> to compare with this instance.</param>
        /// <returns>
        ///   <b>true</b> if the specified <see cref="System.Object" /> is equal to this instance; otherwise, <b>false</b>.
        /// </returns>
        [SuppressMessage("Microsoft.Performance", "CA1800:DoNotCastUnnecessarily")]
        public override bool Equals(object obj)
        {
            // Null is answered here because the typed overload requires a non-null argument.
            if (obj == null)
                return (false);
            // Same reference needs no element-by-element check.
            if (ReferenceEquals(this, obj))
                return (true);
            // The cast picks the typed overload; a RangeArray of another element type is never
            // equal.
            return ((obj is RangeArray<T>) && Equals((RangeArray<T>) obj));
        }

        /// <summary>
        /// Serves as a hash function for a particular type.
        /// </summary>
        /// <returns>
        /// A hash code for the current <see cref="RangeArray{T}" />.
        /// </returns>
        public override int GetHashCode()
        {
            // Multiplying by 397 before each XOR spreads the running hash so it does not simply
            // cancel against the element hashes.
            int hash = base.GetHashCode();
            foreach (T value in _values)
                hash = hash*397 ^ EqualityComparer<T>.Default.GetHashCode(value);
            return (hash);
        }

        /// <summary>
        /// Creates a deep copy of this object.
        /// </summary>
        /// <returns>An object that is a deep copy of this instance.</returns>
        [NotNull]
        [SuppressMessage("Microsoft.Reliability", "CA2000:Dispose objects before losing scope")]
        private RangeArray<T> DeepClone()
        {
            ContractUtils.EnsuresNotNullResult<RangeArray<T>>();

            // Goes through the copy constructor, which takes the same bounds and a copy of Values.
            return (new RangeArray<T>(this));
        }

        /// <summary>
        /// Defines properties of the class that must hold at all times after the constructor succeeds.
        /// </summary>
        [ContractInvariantMethod]
        [UsedImplicitly]
        private void ObjectInvariant()
        {
            // Every constructor assigns _values, so members can use it without a null check.
            Contract.Invariant(_values != null);
        }
    }
}
