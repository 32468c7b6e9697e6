namespace BriviNex.EasyOpc.UA.PubSub.Configuration
{
    using System;
    using System.ComponentModel;
    using System.Linq;
    using System.Runtime.InteropServices;

    using JetBrains.Annotations;

    using BriviNex.BaseLib.Collections.Generic.Extensions;
    using BriviNex.BaseLib.Collections.Specialized;
    using BriviNex.BaseLib.Diagnostics;

    /// <summary>
    /// Represents a publish-subscribe object element in the PubSub configuration.
    /// </summary>
    [Serializable]
    [DisplayName("OPC UA Publish-Subscribe Element")]
    [Description("Represents a publish-subscribe object element in the PubSub configuration.")]
    [Guid("CA74823A-5F32-4A95-A0DD-EDF7A18D768A")]
    public class UAPublishSubscribeElement: BaseLib.Info
    {
        [NotNull]
        private StringSet _supportedTransportProfileUriStringSet = new StringSet();

        /// <summary>
        /// Initializes a new instance of the <see cref="UAPublishSubscribeElement"/> class.
        /// </summary>
        public UAPublishSubscribeElement()
        {
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="UAPublishSubscribeElement" /> class,
        /// being a copy of the specified instance.
        /// </summary>
        /// <param name="publishSubscribeElement">
        /// An instance to copy.
        /// </param>
        public UAPublishSubscribeElement([NotNull] UAPublishSubscribeElement publishSubscribeElement)
            : base(Always.PassThroughNonNull(publishSubscribeElement, nameof(publishSubscribeElement)))
        {
            // The null check in the base call runs first, so a null argument fails before this
            // line. The strings are added to this instance's own set, so later changes to the
            // source's set don't reach the copy.
            _supportedTransportProfileUriStringSet.AddRange(publishSubscribeElement.SupportedTransportProfileUriStringSet);
        }

        /// <summary>
        /// Returns a value indicating whether the values of two specified instances
        /// are equal.
        /// </summary>
        /// <param name="left">
        /// The first value to compare.
        /// </param>
        /// <param name="right">
        /// The second value to compare.
        /// </param>
        /// <returns>
        /// <b>true</b> if left and right are equal; otherwise, <b>false</b>.
        /// </returns>
        public static bool operator ==([CanBeNull] UAPublishSubscribeElement left, [CanBeNull] UAPublishSubscribeElement right)
        {
            // Static Equals returns true when both are null and false when only one is, before it
            // calls the override.
            return Equals(left, right);
        }

        /// <summary>
        /// Returns a value indicating whether the values of two specified instances
        /// are not equal.
        /// </summary>
        /// <param name="left">
        /// The first value to compare.
        /// </param>
        /// <param name="right">
        /// The second value to compare.
        /// </param>
        /// <returns>
        /// <b>true</b> if left and right are not equal; otherwise, <b>false</b>.
        /// </returns>
        public static bool operator !=([CanBeNull] UAPublishSubscribeElement left, [CanBeNull] UAPublishSubscribeElement right)
        {
            return !Equals(left, right);
        }

        /// <summary>
        /// A list of transport profile URI strings supported by the server.
        /// </summary>
        [DisplayName("Supported Transport Profile URI String Set")]
        [Description("A list of transport profile URI strings supported by the server.")]
        [NotNull]
        public StringSet SupportedTransportProfileUriStringSet
        {
            get
            {
                return _supportedTransportProfileUriStringSet;
            }
            set
            {
                // Rejecting null keeps the getter non-null. The given set is stored as is, so the
                // caller's later changes to it show up here.
                _supportedTransportProfileUriStringSet = Always.PassThroughNonNull(value, nameof(value));
            }
        }

        /// <summary>
        /// Returns a value indicating whether this instance is equal to
        /// a specified instance.
        /// </summary>
        /// <param name="obj">
        /// An instance to compare with this instance.
        /// </param>
        /// <returns>
        /// <b>true</b> if this instance is not <b>null</b> and has the same value as <paramref name="obj"/>;
        /// otherwise, <b>false</b>.
        /// </returns>
        public override bool Equals(object obj)
        {
            if (obj is null)
            {
                return false;
            }

            if (ReferenceEquals(this, obj))
            {
                return true;
            }

            // An exact type match is required, so an instance of a derived class never equals a
            // base instance; this keeps equality symmetric.
            if (obj.GetType() != this.GetType())
            {
                return false;
            }

            return Equals((UAPublishSubscribeElement)obj);
        }

        /// <summary>
        /// Returns the hash code for this instance.
        /// </summary>
        /// <returns>
        /// A 32-bit signed integer that is the hash code for this instance.
        /// </returns>
        public override int GetHashCode()
        {
            // Equals compares the base state and the set, so both must feed the hash. Adding a
            // string to the set changes this value, so don't change an instance while it is a key
            // in a hash-based collection.
            return base.GetHashCode() * 397 ^ _supportedTransportProfileUriStringSet.HashCodeOfElements(false);
        }

        /// <summary>
        /// Returns a copy of this instance.
        /// </summary>
        /// <returns>
        /// A new object that is a copy of this instance.
        /// </returns>
        public override object Clone()
        {
            // The copy gets its own set, so changing the clone's set leaves this instance
            // unchanged.
            return DeepClone();
        }

        /// <summary>
        /// Returns a value indicating whether the specified instance is equal to the current instance.
        /// </summary>
        /// <param name="other">
        /// An object to compare with this instance.
        /// </param>
        /// <returns>
        /// <b>true</b> if <paramref name="other"/> and this instance are the same type and represent the same value;
        /// otherwise, <b>false</b>.
        /// </returns>
        protected bool Equals([NotNull] UAPublishSubscribeElement other)
        {
            // The override passes only non-null values; derived callers must do the same.
            Always.RequiresNotNull(other, nameof(other));

            // Sets match when they contain the same strings, in any order.
            return base.Equals(other)
                   && _supportedTransportProfileUriStringSet.SetEquals(other._supportedTransportProfileUriStringSet);
        }

        [NotNull]
        private UAPublishSubscribeElement DeepClone()
        {
            return new UAPublishSubscribeElement(this);
        }
    }
}
