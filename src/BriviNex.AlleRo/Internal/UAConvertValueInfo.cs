using JetBrains.Annotations;
using System;
using System.Runtime.InteropServices;
using BriviNex.BaseLib.Diagnostics;
using BriviNex.BaseLib.Extensions.Internal;
using BriviNex.BaseLib.Utilities.Internal;

namespace BriviNex.EasyOpc.UA.Internal
{
    /// <summary>
    /// Object holding information needed to convert an OPC UA value passed in an object variable.
    /// </summary>
    [ComVisible(false)]
    public sealed class UAConvertValueInfo : UAConvertInfoBase
    {
        /// <summary>
        /// Constructor, using explicit parameters.
        /// </summary>
        /// <param name="endpointDescriptor">Endpoint descriptor of the value's node.</param>
        /// <param name="nodeDescriptor">Node descriptor of the value's node.</param>
        /// <param name="attributeId">Attribute ID of the value.</param>
        /// <param name="value">OPC UA value.</param>
        public UAConvertValueInfo(
            [NotNull] UAEndpointDescriptor endpointDescriptor,
            [NotNull] UANodeDescriptor nodeDescriptor,
            UAAttributeId attributeId,
            [CanBeNull] object value
            )
            : base(
                endpointDescriptor.PassThroughNonNull(nameof(endpointDescriptor)),
                nodeDescriptor.PassThroughNonNull(nameof(nodeDescriptor)),
                attributeId)
        {
            // Null is allowed here, unlike DataValue in UAConvertInfo, because the value may be
            // absent.
            Value = value;
        }

        /// <summary>
        /// Constructor, using explicit parameters.
        /// </summary>
        /// <param name="value">OPC UA value.</param>
        public UAConvertValueInfo(
            [CanBeNull] object value)
            : this(
                UAEndpointDescriptor.Null,
                UANodeDescriptor.Null,
                UAAttributeId.None,
                value)
        {
        }

        /// <summary>
        /// Conversion constructor.
        /// </summary>
        /// <param name="other">Object to take the values from.</param>
        public UAConvertValueInfo([NotNull] UAConvertValueInfo other)
            : base(other.PassThroughNonNull(nameof(other)))
        {
            // The value goes through WeakClone, not plain assignment, so that it is cloned where
            // it can be.
            Value = ObjectUtilities.WeakClone(other.Value);
        }

        /// <summary>
        /// Gets or sets the OPC UA value.
        /// </summary>
        [BriviNex.BaseLib.Testing.PropertyBehavior(true)]
        [CanBeNull]
        public object Value { get; set; }

        /// <summary>
        /// Clones the object.
        /// </summary>
        /// <remarks>
        /// Clone operation is no longer supported. Use C# language memberwise clone method instead of this.
        /// </remarks>
        /// <returns>Clone of the object.</returns>
        /// <exclude/>
        public override object Clone()
        {
            // Clone always throws; copying goes through the conversion constructor instead.
            throw new NotSupportedException().SetErrorId("BriviNex.{9BC9B1E5}");
        }
    }
}
