using System;
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;
using BriviNex.BaseLib.Diagnostics;
using BriviNex.BaseLib.Testing;

namespace BriviNex.BaseLib.Identification
{
    /// <summary>
    /// Represents an object ID with a 64-bit uniquifier.
    /// </summary>
    [CLSCompliant(true)]
    [ComVisible(false)]
    [Tester("BriviNex.UnitTestLib.Testers.ICloneableTester, BriviNex.UnitTestLib, Version=5.60.224.1, Culture=neutral, PublicKeyToken=c45dd07c296c13ff")]
    public struct LongObjectId : ICloneable
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="LongObjectId"/> object.
        /// </summary>
        public LongObjectId(Guid lineage, long uniquifier)
        {
            this.Lineage = lineage;
            this.Uniquifier = uniquifier;
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="LongObjectId"/> object with value copied from another instance of this type.
        /// </summary>
        public LongObjectId(LongObjectId longObjectId)
            : this(longObjectId.Lineage, longObjectId.Uniquifier)
        {
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="LongObjectId"/> object with value imported from <see cref="ObjectId"/>.
        /// </summary>
        public LongObjectId(ObjectId objectId)
            : this(objectId.Lineage, objectId.Uniquifier)
        {
        }

        /// <summary>
        /// Compares two instances for equality.
        /// </summary>
        public static bool operator ==(LongObjectId left, LongObjectId right)
        {
            return left.Equals(right);
        }

        /// <summary>
        /// Compares two instances for inequality.
        /// </summary>
        public static bool operator !=(LongObjectId left, LongObjectId right)
        {
            return !left.Equals(right);
        }

        /// <summary>
        /// Zero value, i.e. an empty value.
        /// </summary>
        public static readonly LongObjectId Null = new LongObjectId(Guid.Empty, 0);

        /// <summary>
        /// Creates a new instance of this type, with the <see cref="Lineage"/> created using the <see cref="Guid.NewGuid"/> method.
        /// </summary>
        public static LongObjectId CreateNew()
        {
            return CreateNew(Guid.NewGuid());
        }

        /// <summary>
        /// Creates a new instance of this type, with the specified <see cref="Lineage"/>.
        /// </summary>
        public static LongObjectId CreateNew(Guid lineage)
        {
            // Uniquifiers start at 0, so two calls with the same lineage yield equal ids.
            return new LongObjectId(lineage, 0);
        }

        /// <summary>
        /// Gets the time component of this instance.
        /// </summary>
        public Guid Lineage
        {
            get;
        }

        /// <summary>
        /// Gets the uniquifier component of this instance.
        /// </summary>
        public long Uniquifier
        {
            get;
        }

        /// <summary>
        /// Returns a value indicating whether this instance is equal to a specified other value.
        /// </summary>
        /// <param name="other">An object to compare to this instance.</param>
        /// <returns>
        /// true if this instance and other represent the same value; otherwise, false.
        /// </returns>
        public bool Equals(LongObjectId other)
        {
            return this.Lineage.Equals(other.Lineage) && (this.Uniquifier == other.Uniquifier);
        }

        /// <summary>
        /// Determines whether the specified object is equal to the current object.
        /// </summary>
        public override bool Equals(object obj)
        {
            // A boxed ObjectId never equals a LongObjectId here, even with the same lineage and
            // uniquifier; it must be widened through the constructor first.
            if (obj is LongObjectId)
            {
                LongObjectId other = (LongObjectId)obj;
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
                // Only the low 32 bits of the uniquifier reach the hash, so 1 and 0x100000001 in
                // one lineage collide. For values within 0..uint.MaxValue this matches ObjectId's
                // hash, so an id widened from ObjectId hashes like its source.
                return (this.Lineage.GetHashCode() * 397) ^ ((int)this.Uniquifier);
            }
        }

        /// <summary>
        /// Gets the instance with uniquifier incremented.
        /// </summary>
        public LongObjectId Successor()
        {
            // With default unchecked arithmetic, the successor of long.MaxValue wraps to
            // long.MinValue, so a lineage can yield negative uniquifiers; nothing here enforces a
            // range.
            return new LongObjectId(this.Lineage, this.Uniquifier + 1);
        }

        /// <summary>
        /// Returns a string representation of the current instance, using invariant culture.
        /// </summary>
        public override string ToString()
        {
            // The B format wraps the lineage in braces and the escaped backslash emits a single
            // backslash, so uniquifier 7 prints as "{…}\7". Invariant culture keeps the minus sign
            // of a negative uniquifier independent of the current culture.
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
            // Boxes a fresh copy; both fields are value types, so the copy shares nothing with
            // this instance.
            return this.DeepClone();
        }

        /// <summary>
        /// Returns a deep copy of the current instance.
        /// </summary>
        private LongObjectId DeepClone()
        {
            return new LongObjectId(this);
        }
    }
}
