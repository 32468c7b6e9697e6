/*
 * Checks that an object to be converted carries valid generic data and returns the outcome as a
 * ValueResult rather than throwing. It also defines two private argument holders for decoding and
 * encoding an extension object body. Both holders pass an endpoint and a data type encoding id to
 * UANodeArguments and reject null for either before the base constructor runs. The decode holder
 * adds the body and its extension object type, and the encode holder adds the data type system and
 * the generic data.
 */
using System;
using System.Diagnostics;
using JetBrains.Annotations;
using BriviNex.BaseLib.Annotations;
using BriviNex.BaseLib.DataTypeModel;
using BriviNex.BaseLib.Diagnostics;
using BriviNex.BaseLib.OperationModel;
using BriviNex.BaseLib.OperationModel.Generic;
using BriviNex.BaseLib.Testing;
using BriviNex.EasyOpc.UA.AddressSpace;
using BriviNex.EasyOpc.UA.ComplexData.Internal;
using BriviNex.EasyOpc.UA.DataTypeModel;
using BriviNex.EasyOpc.UA.Engine;
using BriviNex.EasyOpc.UA.OperationModel;

namespace BriviNex.EasyOpc.UA.ComplexData.Implementation;

internal partial class UAComplexDataConverter
{
    [NotNull]
    private ValueResult<UAConvertGenericObjectInfo> ValidateGenericObjectInfo([NotNull] UAConvertGenericObjectInfo convertGenericObjectInfo)
    {
        GenericData? genericData = convertGenericObjectInfo.GenericObject.GenericData;

        // The cast to object makes this a plain reference check, so any == operator that
        // GenericData defines is not used. Missing data fails with code 10008 and invalid data
        // with code 10007.
        if ((object)genericData == null)
            return ValueResult.Failure<UAConvertGenericObjectInfo>(new UAEngineException(10008, "The generic data are missing."));

        // TryValidate reports a problem by returning an exception instead of throwing it, and null
        // means the data passed. That exception becomes the inner exception of the failure below.
        Exception? exception = genericData.TryValidate();
        if (exception != null)
            return ValueResult.Failure<UAConvertGenericObjectInfo>(new UAEngineException(10007, "The generic data is not valid.", exception));

        // On success the same info instance is returned unchanged.
        return ValueResult.Success<UAConvertGenericObjectInfo>(convertGenericObjectInfo);
    }

    [DesignableAttribute(false), InheritTestersAttribute(false)]
    private class UADecodeBodyArguments
        : UANodeArguments
    {
        /// <summary>
        /// The body may be null and is stored as given, together with the extension object type.
        /// </summary>
        public UADecodeBodyArguments([NotNull] UAEndpointDescriptor endpointDescriptor, [NotNull] UANodeId dataTypeEncodingId, UAExtensionObjectType extensionObjectType,
            [CanBeNull] object body)
            : base(Check.PassThroughNonNull(endpointDescriptor, nameof(endpointDescriptor)), Check.PassThroughNonNull(dataTypeEncodingId, nameof(dataTypeEncodingId)))
        {
            Body = body;
            ExtensionObjectType = extensionObjectType;
        }

        [CanBeNull]
        public object Body { get; }

        public UAExtensionObjectType ExtensionObjectType { get; }
    }

    [DesignableAttribute(false), InheritTestersAttribute(false)]
    private class UAEncodeBodyArguments
        : UANodeArguments
    {
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        [NotNull]
        private readonly IUADataTypeSystem _dataTypeSystem;

        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        [NotNull]
        private readonly GenericData _genericData;

        /// <summary>
        /// Only the endpoint and the encoding id are checked at run time here. The data type system
        /// and the generic data are stored without a check, and their non-null rule is asserted
        /// only in ObjectInvariant.
        /// </summary>
        public UAEncodeBodyArguments([NotNull] UAEndpointDescriptor endpointDescriptor, [NotNull] UANodeId dataTypeEncodingId,
            [NotNull] IUADataTypeSystem dataTypeSystem, [NotNull] GenericData genericData)
            : base(Check.PassThroughNonNull(endpointDescriptor, nameof(endpointDescriptor)), Check.PassThroughNonNull(dataTypeEncodingId, nameof(dataTypeEncodingId)))
        {
            _dataTypeSystem = dataTypeSystem;
            _genericData = genericData;
        }

        [NotNull]
        public IUADataTypeSystem DataTypeSystem
        {
            get
            {
                return _dataTypeSystem;
            }
        }

        [NotNull]
        public GenericData GenericData
        {
            get
            {
                return _genericData;
            }
        }

        /// <summary>
        /// Debug.Assert calls run only in debug builds, so release builds do not enforce this
        /// invariant.
        /// </summary>
        [UsedImplicitly]
        [ContractAnnotation("halt <= !false")]
        private void ObjectInvariant()
        {
            Debug.Assert(DataTypeSystem != null);
            Debug.Assert(GenericData != null);
        }
    }
}
