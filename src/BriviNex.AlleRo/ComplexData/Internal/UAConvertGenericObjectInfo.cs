using System;
using System.Diagnostics;
using System.Runtime.InteropServices;
using JetBrains.Annotations;
using BriviNex.BaseLib.Annotations;
using BriviNex.BaseLib.Diagnostics;
using BriviNex.BaseLib.Extensions.Internal;
using BriviNex.EasyOpc.UA.Internal;

// ReSharper disable once CheckNamespace
namespace BriviNex.EasyOpc.UA.ComplexData.Internal
{
    /// <summary>
    /// A class representing information about an asynchronous operation requested with
    /// ComplexData_ConvertGenericObject.
    /// </summary>
    [ComVisible(false)]
    [Designable(false)]
    public sealed class UAConvertGenericObjectInfo : UAConvertInfoBase
    {
        #region Private fields

        /// <summary>
        /// Private field for Generic object.
        /// </summary>
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        [NotNull]
        private readonly UAGenericObject _genericObject;

        #endregion

        #region Construction and destruction
        /// <summary>
        /// Initializes a new instance of the class with the passed parameters.
        /// </summary>
        /// <param name="endpointDescriptor">OPC UA endpoint.</param>
        /// <param name="nodeDescriptor">OPC UA item.</param>
        /// <param name="attributeId">Attribute ID.</param>
        /// <param name="genericObject">Generic object.</param>
        public UAConvertGenericObjectInfo([NotNull] UAEndpointDescriptor endpointDescriptor,
          [NotNull] UANodeDescriptor nodeDescriptor, UAAttributeId attributeId, [NotNull] UAGenericObject genericObject)
          : base(Always.PassThroughNonNull(endpointDescriptor, nameof(endpointDescriptor)),
            Always.PassThroughNonNull(nodeDescriptor, nameof(nodeDescriptor)),
            attributeId)
        {
            // The base arguments are checked inline because base runs before this body.
            // genericObject is checked here and kept by reference, not cloned.
            Always.RequiresNotNull(genericObject, nameof(genericObject));
            //
            _genericObject = genericObject;
        }
        /// <summary>
        /// Copy constructor.
        /// </summary>
        /// <param name="other">The other object, to be cloned. Cannot be <see langword="null" />.</param>
        public UAConvertGenericObjectInfo([NotNull] UAConvertGenericObjectInfo other)
          : base(Always.PassThroughNonNull(other, nameof(other)))
        {
            // other is checked in the base call, before it is used here. The generic object is
            // taken through TypedClone rather than shared by reference.
            _genericObject = other.GenericObject.TypedClone();
        }
        #endregion

        #region Public properties

        /// <summary>
        /// Generic object sent by Convert.
        /// </summary>
        [NotNull]
        public UAGenericObject GenericObject
        {
            get { return _genericObject; }
        }
        #endregion

        #region ICloneable Members

        /// <summary>
        /// Returns a new object that is a copy of the current instance.
        /// </summary>
        /// <returns>A new object that is a copy of this instance.</returns>
        public override object Clone()
        {
            // Clone always throws NotSupportedException. The copy constructor is the only way to
            // copy this object.
            throw new NotSupportedException().SetErrorId("BriviNex.{38808932}");
        }
        #endregion
        #region Private methods
        [UsedImplicitly]
        private void ObjectInvariant()
        {
        }
        #endregion
    }

}
