using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.Runtime.InteropServices;
using JetBrains.Annotations;
using BriviNex.BaseLib;
using BriviNex.BaseLib.LiveMapping;
using BriviNex.BaseLib.Diagnostics;


// ReSharper disable CheckNamespace
namespace BriviNex.EasyOpc.UA.LiveMapping
// ReSharper restore CheckNamespace
{
    /// <summary>
    /// A base class for objects that describe a mapping source (such as a data item) in UA specification.
    /// </summary>
    [ComVisible(false)]
    public abstract class UAMappingSource: AbstractMappingSource
    {
        /// <summary>
        /// Initializes a new instance of this class with the specified parameters.
        /// </summary>
        /// <param name="endpointDescriptor">
        /// An object that identifies the OPC-UA endpoint (server).
        /// </param>
        protected UAMappingSource([NotNull] UAEndpointDescriptor endpointDescriptor)
        {
            // Every UA source must have an endpoint, and EndpointDescriptor is read-only after
            // construction.
            Always.RequiresNotNull(endpointDescriptor, nameof(endpointDescriptor));
            EndpointDescriptor = endpointDescriptor;
        }

        #region Equatable

        /// <summary>
        /// Determines whether the specified instances are considered equal.
        /// </summary>
        /// <returns>
        /// true if the specified instances are equal; otherwise, false.
        /// </returns>
        /// <param name="left">The left instance.</param>
        /// <param name="right">The right instance.</param>
        public static bool operator == ([CanBeNull] UAMappingSource left, [CanBeNull] UAMappingSource right)
        {
            return object.Equals(left, right);
        }

        /// <summary>
        /// Determines whether two specified instances are not equal.
        /// </summary>
        /// <returns>
        /// true if the specified instances are not equal; otherwise, false.
        /// </returns>
        /// <param name="left">The left instance.</param>
        /// <param name="right">The right instance.</param>
        public static bool operator != ([CanBeNull] UAMappingSource left, [CanBeNull] UAMappingSource right)
        {
            return !object.Equals(left, right);
        }

        #endregion

        /// <summary>
        /// The OPC-UA server (endpoint) involved in the operation.
        /// </summary>
        [Description(@"The OPC-UA server (endpoint) involved in the operation.")]
        [DisplayName(@"Endpoint Descriptor")]
        [NotNull]
        public UAEndpointDescriptor EndpointDescriptor { get; }

        /// <summary>
        /// Determines whether the specified <c>System.Object</c> is equal to the current <c>System.Object</c>.
        /// </summary>
        /// <returns>
        /// <c>true</c> if the specified <c>System.Object</c> is equal to the current
        /// <c>System.Object</c>; otherwise, <c>false</c>.
        /// </returns>
        /// <param name="obj">The <c>System.Object</c> to compare with the current <c>System.Object</c>. </param>
        public override bool Equals([CanBeNull] object obj)
        {
            if (obj == null)
                return false;
            if (ReferenceEquals(this, obj))
                return true;
            // Objects of different concrete subclasses are never equal, even when they share an
            // endpoint.
            if (obj.GetType() != GetType())
                return false;
            return Equals((UAMappingSource) obj);
        }

        /// <summary>
        /// Determines whether the specified <c>object</c> is equal to the current object.
        /// </summary>
        /// <param name="other">The <c>object</c> to compare with the current object.</param>
        /// <returns><c>True</c> if the specified <c>object</c> is equal to the current object; otherwise, <c>false</c>.</returns>
        protected bool Equals([NotNull] UAMappingSource other)
        {
            Always.RequiresNotNull(other, nameof(other));

            if (ReferenceEquals(this, other))
                return true;

            // Only the endpoint is compared at this level. Subclasses add their own fields on top
            // of this check.
            return object.Equals(other.EndpointDescriptor, EndpointDescriptor);
        }

        /// <summary>
        /// Returns a hash code for this instance.
        /// </summary>
        /// <returns>
        /// A hash code for this instance, suitable for use in hashing algorithms and data structures like a hash table.
        /// </returns>
        public override int GetHashCode()
        {
            // Hash uses only the endpoint, which matches the fields compared in Equals.
            return EndpointDescriptor.GetHashCode();
        }

        [System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
        [NotNull]
        protected IEnumerable<UAMapping> Mappings
        {
            // The cast throws during enumeration if a mapping that is not a UAMapping has been
            // attached.
            get { return base.Mappings.Cast<UAMapping>(); }
        }

        [UsedImplicitly]
        private void ObjectInvariant()
        {
        }
    }
}
