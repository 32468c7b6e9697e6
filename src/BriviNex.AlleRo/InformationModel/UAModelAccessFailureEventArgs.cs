using System;
using System.ComponentModel;
using System.Runtime.InteropServices;
using JetBrains.Annotations;
using BriviNex.BaseLib;
using BriviNex.BaseLib.Annotations;
using BriviNex.BaseLib.Diagnostics;
using BriviNex.BaseLib.Testing;

namespace BriviNex.EasyOpc.UA.InformationModel
{
    /// <summary>
    /// Event data passed in model access <strong>Failed</strong> event.
    /// </summary>
    [Description("Contains information about an update failure for UAModelClient.ModelAccessFailure event.")]
    [Designable]
    [DisplayName("OPC-UA Model Access Failure Event Arguments")]
    [CLSCompliant(true)]
    [TypeConverter(typeof(ExpandableObjectConverter))]
    [Tester("BriviNex.UnitTestLib.Testers.DefaultValueDataMemberTester, BriviNex.UnitTestLib, Version=5.84.374.1, Culture=neutral, PublicKeyToken=c45dd07c296c13ff")]  // Cannot use typeof since we cannot reference the UnitTestLib assembly
    [ComVisible(false)]
    public class UAModelAccessFailureEventArgs : FailureEventArgs
    {
        /// <summary>Initializes a new instance of the <strong>UAModelAccessFailureEventArgs</strong> class. </summary>
        /// <param name="exception">The exception.</param>
        /// <param name="endpointDescriptor">The endpoint that was trying to be accessed.</param>
        /// <param name="nodeDescriptor">The node in the endpoint that was trying to be accessed.</param>
        /// <param name="attributeId">The attribute that was trying to be accessed.</param>
        public UAModelAccessFailureEventArgs(
            [NotNull] Exception exception,
            [NotNull] UAEndpointDescriptor endpointDescriptor, [NotNull] UANodeDescriptor nodeDescriptor,
            UAAttributeId attributeId)
            : base(Always.PassThroughNonNull(exception, nameof(exception)))
        {
            // The exception is checked in the base call so it happens before the base constructor
            // runs; the descriptors are checked here.
            Always.RequiresNotNull(endpointDescriptor, nameof(endpointDescriptor));
            Always.RequiresNotNull(nodeDescriptor, nameof(nodeDescriptor));

            EndpointDescriptor = endpointDescriptor;
            NodeDescriptor = nodeDescriptor;
            AttributeId = attributeId;
        }

        /// <summary>Initializes a new instance of the <strong>UAModelAccessFailureEventArgs</strong> class based on another instance. Performs a deep copy.</summary>
        /// <param name="modelAccessFailureEventArgs">The object to make the copy from.</param>
        public UAModelAccessFailureEventArgs([NotNull] UAModelAccessFailureEventArgs modelAccessFailureEventArgs)
            : base(Always.PassThroughNonNull(modelAccessFailureEventArgs, nameof(modelAccessFailureEventArgs)))
        {
            // The descriptors are copied so the copy and the original share no mutable state; the
            // attribute id is a value type and is simply assigned.
            EndpointDescriptor = new UAEndpointDescriptor(modelAccessFailureEventArgs.EndpointDescriptor);
            NodeDescriptor = new UANodeDescriptor(modelAccessFailureEventArgs.NodeDescriptor);
            AttributeId = modelAccessFailureEventArgs.AttributeId;
        }

        /// <summary>Determines whether the specified <strong>UAModelAccessFailureEventArgs</strong> instances are considered equal. </summary>
        /// <param name="left">The first object to compare.</param>
        /// <param name="right">The second object to compare.</param>
        /// <returns><strong>true</strong> if the objects are considered equal, <strong>false</strong> if they are not.</returns>
        public static bool operator ==(
            [CanBeNull] UAModelAccessFailureEventArgs left, [CanBeNull] UAModelAccessFailureEventArgs right)
        {
            // Object.Equals handles nulls and then calls the virtual Equals, so the type check and
            // the field comparison both apply.
            return Object.Equals(left, right);
        }

        /// <summary>Determines whether the specified <see cref="BriviNex.EasyOpc.UA.InformationModel.UAModelAccessFailureEventArgs"/> instances are not considered equal. </summary>
        /// <param name="left">The first object to compare.</param>
        /// <param name="right">The second object to compare.</param>
        /// <returns><strong>true</strong> if the objects are not considered equal, <strong>false</strong> if they are.</returns>
        public static bool operator !=(
            [CanBeNull] UAModelAccessFailureEventArgs left, [CanBeNull] UAModelAccessFailureEventArgs right)
        {
            return !Object.Equals(left, right);
        }

        /// <summary>
        /// The endpoint that was trying to be accessed.
        /// </summary>
        /// <value>
        /// The endpoint that was trying to be accessed.
        /// </value>
        /// <threadsafety static="true" instance="false"/>
        [Description("The OPC-UA server (endpoint) involved in the operation.")]
        [DisplayName("Endpoint Descriptor")]
        [NotNull]
        public UAEndpointDescriptor EndpointDescriptor { get; }

        /// <summary>
        /// The node that was trying to be accessed.
        /// </summary>
        /// <value>
        /// The node that was trying to be accessed.
        /// </value>
        /// <threadsafety static="true" instance="false"/>
        [Description("The descriptor of the OPC-UA node involved in the operation.")]
        [DisplayName("Node Descriptor")]
        [NotNull]
        public UANodeDescriptor NodeDescriptor { get; }

        /// <summary>
        /// The attribute of the node that was trying to be accessed.
        /// </summary>
        /// <value>
        /// The node attribute that was trying to be accessed.
        /// </value>
        /// <threadsafety static="true" instance="false"/>
        [Description("Attribute Id. Identifies an attribute of a node.")]
        [DisplayName("Attribute ID")]
        [DefaultValue(UAAttributeId.Value)]
        public UAAttributeId AttributeId { get; private set; }

        #region Overrides

        /// <summary>Creates a new record that is a copy of the current instance.</summary>
        /// <returns>A new record that is a copy of this instance.</returns>
        public override object Clone()
        {
            return DeepClone();
        }

        /// <summary>Determines whether the specified <strong>UAModelAccessFailureEventArgs</strong> is equal to the current <strong>UAModelAccessFailureEventArgs</strong>. </summary>
        /// <param name="obj">The <strong>Object</strong> to compare with the current <strong>UAModelAccessFailureEventArgs</strong>.</param>
        /// <returns><strong>true</strong> if the specified <strong>Object</strong> is equal to the current <strong>UAModelAccessFailureEventArgs</strong>; otherwise, <strong>false</strong>.</returns>
        public override bool Equals(object obj)
        {
            if (ReferenceEquals(null, obj))
                return false;
            if (ReferenceEquals(this, obj))
                return true;
            // Requiring the exact runtime type keeps equality symmetric with derived event args.
            if (obj.GetType() != GetType())
                return false;
            return this.Equals((UAModelAccessFailureEventArgs) obj);
        }

        /// <summary>Serves as a hash function for a particular type.</summary>
        /// <returns>A hash code for the current <strong>UAModelAccessFailureEventArgs</strong>.</returns>
        public override int GetHashCode()
        {
            // ReSharper disable NonReadonlyFieldInGetHashCode
            // ReSharper disable BaseObjectGetHashCodeCallInGetHashCode
            unchecked
            {
                // 397 is an odd multiplier that spreads the bits of each field; unchecked lets the
                // product wrap around instead of throwing.
                int hashCode = base.GetHashCode();
                hashCode = (hashCode * 397) ^ (int) AttributeId;
                hashCode = (hashCode * 397) ^ EndpointDescriptor.GetHashCode();
                hashCode = (hashCode * 397) ^ NodeDescriptor.GetHashCode();
                return hashCode;
            }
            // ReSharper restore BaseObjectGetHashCodeCallInGetHashCode
            // ReSharper restore NonReadonlyFieldInGetHashCode
        }

        /// <summary>Indicates whether the current <strong>UAModelAccessFailureEventArgs</strong> is equal to another object of the same type.</summary>
        /// <param name="other">An object to compare with this object.</param>
        /// <returns><strong>true</strong> if the current <strong>UAModelAccessFailureEventArgs</strong> is equal to the <em>other</em> parameter; otherwise, <strong>false</strong>.</returns>
        protected bool Equals([NotNull] UAModelAccessFailureEventArgs other)
        {
            Always.RequiresNotNull(other, nameof(other));
            // Base equality is checked first, so a different failure never compares equal even
            // when the node and attribute are the same.
            return
                base.Equals(other) &&
                (AttributeId == other.AttributeId) &&
                (EndpointDescriptor.Equals(other.EndpointDescriptor)) &&
                (NodeDescriptor.Equals(other.NodeDescriptor));
        }
        #endregion

        #region Private methods

        /// <summary>
        /// Performs the deep copy.
        /// </summary>
        /// <returns>A deep copy.</returns>
        /// <threadsafety static="true" instance="false"/>
        [NotNull]
        private UAModelAccessFailureEventArgs DeepClone()
        {
            return new UAModelAccessFailureEventArgs(this);
        }

        #region Invariant
        
        [UsedImplicitly]
        private void ObjectInvariant()
        {
        }
        #endregion

        #endregion Private methods
    }
}
