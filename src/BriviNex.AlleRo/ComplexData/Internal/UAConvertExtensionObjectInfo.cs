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
    /// ComplexData_ConvertExtensionObject.
    /// </summary>
    [ComVisible(false)]
    [Designable(false)]
    public class UAConvertExtensionObjectInfo : UAConvertInfoBase
    {
        #region Private fields

        /// <summary>
        /// Private field for Extension object.
        /// </summary>
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        [NotNull]
        private readonly UAExtensionObject _extensionObject;

        #endregion
        #region Construction and destruction
        /// <summary>
        /// Initializes a new instance of the class with the passed parameters.
        /// </summary>
        /// <param name="endpointDescriptor">OPC UA endpoint.</param>
        /// <param name="nodeDescriptor">OPC UA item.</param>
        /// <param name="attributeId">Attribute ID.</param>
        /// <param name="extensionObject">Extension object.</param>
        public UAConvertExtensionObjectInfo([NotNull] UAEndpointDescriptor endpointDescriptor,
          [NotNull] UANodeDescriptor nodeDescriptor, UAAttributeId attributeId, [NotNull] UAExtensionObject extensionObject)
          : base(Always.PassThroughNonNull(endpointDescriptor, nameof(endpointDescriptor)),
            Always.PassThroughNonNull(nodeDescriptor, nameof(nodeDescriptor)),
            attributeId)
        {
            // The base arguments are checked inline because base runs before this body.
            // extensionObject goes only to this class, so it is checked here. The caller's object
            // is kept by reference, not cloned.
            Always.RequiresNotNull(extensionObject, nameof(extensionObject));
            //
            _extensionObject = extensionObject;
        }
        /// <summary>
        /// Copy constructor.
        /// </summary>
        /// <param name="other">The other object, to be cloned. Cannot be <see langword="null" />.</param>
        public UAConvertExtensionObjectInfo([NotNull] UAConvertExtensionObjectInfo other)
          : base(Always.PassThroughNonNull(other, nameof(other)))
        {
            // other is checked in the base call, before it is used here. The extension object is
            // taken through TypedClone rather than shared by reference.
            _extensionObject = other.ExtensionObject.TypedClone();
        }
        /// <summary>
        /// Initializes a new instance of the class with the passed parameters.
        /// </summary>
        /// <param name="extensionObject">Extension object.</param>
        public UAConvertExtensionObjectInfo([NotNull] UAExtensionObject extensionObject)
          : this(UAEndpointDescriptor.Null, UANodeDescriptor.Null, UAAttributeId.None,
            Always.PassThroughNonNull(extensionObject, nameof(extensionObject)))
        {
        }
  #endregion
  #region Public properties

        /// <summary>
        /// Extension object sent by Convert.
        /// </summary>
        [NotNull]
        public UAExtensionObject ExtensionObject
        {
            get { return _extensionObject; }
        }
        #endregion

        #region ICloneable Members

        /// <summary>
        /// Returns a new object that is a copy of the current instance.
        /// </summary>
        /// <returns>A new object that is a copy of this instance.</returns>
        public override object Clone()
        {
            // Clone always throws. Copies are made only through the copy constructor, so code that
            // reaches Clone through ICloneable gets NotSupportedException.
            throw new NotSupportedException().SetErrorId("BriviNex.{CA14F7AC}");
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
