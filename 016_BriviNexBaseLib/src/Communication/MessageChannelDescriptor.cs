using System;
using System.Runtime.InteropServices;
using System.Runtime.Serialization;
using JetBrains.Annotations;
using BriviNex.BaseLib.Annotations;
using BriviNex.BaseLib.Diagnostics;
using BriviNex.BaseLib.Testing;

namespace BriviNex.BaseLib.Communication
{
    /// <summary>
    /// Descriptor for a concrete <see cref="MessageChannel&lt;TChannelDescriptor,TMessageReceive,TMessageSend&gt;"/> channel.
    /// </summary>
    [Serializable]
    [ComVisible(false)]
    [Designable(false)]
    public class MessageChannelDescriptor : Info
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="MessageChannelDescriptor"/> class.
        /// </summary>
        public MessageChannelDescriptor()
            : this(true, true)
        {
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="MessageChannelDescriptor"/> class.
        /// </summary>
        /// <param name="canReceive">Indicates whether the component will be able to receive messages.</param>
        /// <param name="canSend">Indicates whether the component will be able to send messages.</param>
        public MessageChannelDescriptor(bool canReceive, bool canSend)
        {
            // The parameterless constructor sets both capabilities to true.
            CanReceive = canReceive;
            CanSend = canSend;
        }


        /// <summary>
        /// Initializes a new instance of the <see cref="MessageChannelDescriptor"/> class.
        /// </summary>
        /// <param name="messageChannelDescriptor">The messageChannelDescriptor.</param>
        public MessageChannelDescriptor([NotNull] MessageChannelDescriptor messageChannelDescriptor)
            : this(Always.PassThroughNonNull(messageChannelDescriptor, nameof(messageChannelDescriptor)).CanReceive,
            Always.PassThroughNonNull(messageChannelDescriptor, nameof(messageChannelDescriptor)).CanSend)
        {
        }


        /// <summary>
        /// Initializes a new instance of the <see cref="MessageChannelDescriptor"/> class.
        /// </summary>
        /// <param name="info">The info.</param>
        /// <param name="context">The context.</param>
        protected MessageChannelDescriptor([NotNull] SerializationInfo info, StreamingContext context)
            : base(Always.PassThroughNonNull(info, nameof(info)), context)
        {
            // These keys must match the ones written in GetObjectData. Renaming either one breaks
            // reading data serialized earlier.
            CanReceive = info.GetBoolean("CanReceive");
            CanSend = info.GetBoolean("CanSend");
        }


        /// <summary>
        /// Implements the operator ==.
        /// </summary>
        /// <param name="left">The left.</param>
        /// <param name="right">The right.</param>
        /// <returns>
        /// The result of the operator.
        /// </returns>
        public static bool operator ==([CanBeNull] MessageChannelDescriptor? left,
            [CanBeNull] MessageChannelDescriptor? right)
        {
            // Object.Equals(object, object) returns true for two nulls and false for a single null
            // before it reaches the virtual Equals, so the operators accept null on either side.
            return Equals(left, right);
        }


        /// <summary>
        /// Implements the operator !=.
        /// </summary>
        /// <param name="left">The left.</param>
        /// <param name="right">The right.</param>
        /// <returns>
        /// The result of the operator.
        /// </returns>
        public static bool operator !=([CanBeNull] MessageChannelDescriptor? left,
            [CanBeNull] MessageChannelDescriptor? right)
        {
            return !Equals(left, right);
        }


        /// <summary>
        /// Gets or sets a value indicating whether or not the component will be able to receive messages.
        /// </summary>
        /// <value>
        /// <c>true</c> if the component can receive messages; otherwise, <c>false</c>.
        /// </value>
        /// <remarks>The default value is <c>true</c>.</remarks>
        [PropertyBehavior(true)]
        public bool CanReceive { get; set; }


        /// <summary>
        /// Gets or sets a value indicating whether or not the component will be able to send messages.
        /// </summary>
        /// <value>
        /// <c>true</c> if the component can send messages; otherwise, <c>false</c>.
        /// </value>
        /// <remarks>The default value is <c>true</c>.</remarks>
        [PropertyBehavior(true)]
        public bool CanSend { get; set; }


        /// <summary>
        /// Determines whether the specified <see cref="System.Object"/> is equal to this instance.
        /// </summary>
        /// <param name="obj">The <see cref="System.Object"/> to compare with this instance.</param>
        /// <returns>
        /// <c>true</c> if the specified <see cref="System.Object"/> is equal to this instance; otherwise, <c>false</c>.
        /// </returns>
        public override bool Equals(object? obj)
        {
            if (obj is null)
                return false;
            if (ReferenceEquals(this, obj))
                return true;
            // Exact runtime types must match. A derived descriptor therefore never equals a base
            // one with the same flags, and equality stays symmetric.
            if (obj.GetType() != GetType())
                return false;
            // The cast cannot fail because the types were just found to be equal.
            return Equals((MessageChannelDescriptor) obj);
        }

        /// <summary>
        /// Returns a hash code for this instance.
        /// </summary>
        /// <returns>
        /// A hash code for this instance, suitable for use in hashing algorithms and data structures like a hash table.
        /// </returns>
        public override int GetHashCode()
        {
            // The hash covers the mutable CanReceive and CanSend, so changing either while the
            // descriptor is a key in a hashed collection makes it unfindable. Example with a base
            // hash of 0, CanReceive true and CanSend false: (0*397)^1 = 1, then (1*397)^0 = 397.
            // Multiplication overflow wraps in the default unchecked context.
            int result = base.GetHashCode();
            result = (result * 397) ^ CanReceive.GetHashCode();
            result = (result * 397) ^ CanSend.GetHashCode();
            return result;
        }

        /// <summary>
        /// Creates a new object that is a copy of this instance.
        /// </summary>
        /// <returns>
        /// A new object that is a copy of this instance.
        /// </returns>
        [NotNull]
        public override object Clone()
        {
            return DeepClone();
        }


        /// <summary>
        /// Sets the <see cref="T:System.Runtime.Serialization.SerializationInfo"></see> with information about the object.
        /// </summary>
        /// <param name="info">The <see cref="T:System.Runtime.Serialization.SerializationInfo"></see> that holds the serialized object data. </param>
        /// <param name="context">The <see cref="T:System.Runtime.Serialization.StreamingContext"></see> that contains contextual information about the source or destination.</param>
        /// <exception cref="System.ArgumentNullException">The <paramref name="info"/> parameter is null. </exception>
        public override void GetObjectData(SerializationInfo info, StreamingContext context)
        {
            // A null info is rejected before the base writes into it.
            Always.RequiresNotNull(info, nameof(info));
            base.GetObjectData(info, context);
            info.AddValue("CanReceive", CanReceive);
            info.AddValue("CanSend", CanSend);
        }


        /// <summary>
        /// Indicates whether this instance is equal to another object of the same type.
        /// </summary>
        /// <param name="other">An object to compare with this object.</param>
        /// <returns>
        /// <c>true</c> if this instance is equal to the other parameter; otherwise, <c>false</c>.
        /// </returns>
        protected bool Equals([NotNull] MessageChannelDescriptor other)
        {
            Always.RequiresNotNull(other, nameof(other));
            // Equality includes the base Info state, so descriptors with equal flags can still
            // differ.
            return base.Equals(other) && (CanReceive == other.CanReceive) && (CanSend == other.CanSend);
        }


        [NotNull]
        private MessageChannelDescriptor DeepClone()
        {
            // The copy is built through the copy constructor, so it is always a plain
            // MessageChannelDescriptor carrying CanReceive and CanSend, whatever the runtime type
            // of this instance.
            return new(this);
        }
    }
}
