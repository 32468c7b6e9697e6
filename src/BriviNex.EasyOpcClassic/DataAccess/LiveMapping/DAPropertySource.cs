// DAPropertySource and its client form DAClientPropertySource, like their siblings DAItemSource and
// DAClientItemSource.
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.Runtime.InteropServices;
using JetBrains.Annotations;
using BriviNex.BaseLib.Diagnostics;

namespace BriviNex.EasyOpc.DataAccess.LiveMapping
{
    /// <summary>
    /// A mapping source that represents an OPC Data Access property of a node.
    /// </summary>
    [ComVisible(false)]
    public abstract class DAPropertySource : DAMappingSource
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="DAPropertySource"/> class.
        /// </summary>
        /// <param name="serverDescriptor">The OPC server involved in the operation.</param>
        /// <param name="nodeDescriptor">The node whose property is mapped.</param>
        /// <param name="propertyDescriptor">The property.</param>
        protected DAPropertySource([NotNull] ServerDescriptor serverDescriptor, [NotNull] DANodeDescriptor nodeDescriptor,
            [NotNull] DAPropertyDescriptor propertyDescriptor)
            : base(serverDescriptor, nodeDescriptor)
        {
            Always.RequiresNotNull(propertyDescriptor, nameof(propertyDescriptor));
            PropertyDescriptor = propertyDescriptor;
        }

        /// <summary>
        /// The property involved in the operation.
        /// </summary>
        [NotNull]
        [Description("The OPC property involved in the operation.")]
        public DAPropertyDescriptor PropertyDescriptor { get; }

        /// <summary>
        /// The mappings fed by this source.
        /// </summary>
        [NotNull]
        protected new IEnumerable<DAPropertyMapping> Mappings => base.Mappings.Cast<DAPropertyMapping>();

        public override bool Equals(object obj)
        {
            if (ReferenceEquals(this, obj))
                return true;
            return (obj is DAPropertySource other) && (other.GetType() == GetType()) &&
                Equals((DAMappingSource)other) && PropertyDescriptor.Equals(other.PropertyDescriptor);
        }

        public override int GetHashCode() => (base.GetHashCode() * 397) ^ PropertyDescriptor.GetHashCode();
    }

    /// <summary>
    /// A client mapping source that represents an OPC Data Access property of a node.
    /// </summary>
    [ComVisible(false)]
    [DisplayName("OPC-DA Client Property Source")]
    public sealed class DAClientPropertySource : DAPropertySource
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="DAClientPropertySource"/> class.
        /// </summary>
        public DAClientPropertySource([NotNull] ServerDescriptor serverDescriptor, [NotNull] DANodeDescriptor nodeDescriptor,
            [NotNull] DAPropertyDescriptor propertyDescriptor)
            : base(serverDescriptor, nodeDescriptor, propertyDescriptor)
        {
        }
    }
}
