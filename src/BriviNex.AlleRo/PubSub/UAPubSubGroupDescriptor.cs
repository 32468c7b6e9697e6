/*
 * Provides the abstract base for PubSub group descriptors, built on the shared object descriptor.
 * Each constructor null-checks its argument and hands it to the matching base constructor, which
 * copies the name and custom properties. Equality and hashing add no state of their own. Two group
 * descriptors are equal only when their runtime types match exactly and the base comparison of
 * name and custom properties succeeds.
 */
using System;
using System.ComponentModel;
using System.Runtime.InteropServices;
using JetBrains.Annotations;
using BriviNex.BaseLib.Annotations;
using BriviNex.BaseLib.Diagnostics;
using BriviNex.BaseLib.Xml;
using BriviNex.EasyOpc.UA.PubSub.Configuration;

namespace BriviNex.EasyOpc.UA.PubSub
{
    /// <summary>
    /// Descriptor for a PubSub group (using physical or logical information).
    /// </summary>
    [ComVisible(false)]
    [Description("Descriptor for a PubSub group (using physical or logical information).")]
    [Designable]
    [DisplayName("OPC UA PubSub Group Descriptor")]
    [Guid("92DD22D3-2670-4A7D-8F5B-E8503633DFEB")]
    [Serializable]
    public abstract class UAPubSubGroupDescriptor : UAPubSubObjectDescriptor
    {
        // Constructors

        /// <summary>
        /// Constructor.
        /// </summary>
        protected UAPubSubGroupDescriptor()
        {
        }

        /// <summary>
        /// Constructor.
        /// </summary>
        protected UAPubSubGroupDescriptor([NotNull] string name)
            : base(name.PassThroughNonNull(nameof(name)))
        {
        }

        /// <summary>
        /// Constructor.
        /// </summary>
        protected UAPubSubGroupDescriptor([NotNull] UAPubSubGroupDescriptor pubSubGroupDescriptor)
            : base(pubSubGroupDescriptor.PassThroughNonNull(nameof(pubSubGroupDescriptor)))
        {
        }

        /// <summary>
        /// Constructor.
        /// </summary>
        protected UAPubSubGroupDescriptor([NotNull] UAPubSubGroupElement pubSubGroupElement)
            : base(pubSubGroupElement.PassThroughNonNull(nameof(pubSubGroupElement)))
        {
        }

        // ----------------------------------------------------------------------------------------
        // Operator overloads

        // == and != overloads

        /// <summary>
        /// Equality operator.
        /// </summary>
        public static bool operator ==([CanBeNull] UAPubSubGroupDescriptor left, [CanBeNull] UAPubSubGroupDescriptor right)
        {
            // Static object.Equals returns true when both are the same reference or both are null,
            // and false when only one is null. Otherwise it calls the virtual Equals(object)
            // override below.
            return Equals(left, right);
        }

        /// <summary>
        /// Inequality operator.
        /// </summary>
        public static bool operator !=([CanBeNull] UAPubSubGroupDescriptor left, [CanBeNull] UAPubSubGroupDescriptor right)
        {
            return !Equals(left, right);
        }

        // ----------------------------------------------------------------------------------------
        // Overrides

        // Equals
        public override bool Equals(object obj)
        {
            // A null argument is never equal, and this check runs before obj.GetType() would
            // dereference it.
            if (ReferenceEquals(null, obj))
                return false;
            if (ReferenceEquals(this, obj))
                return true;
            // Requires an exact runtime type match, so two different derived group descriptors
            // with the same name still compare unequal.
            if (obj.GetType() != GetType())
                return false;
            // The cast is safe after the type check and selects the protected typed overload.
            return Equals((UAPubSubGroupDescriptor) obj);
        }

        // GetHashCode

        /// <summary>
        /// Gets the hash code for this instance.
        /// </summary>
        public override int GetHashCode()
        {
            // No fields are added here, so the base hash of name and inherited state stays
            // consistent with Equals.
            return base.GetHashCode();
        }

        // ----------------------------------------------------------------------------------------

        /// <summary>
        /// Determines whether the specified <see cref="T:System.Object"/> is equal to the
        /// current <see cref="T:System.Object"/>.
        /// </summary>
        protected bool Equals([NotNull] UAPubSubGroupDescriptor other)
        {
            Always.RequiresNotNull(other, nameof(other));

            // Overload resolution picks the base's protected typed Equals, which compares
            // inherited state, the custom property dictionary and the name, without repeating the
            // type checks.
            return base.Equals(other);
        }
    }
}
