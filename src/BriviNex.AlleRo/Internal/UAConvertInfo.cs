using JetBrains.Annotations;
using System;
using System.Runtime.InteropServices;
using BriviNex.BaseLib.Diagnostics;
using BriviNex.BaseLib.Extensions.Internal;

namespace BriviNex.EasyOpc.UA.Internal
{
    /// <summary>
    /// Object holding information needed to convert a <see cref="UADataValue" /> object.
    /// </summary>
    [ComVisible(false)]
    public sealed class UAConvertInfo<TDataValue> : UAConvertInfoBase where TDataValue : UADataValue
    {
        /// <summary>
        /// Constructor, using explicit parameters.
        /// </summary>
        /// <param name="endpointDescriptor">Endpoint descriptor of the value's node.</param>
        /// <param name="nodeDescriptor">Node descriptor of the value's node.</param>
        /// <param name="attributeId">Attribute ID of the value.</param>
        /// <param name="dataValue">OPC dataValue.</param>
        public UAConvertInfo(
            [NotNull] UAEndpointDescriptor endpointDescriptor,
            [NotNull] UANodeDescriptor nodeDescriptor,
            UAAttributeId attributeId,
            [NotNull] TDataValue dataValue
            )
            : base(
                endpointDescriptor.PassThroughNonNull(nameof(endpointDescriptor)),
                nodeDescriptor.PassThroughNonNull(nameof(nodeDescriptor)),
                attributeId)
        {
            // The data value is checked here as well as in the delegating constructor, because
            // this constructor can also be called directly.
            dataValue.RequiresNotNull(nameof(dataValue));

            _dataValue = dataValue;
        }

        /// <summary>
        /// Constructor, using explicit parameters.
        /// </summary>
        /// <param name="dataValue">OPC dataValue.</param>
        public UAConvertInfo(
            [NotNull] TDataValue dataValue)
            : this(
                UAEndpointDescriptor.Null,
                UANodeDescriptor.Null,
                UAAttributeId.None,
                dataValue.PassThroughNonNull(nameof(dataValue)))
        {
        }

        /// <summary>
        /// Conversion constructor.
        /// </summary>
        /// <param name="other">Object to take the values from.</param>
        public UAConvertInfo([NotNull] UAConvertInfo<TDataValue> other)
            : base(other.PassThroughNonNull(nameof(other)))
        {
            // A typed clone of the data value is made, so the copy does not share its data value
            // with the source object.
            _dataValue = other.DataValue.TypedClone();
        }

        /// <summary>
        /// Gets or sets the OPC UA data value.
        /// </summary>
        [BriviNex.BaseLib.Testing.InvalidValue(null, typeof(ArgumentNullException)),
         BriviNex.BaseLib.Testing.PropertyBehavior(true)]
        [NotNull]
        public TDataValue DataValue
        {
            get => _dataValue;
            set
            {
                value.RequiresNotNull(nameof(value));
                _dataValue = value;
            }
        }

        [System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
        [NotNull]
        private TDataValue _dataValue;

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
            // Callers that still use Clone get NotSupportedException and must use the copy
            // constructor or a memberwise clone instead.
            throw new NotSupportedException().SetErrorId("BriviNex.{88437F2F}");
        }

        #region Object Invariant

        /// <exclude/>
        [UsedImplicitly]
        private void ObjectInvariant()
        {
        }

        #endregion
    }
}
