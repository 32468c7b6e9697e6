using System;
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;
using BriviNex.BaseLib.Diagnostics;
using BriviNex.BaseLib.Testing;

namespace BriviNex.BaseLib.Identification
{
    /// <summary>
    /// Represents an object ID with a 32-bit uniquifier.
    /// </summary>
    [CLSCompliant(true)]
    [ComVisible(false)]
    [Tester("BriviNex.UnitTestLib.Testers.ICloneableTester, BriviNex.UnitTestLib, Version=5.60.224.1, Culture=neutral, PublicKeyToken=c45dd07c296c13ff")]
    public struct ObjectId : ICloneable
    {
        /// <summary>
        /// Zero value, i.e. an empty value.
        /// </summary>
        public static readonly ObjectId Null = new ObjectId(Guid.Empty, 0);

        private readonly Guid tm;
        private readonly uint _uniquifier;

        /// <summary>
        /// Initializes a new instance of the ObjectId structure.
        /// </summary>
        public ObjectId(Guid lineage, long uniquifier)
        {
            // The uniquifier must lie in 0..uint.MaxValue, so the cast to uint below cannot lose
            // bits or change sign.
            Always.Requires<ArgumentOutOfRangeException>(uniquifier >= 0 && uniquifier <= uint.MaxValue, "uniquifier");
            this.tm = lineage;
            this._uniquifier = (uint)uniquifier;
        }

        /// <summary>
        /// Initializes a new instance of the ObjectId structure with value copied from another instance of this type.
        /// </summary>
        public ObjectId(ObjectId objectId)
            : this(objectId.Lineage, objectId.Uniquifier)
        {
        }

        /// <summary>
        /// Compares two instances for equality.
        /// </summary>
        public static bool operator ==(ObjectId left, ObjectId right)
        {
            return left.Equals(right);
        }

        /// <summary>
        /// Compares two instances for inequality.
        /// </summary>
        public static bool operator !=(ObjectId left, ObjectId right)
        {
            return !left.Equals(right);
        }

        /// <summary>
        /// Creates a new instance of this type with zero uniquifier.
        /// </summary>
        public static ObjectId CreateNew()
        {
            // No overload takes a lineage, so every id created here starts a fresh random lineage
            // at 0.
            return new ObjectId(Guid.NewGuid(), 0);
        }

        /// <summary>
        /// Returns a value indicating whether this instance is equal to a specified other value.
        /// </summary>
        /// <param name="other">An object to compare to this instance.</param>
        /// <returns>
        /// true if this instance and other represent the same value; otherwise, false.
        /// </returns>
        public bool Equals(ObjectId other)
        {
            return this.Lineage.Equals(other.Lineage) && (this.Uniquifier == other.Uniquifier);
        }

        /// <summary>
        /// Determines whether the specified object is equal to the current object.
        /// </summary>
        public override bool Equals(object obj)
        {
            // Only a boxed ObjectId can match; a LongObjectId with equal components returns false.
            if (obj is ObjectId)
            {
                ObjectId other = (ObjectId)obj;
                return this.Equals(other);
            }
            return false;
        }

        /// <summary>
        /// Serves as a hash function for a particular type.
        /// </summary>
        public override int GetHashCode()
        {
            unchecked
            {
                // The cast reinterprets the bits, so uniquifiers above int.MaxValue give negative
                // terms. For example, uint.MaxValue contributes -1, the same as LongObjectId gives
                // for the equal value.
                return (this.Lineage.GetHashCode() * 397) ^ ((int)this._uniquifier);
            }
        }

        /// <summary>
        /// Gets the instance with uniquifier incremented.
        /// </summary>
        public ObjectId Successor()
        {
            // The sum is computed in uint. With default unchecked arithmetic, uint.MaxValue plus 1
            // wraps to 0 before the range check, so the successor of the last id restarts the
            // lineage at 0 instead of throwing.
            return new ObjectId(this.Lineage, this._uniquifier + 1);
        }

        /// <summary>
        /// Returns a string representation of the current instance, using invariant culture.
        /// </summary>
        public override string ToString()
        {
            return FormattableString.Invariant($"{this.Lineage:B}\\{this.Uniquifier}");
        }

        /// <summary>
        /// Returns a shallow copy of the current instance.
        /// </summary>
        /// <returns>
        /// A shallow copy of the current instance.
        /// </returns>
        public object Clone()
        {
            return this.DeepClone();
        }

        /// <summary>
        /// Returns a deep copy of the current instance.
        /// </summary>
        private ObjectId DeepClone()
        {
            return new ObjectId(this);
        }

        /// <summary>
        /// Gets the time component of this instance.
        /// </summary>
        public Guid Lineage
        {
            get { return this.tm; }
        }

        /// <summary>
        /// Gets the uniquifier component of this instance.
        /// </summary>
        public long Uniquifier
        {
            // Widening from uint keeps the value non-negative, so callers never see a negative
            // uniquifier.
            get { return this._uniquifier; }
        }
    }
}
