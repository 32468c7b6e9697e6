/*
 * Decodes and encodes OPC UA complex values in the OPC Binary data type system, in two ways. In
 * the dictionary model, TypeDescriptions from OPC Binary dictionaries become DataType trees: type
 * names resolve through the originating dictionary, its explicit and implicit imports and known
 * locations. Each resolved entry is cached by qualified name, and the cache can handle circular
 * references. In the definition model, UADataTypeInfo values are decoded or encoded through SDK
 * conversions tied to an endpoint's namespace table. A separate cache, under its own lock, holds
 * fixed byte sizes of structure fields, with -1 meaning the size cannot be known in advance.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Diagnostics;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Runtime.InteropServices;
using System.Xml;
using JetBrains.Annotations;
using Opc.Ua;
using Opc.Ua.Schema.Binary;
using BriviNex.BaseLib.Annotations;
using BriviNex.BaseLib.Collections.Generic.Internal.Extensions;
using BriviNex.BaseLib.Collections.ObjectModel.Extensions;
using BriviNex.BaseLib.Collections.Generic.Utilities;
using BriviNex.BaseLib.DataTypeModel;
using BriviNex.BaseLib.Diagnostics;
using BriviNex.BaseLib.Extensions.Internal;
using BriviNex.BaseLib.IO.Extensions;
using BriviNex.BaseLib.IO.Specialized;
using BriviNex.BaseLib.OperationModel;
using BriviNex.BaseLib.OperationModel.Generic;
using BriviNex.BaseLib.Utilities;
using BriviNex.BaseLib.Utilities.Internal;
using BriviNex.BaseLib.Xml;
using BriviNex.EasyOpc.UA.AddressSpace;
using BriviNex.EasyOpc.UA.AddressSpace.Standard;
using BriviNex.EasyOpc.UA.ComplexData;
using BriviNex.EasyOpc.UA.ComplexData.Implementation;
using BriviNex.EasyOpc.UA.ComplexData.Internal;
using BriviNex.EasyOpc.UA.DataTypeSchema;
using BriviNex.EasyOpc.UA.Engine;
using BriviNex.EasyOpc.UA.InformationModel;
using BriviNex.EasyOpc.UA.Sdk.Extensions;
using BriviNex.EasyOpc.UA.Sdk.Utilities;
using BriviNex.EasyOpc.UA.Services;
using BriviNex.EasyOpc.UA.Services.Extensions;
using BriviNex.EasyOpc.UA.Toolkit;
using BriviNex.EasyOpc.UA.ValueDomains;

namespace BriviNex.EasyOpc.UA.DataTypeModel.Implementation
{
#pragma warning disable 1591

    /// <summary>
    /// Exposed to COM through _UADataTypeSystem with no generated class interface. The generic
    /// arguments bind the base class to OPC Binary dictionary entries, type entries, string-keyed
    /// data type descriptors, byte-array bodies and OPC Binary parameters.
    /// </summary>
    [ComVisible(true)]
    [Description("OPC Binary DTS (Data Type System) in OPC UA.")]
    [SurfacesPublicly(typeof(ComTypes._UADataTypeSystem))]
    [SurfacesPublicly(typeof(IUADataTypeSystem))]

    [ClassInterface(ClassInterfaceType.None)]
    [ComDefaultInterface(typeof(ComTypes._UADataTypeSystem))]

    internal
    sealed
    class UAOpcBinaryDts :
        UADataTypeSystem<
            UAOpcBinaryDataTypeDictionaryEntry, UAOpcBinaryDataTypeEntry, UADataTypeDescriptor<string>, byte[],
            UAOpcBinaryDtsParameters>
    {
        /// <summary>
        /// Passes null for both the dictionary provider and the complex data converter. With a null
        /// ComplexDataConverter, ConvertFromSdk and ConvertToSdk skip the generic-object conversion
        /// and pass values through unchanged.
        /// </summary>
        public UAOpcBinaryDts()
            : this(null, null)
        {
        }

        /// <summary>
        /// Every ComplexDataConverter call reads these parameters. Only the ComplexDataParameters
        /// setter replaces them, and it rejects null, so the field is never null.
        /// </summary>
        [NotNull]
        private UAComplexDataParameters _complexDataParameters = new UAComplexDataParameters();

        /// <summary>
        /// Caches results of GetElementDataTypeSizeInStructureField under a lock on the dictionary
        /// itself. Failed results are stored too, so a failing size computation is not retried for
        /// the same key.
        /// </summary>
        [NotNull, ElementsNotNull]
        private readonly Dictionary<(UAModelNodeDescriptor DataTypeDictionaryDescriptor, long MaximumStringLength, bool FixedLayout), ValueResult<long>>
            _dataTypeSizeInStructureFieldDictionary =
                new Dictionary<(UAModelNodeDescriptor DataTypeDictionaryDescriptor, long MaximumStringLength, bool FixedLayout), ValueResult<long>>();

        /// <summary>
        /// This single encoding instance is shared by the standard intrinsic dictionary and by
        /// every dictionary decoder and encoder this class creates.
        /// </summary>
        [NotNull]
        private readonly UAOpcBinaryDataTypeEncoding _dataTypeEncoding = new UAOpcBinaryDataTypeEncoding();

        /// <summary>
        /// Maps a redirected and remapped type name to its resolved entry. During resolution an
        /// entry may be null, or a success whose Value is still null; ObtainDataTypeEntryResult
        /// relies on this to detect or tolerate circular references.
        /// </summary>
        [NotNull, ElementsCanBeNull]
        private readonly Dictionary<XmlQualifiedName, ValueResult<UAOpcBinaryDataTypeEntry>>
            _dataTypeEntryResultDictionaryByXmlQualifiedName =
                new Dictionary<XmlQualifiedName, ValueResult<UAOpcBinaryDataTypeEntry>>();

        /// <summary>
        /// Keyed by namespace URI. The constructor registers the only entry, for the OPC Foundation
        /// binary schema namespace, so intrinsic lookups succeed for that namespace alone.
        /// </summary>
        [NotNull, ElementsNotNull]
        private readonly Dictionary<string, IUABinaryIntrinsicDataTypeDictionary> _intrinsicDataTypeDictionaries =
            new Dictionary<string, IUABinaryIntrinsicDataTypeDictionary>();

        /// <summary>
        /// The provider is wrapped in a UAOpcBinaryDataTypeDictionaryResolver before it reaches the
        /// base class. The intrinsic dictionary is registered here, so
        /// FindIntrinsicDataTypeDictionary and TryGetKnownLocation work right after construction.
        /// </summary>
        public UAOpcBinaryDts(
            [CanBeNull] IUADataTypeDictionaryProvider dataTypeDictionaryProvider,
            [CanBeNull] UAComplexDataConverter complexDataConverter)
            : base(new UAOpcBinaryDataTypeDictionaryResolver(dataTypeDictionaryProvider), complexDataConverter)
        {
            // Initialize the intrinsic type dictionary list
            _intrinsicDataTypeDictionaries.AddNew(
                "http://opcfoundation.org/BinarySchema/",
                new UAStandardBinaryIntrinsicDataTypeDictionary(_dataTypeEncoding));
        }

        [MustUseReturnValue]
        public override string ToString()
        {
            return @"OPC Binary (" + base.ToString() + @")";
        }

        [NotNull]
        internal
        UAComplexDataParameters ComplexDataParameters
        {
            get
            {
                return _complexDataParameters;
            }
            set
            {
                // Check.PassThroughNonNull rejects a null value, which keeps the field's NotNull
                // rule.
                _complexDataParameters = Check.PassThroughNonNull(value, nameof(value));
            }
        }

        [UsedImplicitly]
        private
        void ObjectInvariant()
        {
        }

        /// <summary>
        /// Returns the byte size of an enumeration from its underlying built-in type, for example 2
        /// for UInt16. It returns -1 for ExtensionObject and for any type not listed. Callers read
        /// -1 as "size not fixed", which makes every enclosing structure size -1 as well.
        /// </summary>
        private
        static
        long GetEnumTypeSize([NotNull] UAEnumTypeInfo enumTypeInfo)
        {
            switch (enumTypeInfo.BuiltInType)
            {
                case UABuiltInType.Int32:
                    return 4;

                case UABuiltInType.Byte:
                    return 1;

                case UABuiltInType.UInt16:
                    return 2;

                case UABuiltInType.UInt32:
                    return 4;

                case UABuiltInType.UInt64:
                    return 8;

                case UABuiltInType.ExtensionObject:
                    return -1;

                default:
                    // Should not happen, unless the spec changes drastically.
                    return -1;
            }
        }

        /// <summary>
        /// Casts UABuiltInType to the SDK BuiltInType by numeric value, and narrows the string
        /// limit to uint before asking for the element size in the chosen layout.
        /// </summary>
        private
        static
        long GetSimpleTypeSize([NotNull] UASimpleTypeInfo simpleTypeInfo, long maximumStringLength, bool fixedLayout)
        {
            return ((BuiltInType)simpleTypeInfo.BuiltInType).GetElementSize((uint) maximumStringLength, fixedLayout);
        }

        // The size of the given data type, as a structure field, when decoded from an OPC Binary stream.
        [NotNull]
        public
        ValueResult<long> GetElementDataTypeSizeInStructureField(
            [NotNull] UADataTypeInfo dataTypeInfo, long maximumStringLength, bool fixedLayout)
        {
            // The lock is held for the whole computation. Nested structure types reach this method
            // again through GetStructureTypeSize on the same thread, and Monitor locks are
            // re-entrant, so this does not deadlock.
            lock (_dataTypeSizeInStructureFieldDictionary)
            {
                // Check cached value
                var key = (dataTypeInfo.DataTypeId, maximumStringLength, fixedLayout);
                // The key pairs the data type id with the string limit and the layout. For
                // example, one type asked for with limits 0 and 32 gets two separate cache
                // entries.
                if (!_dataTypeSizeInStructureFieldDictionary.TryGetValue(key, out var result))
                {
                    // Any ArgumentException or ArgumentOutOfRangeException thrown while computing
                    // leaves the method before anything is stored, so only ValueResult outcomes
                    // are cached.
                    result = InternalGetElementDataTypeSizeInStructureField(dataTypeInfo, maximumStringLength,
                        fixedLayout);
                    // Store value
                    _dataTypeSizeInStructureFieldDictionary.AddNew(key, result);
                }

                return result;
            }
        }

        [NotNull]
        public
        ValueResult<long> GetStructureFieldSize([NotNull] UAStructureFieldInfo structureFieldInfo, bool fixedLayout)
        {
            // ValueRank acts as the array indicator: -1 is a scalar and anything else is an array.
            // In a non-fixed layout every array is variable in size, so the result is -1 without
            // looking at the element type.
            var arrayLength = structureFieldInfo.ValueRank;
            // Variable length array
            if (arrayLength != -1 && !fixedLayout)
                return ValueResult.Success(-1L);

            // The field's own MaximumStringLength is passed on, so string fields of the same type
            // but with different limits are sized and cached separately.
            var elementSizeResult = GetElementDataTypeSizeInStructureField(structureFieldInfo.DataTypeInfo,
                structureFieldInfo.MaximumStringLength, fixedLayout);
            if (!elementSizeResult.Succeeded)
                return elementSizeResult;
            var elementSize = elementSizeResult.Value;
            // An element of unknown size makes the whole field unknown, scalar or array.
            if (elementSize == -1)
                return ValueResult.Success(-1L);

            // Scalar field: its size is just the element size, for example 4 for an Int32 field.
            if (arrayLength == -1)
                return ValueResult.Success(elementSize);

            try
            {
                // Fixed-layout arrays: each ArrayDimensions entry is cast to uint and handed over
                // with the ValueRank and element size. A ServiceResultException from that
                // computation becomes a failure result instead of propagating.
                return ValueResult.Success(BinaryDecoderEncoderUtilities.ComputeTotalSizeOfArray(
                    structureFieldInfo.Name, arrayLength,
                    new UInt32Collection(structureFieldInfo.ArrayDimensions.Select(l => (uint) l)), elementSize));
            }
            catch (ServiceResultException e)
            {
                return ValueResult.Failure<long>(e);
            }
        }

        // The size of the given structure type, as a member of a containing structure, when decoded
        // from an OPC Binary stream.
        [NotNull]
        public
        ValueResult<long> GetStructureSize([NotNull] UAStructureTypeInfo structureTypeInfo, bool fixedLayout)
        {
            // Adds up the fields of a plain structure with no switch or mask field. For example,
            // fields of sizes 4 and 8 give 12. A single unknown field makes the whole result -1,
            // and a field failure is returned unchanged.
            long totalSize = 0;
            foreach (var structureFieldInfo in structureTypeInfo.FieldInfos)
            {
                var fieldSizeResult = GetStructureFieldSize(structureFieldInfo, fixedLayout);
                if (!fieldSizeResult.Succeeded)
                    return fieldSizeResult;
                var fieldSize = fieldSizeResult.Value;
                // We cannot say anything.
                if (fieldSize == -1)
                    return ValueResult.Success(-1L);

                // Accumulate the field sizes
                try
                {
                    // The checked addition turns a sum beyond long.MaxValue into an
                    // OverflowException, which the catch below returns as a failure.
                    totalSize = checked(totalSize + fieldSize);
                }
                catch (OverflowException exception)
                {
                    return ValueResult.Failure<long>(exception);
                }
            }
            return ValueResult.Success(totalSize);
        }

        [NotNull]
        private
        ValueResult ConvertFromSdk(
            [NotNull] UAConverter converter, [NotNull] UAEndpointDescriptor endpointDescriptor, [CanBeNull] object sdkValue,
            BuiltInType sdkBuiltInType)
        {
            // A non-null result from the converter means the SDK value was rejected. It is wrapped
            // as a failure, and the converted value is discarded.
            var result = converter.ConvertAndCheckSdkValue(
                sdkValue, sdkBuiltInType, default(UAAttributeId), out object value, out var diagnostics);
            if (result != null)
                return ValueResult.Failure<GenericData>(result);

            // ExtensionObjects become generic objects only when a ComplexDataConverter exists.
            // Without one, the UAExtensionObject itself is returned as the decoded value.
            if (value is UAExtensionObject uaExtensionObject && ComplexDataConverter != null)
            {
                var info = new UAConvertExtensionObjectInfo(endpointDescriptor,
                    UANodeDescriptor.Null, default(UAAttributeId), uaExtensionObject);
                return ComplexDataConverter.ConvertExtensionObjectToGenericObject(info, ComplexDataParameters);
            }

            return ValueResult.Success(value);
        }

        [NotNull]
        private
        ValueResult ConvertToSdk(
            [NotNull] UAConverter converter, [NotNull] UAEndpointDescriptor endpointDescriptor, [CanBeNull] object value,
            UABuiltInType builtInTypeHint)
        {
            // This reverses ConvertFromSdk's order: a generic object is first turned back into an
            // extension object, and only then converted to an SDK value with the built-in type
            // hint.
            if (value is UAGenericObject sourceGenericObject && ComplexDataConverter != null)
            {
                var info = new UAConvertGenericObjectInfo(endpointDescriptor,
                    UANodeDescriptor.Null, default(UAAttributeId), sourceGenericObject);
                var conversionResult =
                    ComplexDataConverter.ConvertGenericObjectToExtensionObject(info, ComplexDataParameters);
                if (!conversionResult.Succeeded)
                    return conversionResult;

                // From here on the converted extension object, not the original generic object, is
                // what goes to the SDK conversion.
                value = conversionResult.Value;
            }

            var result = converter.ConvertValueToSdk(value, builtInTypeHint, out object sdkValue, out var diagnostics);
            if (result != null)
                return ValueResult.Failure(result);
            return ValueResult.Success(sdkValue);
        }

        [NotNull]
        private
        UAOpcBinaryDataTypeDefinitionDecoder CreateDataTypeDefinitionDecoder([NotNull] Stream encodedStream, [NotNull] UAEndpointDescriptor endpointDescriptor,
            [NotNull, ItemNotNull, ValueDomain(typeof(UANamespaceUriStringValueDomain))] string[] namespaceUriStringArray, bool fixedLayout)
        {
            // A fresh UAMemoryConverter is built for each decoder from the endpoint's namespace
            // URIs. The conversion lambda captures it, so namespace indexes in decoded values
            // refer to that table.
            var memoryConverter = new UAMemoryConverter(namespaceUriStringArray);
            return new UAOpcBinaryDataTypeDefinitionDecoder(this,
                (value, type) => ConvertFromSdk(memoryConverter, endpointDescriptor, value, type),
                memoryConverter.ConvertsLoosely, fixedLayout,
                encodedStream);
        }

        [NotNull]
        private
        UAOpcBinaryDataTypeDefinitionEncoder CreateDataTypeDefinitionEncoder([NotNull] Stream encodedStream, [NotNull] UAEndpointDescriptor endpointDescriptor,
            [NotNull, ItemNotNull, ValueDomain(typeof(UANamespaceUriStringValueDomain))] string[] namespaceUriStringArray, bool fixedLayout)
        {
            // Mirrors the decoder factory: each encoder gets its own memory converter, and the
            // encoder is also given the endpoint descriptor.
            var memoryConverter = new UAMemoryConverter(namespaceUriStringArray);
            return new UAOpcBinaryDataTypeDefinitionEncoder(this, endpointDescriptor,
                (value, builtInTypeHint) => ConvertToSdk(memoryConverter, endpointDescriptor, value, builtInTypeHint),
                memoryConverter.ConvertsLoosely, fixedLayout,
                encodedStream);
        }

        [NotNull]
        private
        ValueResult<GenericData> DecodeFromStreamInDataTypeDefinitionModel(
            [NotNull] UADataTypeInfo dataTypeInfo, [NotNull] Stream stream, [NotNull] UAEndpointDescriptor endpointDescriptor,
            [NotNull] IUAServerTables serverTables, bool fixedLayout)
        {
            // The decoder also reports whether it decoded loosely, but this wrapper drops that
            // flag and keeps only the data.
            var uncheckedResult = UncheckedDecodeFromStreamInDataTypeDefinitionModel(dataTypeInfo, stream,
                endpointDescriptor, serverTables, fixedLayout);
            if (!uncheckedResult.Succeeded)
                return ValueResult.FromFailed<GenericData>(uncheckedResult);
            return ValueResult.Success(uncheckedResult.Value.data);
        }

        [NotNull]
        [ThrowsNothing]
        private
        OperationResult EncodeToStreamInDataTypeDefinitionModel(
            [NotNull] UADataTypeInfo dataTypeInfo, [NotNull] GenericData genericData, [NotNull] Stream stream, [NotNull] UAEndpointDescriptor endpointDescriptor,
            [NotNull] IUAServerTables serverTables, bool fixedLayout)
        {
            // The unchecked result is a ValueResult<bool> carrying the "encoded loosely" flag. It
            // is returned as a plain OperationResult, so callers here see only success or failure.
            var uncheckedResult = UncheckedEncodeToStreamInDataTypeDefinitionModel(dataTypeInfo, genericData,
                stream, endpointDescriptor, serverTables, fixedLayout);
            return uncheckedResult;
        }

        [NotNull]
        private
        ValueResult<long> GetStructureTypeSize(
            [NotNull] UAStructureTypeInfo structureTypeInfo, bool fixedLayout)
        {
            // Chooses how to size a structure by its kind. Subtyped structures and unions return
            // -1, because a field's actual type is only known from the data. An unknown kind
            // throws instead of returning a failure.
            switch (structureTypeInfo.StructureType)
            {
                case UAStructureType.Structure:
                    return GetStructureSize(structureTypeInfo, fixedLayout);

                case UAStructureType.StructureWithOptionalFields:
                    return GetStructureWithOptionalFieldsSize(structureTypeInfo, fixedLayout);

                case UAStructureType.Union:
                    return GetUnionSize(structureTypeInfo, fixedLayout);

                case UAStructureType.StructureWithSubtypedValues:
                case UAStructureType.UnionWithSubtypedValues:
                    return ValueResult.Success(-1L);

                default:
                    throw new ArgumentOutOfRangeException(@"structureTypeInfo.StructureType")
                        .SetErrorId(@"BriviNex.{5DED3121}");
            }
        }

        [NotNull]
        private
        ValueResult<long> GetStructureWithOptionalFieldsSize(
            [NotNull] UAStructureTypeInfo structureTypeInfo, bool fixedLayout)
        {
            // Starts from the 4-byte switch field. For example, with a fixed layout, one mandatory
            // Int32 and one optional Int32 give 4 + 4 + 4 = 12 bytes.
            var totalSize = 4L; // Switch field
            foreach (var structureFieldInfo in structureTypeInfo.FieldInfos)
            {
                var fieldSizeResult = GetStructureFieldSize(structureFieldInfo, fixedLayout);
                if (!fieldSizeResult.Succeeded)
                    return fieldSizeResult;
                var fieldSize = fieldSizeResult.Value;
                // We cannot say anything.
                if (fieldSize == -1)
                    return ValueResult.Success(-1L);

                // In a non-fixed layout an optional field may be absent, so any optional field of
                // non-zero size makes the total unknown. The example above then gives -1.
                // Zero-sized optional fields do not change the size.
                if (!fixedLayout && structureFieldInfo.IsOptional && fieldSize != 0)
                {
                    return ValueResult.Success(-1L);
                }

                // Accumulate the field sizes
                try
                {
                    totalSize = checked(totalSize + fieldSize);
                }
                catch (OverflowException exception)
                {
                    return ValueResult.Failure<long>(exception);
                }
            }
            return ValueResult.Success(totalSize);
        }

        // ReSharper disable once CyclomaticComplexity
        [NotNull]
        private
        ValueResult<long> GetUnionSize(
            [NotNull] UAStructureTypeInfo structureTypeInfo, bool fixedLayout)
        {
            // Every union begins with the 4-byte switch field. A union with no fields is therefore
            // 4 bytes in either layout.
            var totalSize = 4L; // Switch field

            var fieldInfos = structureTypeInfo.FieldInfos;

            // We must ensure same size
            if (fixedLayout)
            {
                // With a fixed layout each alternative takes the space of the largest one. For
                // example, alternatives of 4 and 8 bytes give 4 + 8 = 12.
                long maximumFieldSize = 0;
                foreach (var structureFieldInfo in fieldInfos)
                {
                    var fieldSizeResult = GetStructureFieldSize(structureFieldInfo, fixedLayout: true);
                    if (!fieldSizeResult.Succeeded)
                        return fieldSizeResult;
                    var fieldSize = fieldSizeResult.Value;
                    // We cannot say anything.
                    if (fieldSize == -1)
                        return ValueResult.Success(-1L);

                    maximumFieldSize = Math.Max(fieldSize, maximumFieldSize);
                }
                try
                {
                    totalSize = checked(totalSize + maximumFieldSize);
                }
                catch (OverflowException exception)
                {
                    return ValueResult.Failure<long>(exception);
                }
            }
            else
            {
                // Check that all fields are the same size
                if (fieldInfos.Count >= 1)
                {
                    // In a non-fixed layout the size is known only when every alternative is the
                    // same size and that size is 0. Any non-zero common size, or any mismatch,
                    // yields -1. The loop checks the first field again against itself.
                    var firstFieldSizeResult = GetStructureFieldSize(fieldInfos[0], fixedLayout: false);
                    if (!firstFieldSizeResult.Succeeded)
                        return firstFieldSizeResult;
                    var firstFieldSize = firstFieldSizeResult.Value;

                    foreach (var unionFieldInfo in fieldInfos)
                    {
                        var unionFieldSizeResult = GetStructureFieldSize(unionFieldInfo, fixedLayout: false);
                        if (!unionFieldSizeResult.Succeeded)
                            return unionFieldSizeResult;
                        if (unionFieldSizeResult.Value != firstFieldSize)
                            return ValueResult.Success(-1L);
                    }
                    if (firstFieldSize != 0)
                        return ValueResult.Success(-1L);
                }
            }

            return ValueResult.Success(totalSize);
        }

        [NotNull]
        private
        ValueResult<long> InternalGetElementDataTypeSizeInStructureField(
            [NotNull] UADataTypeInfo dataTypeInfo, long maximumStringLength, bool fixedLayout)
        {
            // Dispatches on the concrete info type. Only enumerations, simple types and structures
            // are sized; any other UADataTypeInfo throws ArgumentException.
            switch (dataTypeInfo)
            {
                case UAEnumTypeInfo enumTypeInfo:
                    return ValueResult.Success(GetEnumTypeSize(enumTypeInfo));

                case UASimpleTypeInfo simpleTypeInfo:
                    return ValueResult.Success(GetSimpleTypeSize(simpleTypeInfo, maximumStringLength, fixedLayout));

                case UAStructureTypeInfo structureTypeInfo:
                    return GetStructureTypeSize(structureTypeInfo, fixedLayout);

                default:
                    throw new ArgumentException().SetErrorId(@"BriviNex.{AD23C848}");
            }
        }

        [NotNull]
        private
        ValueResult<(GenericData data, bool loosely)> UncheckedDecodeFromStreamInDataTypeDefinitionModel(
            [NotNull] UADataTypeInfo dataTypeInfo, [NotNull] Stream stream, [NotNull] UAEndpointDescriptor endpointDescriptor,
            [NotNull] IUAServerTables serverTables, bool fixedLayout)
        {
            // Namespace indexes in the encoded data can only be interpreted against the endpoint's
            // validated namespace table. If that table cannot be obtained, decoding does not
            // start.
            var namespaceTableResult = serverTables.GetValidatedNamespaceTable(endpointDescriptor);
            if (!namespaceTableResult.Succeeded)
                return ValueResult.FromFailed<(GenericData data, bool loosely)>(namespaceTableResult);
            var namespaceUriStringArray = namespaceTableResult.Value;

            var converter =
                CreateDataTypeDefinitionDecoder(stream, endpointDescriptor, namespaceUriStringArray, fixedLayout);
            var decodeResult = converter.Decode(dataTypeInfo, namespaceUriStringArray);
            if (!decodeResult.Succeeded)
                return ValueResult.FromFailed<(GenericData data, bool loosely)>(decodeResult);
            // Returns the decoded data together with the decoder's DecodesLoosely flag, so callers
            // can tell whether loose conversions took place.
            return ValueResult.Success((decodeResult.Value, converter.DecodesLoosely));
        }

        [NotNull]
        [ThrowsNothing]
        private
        ValueResult<bool> UncheckedEncodeToStreamInDataTypeDefinitionModel(
            [NotNull] UADataTypeInfo dataTypeInfo, [NotNull] GenericData genericData, [NotNull] Stream stream, [NotNull] UAEndpointDescriptor endpointDescriptor,
            [NotNull] IUAServerTables serverTables, bool fixedLayout)
        {
            // Uses the same namespace table lookup as decoding, so both directions map namespace
            // indexes against the same endpoint table.
            var namespaceTableResult = serverTables.GetValidatedNamespaceTable(endpointDescriptor);
            if (!namespaceTableResult.Succeeded)
                return ValueResult.FromFailed<bool>(namespaceTableResult);
            var namespaceUriStringArray = namespaceTableResult.Value;

            var converter =
                CreateDataTypeDefinitionEncoder(stream, endpointDescriptor, namespaceUriStringArray, fixedLayout);
            var encodeResult = converter.Encode(dataTypeInfo, genericData, namespaceUriStringArray);
            if (!encodeResult.Succeeded)
                return ValueResult.FromFailed<bool>(encodeResult);
            // On success the value is the encoder's EncodesLoosely flag, not any encoded data; the
            // bytes have already been written to the stream.
            return ValueResult.Success(converter.EncodesLoosely);
        }

        [NotNull]
        internal
        static
        string MakeNetResourceUriString([NotNull] string assemblyName, [NotNull] string resourceNameOrPattern)
        {
            // Turns the resource URI built by UriUtilities.MakeNetResourceUri into a string, with
            // an empty string in place of a null ToString result.
            var uri = UriUtilities.MakeNetResourceUri(assemblyName, resourceNameOrPattern);
            return uri.ToString() ?? "";
        }

        [CanBeNull]
        private
        static
        ValueResult<TypeDescription> FindTypeDescriptionResult(
            [NotNull] UADataTypeDescriptor<string> stringDataTypeDescriptor,
            [NotNull] UAOpcBinaryDataTypeDictionaryEntry dataTypeDictionaryEntry)
        {
            // The descriptor's DataTypeDescription string is compared, case-sensitively, with each
            // TypeDescription's Name.
            var idString = stringDataTypeDescriptor.DataTypeDescription;

            // Get all matching TypeDescriptions
            var matchingTypeDescriptions = dataTypeDictionaryEntry.TypeDescriptions.
                Where(typeDesc => typeDesc.Name == idString).Take(2).ToList();

            // Check
            var count = matchingTypeDescriptions.Count;
            // Null here means "not in this dictionary", which is different from a failure.
            // RetrieveDataTypeEntryResult depends on that difference to fall back to imports.
            if (count == 0)
                return null;
            if (count == 2)
            {
                return ValueResult.Failure<TypeDescription>(new UAEngineException(
                    UADataTypeModelErrorCodes.OpcBinarySystemDataTypeDescriptionDuplicate,
                    string.Format(CultureInfo.CurrentCulture,
                        "More than one data type description \"{0}\" found in OPC Binary data type system for data type dictionary \"{1}\".",
                        idString, stringDataTypeDescriptor.DataTypeDictionaryId)));
            }
            return ValueResult.Success(matchingTypeDescriptions[0]);
        }

        [CanBeNull]
        public
        IUABinaryIntrinsicDataTypeDictionary FindIntrinsicDataTypeDictionary([NotNull] string @namespace)
        {
            // Only an exact match of the registered namespace URI finds a dictionary. Any other
            // namespace gives null, which callers read as "not intrinsic".
            return _intrinsicDataTypeDictionaries.TryGetValue(@namespace, out var entry) ? entry : null;
        }

        [NotNull]
        public
        ValueResult<UAOpcBinaryDataTypeEntry> ObtainDataTypeEntryResult([NotNull] XmlQualifiedName typeName,
            [NotNull] UAOpcBinaryDataTypeDictionaryEntry dataTypeDictionaryEntry)
        {
            // An unqualified type name is taken to belong to the namespace of the dictionary that
            // references it.
            var qualifiedNamespace = typeName.Namespace;
            if (string.IsNullOrEmpty(qualifiedNamespace))
                qualifiedNamespace = dataTypeDictionaryEntry.Namespace;

            // Translate namespace to a target namespace
            if (Parameters.NamespaceRedirectionDictionary.TryGetValue(qualifiedNamespace, out string targetNamespace))
                qualifiedNamespace = targetNamespace;

            var qualifiedName = new XmlQualifiedName2(typeName.Name, qualifiedNamespace);

            // Apply a remapping
            if (Parameters.TypeNameRemappingDictionary.TryGetValue(qualifiedName, out XmlQualifiedName2 remappedTypeName))
                qualifiedName = remappedTypeName;

            // Check cache

            lock (_dataTypeEntryResultDictionaryByXmlQualifiedName)
            {
                // The lock stays held while RetrieveDataTypeEntryResult runs. Resolving field
                // types calls back into this method on the same thread, which the re-entrant lock
                // allows, and those nested calls see the entry stored just before.
                if (!_dataTypeEntryResultDictionaryByXmlQualifiedName.TryGetValue(qualifiedName,
                    out var typeEntryResult))
                {
                    // When circular references are allowed, a success placeholder with a null
                    // value is stored first. A nested lookup of the same name gets this same
                    // object, and it is filled in after retrieval. When they are not allowed, a
                    // null entry is stored instead.
                    if (Parameters.AllowCircularTypeNameReferences)
                        typeEntryResult = ValueResult.Success<UAOpcBinaryDataTypeEntry>(null);

                    _dataTypeEntryResultDictionaryByXmlQualifiedName.AddNew(
                        qualifiedName, typeEntryResult);

                    var retrievedTypeEntryResult = RetrieveDataTypeEntryResult(qualifiedName, dataTypeDictionaryEntry);
                    if (Parameters.AllowCircularTypeNameReferences)
                    {
                        // The placeholder object is changed in place rather than replaced, so
                        // everything already holding it, such as pending ReferenceDataType
                        // callbacks, sees the final value or exception.
                        if (retrievedTypeEntryResult.Succeeded)
                            typeEntryResult.Value = retrievedTypeEntryResult.Value;
                        else
                            typeEntryResult.Exception = retrievedTypeEntryResult.Exception;
                    }
                    else
                    {
                        // Without circular support the null marker is replaced by the real result,
                        // so later lookups hit the cache normally.
                        typeEntryResult = retrievedTypeEntryResult;
                        _dataTypeEntryResultDictionaryByXmlQualifiedName.ReplaceExisting(
                            qualifiedName, typeEntryResult);
                    }
                }
                // A null entry can only be read while the same name is still being resolved with
                // circular references disallowed; that is, the name was reached again from inside
                // its own definition.
                if (typeEntryResult == null)
                {
                    return ValueResult.Failure<UAOpcBinaryDataTypeEntry>(
                        new UAEngineException(
                            UADataTypeModelErrorCodes.OpcBinarySystemTypeNameReferenceCircular,
                            string.Format(CultureInfo.CurrentCulture,
                                "A circular data type definition reference for type name \"{1}\" was detected in the data type dictionary \"{0}\" in OPC Binary data type system.",
                                dataTypeDictionaryEntry.Descriptor, qualifiedName)));
                }
                return typeEntryResult;
            }
        }

        [NotNull]
        protected override
        ValueResult<GenericData> Decode(UAOpcBinaryDataTypeEntry dataTypeEntry, byte[] typedExtensionObjectBody)
        {
            // The stream wraps the body array and is disposed when Decode returns, through the
            // using declaration.
            using var memoryStream = new MemoryStream(typedExtensionObjectBody);
            return Decode(dataTypeEntry, memoryStream);
        }

        [NotNull]
        protected override
        ValueResult<UAOpcBinaryDataTypeEntry> FindDataTypeEntryResult(UADataTypeDescriptor<string> stringDataTypeDescriptor,
            UAOpcBinaryDataTypeDictionaryEntry dataTypeDictionaryEntry)
        {
            // A null result from the lookup is passed on as null, so callers can search other
            // dictionaries instead of failing.
            var typeDescriptionResult = FindTypeDescriptionResult(stringDataTypeDescriptor, dataTypeDictionaryEntry);
            if (typeDescriptionResult == null)
                return null;

            if (!typeDescriptionResult.Succeeded)
                return ValueResult.FromFailed<UAOpcBinaryDataTypeEntry>(typeDescriptionResult);

            // Transform the DataTypeDescription into a DataType
            var typeDescription = typeDescriptionResult.Value;
            // Building the DataType may resolve field types recursively through
            // ObtainDataTypeEntryResult. Any failure there stops this entry from being created.
            var dataTypeResult = MakeDataTypeResult(typeDescription, dataTypeDictionaryEntry);
            if (!dataTypeResult.Succeeded)
                return ValueResult.FromFailed<UAOpcBinaryDataTypeEntry>(dataTypeResult);
            var dataType = dataTypeResult.Value;

            // Derive byte order
            var byteOrder = dataTypeDictionaryEntry.ByteOrder;
            // A byte order declared on the type overrides the dictionary's byte order; otherwise
            // the dictionary value applies.
            if (typeDescription.DefaultByteOrderSpecified)
                byteOrder = typeDescription.DefaultByteOrder;

            // Make the result
            return ValueResult.Success(new UAOpcBinaryDataTypeEntry(dataTypeDictionaryEntry, typeDescription, byteOrder, dataType));
        }

        [NotNull]
        protected override
        ValueResult<UADataTypeDescriptor<string>> GetDataTypeDescriptorResult(UADataTypeDescriptor dataTypeDescriptor)
        {
            // Descriptor conversion is left entirely to the base class's string descriptor logic.
            return GetStringDataTypeDescriptorResult(dataTypeDescriptor);
        }

        [NotNull]
        private
        UAOpcBinaryDataTypeDictionaryDecoder CreateDataTypeDictionaryDecoder([NotNull] BitStream encodedBitStream)
        {
            // Dictionary decoders and encoders receive this instance, so they can resolve further
            // types through it, along with the shared encoding.
            return new UAOpcBinaryDataTypeDictionaryDecoder(this, _dataTypeEncoding, encodedBitStream);
        }

        [NotNull]
        private
        UAOpcBinaryDataTypeDictionaryEncoder CreateDataTypeDictionaryEncoder([NotNull] BitStream encodedBitStream)
        {
            return new UAOpcBinaryDataTypeDictionaryEncoder(this, _dataTypeEncoding, encodedBitStream);
        }

        [NotNull]
        private
        ValueResult<GenericData> Decode(
            [NotNull] UAOpcBinaryDataTypeEntry dataTypeEntry, [NotNull] Stream encodedStream)
        {
            ValueResult<GenericData> result;
            // The BitStream wraps the caller's stream for bit-level reading and is disposed when
            // decoding ends, including on the early returns below.
            using (var bitStream = new BitStream(encodedStream))
            {
                var dataTypeDictionaryDecoder = CreateDataTypeDictionaryDecoder(bitStream);
                result = dataTypeDictionaryDecoder.Decode(dataTypeEntry);
                if (!result.Succeeded)
                {
                    // A decoder failure is wrapped with the type name, namespace and dictionary,
                    // and the original failure is kept as the inner exception.
                    return ValueResult.Failure<GenericData>(
                        new UAEngineException(
                            UADataTypeModelErrorCodes.OpcBinarySystemDictionaryDecoderFailure,
                            string.Format(CultureInfo.CurrentCulture,
                                "The OPC Binary data type system cannot decode the data for type \"{0}\" in namespace \"{1}\" in the data type dictionary \"{2}\".",
                                dataTypeEntry.TypeDescription.Name,
                                dataTypeEntry.DataTypeDictionaryEntry.Namespace,
                                dataTypeEntry.DataTypeDictionaryEntry.Descriptor),
                            result.Exception));
                }

                // If the stream contains more bytes, complain (maybe) and log as a diagnostics message
                // Bits in the last byte are padding and we do not know them
                if (bitStream.Length - bitStream.Position > 7)
                {
                    // The threshold of 7 treats up to 7 leftover bits as padding in the final
                    // byte. Eight or more remaining means at least one whole byte was not
                    // consumed.
                    var bitStreamDataPastEndException = new UAEngineException(
                        UADataTypeModelErrorCodes.OpcBinarySystemExtraDataPastEndOfStream,
                        string.Format(CultureInfo.CurrentCulture,
                            "The OPC Binary data type system has successfully decoded the data for type \"{0}\" in namespace \"{1}\" in the data type dictionary \"{2}\", but the input byte stream contains more data.",
                            dataTypeEntry.TypeDescription.Name,
                            dataTypeEntry.DataTypeDictionaryEntry.Namespace,
                            dataTypeEntry.DataTypeDictionaryEntry.Descriptor));
                    // With AllowDataPastEndOfStream off, trailing data makes the whole decode fail
                    // even though the value was decoded. With it on, the value is kept and the
                    // exception is only added to its diagnostics.
                    if (!Parameters.AllowDataPastEndOfStream)
                    {
                        return ValueResult.Failure<GenericData>(bitStreamDataPastEndException);
                    }
                    result.Diagnostics.Add(bitStreamDataPastEndException);
                }
            }
            return result;
        }

        [NotNull]
        private
        OperationResult Encode([NotNull] UAOpcBinaryDataTypeEntry dataTypeEntry, [NotNull] GenericData genericData, [NotNull] Stream encodedStream)
        {
            OperationResult result;
            // The BitStream is disposed before the result is checked, so all writes through it are
            // finished by the time a failure is wrapped or success is returned.
            using (var bitStream = new BitStream(encodedStream))
            {
                var dataTypeDictionaryEncoder = CreateDataTypeDictionaryEncoder(bitStream);
                result = dataTypeDictionaryEncoder.Encode(dataTypeEntry, genericData);
            }
            if (!result.Succeeded)
            {
                // Like decoding, the encoder's failure is wrapped with type, namespace and
                // dictionary context, and the encoder's exception is kept as the inner exception.
                return OperationResult.Failure(
                    new UAEngineException(
                        UADataTypeModelErrorCodes.OpcBinarySystemDictionaryEncoderFailure,
                        string.Format(CultureInfo.CurrentCulture,
                            "The OPC Binary data type system cannot encode the data for type \"{0}\" in namespace \"{1}\" in the data type dictionary \"{2}\".",
                            dataTypeEntry.TypeDescription.Name,
                            dataTypeEntry.DataTypeDictionaryEntry.Namespace,
                            dataTypeEntry.DataTypeDictionaryEntry.Descriptor),
                        result.Exception));
            }
            return result;
        }

        [CanBeNull]
        private
        ImportDirective FindImplicitImportDirective([NotNull] string @namespace)
        {
            // Implicit imports come from the parameters' namespace-to-location map. A directive is
            // built only when the namespace has an entry there.
            return Parameters.ImplicitImportDictionary.TryGetValue(@namespace, out var implicitImportLocation)
                ? new ImportDirective { Namespace = @namespace, Location = implicitImportLocation }
                : null;
        }

        [NotNull]
        private
        ValueResult<UAOpcBinaryDataTypeDictionaryEntry> ObtainDataTypeDictionaryEntryResult(
            [NotNull] ImportDirective importDirective, [NotNull] UAModelNodeDescriptor originatingDataTypeDictionaryDescriptor)
        {
            // Null Location or Namespace becomes an empty string. An empty location later makes
            // ResolveLocation look for a known location.
            return ObtainDataTypeDictionaryEntryResult(importDirective.Location ?? "", importDirective.Namespace ?? "",
                originatingDataTypeDictionaryDescriptor);
        }

        [NotNull]
        private
        ValueResult<UAOpcBinaryDataTypeDictionaryEntry> ObtainDataTypeDictionaryEntryResult(
            [NotNull] string location, [NotNull] string @namespace, [NotNull] UAModelNodeDescriptor originatingDataTypeDictionaryDescriptor)
        {
            // Resolve location wrt namespaces as needed
            var resolvedLocationResult = ResolveLocation(location, @namespace, originatingDataTypeDictionaryDescriptor);
            if (!resolvedLocationResult.Succeeded)
                return ValueResult.FromFailed<UAOpcBinaryDataTypeDictionaryEntry>(resolvedLocationResult);
            var resolvedLocation = resolvedLocationResult.Value;

            // The resolved location and the originating descriptor together form the descriptor of
            // the dictionary to load, which goes through the base class's entry lookup.
            var resolvedDataTypeDictionaryDescriptor =
                UAOpcBinaryDataTypeDictionaryResolver.MakeDataTypeDictionaryDescriptor(resolvedLocation,
                    originatingDataTypeDictionaryDescriptor);
            var dataTypeDictionaryEntryResult = ObtainDataTypeDictionaryEntryResult(resolvedDataTypeDictionaryDescriptor);
            if (dataTypeDictionaryEntryResult.Succeeded)
            {
                // Confirm that the target dictionary is really for the expected namespace.
                var originalNamespace = dataTypeDictionaryEntryResult.Value.Namespace;
                // Guards against a location that loads a dictionary for another target namespace.
                // Otherwise types could be resolved from the wrong namespace.
                if (originalNamespace != @namespace)
                {
                    return ValueResult.Failure<UAOpcBinaryDataTypeDictionaryEntry>(new UAEngineException(
                        UADataTypeModelErrorCodes.OpcBinarySystemDictionaryNamespaceDiffersFromTarget,
                        String.Format(CultureInfo.CurrentCulture,
                            "The dictionary imported for data type dictionary \"{0}\" in OPC Binary type system from resolved location \"{1}\" and intended for namespace \"{2}\" specifies a different target namespace, \"{3}\".",
                            originatingDataTypeDictionaryDescriptor, resolvedLocation, @namespace, originalNamespace)));
                }
            }
            return dataTypeDictionaryEntryResult;
        }

        [NotNull, ItemNotNull]
        private
        IEnumerable<ValueResult<UAOpcBinaryDataTypeDictionaryEntry>> ObtainImportedDataTypeDictionaryEntryResults(
            // EXPLICIT IMPORT DIRECTIVES
            [NotNull] UAOpcBinaryDataTypeDictionaryEntry typeDictionaryEntry, [NotNull] string @namespace,
            // ORIGINAL DATA TYPE DICTIONARY DESCRIPTOR USED FOR ERROR REPORTING
            [NotNull] UAModelNodeDescriptor originatingDataTypeDictionaryDescriptor)
        {
            // This query is deferred. Each time it is enumerated, including by the Any check here
            // and by the later calls in RetrieveDataTypeEntryResult,
            // ObtainDataTypeDictionaryEntryResult runs again for every matching directive.
            var result = typeDictionaryEntry.ImportDirectives
                .Where(directive => directive.Namespace == @namespace)
                .Select(directive => ObtainDataTypeDictionaryEntryResult(
                    directive.Location ?? "", @namespace, originatingDataTypeDictionaryDescriptor));

            // Implicit imports are used only when the dictionary has no explicit directive for the
            // namespace. When both exist, explicit directives win.
            if (!result.Any())
            {
                // Nothing found among the explicit import directives, try implicit ones
                var implicitImportDirective = FindImplicitImportDirective(@namespace);
                if (implicitImportDirective == null)
                {
                    // An empty sequence tells RetrieveDataTypeEntryResult that no import for the
                    // namespace exists at all.
                    return Array.Empty<ValueResult<UAOpcBinaryDataTypeDictionaryEntry>>();
                }

                return EnumerableUtilities.One(ObtainDataTypeDictionaryEntryResult(
                    implicitImportDirective, originatingDataTypeDictionaryDescriptor));
            }

            return result;
        }

        [NotNull]
        private
        ValueResult<string> ResolveLocation(
            [NotNull] string location, [NotNull] string @namespace, [NotNull] UAModelNodeDescriptor originatingDataTypeDictionaryDescriptor)
        {
            // A local function, so both resolution modes below report a missing location with the
            // same error code and message.
            ValueResult<string> UnknownNamespaceLocation() =>
                ValueResult.Failure<string>(new UAEngineException(
                    UADataTypeModelErrorCodes.OpcBinarySystemUnknownNamespaceLocation,
                    string.Format(CultureInfo.CurrentCulture,
                        @"The data type dictionary ""{0}"" imports a dictionary for namespace ""{1}"" without a specified location, and the OPC Binary type system does not have a known location for this namespace.",
                        originatingDataTypeDictionaryDescriptor, @namespace)));

            // Override mode: a known location (intrinsic or from a template) wins over the
            // dictionary's own location, which is only a fallback. An empty fallback fails.
            if (Parameters.OverrideLocationForKnownNamespaces)
            {
                // Attempt overriding always
                if (TryGetKnownLocation(@namespace, out var knownLocation))
                    return ValueResult.Success(knownLocation);

                // If we did not find a known location, we'll at least obtain the "hint" in the type dictionary
                return !location.IsEmpty() ? ValueResult.Success(location) : UnknownNamespaceLocation();
            }

            // No location - we must find it
            if (location.IsEmpty())
            {
                if (!TryGetKnownLocation(@namespace, out var knownLocation))
                    return UnknownNamespaceLocation();
                return ValueResult.Success(knownLocation);
            }

            // Location present - we will use it as is.
            return ValueResult.Success(location);
        }

        [NotNull]
        private
        ValueResult<UAOpcBinaryDataTypeEntry> RetrieveDataTypeEntryResult(
            [NotNull] XmlQualifiedName typeName, [NotNull] UAOpcBinaryDataTypeDictionaryEntry originatingDataTypeDictionaryEntry)
        {
            var searchNamespace = typeName.Namespace;
            var searchLocalName = typeName.Name;

            // Same-namespace names are first looked up in the referencing dictionary itself,
            // without going through imports. A null result means "not there" and the search goes
            // on to imports.
            if (searchNamespace == originatingDataTypeDictionaryEntry.Namespace)
            {
                // Fast way: if the source namespace is the same as the target one, try the originating type dictionary first
                var stringDataTypeDescriptor = new UADataTypeDescriptor<string>(originatingDataTypeDictionaryEntry.Descriptor, typeName.Name);
                var dataTypeEntryResult = FindDataTypeEntryResult(stringDataTypeDescriptor, originatingDataTypeDictionaryEntry);
                if (dataTypeEntryResult != null)
                    return dataTypeEntryResult;
            }

            // First find all ImportDirectives for a given Namespace.
            var dataTypeDictionaryEntryResults = ObtainImportedDataTypeDictionaryEntryResults(
                originatingDataTypeDictionaryEntry, searchNamespace, originatingDataTypeDictionaryEntry.Descriptor);

            // Try to get a single type description from all of the type dictionaries
            if (!dataTypeDictionaryEntryResults.Any())
            {
                return ValueResult.Failure<UAOpcBinaryDataTypeEntry>(new UAEngineException(
                    UADataTypeModelErrorCodes.OpcBinarySystemNoSatisfyingImportDirective,
                    string.Format(CultureInfo.CurrentCulture,
                        "The data type dictionary \"{0}\" in OPC Binary data type system does not have an import directive with matching namespace to satisfy the resolution of type name \"{1}\". The search included both explicit and implicit imports.",
                        originatingDataTypeDictionaryEntry.Descriptor, typeName)));
            }

            // Only dictionaries that loaded and contain the local name count. Take(2) makes the
            // count 0, 1 or 2; the default branch handles exactly one.
            var dataTypeEntryResultWithTypeFound =
                dataTypeDictionaryEntryResults
                .Where(result => result.Succeeded && result.Value.FindTypeDescription(searchLocalName) is not null)
                .Take(2).ToList();

            var count = dataTypeEntryResultWithTypeFound.Count;
            switch (count)
            {
                case 0:
                    {
                        // Despite its name, this list holds every dictionary result, failed ones
                        // included. The first count in the message is the total, and the failures
                        // go into the inner exception.
                        var successfulResults = dataTypeDictionaryEntryResults.ToList();
                        var failureResults = successfulResults.
                            Where(result => !result.Succeeded).
                            Select(result => result.Exception).
                            ToList();
                        return ValueResult.Failure<UAOpcBinaryDataTypeEntry>(
                            new UAEngineException(
                                UADataTypeModelErrorCodes.OpcBinarySystemTypeNotNotFoundInImports,
                                string.Format(CultureInfo.CurrentCulture,
                                    @"Cannot find type name ""{0}"" in imports of data type dictionary ""{1}"" in OPC Binary data type system. We have found {2} type dictionary/dictionaries for the namespace, and they have {3} load failure(s). The load failures, if any, are in the inner exception.",
                                    typeName, originatingDataTypeDictionaryEntry.Descriptor,
                                    successfulResults.Count, failureResults.Count),
                                ExceptionUtilities.NoneOrSingleOrAggregate(failureResults)));
                    }
                case 2:
                    {
                        return ValueResult.Failure<UAOpcBinaryDataTypeEntry>(
                            new UAEngineException(
                                UADataTypeModelErrorCodes.OpcBinarySystemTypeNameAmbiguousMatch,
                                string.Format(CultureInfo.CurrentCulture,
                                    @"Ambiguous match for type name ""{0}"" in imports of data type dictionary ""{1}"" in OPC Binary data type system. We have found {2} type dictionary/dictionaries for the namespace, with {3} matches for the type name.",
                                    typeName, originatingDataTypeDictionaryEntry.Descriptor,
                                    dataTypeDictionaryEntryResults.Count(), count)));
                    }
                default:
                    {
                        // The single dictionary that contains the name is queried through the base
                        // class's descriptor-based lookup, which keeps base-class handling in the
                        // path.
                        var dataTypeDictionaryEntry = dataTypeEntryResultWithTypeFound[0].Value;
                        var stringDataTypeDescriptor = new UADataTypeDescriptor<string>(dataTypeDictionaryEntry.Descriptor, searchLocalName);
                        return base.ObtainDataTypeEntryResult(stringDataTypeDescriptor, dataTypeDictionaryEntry);
                    }
            }
        }

        private
        bool TryGetKnownLocation([NotNull] string @namespace, [CanBeNull] out string location)
        {
            // Check whether we have an intrinsic type dictionary
            var intrinsicDataTypeDictionary = FindIntrinsicDataTypeDictionary(@namespace);
            if (intrinsicDataTypeDictionary != null)
            {
                // An intrinsic dictionary supplies its own location, and that takes precedence
                // over any configured template for the namespace.
                location = intrinsicDataTypeDictionary.Location;
                return true;
            }
            // Fallback to check the settings for locations
            if (Parameters.WellKnownLocationTemplateDictionary.TryGetValue(@namespace, out var template))
            {
                // Templates may contain {assemblyFullName} and {namespace}, which are replaced by
                // the full assembly name and the CLR namespace of the type returned by
                // GetStaticType.
                location = template.
                    Replace("{assemblyFullName}", this.GetStaticType().Assembly.FullName).
                    Replace("{namespace}", this.GetStaticType().Namespace ?? "");
                return true;
            }
            location = null;
            return false;
        }

        [CanBeNull, ItemNotNull]
        public
        static
        string[] GetSanitizedMemberNameArray([ItemNotNull, CanBeNull] EnumeratedValue[] enumeratedValueArray)
        {
            // Null in gives null out. The enum and structure builders index this array only inside
            // loops that run when the source array is non-null.
            if (enumeratedValueArray == null)
                return null;

            var length = enumeratedValueArray.Length;
            var resultArray = new string[length];

            // Empty names become "#n". n rises across the array and skips any "#n" already used as
            // a real name. For example, names "", "#1", "" become "#2", "#1", "#3". Duplicate real
            // names pass through unchanged for callers to reject.
            var nameIndex = 1;
            for (var i = 0; i < length; i++)
            {
                var @enum = enumeratedValueArray[i];
                var memberName = @enum.Name;
                // Name sanitation
                if (memberName.IsEmpty())
                {
                    do
                        memberName = $"#{nameIndex++}"; // "#1", "#2" ...
                    while (enumeratedValueArray.Any(@field => @field.Name == memberName));
                }
                resultArray[i] = memberName;
            }
            return resultArray;
        }

        [CanBeNull, ItemNotNull]
        public
        static
        string[] GetSanitizedMemberNameArray([ItemNotNull, CanBeNull] FieldType[] fieldTypeArray)
        {
            if (fieldTypeArray == null)
                return null;

            var length = fieldTypeArray.Length;
            var resultArray = new string[length];

            // Same numbering as the enumerated-value overload: a generated name never repeats,
            // because the counter only increases, and it never matches an existing field name.
            var nameIndex = 1;
            for (var i = 0; i < length; i++)
            {
                var field = fieldTypeArray[i];
                var fieldName = field.Name;
                // Name sanitation
                if (fieldName.IsEmpty())
                {
                    do
                        fieldName = $"#{nameIndex++}"; // "#1", "#2" ...
                    while (fieldTypeArray.Any(@field => @field.Name == fieldName));
                }
                resultArray[i] = fieldName;
            }
            return resultArray;
        }

        public
        static
        bool IsSequence([NotNull] FieldType fieldType)
        {
            // A field is a sequence if it has a fixed Length, names a LengthField, or has a
            // non-empty Terminator. Any one of these is enough.
            return fieldType.LengthSpecified || !String.IsNullOrEmpty(fieldType.LengthField) || (fieldType.Terminator != null && fieldType.Terminator.Length != 0);
        }

        [NotNull]
        private
        static
        ValueResult<int> GetSizeInBitsResultFromOpaque(
            [NotNull] OpaqueType opaqueType, [NotNull] UAModelNodeDescriptor dataTypeDictionaryDescriptor)
        {
            // -1 stands for "length not specified" and is passed on as such to the enumeration and
            // opaque data types.
            var lengthInBits = -1;
            if (opaqueType.LengthInBitsSpecified)
            {
                var opaqueLength = opaqueType.LengthInBits;
                // Only a declared negative length is rejected. A declared 0 is accepted as a valid
                // length.
                if (opaqueLength < 0)
                {
                    return ValueResult.Failure<int>(new UAEngineException(
                        UADataTypeModelErrorCodes.OpcBinarySystemOpaqueTypeLengthInBitsInvalid,
                        string.Format(CultureInfo.CurrentCulture,
                            "The length in bits ({0}) of opaque type \"{1}\" in the data type dictionary \"{2}\" in OPC Binary data type system is invalid (negative).",
                            opaqueLength, opaqueType.Name, dataTypeDictionaryDescriptor)));
                }
                lengthInBits = opaqueLength;
            }
            return ValueResult.Success(lengthInBits);
        }

        private
        static
        bool IsLengthField([NotNull] StructuredType structuredType, [NotNull] FieldType fieldType)
        {
            var fields = structuredType.Field;
            if (fields == null)
                return false;
            // True when some other field names this field as its LengthField, that is, it holds
            // the element count of another field.
            return fields.Any(type => type.LengthField == fieldType.Name);
        }

        private
        static
        bool IsOptionalField([NotNull] StructuredType structuredType, [NotNull] FieldType fieldType)
        {
            // A field is optional when it depends on a switch field, or when its length comes from
            // a field of a standard signed integer type. An unsigned length field does not make it
            // optional.
            return !String.IsNullOrEmpty(fieldType.SwitchField) ||
                (!String.IsNullOrEmpty(fieldType.LengthField) && IsStandardSignedIntegerLengthField(structuredType, fieldType.LengthField));
        }

        private
        static
        bool IsStandardSignedIntegerLengthField([NotNull] StructuredType structuredType, [NotNull] string lengthFieldName)
        {
            // The first field with the given name is used. A missing field, or a type name outside
            // the OPC Foundation binary schema namespace, counts as not signed.
            var fieldType = structuredType.Field?.FirstOrDefault(type => type.Name == lengthFieldName);
            if (fieldType == null)
                return false;
            var typeName = fieldType.TypeName;
            if (typeName?.Namespace == "http://opcfoundation.org/BinarySchema/")
                return IsStandardSignedIntegerTypeName(typeName.Name ?? "");
            return false;
        }

        private
        static
        bool IsStandardSignedIntegerTypeName([NotNull] string typeName)
        {
            // Exact, case-sensitive match on the four signed integer names of the standard binary
            // schema.
            return typeName == "SByte" || typeName == "Int16" || typeName == "Int32" || typeName == "Int64";
        }

        private
        static
        bool IsSwitchField([NotNull] StructuredType structuredType, [NotNull] FieldType fieldType)
        {
            var fields = structuredType.Field;
            if (fields == null)
                return false;
            // True when some field names this one as its SwitchField, so its value decides whether
            // that other field is present.
            return fields.Any(field => field.SwitchField == fieldType.Name);
        }

        [NotNull]
        private
        static
        ValueResult<DataType> MakeDataTypeResultFromEnumeratedType(
            [NotNull] EnumeratedType enumeratedType, [NotNull] UAOpcBinaryDataTypeDictionaryEntry dataTypeDictionaryEntry)
        {
            // EnumeratedType is passed where OpaqueType is expected, so the enumeration's bit
            // length follows the opaque rules: unspecified gives -1, negative fails.
            var sizeInBitsResult = GetSizeInBitsResultFromOpaque(enumeratedType, dataTypeDictionaryEntry.Descriptor);
            if (!sizeInBitsResult.Succeeded)
                return ValueResult.FromFailed<DataType>(sizeInBitsResult);
            var sizeInBits = sizeInBitsResult.Value;

            var memberNames = GetSanitizedMemberNameArray(enumeratedType.EnumeratedValue);

            var enumerationMemberCollection = new EnumerationMemberCollection();
            // When EnumeratedValue is null the comparison with a null length is false, so the loop
            // does not run and the enumeration has no members.
            for (var i = 0; i < enumeratedType.EnumeratedValue?.Length; i++)
            {
                var enumeratedValue = enumeratedType.EnumeratedValue[i];
                var name = memberNames[i];
                // Duplicates are checked after sanitizing. Two identical real names fail here,
                // while generated "#n" names cannot collide.
                if (enumerationMemberCollection.Contains(name))
                {
                    return ValueResult.Failure<DataType>(
                        new UAEngineException(
                            UADataTypeModelErrorCodes.OpcBinarySystemEnumeratedTypeDuplicateMemberName,
                            string.Format(CultureInfo.CurrentCulture,
                                "The enumerated type \"{0}\" in data type dictionary \"{1}\" in OPC Binary data type system contains more than one value named \"{2}\".",
                                enumeratedType.Name,
                                dataTypeDictionaryEntry.Descriptor,
                                name)));
                }
                var enumerationMemberResult = MakeEnumerationMemberResult(enumeratedValue, name);
                if (!enumerationMemberResult.Succeeded)
                    return ValueResult.FromFailed<DataType>(enumerationMemberResult);
                enumerationMemberCollection.Add(enumerationMemberResult.Value);
            }

            return ValueResult.Success<DataType>(new EnumerationDataType(sizeInBits, enumerationMemberCollection));
        }

        [NotNull]
        private
        static
        ValueResult<DataType> MakeDataTypeResultFromOpaqueType(
            [NotNull] OpaqueType opaqueType, [NotNull] UAOpcBinaryDataTypeDictionaryEntry dataTypeDictionaryEntry)
        {
            var sizeInBitsResult = GetSizeInBitsResultFromOpaque(opaqueType, dataTypeDictionaryEntry.Descriptor);
            if (!sizeInBitsResult.Succeeded)
                return ValueResult.FromFailed<DataType>(sizeInBitsResult);
            var lengthInBits = sizeInBitsResult.Value;

            // An unspecified length is kept as -1 in the OpaqueDataType rather than rejected.
            return ValueResult.Success<DataType>(new OpaqueDataType(lengthInBits));
        }

        [NotNull]
        private
        static
        ValueResult<EnumerationMember> MakeEnumerationMemberResult([NotNull] EnumeratedValue enumeratedValue,
            [NotNull] string sanitizedName)
        {
            // The value is widened to long. The description is the first documentation text, or an
            // empty string when there is none.
            var result =
                new EnumerationMember(sanitizedName, (long)enumeratedValue.Value)
                { Description = enumeratedValue.Documentation?.Text?[0] ?? "" };
            return ValueResult.Success(result);
        }

        [CanBeNull]
        private
        Type IntrinsicTypeFromTypeName([NotNull] string @namespace, [NotNull] string localName)
        {
            // Intrinsic types exist only for registered namespaces. Any other namespace returns
            // null, and the caller then builds the type from its description.
            var intrinsicDataTypeDictionary = FindIntrinsicDataTypeDictionary(@namespace);
            if (intrinsicDataTypeDictionary == null)
                return null;
            return intrinsicDataTypeDictionary.TypeFromTypeName(localName);
        }

        [NotNull]
        private
        ValueResult<DataField> MakeDataFieldResult([NotNull] StructuredType structuredType, [NotNull] FieldType fieldType, [NotNull] string sanitizedName,
            [NotNull] UAOpcBinaryDataTypeDictionaryEntry dataTypeDictionaryEntry)
        {
            var typeName = fieldType.TypeName;
            // A field without a TypeName cannot be resolved, so it fails at once with the field,
            // type and dictionary named.
            if (typeName == null)
            {
                return ValueResult.Failure<DataField>(
                    new UAEngineException(
                        UADataTypeModelErrorCodes.OpcBinarySystemFieldTypeNameMissing,
                        string.Format(CultureInfo.CurrentCulture,
                            "The data field in the OPC Binary data type system cannot be resolved, because the field \"{0}\" of type \"{1}\" in the data type dictionary \"{2}\" does not contain the type name.",
                            sanitizedName,
                            structuredType.Name,
                            dataTypeDictionaryEntry.Descriptor)));
            }
            // Resolving the field type may recurse into the type being built. Circular handling in
            // ObtainDataTypeEntryResult decides whether this fails or yields a placeholder.
            var dataTypeEntryResult = ObtainDataTypeEntryResult(typeName, dataTypeDictionaryEntry);
            if (!dataTypeEntryResult.Succeeded)
                return ValueResult.FromFailed<DataField>(dataTypeEntryResult);

            // The field starts with a null DataType. The ReferenceDataType callback below sets it,
            // so the field can be created before its type's value is filled in.
            var dataField = new DataField(sanitizedName, null)
            {
                Description = fieldType.Documentation?.Text?[0] ?? "",
                IsLength = IsLengthField(structuredType, fieldType),
                IsOptional = IsOptionalField(structuredType, fieldType),
                IsSwitch = IsSwitchField(structuredType, fieldType)
            };

            ReferenceDataType(dataTypeEntryResult, dataType =>
            {
                var theirDataType = dataType;
                // Sequence fields wrap the element type. For example, Length 3 without
                // IsLengthInBytes gives a sequence of length 3, while a LengthField, a terminator
                // or a byte length gives -1.
                if (IsSequence(fieldType))
                {
                    theirDataType = new SequenceDataType(
                        fieldType is { LengthSpecified: true, IsLengthInBytes: false } ? fieldType.Length : -1L, dataType);
                }
                dataField.DataType = theirDataType;
            });

            return ValueResult.Success(dataField);
        }

        [NotNull]
        private
        ValueResult<DataType> MakeDataTypeResult([NotNull] TypeDescription typeDescription,
            [NotNull] UAOpcBinaryDataTypeDictionaryEntry dataTypeDictionaryEntry)
        {
            var ns = dataTypeDictionaryEntry.Namespace;
            var localName = typeDescription.Name ?? "";

            DataType dataType;

            // Is it an intrinsic type?
            var intrinsicType = IntrinsicTypeFromTypeName(ns, localName);
            if (intrinsicType != null)
            {
                dataType = new PrimitiveDataType(intrinsicType);
            }
            else
            {
                // Make the result depending on the actual type of value node (EnumeratedType | StructuredType | OpaqueType)
                ValueResult<DataType> dataTypeResult;
                // Non-intrinsic descriptions are built by kind. Any other TypeDescription subclass
                // fails with its runtime type in the message.
                switch (typeDescription)
                {
                    case EnumeratedType enumeratedType:
                        dataTypeResult = MakeDataTypeResultFromEnumeratedType(enumeratedType, dataTypeDictionaryEntry);
                        break;

                    case OpaqueType opaqueType:
                        dataTypeResult = MakeDataTypeResultFromOpaqueType(opaqueType, dataTypeDictionaryEntry);
                        break;

                    case StructuredType structuredType:
                        dataTypeResult = MakeDataTypeResultFromStructuredType(structuredType, dataTypeDictionaryEntry);
                        break;

                    default:
                        return ValueResult.Failure<DataType>(new UAEngineException(
                            UADataTypeModelErrorCodes.OpcBinarySystemInvalidTypeDescriptionElementType,
                            string.Format(CultureInfo.CurrentCulture,
                                "The OPC Binary data type system encountered an invalid type description element of type \"{0}\" in data type dictionary \"{1}\".",
                                typeDescription.GetType(),
                                dataTypeDictionaryEntry.Descriptor)));
                }

                if (!dataTypeResult.Succeeded)
                    return ValueResult.FromFailed<DataType>(dataTypeResult);
                dataType = dataTypeResult.Value;
            }

            // Name, full name and description are set the same way for intrinsic and described
            // types. The full name combines the dictionary namespace with the local name.
            dataType.Name = localName;
            var fullName = MakeFullName(ns, localName);
            dataType.FullName = fullName;
            dataType.Description = typeDescription.Documentation?.Text?[0] ?? "";

            return ValueResult.Success(dataType);
        }

        [NotNull]
        private
        ValueResult<DataType> MakeDataTypeResultFromStructuredType([NotNull] StructuredType structuredType,
            [NotNull] UAOpcBinaryDataTypeDictionaryEntry dataTypeDictionaryEntry)
        {
            var sanitizedMemberNames = GetSanitizedMemberNameArray(structuredType.Field);
            var dataFieldCollection = new DataFieldCollection();
            // A null Field array produces a structure with no fields, because the lifted
            // comparison is false.
            for (var i = 0; i < structuredType.Field?.Length; i++)
            {
                var fieldType = structuredType.Field[i];
                var name = sanitizedMemberNames[i];
                // Checked after sanitizing, so only repeated real field names fail here.
                if (dataFieldCollection.Contains(name))
                {
                    return ValueResult.Failure<DataType>(
                        new UAEngineException(
                            UADataTypeModelErrorCodes.OpcBinarySystemStructuredTypeDuplicateFieldName,
                            string.Format(CultureInfo.CurrentCulture,
                                "The structured type \"{0}\" in data type dictionary \"{1}\" in OPC Binary data type system contains more than one field named \"{2}\".",
                                structuredType.Name,
                                dataTypeDictionaryEntry.Descriptor,
                                name)));
                }
                // Each field resolves its own type, and the first failure stops the build and is
                // returned wrapped as a DataType failure.
                var dataFieldResult = MakeDataFieldResult(structuredType, fieldType, name, dataTypeDictionaryEntry);
                if (!dataFieldResult.Succeeded)
                    return ValueResult.FromFailed<DataType>(dataFieldResult);
                var dataField = dataFieldResult.Value;
                dataFieldCollection.AddNew(dataField);
            }
            return ValueResult.Success<DataType>(new StructuredDataType(dataFieldCollection));
        }

        public override
        ValueResult EncodeInDataTypeDefinitionModel(
            UADataTypeInfo dataTypeInfo, GenericData genericData, UAEndpointDescriptor endpointDescriptor,
            IUAServerTables serverTables, bool fixedLayout)
        {
            Always.RequiresNotNull(dataTypeInfo, nameof(dataTypeInfo));
            Always.RequiresNotNull(genericData, nameof(genericData));
            Always.RequiresNotNull(endpointDescriptor, nameof(endpointDescriptor));
            Always.RequiresNotNull(serverTables, nameof(serverTables));

            // Encodes into a private MemoryStream. The loose-encoding flag is not passed on; only
            // success or failure counts.
            using (var memoryStream = new MemoryStream())
            {
                var encodeResult = EncodeToStreamInDataTypeDefinitionModel(dataTypeInfo, genericData, memoryStream,
                    endpointDescriptor, serverTables, fixedLayout);
                if (!encodeResult.Succeeded)
                    return ValueResult.FromFailed(encodeResult);

                // Rewinds to the start before ReadToArrayOfBytes reads back everything the encoder
                // wrote.
                memoryStream.Seek(0, SeekOrigin.Begin);
                return ValueResult.Success(memoryStream.ReadToArrayOfBytes());
            }
        }

        public override
        ValueResult<GenericData> DecodeInDataTypeDefinitionModel(
            UADataTypeInfo dataTypeInfo, object objectBody, UAEndpointDescriptor endpointDescriptor,
            IUAServerTables serverTables, bool fixedLayout)
        {
            Always.RequiresNotNull(dataTypeInfo, nameof(dataTypeInfo));
            Always.RequiresNotNull(objectBody, nameof(objectBody));
            Always.RequiresNotNull(endpointDescriptor, nameof(endpointDescriptor));
            Always.RequiresNotNull(serverTables, nameof(serverTables));

            switch (objectBody)
            {
                case byte[] byteArray:
                    // A byte array is wrapped in a read-only MemoryStream that is disposed after
                    // decoding.
                    using (var memoryStream = new MemoryStream(byteArray, false))
                    {
                        return DecodeFromStreamInDataTypeDefinitionModel(dataTypeInfo, memoryStream,
                            endpointDescriptor, serverTables, fixedLayout);
                    }

                // A caller's stream is read from its current position and is not disposed here.
                case Stream stream:
                    return DecodeFromStreamInDataTypeDefinitionModel(dataTypeInfo, stream,
                        endpointDescriptor, serverTables, fixedLayout);

                default:
                    // Any body other than a byte array or a stream fails with its runtime type
                    // named.
                    return ValueResult.Failure<GenericData>(new UAEngineException(
                        UADataTypeModelErrorCodes.OpcBinarySystemObjectBodyClassUnrecognized,
                        $"Unrecognized object body class \"{objectBody.GetType()}\" in OPC binary data type system."));
            }
        }

        public override
        UAQualifiedName EncodingName
        {
            get
            {
                // Binary encodings are identified by the standard DefaultBinary browse name.
                return UABrowseNames.DefaultBinary;
            }
        }

        public override
        UAExtensionObjectType ExtensionObjectType
        {
            get
            {
                // Marks the extension object bodies this system handles as binary-encoded.
                return UAExtensionObjectType.Binary;
            }
        }

        public override
        ValueResult EncodeInDataTypeDictionaryModel(UADataTypeDescriptor dataTypeDescriptor, GenericData genericData)
        {
            Always.RequiresNotNull(dataTypeDescriptor, nameof(dataTypeDescriptor));
            Always.RequiresNotNull(genericData, nameof(genericData));
            // Besides the null checks, encoding requires the generic data to report itself valid,
            // and throws otherwise.
            Always.Requires(genericData.IsValid, "genericData.IsValid");

            // The entry comes from the base class's descriptor lookup, which can load dictionaries
            // and build DataType trees on first use.
            var dataTypeEntryResult = ObtainDataTypeEntryResult(dataTypeDescriptor);
            if (!dataTypeEntryResult.Succeeded)
                return ValueResult.FromFailed<GenericData>(dataTypeEntryResult);
            var dataTypeEntry = dataTypeEntryResult.Value;

            using (var memoryStream = new MemoryStream())
            {
                var encodeResult = Encode(dataTypeEntry, genericData, memoryStream);
                if (!encodeResult.Succeeded)
                    return ValueResult.FromFailed(encodeResult);
                // ToArray copies the whole buffer whatever the current position, so no rewind is
                // needed here, unlike the definition-model path.
                return ValueResult.Success(memoryStream.ToArray());
            }
        }
    }

#pragma warning restore 1591

}
