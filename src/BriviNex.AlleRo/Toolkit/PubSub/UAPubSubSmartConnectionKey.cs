using System;
using System.Runtime.InteropServices;
using JetBrains.Annotations;
using BriviNex.BaseLib.Diagnostics;
using BriviNex.EasyOpc.UA.PubSub;
using BriviNex.EasyOpc.UA.PubSub.Engine;

namespace BriviNex.EasyOpc.UA.Toolkit.PubSub
{
    /// <summary>
    /// Provides a key for connection caching
    /// </summary>
    [ComVisible(false)]
    public sealed class UAPubSubSmartConnectionKey
    {
        #region Construction

        /// <summary>
        /// Constructor.
        /// </summary>
        /// <param name="connectionDescriptor">Connection descriptor.</param>
        /// <param name="adaptableParameters">Publisher or Subscriber adaptable parameters.</param>
        public UAPubSubSmartConnectionKey([NotNull] UAPubSubConnectionDescriptor connectionDescriptor,
            [NotNull] UAPublisherSubscriberAdaptableParameters adaptableParameters)
        {
            // Both parts are required because equality and hashing dereference them without null
            // checks.
            Always.RequiresNotNull(connectionDescriptor, nameof(connectionDescriptor));
            Always.RequiresNotNull(adaptableParameters, nameof(adaptableParameters));
            // The adaptable parameters are kept by reference on purpose: equality compares them by
            // identity, so a copy would no longer match.
            this.AdaptableParameters = adaptableParameters;
            this.ConnectionDescriptor = connectionDescriptor;
        }

        #endregion

        #region Public Methods

        /// <summary>
        /// Constructor.
        /// </summary>
        /// <param name="smartConnectionKey">The PubSub smart connection key.</param>
        /// <exception cref="ArgumentNullException"><paramref name="smartConnectionKey"/> is a <see langword="null" /> reference.</exception>
        public UAPubSubSmartConnectionKey([NotNull] UAPubSubSmartConnectionKey smartConnectionKey)
            : this(new UAPubSubConnectionDescriptor(Always.PassThroughNonNull(smartConnectionKey, nameof(smartConnectionKey)).ConnectionDescriptor),
                Always.PassThroughNonNull(smartConnectionKey, nameof(smartConnectionKey)).AdaptableParameters)
        {
        }


        /// <summary>
        /// Provides an implementation of the inequality operator.
        /// </summary>
        /// <param name="left">The left operand.</param>
        /// <param name="right">The right operand.</param>
        /// <returns>
        /// Returns <see langword="true"/> if the left operand is considered as not equal to the right operand, <see langword="false"/> otherwise.
        /// </returns>
        [Pure]
        public static bool operator !=([CanBeNull] UAPubSubSmartConnectionKey left, [CanBeNull] UAPubSubSmartConnectionKey right)
        {
            // Calls object.Equals(object, object), which handles null on either side before
            // reaching the override, so two null keys compare equal and a null key never equals an
            // instance.
            return !Equals(left, right);
        }


        /// <summary>
        /// Provides an implementation of the equality operator.
        /// </summary>
        /// <param name="left">The left operand.</param>
        /// <param name="right">The right operand.</param>
        /// <returns>
        /// Returns <see langword="true"/> if the left operand is considered as equal to the right operand, <see langword="false"/> otherwise.
        /// </returns>
        [Pure]
        public static bool operator ==([CanBeNull] UAPubSubSmartConnectionKey left, [CanBeNull] UAPubSubSmartConnectionKey right)
        {
            return Equals(left, right);
        }


        /// <summary>
        /// Publisher or Subscriber adaptable parameters.
        /// </summary>
        [NotNull]
        public UAPublisherSubscriberAdaptableParameters AdaptableParameters { get; }


        /// <summary>
        /// Connection descriptor.
        /// </summary>
        [NotNull]
        public UAPubSubConnectionDescriptor ConnectionDescriptor { get; }




        /// <summary>
        /// Determines whether this <see cref="T:System.Object"/> is equal to the current <see cref="T:System.Object"/>.
        /// </summary>
        /// <param name="obj">The <see cref="T:System.Object"/> to compare with the current <see cref="T:System.Object"/>.</param>
        /// <returns>
        /// <see langword="true"/> if the specified <see cref="T:System.Object"/> is equal to the current <see cref="T:System.Object"/>; otherwise, <see langword="false"/>.
        /// </returns>
        [MustUseReturnValue]
        public override bool Equals([CanBeNull] object obj)
        {
            // The shape of this method is the standard override pattern; the real comparison is in
            // the private overload, which must only be called with a non-null argument.
            if (obj is null)
                return false;
            if (ReferenceEquals(this, obj))
                return true;
            return obj is UAPubSubSmartConnectionKey other && Equals(other);
        }


        /// <summary>
        /// Serves as a hash function for a particular type.
        /// </summary>
        /// <returns>A hash code for the current <see cref="T:System.Object"/>.</returns>
        [MustUseReturnValue]
        public override int GetHashCode()
        {
            // Only the descriptor feeds the hash, which stays consistent with Equals: keys that
            // are equal have equal descriptors, and keys that differ only in their adaptable
            // parameters fall into the same bucket and are told apart by Equals.
            return this.ConnectionDescriptor.GetHashCode();
        }

        #endregion

        #region Private methods

        /// <summary>
        /// Private, so outside code always goes through the object overload; it assumes other is
        /// not null.
        /// </summary>
        private bool Equals([NotNull] UAPubSubSmartConnectionKey other)
        {
            // Descriptors are compared by value but adaptable parameters by reference, so two keys
            // built from separate but identical parameter objects do not match and do not share a
            // cached connection. The copy constructor keeps the same parameter object while
            // cloning the descriptor, so a copied key still equals its source only if the
            // descriptor's Equals compares values.
            return this.ConnectionDescriptor.Equals(other.ConnectionDescriptor) && ReferenceEquals(this.AdaptableParameters, other.AdaptableParameters);
        }

        #endregion
    }
}
