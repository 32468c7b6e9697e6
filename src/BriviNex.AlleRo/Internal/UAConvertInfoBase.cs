using System.Runtime.InteropServices;
using JetBrains.Annotations;
using BriviNex.BaseLib.Diagnostics;
using BriviNex.BaseLib.Annotations;
using BriviNex.EasyOpc.UA.InformationModel;

namespace BriviNex.EasyOpc.UA.Internal
{
    /// <summary>
    /// Object holding information needed to convert OPC values.
    /// </summary>
    [ComVisible(false)]
    [Designable(false), BriviNex.BaseLib.Testing.InheritTesters(false)]
    public abstract class UAConvertInfoBase : UAModelNodeDescriptor
    {
        /// <summary>
        /// Gets or sets the OPC UA attribute ID of the values to be converted.
        /// </summary>
        [BriviNex.BaseLib.Testing.PropertyBehavior(true)]
        public UAAttributeId AttributeId { get; set; }

        // Cloning is no longer supported.
        /// <summary>
        /// Clones the object.
        /// </summary>
        /// <remarks>Using C#-style member-wise clone is encouraged instead.</remarks>
        public abstract override object Clone();

        /// <summary>
        /// Constructor, using explicit parameters.
        /// </summary>
        /// <param name="endpointDescriptor">Endpoint descriptor of the value's node.</param>
        /// <param name="nodeDescriptor">Node descriptor of the value's node.</param>
        /// <param name="attributeId">Attribute ID of the value.</param>
        protected UAConvertInfoBase(
            [NotNull] UAEndpointDescriptor endpointDescriptor,
            [NotNull] UANodeDescriptor nodeDescriptor,
            UAAttributeId attributeId)
            : base(
                endpointDescriptor.PassThroughNonNull(nameof(endpointDescriptor)),
                nodeDescriptor.PassThroughNonNull(nameof(nodeDescriptor)))
        {
            // The descriptors are passed to the base model node descriptor; only the attribute ID
            // is stored at this level.
            AttributeId = attributeId;
        }

        /// <summary>
        /// Conversion constructor.
        /// </summary>
        /// <param name="other">Object to take the values from.</param>
        protected UAConvertInfoBase([NotNull] UAConvertInfoBase other)
            : base(other.PassThroughNonNull(nameof(other)))
        {
            // The attribute ID is an enum value, so this assignment copies it; the descriptors are
            // copied by the base conversion constructor.
            AttributeId = other.AttributeId;
        }
    }
}
