using System;
using System.Runtime.InteropServices;
using JetBrains.Annotations;
using BriviNex.BaseLib;
using BriviNex.BaseLib.Collections.Generic;
using BriviNex.BaseLib.Collections.Generic.Internal;
using BriviNex.BaseLib.Collections.Specialized;
using BriviNex.BaseLib.Diagnostics;
using BriviNex.BaseLib.Utilities.Internal;
using BriviNex.EasyOpc.UA.AddressSpace;
using BriviNex.EasyOpc.UA.Engine;

#pragma warning disable CA1040 // Avoid empty interfaces

namespace BriviNex.EasyOpc.UA.Toolkit.PubSub
{
#pragma warning disable CA1036 // Override methods on comparable types
    /// <summary>
    /// Provides a common base for keys used to describe a smart entity for PubSub.
    /// </summary>
    [ComVisible(false)]
    public abstract class UAPubSubSmartGroupKey : ICloneable
    {
        /// <summary>
        /// Implements functionality of <see cref="ICloneable.Clone"/>.
        /// </summary>
        public abstract object Clone();

        /// <summary>
        /// Initializes a new instance of the <see cref="UAPubSubSmartGroupKey"/> class.
        /// </summary>
        protected UAPubSubSmartGroupKey(long maximumNetworkMessageSize,
            [NotNull] UAKeyValueDictionary groupPropertyValueDictionary)
        {
            // The upper bound is UInt32.MaxValue, and the type is long so that the whole unsigned
            // 32-bit range fits. Zero is accepted. For example, 4294967295 passes but 4294967296
            // is rejected.
            Always.Requires(maximumNetworkMessageSize is >= 0 and <= UInt32.MaxValue, nameof(maximumNetworkMessageSize));
            Always.RequiresNotNull(groupPropertyValueDictionary, nameof(groupPropertyValueDictionary));

            // The dictionary is stored by reference, so later changes made by the caller show up
            // in this key and in its equality.
            GroupPropertyValueDictionary = groupPropertyValueDictionary;
            MaximumNetworkMessageSize = maximumNetworkMessageSize;
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="UAPubSubSmartGroupKey"/> class, a deep copy of an existing one.
        /// </summary>
        protected UAPubSubSmartGroupKey([NotNull] UAPubSubSmartGroupKey smartGroupKey)
            : this (Always.PassThroughNonNull(smartGroupKey, nameof(smartGroupKey)).MaximumNetworkMessageSize,
            new UAKeyValueDictionary())
        {
            // The properties are copied after the chained constructor has installed an empty
            // dictionary, with each value passed through WeakClone, so the copy does not share the
            // source's dictionary instance.
            smartGroupKey.GroupPropertyValueDictionary
                .ForAll(pair => GroupPropertyValueDictionary.AddNew(pair.Key, pair.Value.WeakClone()));
        }

        /// <summary>
        /// Determines whether the operands, two instances of the <see cref="UAPubSubSmartGroupKey"/> class, have the same value.
        /// </summary>
        public static bool operator ==([CanBeNull] UAPubSubSmartGroupKey left, [CanBeNull] UAPubSubSmartGroupKey right)
        {
            // The static object.Equals treats two nulls as equal and a single null as unequal, and
            // otherwise calls the virtual Equals(object).
            return Equals(left, right);
        }

        /// <summary>
        /// Determines whether the operands, two instances of the <see cref="UAPubSubSmartGroupKey"/> class, have different values.
        /// </summary>
        public static bool operator !=([CanBeNull] UAPubSubSmartGroupKey left, [CanBeNull] UAPubSubSmartGroupKey right)
        {
            return !Equals(left, right);
        }

        /// <summary>
        /// Gets the value of the properties.
        /// </summary>
        [NotNull]
        public UAKeyValueDictionary GroupPropertyValueDictionary
        {
            get;
        }

        /// <summary>
        /// Gets the maximum size, in bytes, of a single network message.
        /// </summary>
        public long MaximumNetworkMessageSize
        {
            get;
        }

        /// <summary>
        /// Determines whether the specified <see cref="object"/> is equal to this instance.
        /// </summary>
        /// <param name="obj">The <see cref="object" /> to compare with this instance.</param>
        /// <returns><c>true</c> if the specified <see cref="object"/> is equal to this instance;; otherwise, <c>false</c>.</returns>
        [MustUseReturnValue]
        public override bool Equals(object obj)
        {
            if (obj == null)
            {
                return false;
            }
            if (ReferenceEquals(this, obj))
            {
                return true;
            }
            // An exact runtime type match is required, so instances of two different derived key
            // classes never compare equal, even when their base members match.
            if (obj.GetType() != GetType())
            {
                return false;
            }
            // The cast cannot fail, because the runtime types were checked to be identical just
            // above.
            return Equals((UAPubSubSmartGroupKey)obj);
        }

        /// <summary>
        /// Serves as a hash function for a particular type.
        /// </summary>
        [MustUseReturnValue]
        public override int GetHashCode()
        {
            // Only the size is hashed. This is consistent with Equals, since equal keys always
            // have equal sizes.
            return MaximumNetworkMessageSize.GetHashCode();
        }

        /// <summary>
        /// Called internally from <see cref="Equals(object)"/> to avoid multiple mutual type check.
        /// </summary>
        protected bool Equals([NotNull] UAPubSubSmartGroupKey other)
        {
            // Derived classes may call this directly, so it checks for null itself rather than
            // relying on Equals(object).
            Always.RequiresNotNull(other, nameof(other));

            return
                this.GroupPropertyValueDictionary.Equals(other.GroupPropertyValueDictionary) &&
                this.MaximumNetworkMessageSize == other.MaximumNetworkMessageSize;
        }
    }
#pragma warning restore CA1036 // Override methods on comparable types
}
